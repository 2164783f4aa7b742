/*
 * Holds scene references to the login and logout button objects.
 */
using UnityEngine;
using UnityEngine.UI;
using Facebook.Unity;

public class login : MonoBehaviour {

    public GameObject login_btn, logout_btn;

    void Start () {
    }

    void Update()
    {
    }
}
