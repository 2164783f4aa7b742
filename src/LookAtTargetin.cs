/*
 * Each frame, turns this object toward target whenever one is assigned.
 */
using UnityEngine;

public class LookAtTargetin : MonoBehaviour
{
    public Transform target;

    void Update()
    {
        if(target!=null)
        transform.LookAt(target);
    }
}
