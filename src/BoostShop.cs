/*
 * Fills a boost popup from parallel inspector arrays and turns button clicks into purchase calls.
 * SetBoost must run first: it stores the boost type, pauses the game, activates the popup and sets
 * the localized description, icons, title, price labels and panel size. BuyBoost then combines
 * that stored type with the clicked button's name to pick an amount and a price, and forwards them
 * to RewardManager.BuyBoost on the same GameObject. While the popup is active, Update forces
 * GamePlay's status back to Pause every frame.
 */
using UnityEngine;
using UnityEngine.UI;
using Lean;

/// <summary>
/// Popup that shows one boost's description, icons and three price tiers, and passes purchases on
/// to RewardManager.
/// </summary>
public class BoostShop : MonoBehaviour
{
    public Sprite[] icons;
    public Sprite[] smallicons;
    
    public string[] titles;
    /// <summary>
    /// Entries come in blocks of three per language, read at the boost type's integer value plus a
    /// language offset: English 0, Turkish 3, French 6, Spanish 9, Japanese 12, Portuguese 15,
    /// Chinese 18, Korean 21, German 24, Arabic 27, Russian 30, Italian 33.
    /// </summary>
    public string[] descriptions;
    public string[] counts;
    public int[] prices;
    /// <summary>
    /// SetBoost writes only prices2 or prices3 into the price labels; prices is read only in
    /// BuyBoost.
    /// </summary>
    public int[] prices2;
    public int[] prices3;

    public Image icon;
    public Image smallicon;
    public Image smallicon2;
    public Image smallicon3;
    public Text description;
    public Text price;
    public Text price2;
    public Text price3;
    public Text counttext;
    public Text counttext2;
    public Text counttext3;
    public Text head;
    /// <summary>
    /// count and pricesboost keep their previous values if the clicked button's name matches none
    /// of the four cases in BuyBoost.
    /// </summary>
    public int count;
    public int pricesboost;

    /// <summary>
    /// Needs four entries: indices 0 to 2 are the tier buttons and index 3 is the single five-ball
    /// offer.
    /// </summary>
    public GameObject[] buttons;
    public GameObject Image;

    private BoostType boostType;

    // Use this for initialization
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {
        // Because this runs every frame while the popup is active, code elsewhere that sets
        // another status is overridden until this object is disabled.
        GamePlay.Instance.GameStatus = GameState.Pause;
    }

    public void SetBoost(BoostType _boostType)
    {
        #region Translate
        // An empty or unlisted language string hits default and leaves the description text
        // unchanged. For example, a boost whose value is 2 in Spanish reads descriptions[11].
        switch (PlayerPrefs.GetString("GameLanguage"))
        {

            case "Turkish":
                description.text = descriptions[((int)_boostType + 3)];
                break;
            case "French":
                description.text = descriptions[((int)_boostType + 6)];
                break;
            case "Spanish":
                description.text = descriptions[((int)_boostType + 9)];
                break;
            case "Japanese":
                description.text = descriptions[((int)_boostType + 12)];
                break;
            case "Portuguese":
                description.text = descriptions[((int)_boostType + 15)];
                break;
            case "Chinese":
                description.text = descriptions[((int)_boostType + 18)];
                break;
            case "Korean":
                description.text = descriptions[((int)_boostType + 21)];
                break;
            case "Russian":
                description.text = descriptions[((int)_boostType + 30)];
                break;
            case "Arabic":
                description.text = descriptions[((int)_boostType + 27)];
                break;
            case "German":
                description.text = descriptions[((int)_boostType + 24)];
                break;
            case "Italian":
                description.text = descriptions[((int)_boostType + 33)];
                break;

            case "English":
                description.text = descriptions[((int)_boostType)];
                break;

            default:

                break;
        }
        #endregion

        GamePlay.Instance.GameStatus = GameState.Pause;
        boostType = _boostType;

        // SetBoost activates the popup itself, so callers only pass the type.
        gameObject.SetActive(true);

        // icons and smallicons are indexed directly by the enum value, and all three tier rows
        // show the same small icon.
        icon.sprite = icons[(int)_boostType];
        smallicon.sprite = smallicons[(int)_boostType];
        smallicon2.sprite = smallicons[(int)_boostType];
        smallicon3.sprite = smallicons[(int)_boostType];

        // FiveBallsBoost shows only buttons[3], the single five-ball offer, and uses the shorter
        // 600x620 panel. The other boosts show the three tier buttons on a 740-high panel.
        if (_boostType == BoostType.FiveBallsBoost)
        {
            buttons[0].gameObject.SetActive(false);
            buttons[1].gameObject.SetActive(false);
            buttons[2].gameObject.SetActive(false);
            buttons[3].gameObject.SetActive(true);
            head.text = LeanLocalization.GetTranslationText("+5 Balls");
            // No price label is written in this branch, so price, price2 and price3 keep earlier
            // text.
            Image.GetComponent<RectTransform>().sizeDelta = new Vector2(600, 620);
        }
        else if (_boostType == BoostType.ColorBallBoost)
        {
            buttons[0].gameObject.SetActive(true);
            buttons[1].gameObject.SetActive(true);
            buttons[2].gameObject.SetActive(true);
            buttons[3].gameObject.SetActive(false);
            head.text = LeanLocalization.GetTranslationText("ColorBall");
            price.text = "" + prices2[0];
            price2.text = "" + prices2[1];
            price3.text = "" + prices2[2];
            Image.GetComponent<RectTransform>().sizeDelta = new Vector2(600, 740);

        }
        else if (_boostType == BoostType.FireBallBoost)
        {
            buttons[0].gameObject.SetActive(true);
            buttons[1].gameObject.SetActive(true);
            buttons[2].gameObject.SetActive(true);
            buttons[3].gameObject.SetActive(false);
            head.text = LeanLocalization.GetTranslationText("FireBall");
            price.text = "" + prices3[0];
            price2.text = "" + prices3[1];
            price3.text = "" + prices3[2];
            Image.GetComponent<RectTransform>().sizeDelta = new Vector2(600, 740);

        }

        // These labels come from counts for every boost type, including FiveBallsBoost.
        counttext.text = "+ " + counts[0] + " =";

        counttext2.text = "+ " + counts[1] + " =";

        counttext3.text = "+ " + counts[2] + " =";

    }
    #region Buyings
    /// <summary>
    /// Button names map to amounts and tier indices: "BuyBoost" gives 3 at index 0, "BuyBoost2" 6
    /// at index 1, and "BuyBoost3" 12 at index 2. "BuyBoost5Ball" buys one unit at a fixed 40,
    /// ignoring the price arrays. For example, clicking BuyBoost2 after SetBoost(FireBallBoost)
    /// sends count 6 and prices3[1].
    /// </summary>
    public void BuyBoost(GameObject button)
    {

        if (button.name == "BuyBoost")
        {
            count = 3;
            // The price table is chosen by boost type: prices for FiveBallsBoost, prices2 for
            // ColorBallBoost, prices3 for FireBallBoost.
            if (boostType == BoostType.FiveBallsBoost)
                pricesboost = prices[0];
            else if (boostType == BoostType.ColorBallBoost)
            {
                pricesboost = prices2[0];
            }
            else if (boostType == BoostType.FireBallBoost)
            {
                pricesboost = prices3[0];
            }
        }
        else if (button.name == "BuyBoost2")
        {
            count = 6;
            if (boostType == BoostType.FiveBallsBoost)
                pricesboost = prices[1];
            else if (boostType == BoostType.ColorBallBoost)
            {
                pricesboost = prices2[1];
            }
            else if (boostType == BoostType.FireBallBoost)
            {
                pricesboost = prices3[1];
            }
        }
        else if (button.name == "BuyBoost3")
        {
            count = 12;
            if (boostType == BoostType.FiveBallsBoost)
                pricesboost = prices[2];
            else if (boostType == BoostType.ColorBallBoost)
            {
                pricesboost = prices2[2];
            }
            else if (boostType == BoostType.FireBallBoost)
            {
                pricesboost = prices3[2];
            }
        }
        else if (button.name == "BuyBoost5Ball")
        {
            count = 1;
            pricesboost = 40;
        }
        // The call is made even when no button name matched, and then it uses the last stored
        // count and price.
        GetComponent<RewardManager>().BuyBoost(boostType, pricesboost, count);
    }
    #endregion
}
