using UnityEngine;

/// <summary>
/// Only carries the id string set in the Inspector; its callbacks are empty.
/// </summary>
public class Slot : MonoBehaviour
{
    public string id;
    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        
    }
}
