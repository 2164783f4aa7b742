using UnityEngine;

/// <summary>
/// The settings panel.
/// </summary>
public class MenuSettings : MonoBehaviour
{
    public void Close()
    {
        gameObject.SetActive(false);
    }
}
