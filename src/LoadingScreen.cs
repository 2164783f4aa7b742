/*
 * Deactivates its own game object one second after Start runs.
 */
using UnityEngine;

public class LoadingScreen : MonoBehaviour
{
    void Start()
    {
        Invoke("Destroy", 1f);
    }
    void Destroy()
    {
        gameObject.SetActive(false);
    }
}
