using UnityEngine;
using UnityEngine.UI;

public class RewardIcon : MonoBehaviour
{
    public Sprite[] sprites;

    public Image icon;

    // Start is called before the first frame update
    void Start()
    {
        
    }

    /// <summary>
    /// i indexes sprites directly, so it must be from 0 to sprites.Length − 1.
    /// </summary>
    public void SetIconSprite(int i)
    {
        icon.sprite = sprites[i];
    }
}
