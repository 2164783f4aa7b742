/*
 * Hides the sprite of any object named with "ball(Clone)" while it overlaps this box and shows it
 * again on exit; a true unityEditor stops both.
 */
using UnityEngine;

public class Optimization : MonoBehaviour
{
    public bool unityEditor;

    void OnEnable()
    {
        GetComponent<BoxCollider2D>().isTrigger = true;
        // Reset on every enable, so hiding resumes even if the flag was set while disabled.
        unityEditor = false;
    }

    void OnCollisionEnter2D(Collision2D coll)
    {
        if (!unityEditor)
        {
            // Routes solid contacts to the trigger handler so balls get hidden either way.
            OnTriggerEnter2D(coll.collider);
        }
    }

    void OnTriggerEnter2D(Collider2D other)
    {
        if (!unityEditor && other.gameObject.name.Contains("ball(Clone)"))
        {
            other.gameObject.GetComponent<SpriteRenderer>().enabled = false;
        }
    }

    void OnTriggerExit2D(Collider2D other)
    {
        if (!unityEditor && other.gameObject.name.Contains("ball(Clone)"))
        {
            other.gameObject.GetComponent<SpriteRenderer>().enabled = true;
        }
    }
}
