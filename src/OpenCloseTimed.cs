using UnityEngine;
using UnityEngine.UI;
/// <summary>
/// Fills the mask over four seconds of frames, then deactivates this object; elapsedSeconds persists,
/// so re-enabling closes it next frame.
/// </summary>
public class OpenCloseTimed : MonoBehaviour

{
    private float elapsedSeconds;
    private float maskFill;
    public GameObject timerMask; 

    void Update()
    {
        if (elapsedSeconds < 4)
        {
            elapsedSeconds += Time.deltaTime;
            maskFill = elapsedSeconds / 4f;

            if (timerMask.GetComponent<Image>().fillAmount < 1)
            {
                timerMask.GetComponent<Image>().fillAmount = maskFill;
            }
        }
        else {
            CloseObject();
        }
    }

    void CloseObject()
    {
        gameObject.SetActive(false);
    }
}
