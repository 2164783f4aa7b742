/*
 * At Start, activates the Canvas's LoadingOpen child and, when PlayerPrefs "RewadLevels" equals 5,
 * hides its Scores and ProgressBar children.
 */
using UnityEngine;

public class GameLogScreen : MonoBehaviour
{


    // Use this for initialization
    void Start()
    {
        GameObject.Find("Canvas").transform.Find("LoadingOpen").gameObject.SetActive(true);

        if (PlayerPrefs.GetInt("RewadLevels") == 5)
        {
            GameObject.Find("Canvas").transform.Find("Scores").gameObject.SetActive(false);
            GameObject.Find("Canvas").transform.Find("ProgressBar").gameObject.SetActive(false);
        }
    }

    // Update is called once per frame
    void Update()
    {

    }
}
