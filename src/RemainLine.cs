/*
 * Places a horizontal LineRenderer near the top of the view and shrinks it from both ends as a
 * progress gauge. Start must run before UpdateLine or ResetLine, because it caches the renderer.
 */
using UnityEngine;

public class RemainLine : MonoBehaviour
{
    private LineRenderer line;

    public RemainLine()
    {
    }

    private void Start()
    {
        this.line = base.GetComponent<LineRenderer>();
        // Only orthographic sizes 5 and 6 are handled: they put the line at y 5.8 or 6.7. Any
        // other size keeps the scene position.
        if (Camera.main.orthographicSize == 5f)
        {
            base.transform.position = Vector3.zero + Vector3.up * 5.8f;
        }
        else if (Camera.main.orthographicSize == 6f)
        {
            base.transform.position = Vector3.zero + Vector3.up * 6.7f;
        }
        this.line.SetPosition(0, new Vector3(-8f, base.transform.position.y, 0f));
        this.line.SetPosition(1, new Vector3(8f, base.transform.position.y, 0f));
    }

    public void UpdateLine(float step)
    {
        // Each end moves inward by step/2, so the length is 16 - step. For example, step 4 gives
        // -6 to 6, and step 16 collapses the line to a point at x 0.
        this.line.SetPosition(0, new Vector3(-8f + step / 2f, base.transform.position.y, 0f));
        this.line.SetPosition(1, new Vector3(8f - step / 2f, base.transform.position.y, 0f));
    }

    public void ResetLine()
    {
        this.line.SetPosition(0, new Vector3(-8f, base.transform.position.y, 0f));
        this.line.SetPosition(1, new Vector3(8f, base.transform.position.y, 0f));
    }

    private void Update()
    {
    }
}
