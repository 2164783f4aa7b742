using UnityEngine;

public class GameScreenSizeUpdater : MonoBehaviour
{
    public Transform Cups;
    public Transform Backgrounds;

    private float cupsY = -6.98f;

    // Use this for initialization
    void Start()
    {
        // Both sides are cast to float so the division keeps its fraction. For example, 2340/1080
        // gives 2.17 and takes the tall-screen branch, while 1920/1080 gives 1.78 and leaves the
        // scene as built.
        float ratio = (float)Screen.height / (float)Screen.width;
        if (ratio >= 2f)
        {
            // On tall screens the camera is zoomed out to size 8 and the cups are moved down to
            // cupsY.
            Camera.main.orthographicSize = 8f;
            Cups.transform.position = new Vector2(0f, cupsY);
        }
    }

    // Update is called once per frame
    void Update()
    {

    }
}
