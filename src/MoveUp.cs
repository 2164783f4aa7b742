/*
 * A behaviour whose trigger and frame callbacks are all empty.
 */
using UnityEngine;

public class MoveUp : MonoBehaviour
{
    public MoveUp()
    {
    }

    private void Start()
    {
    }

    private void OnTriggerStay2D(Collider2D col)
    {
    }

    private void Update()
    {
    }
}
