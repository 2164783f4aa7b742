/*
 * Shows the second set of tutorial hints in Start. Level 27 gets the first picture and level 39
 * the second, each with its localized text, and the panel stays up. For any other level in a
 * handled language, the status becomes Playing and the panel hides at once. All languages share
 * one labels array laid out in pairs, with the level-27 text first in each pair.
 */
using UnityEngine;
using UnityEngine.UI;

public class Tutorial2 : MonoBehaviour
{

    public Text label;

    public Image picture;

    /// <summary>
    /// Two sprites shared by every language: index 0 for level 27 and index 1 for level 39.
    /// </summary>
    public Sprite[] pictures;
    /// <summary>
    /// Pairs per language: English 0–1, Turkish 2–3, French 4–5, Spanish 6–7, Japanese 8–9,
    /// Portuguese 10–11, Chinese 12–13, Korean 14–15, German 16–17, Arabic 18–19, Russian 20–21, so
    /// 22 entries are needed.
    /// </summary>
    public string[] labels;

    // Start is called before the first frame update
    void Start()
    {
        // Read only in Start, which runs once per component, so re-enabling the panel does not
        // repeat this choice.
        int currentLevel =  mainscript.Instance.currentLevel;

        // A language outside the list, Italian among them, falls into default. The panel then
        // stays visible and the status is unchanged for every level.
        switch (PlayerPrefs.GetString("GameLanguage"))
        {
            case "Turkish":
                // Turkish level 27 reads labels[2] and pictures[0].
                if (currentLevel == 27)
                {
                    label.text = labels[2];
                    picture.sprite = pictures[0];
                }
                else if(currentLevel == 39)
                {
                    // Turkish level 39 reads labels[3] and pictures[1].
                    label.text = labels[3];
                    picture.sprite = pictures[1];
                }
                else
                {
                    // The status is set before deactivating, so play continues with this panel
                    // gone; every case repeats this branch.
                    GamePlay.Instance.GameStatus = GameState.Playing;
                    gameObject.SetActive(false);
                }
                break;
            case "French":
                if (currentLevel == 27)
                {
                    // French level 27 reads labels[4]; level 39 reads labels[5] below.
                    label.text = labels[4];
                    picture.sprite = pictures[0];
                }
                else if (currentLevel == 39)
                {
                    label.text = labels[5];
                    picture.sprite = pictures[1];
                }
                else
                {
                    GamePlay.Instance.GameStatus = GameState.Playing;
                    gameObject.SetActive(false);
                }
                break;
            case "Spanish":
                if (currentLevel == 27)
                {
                    // Spanish level 27 reads labels[6]; level 39 reads labels[7].
                    label.text = labels[6];
                    picture.sprite = pictures[0];
                }
                else if (currentLevel == 39)
                {
                    label.text = labels[7];
                    picture.sprite = pictures[1];
                }
                else
                {
                    GamePlay.Instance.GameStatus = GameState.Playing;
                    gameObject.SetActive(false);
                }
                break;
            case "Japanese":
                if (currentLevel == 27)
                {
                    // Japanese level 27 reads labels[8]; level 39 reads labels[9].
                    label.text = labels[8];
                    picture.sprite = pictures[0];
                }
                else if (currentLevel == 39)
                {
                    label.text = labels[9];
                    picture.sprite = pictures[1];
                }
                else
                {
                    GamePlay.Instance.GameStatus = GameState.Playing;
                    gameObject.SetActive(false);
                }
                break;
            case "Portuguese":
                if (currentLevel == 27)
                {
                    // Portuguese level 27 reads labels[10]; level 39 reads labels[11].
                    label.text = labels[10];
                    picture.sprite = pictures[0];
                }
                else if (currentLevel == 39)
                {
                    label.text = labels[11];
                    picture.sprite = pictures[1];
                }
                else
                {
                    GamePlay.Instance.GameStatus = GameState.Playing;
                    gameObject.SetActive(false);
                }
                break;
            case "Chinese":
                if (currentLevel == 27)
                {
                    // Chinese level 27 reads labels[12]; level 39 reads labels[13].
                    label.text = labels[12];
                    picture.sprite = pictures[0];
                }
                else if (currentLevel == 39)
                {
                    label.text = labels[13];
                    picture.sprite = pictures[1];
                }
                else
                {
                    GamePlay.Instance.GameStatus = GameState.Playing;
                    gameObject.SetActive(false);
                }
                break;
            case "Korean":
                if (currentLevel == 27)
                {
                    // Korean level 27 reads labels[14]; level 39 reads labels[15].
                    label.text = labels[14];
                    picture.sprite = pictures[0];
                }
                else if (currentLevel == 39)
                {
                    label.text = labels[15];
                    picture.sprite = pictures[1];
                }
                else
                {
                    GamePlay.Instance.GameStatus = GameState.Playing;
                    gameObject.SetActive(false);
                }
                break;
            case "German":
                if (currentLevel == 27)
                {
                    // German level 27 reads labels[16]; level 39 reads labels[17].
                    label.text = labels[16];
                    picture.sprite = pictures[0];
                }
                else if (currentLevel == 39)
                {
                    label.text = labels[17];
                    picture.sprite = pictures[1];
                }
                else
                {
                    GamePlay.Instance.GameStatus = GameState.Playing;
                    gameObject.SetActive(false);
                }
                break;
            case "Arabic":
                if (currentLevel == 27)
                {
                    // Arabic level 27 reads labels[18]; level 39 reads labels[19].
                    label.text = labels[18];
                    picture.sprite = pictures[0];
                }
                else if (currentLevel == 39)
                {
                    label.text = labels[19];
                    picture.sprite = pictures[1];
                }
                else
                {
                    GamePlay.Instance.GameStatus = GameState.Playing;
                    gameObject.SetActive(false);
                }
                break;
            case "Russian":
                if (currentLevel == 27)
                {
                    // Russian holds the last pair, labels[20] and labels[21], so the array must
                    // have at least 22 entries.
                    label.text = labels[20];
                    picture.sprite = pictures[0];
                }
                else if (currentLevel == 39)
                {
                    label.text = labels[21];
                    picture.sprite = pictures[1];
                }
                else
                {
                    GamePlay.Instance.GameStatus = GameState.Playing;
                    gameObject.SetActive(false);
                }
                break;
            // English is listed last but holds the first pair, labels[0] and labels[1].
            case "English":
                if (currentLevel == 27)
                {
                    label.text = labels[0];
                    picture.sprite = pictures[0];
                }
                else if (currentLevel == 39)
                {
                    label.text = labels[1];
                    picture.sprite = pictures[1];
                }
                else
                {
                    GamePlay.Instance.GameStatus = GameState.Playing;
                    gameObject.SetActive(false);
                }
                break;
            // No branch here, so unhandled languages keep the panel open with its current text.
            default:
                break;
        }
                
    }

    
}
