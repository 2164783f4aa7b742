/*
 * Shows the tutorial hint for the current level once, in Start. Levels 1 to 8, 9, 11 and 15 get a
 * localized text and a picture, and the panel stays up. Every other level gets a short fixed
 * sentence, the game status is set to Playing and the panel hides at once. The level comes from
 * mainscript.Instance.currentLevel and the language from the GameLanguage preference. Each handled
 * language reads its own text array, while all of them share the pictures index.
 */
using UnityEngine;
using UnityEngine.UI;

public class Tutorial : MonoBehaviour
{
    public Text label;

    public Image picture;

    public Sprite[] plays;
    /// <summary>
    /// Index layout: 0 to 7 for levels 1 to 8, 8 for level 11, 9 for level 15 and 10 for level 9.
    /// </summary>
    public Sprite[] pictures;
    /// <summary>
    /// The per-language arrays must line up by index with pictures and hold at least 11 entries,
    /// since index 10 is read. Russian, Arabic and German have no array of their own and use the
    /// English labels.
    /// </summary>
    public string[] labels;
    public string[] labelsKOR;
    public string[] labelsCHN;
    public string[] labelsTUR;
    public string[] labelsFRA;
    public string[] labelsSPA;
    public string[] labelsJPA;
    public string[] labelsPOR;

    // Start is called before the first frame update
    void Start()
    {
        // Read only in Start, which runs once per component. Disabling and re-enabling the panel
        // does not refresh its text or picture for a new level.
        int currentLevel = mainscript.Instance.currentLevel;

        // Levels up to 8 use level minus one as the index, so level 3 reads index 2. A level of 0
        // or below gives a negative index and throws IndexOutOfRangeException.
        if (currentLevel <= 8)
        {
            // In the hint branches the status is not changed and this script does not hide the
            // panel. A language outside the list, Italian included, leaves label and picture as
            // they were.
            switch (PlayerPrefs.GetString("GameLanguage"))
            {
                case "Turkish":
                    // Turkish level 5 reads labelsTUR[4] and pictures[4].
                    label.text = labelsTUR[currentLevel - 1];
                    picture.sprite = pictures[currentLevel - 1];
                    break;
                case "French":
                    // French level 8 reads labelsFRA[7], the last index of this range.
                    label.text = labelsFRA[currentLevel - 1];
                    picture.sprite = pictures[currentLevel - 1];
                    break;
                case "Spanish":
                    // Spanish level 1 reads labelsSPA[0].
                    label.text = labelsSPA[currentLevel - 1];
                    picture.sprite = pictures[currentLevel - 1];
                    break;
                case "Japanese":
                    // Japanese reads labelsJPA at the same level-minus-one index as every other
                    // language.
                    label.text = labelsJPA[currentLevel - 1];
                    picture.sprite = pictures[currentLevel - 1];
                    break;
                case "Portuguese":
                    label.text = labelsPOR[currentLevel - 1];
                    picture.sprite = pictures[currentLevel - 1];
                    break;
                case "Chinese":
                    label.text = labelsCHN[currentLevel - 1];
                    picture.sprite = pictures[currentLevel - 1];
                    break;
                case "Korean":
                    // Korean level 2 reads labelsKOR[1] and pictures[1].
                    label.text = labelsKOR[currentLevel - 1];
                    picture.sprite = pictures[currentLevel - 1];
                    break;
                case "Russian":
                    // Russian level 6 reads labels[5], the same text English shows.
                    label.text = labels[currentLevel - 1];
                    picture.sprite = pictures[currentLevel - 1];
                    break;
                case "Arabic":
                    label.text = labels[currentLevel - 1];
                    picture.sprite = pictures[currentLevel - 1];
                    break;
                case "German":
                    label.text = labels[currentLevel - 1];
                    picture.sprite = pictures[currentLevel - 1];
                    break;
                case "English":
                    label.text = labels[currentLevel - 1];
                    picture.sprite = pictures[currentLevel - 1];
                    break;
                default:
                    break;
            }
        }
        else if (currentLevel == 9)
        {
            // Level 9 breaks the level-minus-one rule and reads index 10, while index 8 belongs to
            // level 11 and index 9 to level 15.
            switch (PlayerPrefs.GetString("GameLanguage"))
            {
                case "Turkish":
                    // Turkish level 9 reads labelsTUR[10] together with pictures[10].
                    label.text = labelsTUR[10];
                    picture.sprite = pictures[10];
                    break;
                case "French":
                    label.text = labelsFRA[10];
                    picture.sprite = pictures[10];
                    break;
                case "Spanish":
                    label.text = labelsSPA[10];
                    picture.sprite = pictures[10];
                    break;
                case "Japanese":
                    label.text = labelsJPA[10];
                    picture.sprite = pictures[10];
                    break;
                case "Portuguese":
                    label.text = labelsPOR[10];
                    picture.sprite = pictures[10];
                    break;
                case "Chinese":
                    label.text = labelsCHN[10];
                    picture.sprite = pictures[10];
                    break;
                case "Korean":
                    label.text = labelsKOR[10];
                    picture.sprite = pictures[10];
                    break;
                case "Russian":
                    // Russian reads the same labels[10] as English for this level.
                    label.text = labels[10];
                    picture.sprite = pictures[10];
                    break;
                case "Arabic":
                    label.text = labels[10];
                    picture.sprite = pictures[10];
                    break;
                case "German":
                    label.text = labels[10];
                    picture.sprite = pictures[10];
                    break;
                case "English":
                    label.text = labels[10];
                    picture.sprite = pictures[10];
                    break;
                default:
                    break;
            }
        }
        else if (currentLevel == 11)
        {
            // Level 11 reads index 8, the slot right after level 8's index 7.
            switch (PlayerPrefs.GetString("GameLanguage"))
            {
                case "Turkish":
                    // Turkish level 11 reads labelsTUR[8] with pictures[8].
                    label.text = labelsTUR[8];
                    picture.sprite = pictures[8];
                    break;
                case "French":
                    label.text = labelsFRA[8];
                    picture.sprite = pictures[8];
                    break;
                case "Spanish":
                    label.text = labelsSPA[8];
                    picture.sprite = pictures[8];
                    break;
                case "Japanese":
                    label.text = labelsJPA[8];
                    picture.sprite = pictures[8];
                    break;
                case "Portuguese":
                    label.text = labelsPOR[8];
                    picture.sprite = pictures[8];
                    break;
                case "Chinese":
                    label.text = labelsCHN[8];
                    picture.sprite = pictures[8];
                    break;
                case "Korean":
                    label.text = labelsKOR[8];
                    picture.sprite = pictures[8];
                    break;
                case "Russian":
                    label.text = labels[8];
                    picture.sprite = pictures[8];
                    break;
                case "Arabic":
                    label.text = labels[8];
                    picture.sprite = pictures[8];
                    break;
                case "German":
                    label.text = labels[8];
                    picture.sprite = pictures[8];
                    break;
                case "English":
                    label.text = labels[8];
                    picture.sprite = pictures[8];
                    break;
                default:
                    break;
            }
        }
        else if (currentLevel == 15)
        {
            // Level 15 reads index 9 in every array.
            switch (PlayerPrefs.GetString("GameLanguage"))
            {
                case "Turkish":
                    label.text = labelsTUR[9];
                    picture.sprite = pictures[9];
                    break;
                case "French":
                    label.text = labelsFRA[9];
                    picture.sprite = pictures[9];
                    break;
                case "Spanish":
                    label.text = labelsSPA[9];
                    picture.sprite = pictures[9];
                    break;
                case "Japanese":
                    label.text = labelsJPA[9];
                    picture.sprite = pictures[9];
                    break;
                case "Portuguese":
                    label.text = labelsPOR[9];
                    picture.sprite = pictures[9];
                    break;
                case "Chinese":
                    label.text = labelsCHN[9];
                    picture.sprite = pictures[9];
                    break;
                case "Korean":
                    label.text = labelsKOR[9];
                    picture.sprite = pictures[9];
                    break;
                case "Russian":
                    // Russian level 15 reads labels[9], shared with Arabic, German and English.
                    label.text = labels[9];
                    picture.sprite = pictures[9];
                    break;
                case "Arabic":
                    label.text = labels[9];
                    picture.sprite = pictures[9];
                    break;
                case "German":
                    label.text = labels[9];
                    picture.sprite = pictures[9];
                    break;
                case "English":
                    label.text = labels[9];
                    picture.sprite = pictures[9];
                    break;
                default:
                    break;
            }
        }
        else
        {
            // Every other level, such as 10, 12 to 14 and anything above 15, gets a fixed sentence
            // instead of an array entry. Russian, Arabic and German use the English sentence here
            // too.
            switch (PlayerPrefs.GetString("GameLanguage"))
            {
                case "Turkish":
                    label.text = "Aynı renkte en az 3 kabarcığı bir araya getir. Dikkatlice hedefle";
                    break;
                case "French":
                    label.text = "Accordez 3 bulles. Visez avec soin !";
                    break;
                case "Spanish":
                    label.text = "Combina 3 burbujas del mismo color. Apunta cuidadosamente!";
                    break;
                case "Japanese":
                    // The Japanese text starts with a space, which is kept in the label as
                    // written.
                    label.text = " チュートリアル：1-3つのバブルを合わせます。慎重に狙いましょう！";
                    break;
                case "Portuguese":
                    label.text = "Combine 3 Bolhas. Mire com atenção!";
                    break;
                case "Chinese":
                    label.text = "连接3个相同泡泡。仔细瞄准！";
                    break;
                case "Korean":
                    // The Korean text contains a non-breaking space, so the line never wraps at
                    // that point.
                    label.text = "버블 3개를 맞추세요. 주의를 기울이면서\u00A0조준하세요!";
                    break;
                case "Russian":
                    label.text = "Match 3 bubbles. Aim carefully!";
                    break;
                case "Arabic":
                    label.text = "Match 3 bubbles. Aim carefully!";
                    break;
                case "German":
                    label.text = "Match 3 bubbles. Aim carefully!";
                    break;
                case "English":
                    label.text = "Match 3 bubbles. Aim carefully!";
                    break;
                default:
                    break;
            }
            // Runs after the switch for every language, unhandled ones included. On these levels
            // play therefore starts at once and the panel hides in the same Start call.
            GamePlay.Instance.GameStatus = GameState.Playing;
            this.gameObject.SetActive(false);
        }

    }

    // Update is called once per frame
    void Update()
    {
        
    }
}
