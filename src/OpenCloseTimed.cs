using UnityEngine;
using UnityEngine.UI;
/// <summary>
/// Fills the mask over four seconds of frames, then deactivates this object; closeSecond persists,
/// so re-enabling closes it next frame.
/// </summary>
public class OpenCloseTimed : MonoBehaviour

{
    private float closeSecond;
    private float maskOpacity;
    public GameObject timerMask; 

    void Update()
    {
        if (closeSecond < 4)
        {
            closeSecond += Time.deltaTime;
            maskOpacity = closeSecond / 4f;

            if (timerMask.GetComponent<Image>().fillAmount < 1)
            {
                timerMask.GetComponent<Image>().fillAmount = maskOpacity;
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
