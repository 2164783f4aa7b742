/*
 * Turns a click on a map chest into one of two reward popups. Start caches two children of the
 * Canvas, a gift screen and a claim screen. OpenChestGift picks the chest from this GameObject's
 * name and compares the saved lastOpenedLevel with that chest's level. It then either configures
 * the claim screen, or shows the gift screen with a "complete level N" line that TextLocalization
 * writes in the saved language. OnMouseDown is the click entry point and does nothing while an
 * object tagged UI is active. OnEnable separately starts the chest's Animator and arrow when the
 * saved level matches an entry in MapScreen.chestOpenLevel.
 */
using System.Collections.Generic;
using UnityEngine;
/// <summary>
/// One instance sits on each chest object, and every instance runs the same code, so the chest's
/// identity comes only from its GameObject name. A click does anything only when that name is
/// exactly one of Chest1 to Chest68; any other name falls through to the empty default case.
/// </summary>
public class ChestMap : MonoBehaviour
{
    /// <summary>
    /// Both fields are filled in Start and used on every branch of OpenChestGift, so a click must
    /// not arrive before Start has run. If the Canvas lacks a child with either name,
    /// Transform.Find returns null, reading .gameObject on it throws inside Start, and the fields
    /// stay unset.
    /// </summary>
    private GameObject GiftScreen, claimScreen;
    /// <summary>
    /// Level number shown in the gift screen's message for the chest last opened. OpenChestGift
    /// sets it at the top of each case, before the branch, so both the claim and the gift paths see
    /// the same value. In every case it is exactly one more than the lastOpenedLevel threshold,
    /// e.g. Chest1 sets 9 and tests for 8.
    /// </summary>
    public int claimlevel;
    // Start is called before the first frame update
    void Start()
    {
        // GameObject.Find only returns an active object, so the Canvas has to be active when Start
        // runs. Transform.Find also reaches inactive children, which lets both screens start
        // hidden in the scene and be switched on later with SetActive(true).
        GiftScreen = GameObject.Find("Canvas").transform.Find("ChestGift").gameObject;
        claimScreen = GameObject.Find("Canvas").transform.Find("Claimscreen").gameObject;
    }
    /// <summary>
    /// Static, so a single copy is shared by every ChestMap instance. It maps each name "ChestN" to
    /// N for N from 1 to 68, the same names the switch in OpenChestGift handles.
    /// </summary>
    private static Dictionary<string, int> chestIndexes = new Dictionary<string, int>() { { "Chest1", 1 }, { "Chest2", 2 }, { "Chest3", 3 }, { "Chest4", 4 }, { "Chest5", 5 }, { "Chest6", 6 }, { "Chest7", 7 }, { "Chest8", 8 }, { "Chest9", 9 }, { "Chest10", 10 }, { "Chest11", 11 }, { "Chest12", 12 }, { "Chest13", 13 }, { "Chest14", 14 }, { "Chest15", 15 }, { "Chest16", 16 }, { "Chest17", 17 }, { "Chest18", 18 }, { "Chest19", 19 }, { "Chest20", 20 }, { "Chest21", 21 }, { "Chest22", 22 }, { "Chest23", 23 }, { "Chest24", 24 }, { "Chest25", 25 }, { "Chest26", 26 }, { "Chest27", 27 }, { "Chest28", 28 }, { "Chest29", 29 }, { "Chest30", 30 }, { "Chest31", 31 }, { "Chest32", 32 }, { "Chest33", 33 }, { "Chest34", 34 }, { "Chest35", 35 }, { "Chest36", 36 }, { "Chest37", 37 }, { "Chest38", 38 }, { "Chest39", 39 }, { "Chest40", 40 }, { "Chest41", 41 }, { "Chest42", 42 }, { "Chest43", 43 }, { "Chest44", 44 }, { "Chest45", 45 }, { "Chest46", 46 }, { "Chest47", 47 }, { "Chest48", 48 }, { "Chest49", 49 }, { "Chest50", 50 }, { "Chest51", 51 }, { "Chest52", 52 }, { "Chest53", 53 }, { "Chest54", 54 }, { "Chest55", 55 }, { "Chest56", 56 }, { "Chest57", 57 }, { "Chest58", 58 }, { "Chest59", 59 }, { "Chest60", 60 }, { "Chest61", 61 }, { "Chest62", 62 }, { "Chest63", 63 }, { "Chest64", 64 }, { "Chest65", 65 }, { "Chest66", 66 }, { "Chest67", 67 }, { "Chest68", 68 } };

    /// <summary>
    /// Holds the same 68 name-to-number pairs as chestIndexes, written one entry per line. It is
    /// also static and shared by all chests.
    /// </summary>
    static Dictionary<string, int> chestNumbers = new Dictionary<string, int>()
    {
        {"Chest1",1},
                {"Chest2",2},
                {"Chest3",3},
                {"Chest4",4},
                {"Chest5",5},
                {"Chest6",6},
                {"Chest7",7},
                {"Chest8",8},
                {"Chest9",9},
                {"Chest10",10},
                {"Chest11",11},
                {"Chest12",12},
                {"Chest13",13},
                {"Chest14",14},
                {"Chest15",15},
                {"Chest16",16},
                {"Chest17",17},
                {"Chest18",18},
                {"Chest19",19},
                {"Chest20",20},
                {"Chest21",21},
                {"Chest22",22},
                {"Chest23",23},
                {"Chest24",24},
                {"Chest25",25},
                {"Chest26",26},
                {"Chest27",27},
                {"Chest28",28},
                {"Chest29",29},
                {"Chest30",30},
                {"Chest31",31},
                {"Chest32",32},
                {"Chest33",33},
                {"Chest34",34},
                {"Chest35",35},
                {"Chest36",36},
                {"Chest37",37},
                {"Chest38",38},
                {"Chest39",39},
                {"Chest40",40},
                {"Chest41",41},
                {"Chest42",42},
                {"Chest43",43},
                {"Chest44",44},
                {"Chest45",45},
                {"Chest46",46},
                {"Chest47",47},
                {"Chest48",48},
                {"Chest49",49},
                {"Chest50",50},
                {"Chest51",51},
                {"Chest52",52},
                {"Chest53",53},
                {"Chest54",54},
                {"Chest55",55},
                {"Chest56",56},
                {"Chest57",57},
                {"Chest58",58},
                {"Chest59",59},
                {"Chest60",60},
                {"Chest61",61},
                {"Chest62",62},
                {"Chest63",63},
                {"Chest64",64},
                {"Chest65",65},
                {"Chest66",66},
                {"Chest67",67},
                {"Chest68",68},
    };
    // Update is called once per frame
    void Update()
    {
           
    }
    /// <summary>
    /// Unity calls this when the mouse button is pressed over this object's Collider, so the chest
    /// object needs a Collider for clicks to reach it.
    /// </summary>
    void OnMouseDown()
    {
        // Null unless some active object carries the UI tag.
        GameObject openPopup = null;

        // FindWithTag only returns active objects. Any visible popup tagged UI therefore blocks
        // the click, while a hidden one does not.
        if (GameObject.FindWithTag("UI") != null)
        {
            openPopup = GameObject.FindWithTag("UI");
        }
        // With no blocking popup the click goes through. The sound plays first and then the chest
        // is opened. When a popup is blocking, the click is ignored: no sound plays and no screen
        // opens.
        if (openPopup == null)
        {

            // Goes through the SoundBase singleton's own AudioSource. PlayOneShot lets the click
            // overlap any clip that source is already playing instead of cutting it off.
            SoundBase.Instance.GetComponent<AudioSource>().PlayOneShot(SoundBase.Instance.click);
            OpenChestGift(0, 0, 0, 0, 0);
        }
    }



    void OnPress(bool press)
    {
        if (!press)
        {

        }
        else
        {

        }
    }
    /// <summary>
    /// Runs whenever the chest object becomes active, which in Unity comes before Start on the
    /// first activation. For that reason it touches only this object and its children, not the two
    /// cached screens.
    /// </summary>
    void OnEnable()
    {

        // Scans the whole MapScreen.chestOpenLevel collection. Only the effect of a match matters,
        // so a duplicate entry just repeats the same two calls.
        foreach (int openLevel in MapScreen.chestOpenLevel)
        {

            // PlayerPrefs.GetInt returns 0 when the key has never been saved, so a fresh profile
            // matches only a list entry of 0. For example, with lastOpenedLevel saved as 8 and 8
            // in the list, the arrow and animation switch on. Nothing is turned off on a miss, so
            // an arrow already shown stays on until something else hides it.
            if (PlayerPrefs.GetInt("lastOpenedLevel") == openLevel)
            {
                // Starts the chest's animation. GetComponent returns null if the object has no
                // Animator, and then this line throws.
                gameObject.GetComponent<Animator>().enabled = true;
                // The child named ChestArrowOpen must exist under this chest, because Find returns
                // null for a missing child and .gameObject would then throw.
                gameObject.transform.Find("ChestArrowOpen").gameObject.SetActive(true);
            }
            else
            {

            }
        }

    }

    /// <summary>
    /// Chooses the chest by this GameObject's name and branches on the saved progress. If
    /// lastOpenedLevel is at least claimlevel minus one, it activates the claim screen and calls
    /// its ChestGift with the last two arguments set to 1. Otherwise it activates the gift screen,
    /// calls its ChestGift with those two set to 0, turns its Label on and lets TextLocalization
    /// fill it in. After the branch, each case writes reward labels into the claim screen's
    /// ChestGift. Cases whose third argument is not 4 also move two of the gift screen's reward
    /// objects.
    /// </summary>
    public void OpenChestGift(int chest, int reward1, int reward2, int buttons, int icons)
    {
        // Relies on exact, case-sensitive name matches. A renamed or duplicated chest such as
        // "Chest1 (1)" reaches default and nothing opens.
        switch (gameObject.name)
        {
            // Worked case: claimlevel is 9 and the threshold is 8. With lastOpenedLevel 8 or more,
            // the claim screen opens with (1, 1, 4, 1, 1). With 7 or less, the gift screen opens
            // with (1, 1, 4, 0, 0) and asks for level 9.
            case "Chest1":
                // Set before the branch so that TextLocalization receives it on the gift path.
                claimlevel = 9;
                // Read fresh on each click, so progress saved since the last click takes effect at
                // once. An unsaved key reads as 0, which always takes the gift path.
                if (PlayerPrefs.GetInt("lastOpenedLevel") >= 8)
                {
                    // The claim screen is switched on before its ChestGift is configured. The gift
                    // screen is not hidden here, so it keeps whatever state it already had.
                    claimScreen.gameObject.SetActive(true);
                    // For the claim screen, the last two arguments are always 1; the gift path
                    // passes 0 for the same chest and reward values.
                    claimScreen.GetComponent<ChestGift>().OpenChestGift(1, 1, 4, 1, 1);
                }
                else
                {
                    // The gift path mirrors the claim path with the other cached screen.
                    GiftScreen.gameObject.SetActive(true);
                    GiftScreen.GetComponent<ChestGift>().OpenChestGift(1, 1, 4, 0, 0);
                    // Turned on every time because the Chest20 claim path turns this same Label
                    // off. Without this line a later gift popup could show no message.
                    GiftScreen.transform.Find("Image").transform.Find("Label").gameObject.SetActive(true);
                    // Runs after the Label is active and writes the message text into it.
                    TextLocalization(claimlevel);
                }

                // Reward slot 1 is labelled through its "etiket" child, and slots 2 and 3 through
                // a direct "Text" child, so each slot's hierarchy must match. The string comes
                // back from Lean Localization's lookup of the phrase name "6 hrs". The write sits
                // after the branch, so it targets the claim screen's ChestGift even when the gift
                // screen was the one shown.
                claimScreen.GetComponent<ChestGift>().reward1[1].transform.Find("etiket").transform.Find("Text").GetComponent<UnityEngine.UI.Text>().text = Lean.LeanLocalization.GetTranslationText("6 hrs");

                break;
            // Chest2 asks for level 16. A saved level of 15 or more opens the claim screen with
            // (2, 2, 4, 1, 1); otherwise the gift screen opens with (2, 2, 4, 0, 0).
            case "Chest2":
                claimlevel = 16;
                if (PlayerPrefs.GetInt("lastOpenedLevel") >= 15)
                {
                    claimScreen.gameObject.SetActive(true);
                    claimScreen.GetComponent<ChestGift>().OpenChestGift(2, 2, 4, 1, 1);

                }
                else
                {
                    GiftScreen.gameObject.SetActive(true);
                    GiftScreen.GetComponent<ChestGift>().OpenChestGift(2, 2, 4, 0, 0);
                    GiftScreen.transform.Find("Image").transform.Find("Label").gameObject.SetActive(true);
                    TextLocalization(claimlevel);
                }
                // Slots 2 and 3 take a plain "+N" string with no translation lookup. Here it is
                // reward1 slot 2, matching the second argument 2.
                claimScreen.GetComponent<ChestGift>().reward1[2].transform.Find("Text").GetComponent<UnityEngine.UI.Text>().text = "+1";
                break;
            // Chest3 asks for level 23, with a threshold of 22, and passes (3, 3, 4). The label
            // afterwards goes to reward1 slot 3, matching the second argument.
            case "Chest3":
                claimlevel = 23;
                if (PlayerPrefs.GetInt("lastOpenedLevel") >= 22)
                {
                    claimScreen.gameObject.SetActive(true);
                    claimScreen.GetComponent<ChestGift>().OpenChestGift(3, 3, 4, 1, 1);


                }
                else
                {
                    GiftScreen.gameObject.SetActive(true);
                    GiftScreen.GetComponent<ChestGift>().OpenChestGift(3, 3, 4, 0, 0);
                    GiftScreen.transform.Find("Image").transform.Find("Label").gameObject.SetActive(true);
                    TextLocalization(claimlevel);
                }
                claimScreen.GetComponent<ChestGift>().reward1[3].transform.Find("Text").GetComponent<UnityEngine.UI.Text>().text = "+1";
                break;
            // Chest4 asks for level 31 and claims from a saved level of 30. It passes (4, 2, 4),
            // so the +2 label lands in reward1 slot 2.
            case "Chest4":
                claimlevel = 31;
                if (PlayerPrefs.GetInt("lastOpenedLevel") >= 30)
                {
                    claimScreen.gameObject.SetActive(true);
                    claimScreen.GetComponent<ChestGift>().OpenChestGift(4, 2, 4, 1, 1);
                }
                else
                {
                    GiftScreen.gameObject.SetActive(true);
                    GiftScreen.GetComponent<ChestGift>().OpenChestGift(4, 2, 4, 0, 0);
                    GiftScreen.transform.Find("Image").transform.Find("Label").gameObject.SetActive(true);
                    TextLocalization(claimlevel);
                }
                claimScreen.GetComponent<ChestGift>().reward1[2].transform.Find("Text").GetComponent<UnityEngine.UI.Text>().text = "+2";
                break;
            // Chest5 asks for level 38, with a threshold of 37, and passes (5, 3, 4). Reward1 slot
            // 3 reads +1.
            case "Chest5":
                claimlevel = 38;
                if (PlayerPrefs.GetInt("lastOpenedLevel") >= 37)
                {
                    claimScreen.gameObject.SetActive(true);
                    claimScreen.GetComponent<ChestGift>().OpenChestGift(5, 3, 4, 1, 1);

                }
                else
                {
                    GiftScreen.gameObject.SetActive(true);
                    GiftScreen.GetComponent<ChestGift>().OpenChestGift(5, 3, 4, 0, 0);
                    GiftScreen.transform.Find("Image").transform.Find("Label").gameObject.SetActive(true);
                    TextLocalization(claimlevel);
                }
                claimScreen.GetComponent<ChestGift>().reward1[3].transform.Find("Text").GetComponent<UnityEngine.UI.Text>().text = "+1";
                break;
            // Chest6 asks for level 61 and claims at 60. With (6, 2, 4), reward1 slot 2 reads +1.
            case "Chest6":
                claimlevel = 61;
                if (PlayerPrefs.GetInt("lastOpenedLevel") >= 60)
                {
                    claimScreen.gameObject.SetActive(true);
                    claimScreen.GetComponent<ChestGift>().OpenChestGift(6, 2, 4, 1, 1);
                }
                else
                {
                    GiftScreen.gameObject.SetActive(true);
                    GiftScreen.GetComponent<ChestGift>().OpenChestGift(6, 2, 4, 0, 0);
                    GiftScreen.transform.Find("Image").transform.Find("Label").gameObject.SetActive(true);
                    TextLocalization(claimlevel);
                }
                claimScreen.GetComponent<ChestGift>().reward1[2].transform.Find("Text").GetComponent<UnityEngine.UI.Text>().text = "+1";
                break;
            // Chest7 asks for level 91 and claims at 90. With (7, 3, 4), reward1 slot 3 reads +2.
            case "Chest7":
                claimlevel = 91;
                if (PlayerPrefs.GetInt("lastOpenedLevel") >= 90)
                {
                    claimScreen.gameObject.SetActive(true);
                    claimScreen.GetComponent<ChestGift>().OpenChestGift(7, 3, 4, 1, 1);

                }
                else
                {
                    GiftScreen.gameObject.SetActive(true);
                    GiftScreen.GetComponent<ChestGift>().OpenChestGift(7, 3, 4, 0, 0);
                    GiftScreen.transform.Find("Image").transform.Find("Label").gameObject.SetActive(true);
                    TextLocalization(claimlevel);
                }
                claimScreen.GetComponent<ChestGift>().reward1[3].transform.Find("Text").GetComponent<UnityEngine.UI.Text>().text = "+2";
                break;
            // Chest8 asks for level 121 and claims at 120. With (8, 1, 4), reward1 slot 1 gets the
            // translated "2 hrs" through its "etiket" child.
            case "Chest8":
                claimlevel = 121;
                if (PlayerPrefs.GetInt("lastOpenedLevel") >= 120)
                {
                    claimScreen.gameObject.SetActive(true);
                    claimScreen.GetComponent<ChestGift>().OpenChestGift(8, 1, 4, 1, 1);

                }
                else
                {
                    GiftScreen.gameObject.SetActive(true);
                    GiftScreen.GetComponent<ChestGift>().OpenChestGift(8, 1, 4, 0, 0);
                    GiftScreen.transform.Find("Image").transform.Find("Label").gameObject.SetActive(true);
                    TextLocalization(claimlevel);
                }
                claimScreen.GetComponent<ChestGift>().reward1[1].transform.Find("etiket").transform.Find("Text").GetComponent<UnityEngine.UI.Text>().text = Lean.LeanLocalization.GetTranslationText("2 hrs");
                break;
            // Chest9 asks for level 151 and claims at 150. With (9, 2, 4), reward1 slot 2 reads
            // +1.
            case "Chest9":
                claimlevel = 151;
                if (PlayerPrefs.GetInt("lastOpenedLevel") >= 150)
                {
                    claimScreen.gameObject.SetActive(true);
                    claimScreen.GetComponent<ChestGift>().OpenChestGift(9, 2, 4, 1, 1);

                }
                else
                {
                    GiftScreen.gameObject.SetActive(true);
                    GiftScreen.GetComponent<ChestGift>().OpenChestGift(9, 2, 4, 0, 0);
                    GiftScreen.transform.Find("Image").transform.Find("Label").gameObject.SetActive(true);
                    TextLocalization(claimlevel);
                }

                claimScreen.GetComponent<ChestGift>().reward1[2].transform.Find("Text").GetComponent<UnityEngine.UI.Text>().text = "+1";
                break;
            // Chest10 asks for level 181 and claims at 180. With (10, 3, 4), reward1 slot 3 reads
            // +1.
            case "Chest10":
                claimlevel = 181;
                if (PlayerPrefs.GetInt("lastOpenedLevel") >= 180)
                {
                    claimScreen.gameObject.SetActive(true);
                    claimScreen.GetComponent<ChestGift>().OpenChestGift(10, 3, 4, 1, 1);

                }
                else
                {
                    GiftScreen.gameObject.SetActive(true);
                    GiftScreen.GetComponent<ChestGift>().OpenChestGift(10, 3, 4, 0, 0);
                    GiftScreen.transform.Find("Image").transform.Find("Label").gameObject.SetActive(true);
                    TextLocalization(claimlevel);
                }
                claimScreen.GetComponent<ChestGift>().reward1[3].transform.Find("Text").GetComponent<UnityEngine.UI.Text>().text = "+1";
                break;
            // Chest11 asks for level 211 and claims at 210. With (11, 2, 4), reward1 slot 2 reads
            // +2.
            case "Chest11":
                claimlevel = 211;
                if (PlayerPrefs.GetInt("lastOpenedLevel") >= 210)
                {
                    claimScreen.gameObject.SetActive(true);
                    claimScreen.GetComponent<ChestGift>().OpenChestGift(11, 2, 4, 1, 1);

                }
                else
                {
                    GiftScreen.gameObject.SetActive(true);
                    GiftScreen.GetComponent<ChestGift>().OpenChestGift(11, 2, 4, 0, 0);
                    GiftScreen.transform.Find("Image").transform.Find("Label").gameObject.SetActive(true);
                    TextLocalization(claimlevel);
                }
                claimScreen.GetComponent<ChestGift>().reward1[2].transform.Find("Text").GetComponent<UnityEngine.UI.Text>().text = "+2";
                break;
            // Chest12 asks for level 241 and claims at 240. With (12, 3, 4), reward1 slot 3 reads
            // +1.
            case "Chest12":
                claimlevel = 241;
                if (PlayerPrefs.GetInt("lastOpenedLevel") >= 240)
                {
                    claimScreen.gameObject.SetActive(true);
                    claimScreen.GetComponent<ChestGift>().OpenChestGift(12, 3, 4, 1, 1);

                }
                else
                {
                    GiftScreen.gameObject.SetActive(true);
                    GiftScreen.GetComponent<ChestGift>().OpenChestGift(12, 3, 4, 0, 0);
                    GiftScreen.transform.Find("Image").transform.Find("Label").gameObject.SetActive(true);
                    TextLocalization(claimlevel);
                }
                claimScreen.GetComponent<ChestGift>().reward1[3].transform.Find("Text").GetComponent<UnityEngine.UI.Text>().text = "+1";
                break;
            // Chest13 asks for level 276 and claims at 275. With (13, 1, 4), reward1 slot 1 gets
            // the translated "2 hrs".
            case "Chest13":
                claimlevel = 276;
                if (PlayerPrefs.GetInt("lastOpenedLevel") >= 275)
                {
                    claimScreen.gameObject.SetActive(true);
                    claimScreen.GetComponent<ChestGift>().OpenChestGift(13, 1, 4, 1, 1);

                }
                else
                {
                    GiftScreen.gameObject.SetActive(true);
                    GiftScreen.GetComponent<ChestGift>().OpenChestGift(13, 1, 4, 0, 0);
                    GiftScreen.transform.Find("Image").transform.Find("Label").gameObject.SetActive(true);
                    TextLocalization(claimlevel);
                }
                claimScreen.GetComponent<ChestGift>().reward1[1].transform.Find("etiket").transform.Find("Text").GetComponent<UnityEngine.UI.Text>().text = Lean.LeanLocalization.GetTranslationText("2 hrs");
                break;
            // Chest14 asks for level 311 and claims at 310. With (14, 2, 4), reward1 slot 2 reads
            // +2.
            case "Chest14":
                claimlevel = 311;
                if (PlayerPrefs.GetInt("lastOpenedLevel") >= 310)
                {
                    claimScreen.gameObject.SetActive(true);
                    claimScreen.GetComponent<ChestGift>().OpenChestGift(14, 2, 4, 1, 1);

                }
                else
                {
                    GiftScreen.gameObject.SetActive(true);
                    GiftScreen.GetComponent<ChestGift>().OpenChestGift(14, 2, 4, 0, 0);
                    GiftScreen.transform.Find("Image").transform.Find("Label").gameObject.SetActive(true);
                    TextLocalization(claimlevel);
                }
                claimScreen.GetComponent<ChestGift>().reward1[2].transform.Find("Text").GetComponent<UnityEngine.UI.Text>().text = "+2";
                break;
            // Chest15 asks for level 351 and claims at 350. With (15, 1, 4), reward1 slot 1 gets
            // the translated "1 hrs".
            case "Chest15":
                claimlevel = 351;
                if (PlayerPrefs.GetInt("lastOpenedLevel") >= 350)
                {
                    claimScreen.gameObject.SetActive(true);
                    claimScreen.GetComponent<ChestGift>().OpenChestGift(15, 1, 4, 1, 1);

                }
                else
                {
                    GiftScreen.gameObject.SetActive(true);
                    GiftScreen.GetComponent<ChestGift>().OpenChestGift(15, 1, 4, 0, 0);
                    GiftScreen.transform.Find("Image").transform.Find("Label").gameObject.SetActive(true);
                    TextLocalization(claimlevel);
                }
                claimScreen.GetComponent<ChestGift>().reward1[1].transform.Find("etiket").transform.Find("Text").GetComponent<UnityEngine.UI.Text>().text = Lean.LeanLocalization.GetTranslationText("1 hrs");
                break;
            // Chest16 is the first two-reward case. Its third argument is 3 instead of 4, and it
            // asks for level 391 with a threshold of 390. Both reward1 slot 2 and reward2 slot 3
            // are labelled +1. The same two slots on the gift screen are then placed side by side.
            case "Chest16":
                claimlevel = 391;
                if (PlayerPrefs.GetInt("lastOpenedLevel") >= 390)
                {
                    claimScreen.gameObject.SetActive(true);
                    claimScreen.GetComponent<ChestGift>().OpenChestGift(16, 2, 3, 1, 1);
                }
                else
                {
                    GiftScreen.gameObject.SetActive(true);
                    GiftScreen.GetComponent<ChestGift>().OpenChestGift(16, 2, 3, 0, 0);
                    GiftScreen.transform.Find("Image").transform.Find("Label").gameObject.SetActive(true);
                    TextLocalization(claimlevel);
                }
                claimScreen.GetComponent<ChestGift>().reward1[2].transform.Find("Text").GetComponent<UnityEngine.UI.Text>().text = "+1";
                // Only cases whose third argument is not 4 write into reward2. The slot used
                // equals that argument, here 3.
                claimScreen.GetComponent<ChestGift>().reward2[3].transform.Find("Text").GetComponent<UnityEngine.UI.Text>().text = "+1";
                // Places the gift screen's reward1 slot 2 at x -127 and its reward2 slot 3 at x
                // 127, both at y -95, so the pair sits symmetrically about the centre. These
                // positions are written on both paths, after ChestGift has been configured.
                GiftScreen.GetComponent<ChestGift>().reward1[2].GetComponent<RectTransform>().localPosition = new Vector3(-127, -95, 0);
                GiftScreen.GetComponent<ChestGift>().reward2[3].GetComponent<RectTransform>().localPosition = new Vector3(127, -95, 0);
                break;
            // Chest17 asks for level 431 and claims at 430. With (17, 1, 4), reward1 slot 1 gets
            // the translated "1 hrs".
            case "Chest17":
                claimlevel = 431;
                if (PlayerPrefs.GetInt("lastOpenedLevel") >= 430)
                {
                    claimScreen.gameObject.SetActive(true);
                    claimScreen.GetComponent<ChestGift>().OpenChestGift(17, 1, 4, 1, 1);
                }
                else
                {
                    GiftScreen.gameObject.SetActive(true);
                    GiftScreen.GetComponent<ChestGift>().OpenChestGift(17, 1, 4, 0, 0);
                    GiftScreen.transform.Find("Image").transform.Find("Label").gameObject.SetActive(true);
                    TextLocalization(claimlevel);
                }
                claimScreen.GetComponent<ChestGift>().reward1[1].transform.Find("etiket").transform.Find("Text").GetComponent<UnityEngine.UI.Text>().text = Lean.LeanLocalization.GetTranslationText("1 hrs");
                break;
            // Chest18 asks for level 471 and claims at 470. With (18, 3, 4), reward1 slot 3 reads
            // +2.
            case "Chest18":
                claimlevel = 471;
                if (PlayerPrefs.GetInt("lastOpenedLevel") >= 470)
                {
                    claimScreen.gameObject.SetActive(true);
                    claimScreen.GetComponent<ChestGift>().OpenChestGift(18, 3, 4, 1, 1);

                }
                else
                {
                    GiftScreen.gameObject.SetActive(true);
                    GiftScreen.GetComponent<ChestGift>().OpenChestGift(18, 3, 4, 0, 0);
                    GiftScreen.transform.Find("Image").transform.Find("Label").gameObject.SetActive(true);
                    TextLocalization(claimlevel);
                }
                claimScreen.GetComponent<ChestGift>().reward1[3].transform.Find("Text").GetComponent<UnityEngine.UI.Text>().text = "+2";
                break;
            // Chest19 asks for level 511 and claims at 510. With (19, 2, 4), reward1 slot 2 reads
            // +2.
            case "Chest19":
                claimlevel = 511;
                if (PlayerPrefs.GetInt("lastOpenedLevel") >= 510)
                {
                    claimScreen.gameObject.SetActive(true);
                    claimScreen.GetComponent<ChestGift>().OpenChestGift(19, 2, 4, 1, 1);

                }
                else
                {
                    GiftScreen.gameObject.SetActive(true);
                    GiftScreen.GetComponent<ChestGift>().OpenChestGift(19, 2, 4, 0, 0);
                    GiftScreen.transform.Find("Image").transform.Find("Label").gameObject.SetActive(true);
                    TextLocalization(claimlevel);
                }
                claimScreen.GetComponent<ChestGift>().reward1[2].transform.Find("Text").GetComponent<UnityEngine.UI.Text>().text = "+2";
                break;
            // Chest20 asks for level 556 and claims at 555, passing (20, 1, 4). Its claim path
            // differs from every other case: it configures the gift screen too.
            case "Chest20":
                claimlevel = 556;
                if (PlayerPrefs.GetInt("lastOpenedLevel") >= 555)
                {
                    claimScreen.gameObject.SetActive(true);
                    claimScreen.GetComponent<ChestGift>().OpenChestGift(20, 1, 4, 1, 1);
                    // In this case only, the gift screen's ChestGift also receives the claim-style
                    // flags (1, 1). The gift screen itself is not activated here.
                    GiftScreen.GetComponent<ChestGift>().OpenChestGift(20, 1, 4, 1, 1);
                    GiftScreen.transform.Find("Image").transform.Find("Label").gameObject.SetActive(false);
                }
                else
                {
                    GiftScreen.gameObject.SetActive(true);
                    GiftScreen.GetComponent<ChestGift>().OpenChestGift(20, 1, 4, 0, 0);
                    GiftScreen.transform.Find("Image").transform.Find("Label").gameObject.SetActive(true);
                    TextLocalization(claimlevel);
                }
                claimScreen.GetComponent<ChestGift>().reward1[1].transform.Find("etiket").transform.Find("Text").GetComponent<UnityEngine.UI.Text>().text = Lean.LeanLocalization.GetTranslationText("2 hrs");
                break;
            // Chest21 asks for level 601 and claims at 600, passing (21, 2, 3). Reward1 slot 2
            // reads +2, reward2 slot 3 reads +1, and both are placed on the gift screen.
            case "Chest21":
                claimlevel = 601;
                if (PlayerPrefs.GetInt("lastOpenedLevel") >= 600)
                {
                    claimScreen.gameObject.SetActive(true);
                    claimScreen.GetComponent<ChestGift>().OpenChestGift(21, 2, 3, 1, 1);

                }
                else
                {
                    GiftScreen.gameObject.SetActive(true);
                    GiftScreen.GetComponent<ChestGift>().OpenChestGift(21, 2, 3, 0, 0);
                    GiftScreen.transform.Find("Image").transform.Find("Label").gameObject.SetActive(true);
                    TextLocalization(claimlevel);
                }
                claimScreen.GetComponent<ChestGift>().reward1[2].transform.Find("Text").GetComponent<UnityEngine.UI.Text>().text = "+2";
                claimScreen.GetComponent<ChestGift>().reward2[3].transform.Find("Text").GetComponent<UnityEngine.UI.Text>().text = "+1";
                GiftScreen.GetComponent<ChestGift>().reward1[2].GetComponent<RectTransform>().localPosition = new Vector3(-127, -95, 0);
                GiftScreen.GetComponent<ChestGift>().reward2[3].GetComponent<RectTransform>().localPosition = new Vector3(127, -95, 0);
                break;
            // Chest22 asks for level 646 and claims at 645. It pairs the time label "1 hrs" in
            // reward1 slot 1 with +1 in reward2 slot 2.
            case "Chest22":
                claimlevel = 646;
                if (PlayerPrefs.GetInt("lastOpenedLevel") >= 645)
                {
                    claimScreen.gameObject.SetActive(true);
                    // Here the paired rewards are reward1 slot 1 and reward2 slot 2, so those two
                    // are the ones labelled and positioned, as in Chest27, Chest38 and Chest54.
                    claimScreen.GetComponent<ChestGift>().OpenChestGift(22, 1, 2, 1, 1);
                }
                else
                {
                    GiftScreen.gameObject.SetActive(true);
                    GiftScreen.GetComponent<ChestGift>().OpenChestGift(22, 1, 2, 0, 0);
                    GiftScreen.transform.Find("Image").transform.Find("Label").gameObject.SetActive(true);
                    TextLocalization(claimlevel);
                }

                claimScreen.GetComponent<ChestGift>().reward1[1].transform.Find("etiket").transform.Find("Text").GetComponent<UnityEngine.UI.Text>().text = Lean.LeanLocalization.GetTranslationText("1 hrs");
                claimScreen.GetComponent<ChestGift>().reward2[2].transform.Find("Text").GetComponent<UnityEngine.UI.Text>().text = "+1";
                GiftScreen.GetComponent<ChestGift>().reward1[1].GetComponent<RectTransform>().localPosition = new Vector3(-127, -95, 0);
                GiftScreen.GetComponent<ChestGift>().reward2[2].GetComponent<RectTransform>().localPosition = new Vector3(127, -95, 0);
                break;
            // Chest23 asks for level 691 and claims at 690. With (23, 3, 4), reward1 slot 3 reads
            // +2.
            case "Chest23":
                claimlevel = 691;
                if (PlayerPrefs.GetInt("lastOpenedLevel") >= 690)
                {
                    claimScreen.gameObject.SetActive(true);
                    claimScreen.GetComponent<ChestGift>().OpenChestGift(23, 3, 4, 1, 1);

                }
                else
                {
                    GiftScreen.gameObject.SetActive(true);
                    GiftScreen.GetComponent<ChestGift>().OpenChestGift(23, 3, 4, 0, 0);
                    GiftScreen.transform.Find("Image").transform.Find("Label").gameObject.SetActive(true);
                    TextLocalization(claimlevel);
                }
                claimScreen.GetComponent<ChestGift>().reward1[3].transform.Find("Text").GetComponent<UnityEngine.UI.Text>().text = "+2";
                break;
            // Chest24 asks for level 736 and claims at 735. With (24, 1, 4), reward1 slot 1 gets
            // the translated "3 hrs".
            case "Chest24":
                claimlevel = 736;
                if (PlayerPrefs.GetInt("lastOpenedLevel") >= 735)
                {
                    claimScreen.gameObject.SetActive(true);
                    claimScreen.GetComponent<ChestGift>().OpenChestGift(24, 1, 4, 1, 1);

                }
                else
                {
                    GiftScreen.gameObject.SetActive(true);
                    GiftScreen.GetComponent<ChestGift>().OpenChestGift(24, 1, 4, 0, 0);
                    GiftScreen.transform.Find("Image").transform.Find("Label").gameObject.SetActive(true);
                    TextLocalization(claimlevel);
                }
                claimScreen.GetComponent<ChestGift>().reward1[1].transform.Find("etiket").transform.Find("Text").GetComponent<UnityEngine.UI.Text>().text = Lean.LeanLocalization.GetTranslationText("3 hrs");
                break;
            // Chest25 asks for level 781 and claims at 780. With (25, 2, 4), reward1 slot 2 reads
            // +2.
            case "Chest25":
                claimlevel = 781;
                if (PlayerPrefs.GetInt("lastOpenedLevel") >= 780)
                {
                    claimScreen.gameObject.SetActive(true);
                    claimScreen.GetComponent<ChestGift>().OpenChestGift(25, 2, 4, 1, 1);

                }
                else
                {
                    GiftScreen.gameObject.SetActive(true);
                    GiftScreen.GetComponent<ChestGift>().OpenChestGift(25, 2, 4, 0, 0);
                    GiftScreen.transform.Find("Image").transform.Find("Label").gameObject.SetActive(true);
                    TextLocalization(claimlevel);
                }
                claimScreen.GetComponent<ChestGift>().reward1[2].transform.Find("Text").GetComponent<UnityEngine.UI.Text>().text = "+2";
                break;
            // Chest26 asks for level 826 and claims at 825, passing (26, 2, 3). Reward1 slot 2
            // reads +1 and reward2 slot 3 reads +2, placed at x -127 and 127.
            case "Chest26":
                claimlevel = 826;
                if (PlayerPrefs.GetInt("lastOpenedLevel") >= 825)
                {
                    claimScreen.gameObject.SetActive(true);
                    claimScreen.GetComponent<ChestGift>().OpenChestGift(26, 2, 3, 1, 1);
                }
                else
                {
                    GiftScreen.gameObject.SetActive(true);
                    GiftScreen.GetComponent<ChestGift>().OpenChestGift(26, 2, 3, 0, 0);
                    GiftScreen.transform.Find("Image").transform.Find("Label").gameObject.SetActive(true);
                    TextLocalization(claimlevel);
                }
                claimScreen.GetComponent<ChestGift>().reward1[2].transform.Find("Text").GetComponent<UnityEngine.UI.Text>().text = "+1";
                claimScreen.GetComponent<ChestGift>().reward2[3].transform.Find("Text").GetComponent<UnityEngine.UI.Text>().text = "+2";
                GiftScreen.GetComponent<ChestGift>().reward1[2].GetComponent<RectTransform>().localPosition = new Vector3(-127, -95, 0);
                GiftScreen.GetComponent<ChestGift>().reward2[3].GetComponent<RectTransform>().localPosition = new Vector3(127, -95, 0);
                break;
            // Chest27 asks for level 871 and claims at 870. Reward1 slot 1 gets the translated "2
            // hrs" and reward2 slot 2 reads +2.
            case "Chest27":
                claimlevel = 871;
                if (PlayerPrefs.GetInt("lastOpenedLevel") >= 870)
                {
                    claimScreen.gameObject.SetActive(true);
                    claimScreen.GetComponent<ChestGift>().OpenChestGift(27, 1, 2, 1, 1);

                }
                else
                {
                    GiftScreen.gameObject.SetActive(true);
                    GiftScreen.GetComponent<ChestGift>().OpenChestGift(27, 1, 2, 0, 0);
                    GiftScreen.transform.Find("Image").transform.Find("Label").gameObject.SetActive(true);
                    TextLocalization(claimlevel);
                }
                claimScreen.GetComponent<ChestGift>().reward1[1].transform.Find("etiket").transform.Find("Text").GetComponent<UnityEngine.UI.Text>().text = Lean.LeanLocalization.GetTranslationText("2 hrs");
                claimScreen.GetComponent<ChestGift>().reward2[2].transform.Find("Text").GetComponent<UnityEngine.UI.Text>().text = "+2";
                GiftScreen.GetComponent<ChestGift>().reward1[1].GetComponent<RectTransform>().localPosition = new Vector3(-127, -95, 0);
                GiftScreen.GetComponent<ChestGift>().reward2[2].GetComponent<RectTransform>().localPosition = new Vector3(127, -95, 0);
                break;
            // Chest28 asks for level 916 and claims at 915, passing (28, 2, 3). Reward1 slot 2
            // reads +1 and reward2 slot 3 reads +2.
            case "Chest28":
                claimlevel = 916;
                if (PlayerPrefs.GetInt("lastOpenedLevel") >= 915)
                {
                    claimScreen.gameObject.SetActive(true);
                    claimScreen.GetComponent<ChestGift>().OpenChestGift(28, 2, 3, 1, 1);

                }
                else
                {
                    GiftScreen.gameObject.SetActive(true);
                    GiftScreen.GetComponent<ChestGift>().OpenChestGift(28, 2, 3, 0, 0);
                    GiftScreen.transform.Find("Image").transform.Find("Label").gameObject.SetActive(true);
                    TextLocalization(claimlevel);
                }
                claimScreen.GetComponent<ChestGift>().reward1[2].transform.Find("Text").GetComponent<UnityEngine.UI.Text>().text = "+1";
                claimScreen.GetComponent<ChestGift>().reward2[3].transform.Find("Text").GetComponent<UnityEngine.UI.Text>().text = "+2";
                GiftScreen.GetComponent<ChestGift>().reward1[2].GetComponent<RectTransform>().localPosition = new Vector3(-127, -95, 0);
                GiftScreen.GetComponent<ChestGift>().reward2[3].GetComponent<RectTransform>().localPosition = new Vector3(127, -95, 0);
                break;
            // Chest29 asks for level 961 and claims at 960. With (29, 2, 4), reward1 slot 2 reads
            // +2.
            case "Chest29":
                claimlevel = 961;
                if (PlayerPrefs.GetInt("lastOpenedLevel") >= 960)
                {
                    claimScreen.gameObject.SetActive(true);
                    claimScreen.GetComponent<ChestGift>().OpenChestGift(29, 2, 4, 1, 1);

                }
                else
                {
                    GiftScreen.gameObject.SetActive(true);
                    GiftScreen.GetComponent<ChestGift>().OpenChestGift(29, 2, 4, 0, 0);
                    GiftScreen.transform.Find("Image").transform.Find("Label").gameObject.SetActive(true);
                    TextLocalization(claimlevel);
                }
                claimScreen.GetComponent<ChestGift>().reward1[2].transform.Find("Text").GetComponent<UnityEngine.UI.Text>().text = "+2";
                break;
            // Chest30 asks for level 1001 and claims at 1000. With (30, 1, 4), reward1 slot 1 gets
            // the translated "1 hrs".
            case "Chest30":
                claimlevel = 1001;
                if (PlayerPrefs.GetInt("lastOpenedLevel") >= 1000)
                {
                    claimScreen.gameObject.SetActive(true);
                    claimScreen.GetComponent<ChestGift>().OpenChestGift(30, 1, 4, 1, 1);
                }
                else
                {
                    GiftScreen.gameObject.SetActive(true);
                    GiftScreen.GetComponent<ChestGift>().OpenChestGift(30, 1, 4, 0, 0);
                    GiftScreen.transform.Find("Image").transform.Find("Label").gameObject.SetActive(true);
                    TextLocalization(claimlevel);
                }
                claimScreen.GetComponent<ChestGift>().reward1[1].transform.Find("etiket").transform.Find("Text").GetComponent<UnityEngine.UI.Text>().text = Lean.LeanLocalization.GetTranslationText("1 hrs");
                break;
            // Chest31 asks for level 1046 and claims at 1045. With (31, 2, 4), reward1 slot 2
            // reads +2.
            case "Chest31":
                claimlevel = 1046;
                if (PlayerPrefs.GetInt("lastOpenedLevel") >= 1045)
                {
                    claimScreen.gameObject.SetActive(true);
                    claimScreen.GetComponent<ChestGift>().OpenChestGift(31, 2, 4, 1, 1);

                }
                else
                {
                    GiftScreen.gameObject.SetActive(true);
                    GiftScreen.GetComponent<ChestGift>().OpenChestGift(31, 2, 4, 0, 0);
                    GiftScreen.transform.Find("Image").transform.Find("Label").gameObject.SetActive(true);
                    TextLocalization(claimlevel);
                }
                claimScreen.GetComponent<ChestGift>().reward1[2].transform.Find("Text").GetComponent<UnityEngine.UI.Text>().text = "+2";
                break;
            // Chest32 asks for level 1091 and claims at 1090, passing (32, 2, 3). Reward1 slot 2
            // reads +3 and reward2 slot 3 reads +1.
            case "Chest32":
                claimlevel = 1091;
                if (PlayerPrefs.GetInt("lastOpenedLevel") >= 1090)
                {
                    claimScreen.gameObject.SetActive(true);
                    claimScreen.GetComponent<ChestGift>().OpenChestGift(32, 2, 3, 1, 1);

                }
                else
                {
                    GiftScreen.gameObject.SetActive(true);
                    GiftScreen.GetComponent<ChestGift>().OpenChestGift(32, 2, 3, 0, 0);
                    GiftScreen.transform.Find("Image").transform.Find("Label").gameObject.SetActive(true);
                    TextLocalization(claimlevel);
                }
                claimScreen.GetComponent<ChestGift>().reward1[2].transform.Find("Text").GetComponent<UnityEngine.UI.Text>().text = "+3";
                claimScreen.GetComponent<ChestGift>().reward2[3].transform.Find("Text").GetComponent<UnityEngine.UI.Text>().text = "+1";
                GiftScreen.GetComponent<ChestGift>().reward1[2].GetComponent<RectTransform>().localPosition = new Vector3(-127, -95, 0);
                GiftScreen.GetComponent<ChestGift>().reward2[3].GetComponent<RectTransform>().localPosition = new Vector3(127, -95, 0);
                break;
            // Chest33 asks for level 1136 and claims at 1135. With (33, 1, 4), reward1 slot 1 gets
            // the translated "2 hrs".
            case "Chest33":
                claimlevel = 1136;
                if (PlayerPrefs.GetInt("lastOpenedLevel") >= 1135)
                {
                    claimScreen.gameObject.SetActive(true);
                    claimScreen.GetComponent<ChestGift>().OpenChestGift(33, 1, 4, 1, 1);

                }
                else
                {
                    GiftScreen.gameObject.SetActive(true);
                    GiftScreen.GetComponent<ChestGift>().OpenChestGift(33, 1, 4, 0, 0);
                    GiftScreen.transform.Find("Image").transform.Find("Label").gameObject.SetActive(true);
                    TextLocalization(claimlevel);
                }
                claimScreen.GetComponent<ChestGift>().reward1[1].transform.Find("etiket").transform.Find("Text").GetComponent<UnityEngine.UI.Text>().text = Lean.LeanLocalization.GetTranslationText("2 hrs");
                break;
            // Chest34 asks for level 1181 and claims at 1180, passing (34, 2, 3). Reward1 slot 2
            // reads +1 and reward2 slot 3 reads +2.
            case "Chest34":
                claimlevel = 1181;
                if (PlayerPrefs.GetInt("lastOpenedLevel") >= 1180)
                {
                    claimScreen.gameObject.SetActive(true);
                    claimScreen.GetComponent<ChestGift>().OpenChestGift(34, 2, 3, 1, 1);
                }
                else
                {
                    GiftScreen.gameObject.SetActive(true);
                    GiftScreen.GetComponent<ChestGift>().OpenChestGift(34, 2, 3, 0, 0);
                    GiftScreen.transform.Find("Image").transform.Find("Label").gameObject.SetActive(true);
                    TextLocalization(claimlevel);
                }
                claimScreen.GetComponent<ChestGift>().reward1[2].transform.Find("Text").GetComponent<UnityEngine.UI.Text>().text = "+1";
                claimScreen.GetComponent<ChestGift>().reward2[3].transform.Find("Text").GetComponent<UnityEngine.UI.Text>().text = "+2";
                GiftScreen.GetComponent<ChestGift>().reward1[2].GetComponent<RectTransform>().localPosition = new Vector3(-127, -95, 0);
                GiftScreen.GetComponent<ChestGift>().reward2[3].GetComponent<RectTransform>().localPosition = new Vector3(127, -95, 0);
                break;
            // Chest35 asks for level 1226 and claims at 1225. With (35, 2, 4), reward1 slot 2
            // reads +1.
            case "Chest35":
                claimlevel = 1226;
                if (PlayerPrefs.GetInt("lastOpenedLevel") >= 1225)
                {
                    claimScreen.gameObject.SetActive(true);
                    claimScreen.GetComponent<ChestGift>().OpenChestGift(35, 2, 4, 1, 1);

                }
                else
                {
                    GiftScreen.gameObject.SetActive(true);
                    GiftScreen.GetComponent<ChestGift>().OpenChestGift(35, 2, 4, 0, 0);
                    GiftScreen.transform.Find("Image").transform.Find("Label").gameObject.SetActive(true);
                    TextLocalization(claimlevel);
                }
                claimScreen.GetComponent<ChestGift>().reward1[2].transform.Find("Text").GetComponent<UnityEngine.UI.Text>().text = "+1";
                break;
            // Chest36 asks for level 1271 and claims at 1270, passing (36, 2, 3). Reward1 slot 2
            // reads +2 and reward2 slot 3 reads +1.
            case "Chest36":
                claimlevel = 1271;
                if (PlayerPrefs.GetInt("lastOpenedLevel") >= 1270)
                {
                    claimScreen.gameObject.SetActive(true);
                    claimScreen.GetComponent<ChestGift>().OpenChestGift(36, 2, 3, 1, 1);

                }
                else
                {
                    GiftScreen.gameObject.SetActive(true);
                    GiftScreen.GetComponent<ChestGift>().OpenChestGift(36, 2, 3, 0, 0);
                    GiftScreen.transform.Find("Image").transform.Find("Label").gameObject.SetActive(true);
                    TextLocalization(claimlevel);
                }
                claimScreen.GetComponent<ChestGift>().reward1[2].transform.Find("Text").GetComponent<UnityEngine.UI.Text>().text = "+2";
                claimScreen.GetComponent<ChestGift>().reward2[3].transform.Find("Text").GetComponent<UnityEngine.UI.Text>().text = "+1";
                GiftScreen.GetComponent<ChestGift>().reward1[2].GetComponent<RectTransform>().localPosition = new Vector3(-127, -95, 0);
                GiftScreen.GetComponent<ChestGift>().reward2[3].GetComponent<RectTransform>().localPosition = new Vector3(127, -95, 0);
                break;
            // Chest37 asks for level 1315 and claims at 1314, still one apart as in every case.
            // Reward1 slot 2 reads +1 and reward2 slot 3 reads +3.
            case "Chest37":
                claimlevel = 1315;
                if (PlayerPrefs.GetInt("lastOpenedLevel") >= 1314)
                {
                    claimScreen.gameObject.SetActive(true);
                    claimScreen.GetComponent<ChestGift>().OpenChestGift(37, 2, 3, 1, 1);

                }
                else
                {
                    GiftScreen.gameObject.SetActive(true);
                    GiftScreen.GetComponent<ChestGift>().OpenChestGift(37, 2, 3, 0, 0);
                    GiftScreen.transform.Find("Image").transform.Find("Label").gameObject.SetActive(true);
                    TextLocalization(claimlevel);
                }
                claimScreen.GetComponent<ChestGift>().reward1[2].transform.Find("Text").GetComponent<UnityEngine.UI.Text>().text = "+1";
                claimScreen.GetComponent<ChestGift>().reward2[3].transform.Find("Text").GetComponent<UnityEngine.UI.Text>().text = "+3";
                GiftScreen.GetComponent<ChestGift>().reward1[2].GetComponent<RectTransform>().localPosition = new Vector3(-127, -95, 0);
                GiftScreen.GetComponent<ChestGift>().reward2[3].GetComponent<RectTransform>().localPosition = new Vector3(127, -95, 0);
                break;
            // Chest38 asks for level 1361 and claims at 1360, passing (38, 1, 2). Reward2 slot 2
            // is written before reward1 slot 1 here; the two writes touch different objects, so
            // their order does not change the result.
            case "Chest38":
                claimlevel = 1361;
                if (PlayerPrefs.GetInt("lastOpenedLevel") >= 1360)
                {
                    claimScreen.gameObject.SetActive(true);
                    claimScreen.GetComponent<ChestGift>().OpenChestGift(38, 1, 2, 1, 1);

                }
                else
                {
                    GiftScreen.gameObject.SetActive(true);
                    GiftScreen.GetComponent<ChestGift>().OpenChestGift(38, 1, 2, 0, 0);
                    GiftScreen.transform.Find("Image").transform.Find("Label").gameObject.SetActive(true);
                    TextLocalization(claimlevel);
                }
                claimScreen.GetComponent<ChestGift>().reward2[2].transform.Find("Text").GetComponent<UnityEngine.UI.Text>().text = "+2";
                claimScreen.GetComponent<ChestGift>().reward1[1].transform.Find("etiket").transform.Find("Text").GetComponent<UnityEngine.UI.Text>().text = Lean.LeanLocalization.GetTranslationText("2 hrs");
                GiftScreen.GetComponent<ChestGift>().reward1[1].GetComponent<RectTransform>().localPosition = new Vector3(-127, -95, 0);
                GiftScreen.GetComponent<ChestGift>().reward2[2].GetComponent<RectTransform>().localPosition = new Vector3(127, -95, 0);
                break;
            // Chest39 asks for level 1406 and claims at 1405. With (39, 3, 4), reward1 slot 3
            // reads +2.
            case "Chest39":
                claimlevel = 1406;
                if (PlayerPrefs.GetInt("lastOpenedLevel") >= 1405)
                {
                    claimScreen.gameObject.SetActive(true);
                    claimScreen.GetComponent<ChestGift>().OpenChestGift(39, 3, 4, 1, 1);
                }
                else
                {

                    GiftScreen.gameObject.SetActive(true);
                    GiftScreen.GetComponent<ChestGift>().OpenChestGift(39, 3, 4, 0, 0);
                    GiftScreen.transform.Find("Image").transform.Find("Label").gameObject.SetActive(true);
                    TextLocalization(claimlevel);
                }
                claimScreen.GetComponent<ChestGift>().reward1[3].transform.Find("Text").GetComponent<UnityEngine.UI.Text>().text = "+2";
                break;
            // Chest40 asks for level 1451 and claims at 1450, passing (40, 1, 3). Reward1 slot 1
            // gets "1 hrs" and reward2 slot 3 reads +1, so the time slot is paired with slot 3.
            case "Chest40":
                claimlevel = 1451;
                if (PlayerPrefs.GetInt("lastOpenedLevel") >= 1450)
                {
                    claimScreen.gameObject.SetActive(true);
                    claimScreen.GetComponent<ChestGift>().OpenChestGift(40, 1, 3, 1, 1);

                }
                else
                {
                    GiftScreen.gameObject.SetActive(true);
                    GiftScreen.GetComponent<ChestGift>().OpenChestGift(40, 1, 3, 0, 0);
                    GiftScreen.transform.Find("Image").transform.Find("Label").gameObject.SetActive(true);
                    TextLocalization(claimlevel);
                }
                claimScreen.GetComponent<ChestGift>().reward1[1].transform.Find("etiket").transform.Find("Text").GetComponent<UnityEngine.UI.Text>().text = Lean.LeanLocalization.GetTranslationText("1 hrs");
                claimScreen.GetComponent<ChestGift>().reward2[3].transform.Find("Text").GetComponent<UnityEngine.UI.Text>().text = "+1";
                GiftScreen.GetComponent<ChestGift>().reward1[1].GetComponent<RectTransform>().localPosition = new Vector3(-127, -95, 0);
                GiftScreen.GetComponent<ChestGift>().reward2[3].GetComponent<RectTransform>().localPosition = new Vector3(127, -95, 0);
                break;
            // Chest41 asks for level 1495 and claims at 1494. Reward1 slot 2 reads +2 and reward2
            // slot 3 reads +1.
            case "Chest41":
                claimlevel = 1495;
                if (PlayerPrefs.GetInt("lastOpenedLevel") >= 1494)
                {
                    claimScreen.gameObject.SetActive(true);
                    claimScreen.GetComponent<ChestGift>().OpenChestGift(41, 2, 3, 1, 1);

                }
                else
                {
                    GiftScreen.gameObject.SetActive(true);
                    GiftScreen.GetComponent<ChestGift>().OpenChestGift(41, 2, 3, 0, 0);
                    GiftScreen.transform.Find("Image").transform.Find("Label").gameObject.SetActive(true);
                    TextLocalization(claimlevel);
                }
                claimScreen.GetComponent<ChestGift>().reward1[2].transform.Find("Text").GetComponent<UnityEngine.UI.Text>().text = "+2";
                claimScreen.GetComponent<ChestGift>().reward2[3].transform.Find("Text").GetComponent<UnityEngine.UI.Text>().text = "+1";
                GiftScreen.GetComponent<ChestGift>().reward1[2].GetComponent<RectTransform>().localPosition = new Vector3(-127, -95, 0);
                GiftScreen.GetComponent<ChestGift>().reward2[3].GetComponent<RectTransform>().localPosition = new Vector3(127, -95, 0);
                break;
            // Chest42 asks for level 1541 and claims at 1540. With (42, 1, 4), reward1 slot 1 gets
            // the translated "1 hrs".
            case "Chest42":
                claimlevel = 1541;
                if (PlayerPrefs.GetInt("lastOpenedLevel") >= 1540)
                {
                    claimScreen.gameObject.SetActive(true);
                    claimScreen.GetComponent<ChestGift>().OpenChestGift(42, 1, 4, 1, 1);

                }
                else
                {
                    GiftScreen.gameObject.SetActive(true);
                    GiftScreen.GetComponent<ChestGift>().OpenChestGift(42, 1, 4, 0, 0);
                    GiftScreen.transform.Find("Image").transform.Find("Label").gameObject.SetActive(true);
                    TextLocalization(claimlevel);
                }
                claimScreen.GetComponent<ChestGift>().reward1[1].transform.Find("etiket").transform.Find("Text").GetComponent<UnityEngine.UI.Text>().text = Lean.LeanLocalization.GetTranslationText("1 hrs");
                break;
            // Chest43 asks for level 1586 and claims at 1585. With (43, 2, 4), reward1 slot 2
            // reads +1.
            case "Chest43":
                claimlevel = 1586;
                if (PlayerPrefs.GetInt("lastOpenedLevel") >= 1585)
                {
                    claimScreen.gameObject.SetActive(true);
                    claimScreen.GetComponent<ChestGift>().OpenChestGift(43, 2, 4, 1, 1);

                }
                else
                {
                    GiftScreen.gameObject.SetActive(true);
                    GiftScreen.GetComponent<ChestGift>().OpenChestGift(43, 2, 4, 0, 0);
                    GiftScreen.transform.Find("Image").transform.Find("Label").gameObject.SetActive(true);
                    TextLocalization(claimlevel);
                }
                claimScreen.GetComponent<ChestGift>().reward1[2].transform.Find("Text").GetComponent<UnityEngine.UI.Text>().text = "+1";
                break;
            // Chest44 asks for level 1631 and claims at 1630. With (44, 2, 4), reward1 slot 2
            // reads +2.
            case "Chest44":
                claimlevel = 1631;
                if (PlayerPrefs.GetInt("lastOpenedLevel") >= 1630)
                {
                    claimScreen.gameObject.SetActive(true);
                    claimScreen.GetComponent<ChestGift>().OpenChestGift(44, 2, 4, 1, 1);

                }
                else
                {
                    GiftScreen.gameObject.SetActive(true);
                    GiftScreen.GetComponent<ChestGift>().OpenChestGift(44, 2, 4, 0, 0);
                    GiftScreen.transform.Find("Image").transform.Find("Label").gameObject.SetActive(true);
                    TextLocalization(claimlevel);
                }
                claimScreen.GetComponent<ChestGift>().reward1[2].transform.Find("Text").GetComponent<UnityEngine.UI.Text>().text = "+2";
                break;
            // Chest45 asks for level 1675 and claims at 1674. With (45, 1, 4), reward1 slot 1 gets
            // the translated "1 hrs".
            case "Chest45":
                claimlevel = 1675;
                if (PlayerPrefs.GetInt("lastOpenedLevel") >= 1674)
                {
                    claimScreen.gameObject.SetActive(true);
                    claimScreen.GetComponent<ChestGift>().OpenChestGift(45, 1, 4, 1, 1);
                }
                else
                {
                    GiftScreen.gameObject.SetActive(true);
                    GiftScreen.GetComponent<ChestGift>().OpenChestGift(45, 1, 4, 0, 0);
                    GiftScreen.transform.Find("Image").transform.Find("Label").gameObject.SetActive(true);
                    TextLocalization(claimlevel);
                }
                claimScreen.GetComponent<ChestGift>().reward1[1].transform.Find("etiket").transform.Find("Text").GetComponent<UnityEngine.UI.Text>().text = Lean.LeanLocalization.GetTranslationText("1 hrs");
                break;
            // Chest46 asks for level 1721 and claims at 1720, passing (46, 2, 3). Reward1 slot 2
            // reads +2 and reward2 slot 3 reads +1.
            case "Chest46":
                claimlevel = 1721;
                if (PlayerPrefs.GetInt("lastOpenedLevel") >= 1720)
                {
                    claimScreen.gameObject.SetActive(true);
                    claimScreen.GetComponent<ChestGift>().OpenChestGift(46, 2, 3, 1, 1);

                }
                else
                {
                    GiftScreen.gameObject.SetActive(true);
                    GiftScreen.GetComponent<ChestGift>().OpenChestGift(46, 2, 3, 0, 0);
                    GiftScreen.transform.Find("Image").transform.Find("Label").gameObject.SetActive(true);
                    TextLocalization(claimlevel);
                }
                claimScreen.GetComponent<ChestGift>().reward1[2].transform.Find("Text").GetComponent<UnityEngine.UI.Text>().text = "+2";
                claimScreen.GetComponent<ChestGift>().reward2[3].transform.Find("Text").GetComponent<UnityEngine.UI.Text>().text = "+1";
                GiftScreen.GetComponent<ChestGift>().reward1[2].GetComponent<RectTransform>().localPosition = new Vector3(-127, -95, 0);
                GiftScreen.GetComponent<ChestGift>().reward2[3].GetComponent<RectTransform>().localPosition = new Vector3(127, -95, 0);
                break;
            // Chest47 asks for level 1766 and claims at 1765. With (47, 2, 4), reward1 slot 2
            // reads +3.
            case "Chest47":
                claimlevel = 1766;
                if (PlayerPrefs.GetInt("lastOpenedLevel") >= 1765)
                {
                    claimScreen.gameObject.SetActive(true);
                    claimScreen.GetComponent<ChestGift>().OpenChestGift(47, 2, 4, 1, 1);

                }
                else
                {
                    GiftScreen.gameObject.SetActive(true);
                    GiftScreen.GetComponent<ChestGift>().OpenChestGift(47, 2, 4, 0, 0);
                    GiftScreen.transform.Find("Image").transform.Find("Label").gameObject.SetActive(true);
                    TextLocalization(claimlevel);
                }
                claimScreen.GetComponent<ChestGift>().reward1[2].transform.Find("Text").GetComponent<UnityEngine.UI.Text>().text = "+3";
                break;
            // Chest48 asks for level 1811 and claims at 1810. With (48, 3, 4), reward1 slot 3
            // reads +3.
            case "Chest48":
                claimlevel = 1811;
                if (PlayerPrefs.GetInt("lastOpenedLevel") >= 1810)
                {
                    claimScreen.gameObject.SetActive(true);
                    claimScreen.GetComponent<ChestGift>().OpenChestGift(48, 3, 4, 1, 1);

                }
                else
                {
                    GiftScreen.gameObject.SetActive(true);
                    GiftScreen.GetComponent<ChestGift>().OpenChestGift(48, 3, 4, 0, 0);
                    GiftScreen.transform.Find("Image").transform.Find("Label").gameObject.SetActive(true);
                    TextLocalization(claimlevel);
                }
                claimScreen.GetComponent<ChestGift>().reward1[3].transform.Find("Text").GetComponent<UnityEngine.UI.Text>().text = "+3";
                break;
            // Chest49 asks for level 1855 and claims at 1854. Reward1 slot 2 reads +2 and reward2
            // slot 3 reads +1.
            case "Chest49":
                claimlevel = 1855;
                if (PlayerPrefs.GetInt("lastOpenedLevel") >= 1854)
                {
                    claimScreen.gameObject.SetActive(true);
                    claimScreen.GetComponent<ChestGift>().OpenChestGift(49, 2, 3, 1, 1);
                }
                else
                {
                    GiftScreen.gameObject.SetActive(true);
                    GiftScreen.GetComponent<ChestGift>().OpenChestGift(49, 2, 3, 0, 0);
                    GiftScreen.transform.Find("Image").transform.Find("Label").gameObject.SetActive(true);
                    TextLocalization(claimlevel);
                }
                claimScreen.GetComponent<ChestGift>().reward1[2].transform.Find("Text").GetComponent<UnityEngine.UI.Text>().text = "+2";
                claimScreen.GetComponent<ChestGift>().reward2[3].transform.Find("Text").GetComponent<UnityEngine.UI.Text>().text = "+1";
                GiftScreen.GetComponent<ChestGift>().reward1[2].GetComponent<RectTransform>().localPosition = new Vector3(-127, -95, 0);
                GiftScreen.GetComponent<ChestGift>().reward2[3].GetComponent<RectTransform>().localPosition = new Vector3(127, -95, 0);
                break;
            // Chest50 asks for level 1901 and claims at 1900. With (50, 1, 4), reward1 slot 1 gets
            // the translated "1 hrs".
            case "Chest50":
                claimlevel = 1901;
                if (PlayerPrefs.GetInt("lastOpenedLevel") >= 1900)
                {
                    claimScreen.gameObject.SetActive(true);
                    claimScreen.GetComponent<ChestGift>().OpenChestGift(50, 1, 4, 1, 1);
                }
                else
                {
                    GiftScreen.gameObject.SetActive(true);
                    GiftScreen.GetComponent<ChestGift>().OpenChestGift(50, 1, 4, 0, 0);
                    GiftScreen.transform.Find("Image").transform.Find("Label").gameObject.SetActive(true);
                    TextLocalization(claimlevel);
                }
                claimScreen.GetComponent<ChestGift>().reward1[1].transform.Find("etiket").transform.Find("Text").GetComponent<UnityEngine.UI.Text>().text = Lean.LeanLocalization.GetTranslationText("1 hrs");
                break;
            // Chest51 asks for level 1946 and claims at 1945. With (51, 2, 4), reward1 slot 2
            // reads +1.
            case "Chest51":
                claimlevel = 1946;
                if (PlayerPrefs.GetInt("lastOpenedLevel") >= 1945)
                {
                    claimScreen.gameObject.SetActive(true);
                    claimScreen.GetComponent<ChestGift>().OpenChestGift(51, 2, 4, 1, 1);

                }
                else
                {
                    GiftScreen.gameObject.SetActive(true);
                    GiftScreen.GetComponent<ChestGift>().OpenChestGift(51, 2, 4, 0, 0);
                    GiftScreen.transform.Find("Image").transform.Find("Label").gameObject.SetActive(true);
                    TextLocalization(claimlevel);
                }
                claimScreen.GetComponent<ChestGift>().reward1[2].transform.Find("Text").GetComponent<UnityEngine.UI.Text>().text = "+1";
                break;
            // Chest52 asks for level 2001 and claims at 2000. With (52, 3, 4), reward1 slot 3
            // reads +2.
            case "Chest52":
                claimlevel = 2001;
                if (PlayerPrefs.GetInt("lastOpenedLevel") >= 2000)
                {
                    claimScreen.gameObject.SetActive(true);
                    claimScreen.GetComponent<ChestGift>().OpenChestGift(52, 3, 4, 1, 1);
                }
                else
                {
                    GiftScreen.gameObject.SetActive(true);
                    GiftScreen.GetComponent<ChestGift>().OpenChestGift(52, 3, 4, 0, 0);
                    GiftScreen.transform.Find("Image").transform.Find("Label").gameObject.SetActive(true);
                    TextLocalization(claimlevel);
                }
                claimScreen.GetComponent<ChestGift>().reward1[3].transform.Find("Text").GetComponent<UnityEngine.UI.Text>().text = "+2";
                break;
            // Chest53 asks for level 2051 and claims at 2050, passing (53, 2, 3). Reward1 slot 2
            // reads +1 and reward2 slot 3 reads +3.
            case "Chest53":
                claimlevel = 2051;
                if (PlayerPrefs.GetInt("lastOpenedLevel") >= 2050)
                {
                    claimScreen.gameObject.SetActive(true);
                    claimScreen.GetComponent<ChestGift>().OpenChestGift(53, 2, 3, 1, 1);
                }
                else
                {
                    GiftScreen.gameObject.SetActive(true);
                    GiftScreen.GetComponent<ChestGift>().OpenChestGift(53, 2, 3, 0, 0);
                    GiftScreen.transform.Find("Image").transform.Find("Label").gameObject.SetActive(true);
                    TextLocalization(claimlevel);
                }
                claimScreen.GetComponent<ChestGift>().reward1[2].transform.Find("Text").GetComponent<UnityEngine.UI.Text>().text = "+1";
                claimScreen.GetComponent<ChestGift>().reward2[3].transform.Find("Text").GetComponent<UnityEngine.UI.Text>().text = "+3";
                GiftScreen.GetComponent<ChestGift>().reward1[2].GetComponent<RectTransform>().localPosition = new Vector3(-127, -95, 0);
                GiftScreen.GetComponent<ChestGift>().reward2[3].GetComponent<RectTransform>().localPosition = new Vector3(127, -95, 0);
                break;
            // Chest54 asks for level 2101 and claims at 2100, passing (54, 1, 2). Reward2 slot 2
            // reads +2 and reward1 slot 1 gets "2 hrs".
            case "Chest54":
                claimlevel = 2101;
                if (PlayerPrefs.GetInt("lastOpenedLevel") >= 2100)
                {
                    claimScreen.gameObject.SetActive(true);
                    claimScreen.GetComponent<ChestGift>().OpenChestGift(54, 1, 2, 1, 1);

                }
                else
                {
                    GiftScreen.gameObject.SetActive(true);
                    GiftScreen.GetComponent<ChestGift>().OpenChestGift(54, 1, 2, 0, 0);
                    GiftScreen.transform.Find("Image").transform.Find("Label").gameObject.SetActive(true);
                    TextLocalization(claimlevel);
                }
                claimScreen.GetComponent<ChestGift>().reward2[2].transform.Find("Text").GetComponent<UnityEngine.UI.Text>().text = "+2";
                claimScreen.GetComponent<ChestGift>().reward1[1].transform.Find("etiket").transform.Find("Text").GetComponent<UnityEngine.UI.Text>().text = Lean.LeanLocalization.GetTranslationText("2 hrs");
                GiftScreen.GetComponent<ChestGift>().reward1[1].GetComponent<RectTransform>().localPosition = new Vector3(-127, -95, 0);
                GiftScreen.GetComponent<ChestGift>().reward2[2].GetComponent<RectTransform>().localPosition = new Vector3(127, -95, 0);
                break;
            // Chest55 asks for level 2151 and claims at 2150. With (55, 3, 4), reward1 slot 3
            // reads +2.
            case "Chest55":
                claimlevel = 2151;
                if (PlayerPrefs.GetInt("lastOpenedLevel") >= 2150)
                {
                    claimScreen.gameObject.SetActive(true);
                    claimScreen.GetComponent<ChestGift>().OpenChestGift(55, 3, 4, 1, 1);

                }
                else
                {
                    GiftScreen.gameObject.SetActive(true);
                    GiftScreen.GetComponent<ChestGift>().OpenChestGift(55, 3, 4, 0, 0);
                    GiftScreen.transform.Find("Image").transform.Find("Label").gameObject.SetActive(true);
                    TextLocalization(claimlevel);
                }
                claimScreen.GetComponent<ChestGift>().reward1[3].transform.Find("Text").GetComponent<UnityEngine.UI.Text>().text = "+2";
                break;
            // Chest56 asks for level 2201 and claims at 2200, passing (56, 1, 3). Reward1 slot 1
            // gets "1 hrs" and reward2 slot 3 reads +1.
            case "Chest56":
                claimlevel = 2201;
                if (PlayerPrefs.GetInt("lastOpenedLevel") >= 2200)
                {
                    claimScreen.gameObject.SetActive(true);
                    claimScreen.GetComponent<ChestGift>().OpenChestGift(56, 1, 3, 1, 1);

                }
                else
                {
                    GiftScreen.gameObject.SetActive(true);
                    GiftScreen.GetComponent<ChestGift>().OpenChestGift(56, 1, 3, 0, 0);
                    GiftScreen.transform.Find("Image").transform.Find("Label").gameObject.SetActive(true);
                    TextLocalization(claimlevel);
                }
                claimScreen.GetComponent<ChestGift>().reward1[1].transform.Find("etiket").transform.Find("Text").GetComponent<UnityEngine.UI.Text>().text = Lean.LeanLocalization.GetTranslationText("1 hrs");
                claimScreen.GetComponent<ChestGift>().reward2[3].transform.Find("Text").GetComponent<UnityEngine.UI.Text>().text = "+1";
                GiftScreen.GetComponent<ChestGift>().reward1[1].GetComponent<RectTransform>().localPosition = new Vector3(-127, -95, 0);
                GiftScreen.GetComponent<ChestGift>().reward2[3].GetComponent<RectTransform>().localPosition = new Vector3(127, -95, 0);
                break;
            // Chest57 asks for level 2251 and claims at 2250, passing (57, 2, 3). Reward1 slot 2
            // reads +2 and reward2 slot 3 reads +1.
            case "Chest57":
                claimlevel = 2251;
                if (PlayerPrefs.GetInt("lastOpenedLevel") >= 2250)
                {
                    claimScreen.gameObject.SetActive(true);
                    claimScreen.GetComponent<ChestGift>().OpenChestGift(57, 2, 3, 1, 1);
                }
                else
                {
                    GiftScreen.gameObject.SetActive(true);
                    GiftScreen.GetComponent<ChestGift>().OpenChestGift(57, 2, 3, 0, 0);
                    GiftScreen.transform.Find("Image").transform.Find("Label").gameObject.SetActive(true);
                    TextLocalization(claimlevel);
                }
                claimScreen.GetComponent<ChestGift>().reward1[2].transform.Find("Text").GetComponent<UnityEngine.UI.Text>().text = "+2";
                claimScreen.GetComponent<ChestGift>().reward2[3].transform.Find("Text").GetComponent<UnityEngine.UI.Text>().text = "+1";
                GiftScreen.GetComponent<ChestGift>().reward1[2].GetComponent<RectTransform>().localPosition = new Vector3(-127, -95, 0);
                GiftScreen.GetComponent<ChestGift>().reward2[3].GetComponent<RectTransform>().localPosition = new Vector3(127, -95, 0);
                break;
            // Chest58 asks for level 2301 and claims at 2300. With (58, 1, 4), reward1 slot 1 gets
            // the translated "1 hrs".
            case "Chest58":
                claimlevel = 2301;
                if (PlayerPrefs.GetInt("lastOpenedLevel") >= 2300)
                {
                    claimScreen.gameObject.SetActive(true);
                    claimScreen.GetComponent<ChestGift>().OpenChestGift(58, 1, 4, 1, 1);

                }
                else
                {
                    GiftScreen.gameObject.SetActive(true);
                    GiftScreen.GetComponent<ChestGift>().OpenChestGift(58, 1, 4, 0, 0);
                    GiftScreen.transform.Find("Image").transform.Find("Label").gameObject.SetActive(true);
                    TextLocalization(claimlevel);
                }
                claimScreen.GetComponent<ChestGift>().reward1[1].transform.Find("etiket").transform.Find("Text").GetComponent<UnityEngine.UI.Text>().text = Lean.LeanLocalization.GetTranslationText("1 hrs");
                break;
            // Chest59 asks for level 2351 and claims at 2350. With (59, 2, 4), reward1 slot 2
            // reads +1.
            case "Chest59":
                claimlevel = 2351;
                if (PlayerPrefs.GetInt("lastOpenedLevel") >= 2350)
                {
                    claimScreen.gameObject.SetActive(true);
                    claimScreen.GetComponent<ChestGift>().OpenChestGift(59, 2, 4, 1, 1);

                }
                else
                {
                    GiftScreen.gameObject.SetActive(true);
                    GiftScreen.GetComponent<ChestGift>().OpenChestGift(59, 2, 4, 0, 0);
                    GiftScreen.transform.Find("Image").transform.Find("Label").gameObject.SetActive(true);
                    TextLocalization(claimlevel);
                }
                claimScreen.GetComponent<ChestGift>().reward1[2].transform.Find("Text").GetComponent<UnityEngine.UI.Text>().text = "+1";
                break;
            // Chest60 asks for level 2401 and claims at 2400. With (60, 2, 4), reward1 slot 2
            // reads +2.
            case "Chest60":
                claimlevel = 2401;
                if (PlayerPrefs.GetInt("lastOpenedLevel") >= 2400)
                {
                    claimScreen.gameObject.SetActive(true);
                    claimScreen.GetComponent<ChestGift>().OpenChestGift(60, 2, 4, 1, 1);

                }
                else
                {
                    GiftScreen.gameObject.SetActive(true);
                    GiftScreen.GetComponent<ChestGift>().OpenChestGift(60, 2, 4, 0, 0);
                    GiftScreen.transform.Find("Image").transform.Find("Label").gameObject.SetActive(true);
                    TextLocalization(claimlevel);
                }
                claimScreen.GetComponent<ChestGift>().reward1[2].transform.Find("Text").GetComponent<UnityEngine.UI.Text>().text = "+2";
                break;
            // Chest61 asks for level 2451 and claims at 2450. With (61, 1, 4), reward1 slot 1 gets
            // the translated "1 hrs".
            case "Chest61":
                claimlevel = 2451;
                if (PlayerPrefs.GetInt("lastOpenedLevel") >= 2450)
                {
                    claimScreen.gameObject.SetActive(true);
                    claimScreen.GetComponent<ChestGift>().OpenChestGift(61, 1, 4, 1, 1);
                }
                else
                {
                    GiftScreen.gameObject.SetActive(true);
                    GiftScreen.GetComponent<ChestGift>().OpenChestGift(61, 1, 4, 0, 0);
                    GiftScreen.transform.Find("Image").transform.Find("Label").gameObject.SetActive(true);
                    TextLocalization(claimlevel);
                }
                claimScreen.GetComponent<ChestGift>().reward1[1].transform.Find("etiket").transform.Find("Text").GetComponent<UnityEngine.UI.Text>().text = Lean.LeanLocalization.GetTranslationText("1 hrs");
                break;
            // Chest62 asks for level 2501 and claims at 2500, passing (62, 2, 3). Reward1 slot 2
            // reads +2 and reward2 slot 3 reads +1.
            case "Chest62":
                claimlevel = 2501;
                if (PlayerPrefs.GetInt("lastOpenedLevel") >= 2500)
                {
                    claimScreen.gameObject.SetActive(true);
                    claimScreen.GetComponent<ChestGift>().OpenChestGift(62, 2, 3, 1, 1);

                }
                else
                {
                    GiftScreen.gameObject.SetActive(true);
                    GiftScreen.GetComponent<ChestGift>().OpenChestGift(62, 2, 3, 0, 0);
                    GiftScreen.transform.Find("Image").transform.Find("Label").gameObject.SetActive(true);
                    TextLocalization(claimlevel);
                }
                claimScreen.GetComponent<ChestGift>().reward1[2].transform.Find("Text").GetComponent<UnityEngine.UI.Text>().text = "+2";
                claimScreen.GetComponent<ChestGift>().reward2[3].transform.Find("Text").GetComponent<UnityEngine.UI.Text>().text = "+1";
                GiftScreen.GetComponent<ChestGift>().reward1[2].GetComponent<RectTransform>().localPosition = new Vector3(-127, -95, 0);
                GiftScreen.GetComponent<ChestGift>().reward2[3].GetComponent<RectTransform>().localPosition = new Vector3(127, -95, 0);
                break;
            // Chest63 asks for level 2551 and claims at 2550. With (63, 2, 4), reward1 slot 2
            // reads +3.
            case "Chest63":
                claimlevel = 2551;
                if (PlayerPrefs.GetInt("lastOpenedLevel") >= 2550)
                {
                    claimScreen.gameObject.SetActive(true);
                    claimScreen.GetComponent<ChestGift>().OpenChestGift(63, 2, 4, 1, 1);

                }
                else
                {
                    GiftScreen.gameObject.SetActive(true);
                    GiftScreen.GetComponent<ChestGift>().OpenChestGift(63, 2, 4, 0, 0);
                    GiftScreen.transform.Find("Image").transform.Find("Label").gameObject.SetActive(true);
                    TextLocalization(claimlevel);
                }
                claimScreen.GetComponent<ChestGift>().reward1[2].transform.Find("Text").GetComponent<UnityEngine.UI.Text>().text = "+3";
                break;
            // Chest64 asks for level 2601 and claims at 2600. With (64, 3, 4), reward1 slot 3
            // reads +3.
            case "Chest64":
                claimlevel = 2601;
                if (PlayerPrefs.GetInt("lastOpenedLevel") >= 2600)
                {
                    claimScreen.gameObject.SetActive(true);
                    claimScreen.GetComponent<ChestGift>().OpenChestGift(64, 3, 4, 1, 1);
                }
                else
                {
                    GiftScreen.gameObject.SetActive(true);
                    GiftScreen.GetComponent<ChestGift>().OpenChestGift(64, 3, 4, 0, 0);
                    GiftScreen.transform.Find("Image").transform.Find("Label").gameObject.SetActive(true);
                    TextLocalization(claimlevel);
                }
                claimScreen.GetComponent<ChestGift>().reward1[3].transform.Find("Text").GetComponent<UnityEngine.UI.Text>().text = "+3";
                break;
            // Chest65 asks for level 2651 and claims at 2650, passing (65, 2, 3). Reward1 slot 2
            // reads +2 and reward2 slot 3 reads +1.
            case "Chest65":
                claimlevel = 2651;
                if (PlayerPrefs.GetInt("lastOpenedLevel") >= 2650)
                {
                    claimScreen.gameObject.SetActive(true);
                    claimScreen.GetComponent<ChestGift>().OpenChestGift(65, 2, 3, 1, 1);

                }
                else
                {
                    GiftScreen.gameObject.SetActive(true);
                    GiftScreen.GetComponent<ChestGift>().OpenChestGift(65, 2, 3, 0, 0);
                    GiftScreen.transform.Find("Image").transform.Find("Label").gameObject.SetActive(true);
                    TextLocalization(claimlevel);
                }
                claimScreen.GetComponent<ChestGift>().reward1[2].transform.Find("Text").GetComponent<UnityEngine.UI.Text>().text = "+2";
                claimScreen.GetComponent<ChestGift>().reward2[3].transform.Find("Text").GetComponent<UnityEngine.UI.Text>().text = "+1";
                GiftScreen.GetComponent<ChestGift>().reward1[2].GetComponent<RectTransform>().localPosition = new Vector3(-127, -95, 0);
                GiftScreen.GetComponent<ChestGift>().reward2[3].GetComponent<RectTransform>().localPosition = new Vector3(127, -95, 0);
                break;
            // Chest66 asks for level 2701 and claims at 2700. With (66, 1, 4), reward1 slot 1 gets
            // the translated "1 hrs".
            case "Chest66":
                claimlevel = 2701;
                if (PlayerPrefs.GetInt("lastOpenedLevel") >= 2700)
                {
                    claimScreen.gameObject.SetActive(true);
                    claimScreen.GetComponent<ChestGift>().OpenChestGift(66, 1, 4, 1, 1);

                }
                else
                {
                    GiftScreen.gameObject.SetActive(true);
                    GiftScreen.GetComponent<ChestGift>().OpenChestGift(66, 1, 4, 0, 0);
                    GiftScreen.transform.Find("Image").transform.Find("Label").gameObject.SetActive(true);
                    TextLocalization(claimlevel);
                }
                claimScreen.GetComponent<ChestGift>().reward1[1].transform.Find("etiket").transform.Find("Text").GetComponent<UnityEngine.UI.Text>().text = Lean.LeanLocalization.GetTranslationText("1 hrs");
                break;
            // Chest67 asks for level 2751 and claims at 2750. With (67, 2, 4), reward1 slot 2
            // reads +1.
            case "Chest67":
                claimlevel = 2751;
                if (PlayerPrefs.GetInt("lastOpenedLevel") >= 2750)
                {
                    claimScreen.gameObject.SetActive(true);
                    claimScreen.GetComponent<ChestGift>().OpenChestGift(67, 2, 4, 1, 1);

                }
                else
                {
                    GiftScreen.gameObject.SetActive(true);
                    GiftScreen.GetComponent<ChestGift>().OpenChestGift(67, 2, 4, 0, 0);
                    GiftScreen.transform.Find("Image").transform.Find("Label").gameObject.SetActive(true);
                    TextLocalization(claimlevel);
                }
                claimScreen.GetComponent<ChestGift>().reward1[2].transform.Find("Text").GetComponent<UnityEngine.UI.Text>().text = "+1";
                break;
            // Chest68 is the last case. It asks for level 2801, claims at 2800 and passes (68, 3,
            // 4), so reward1 slot 3 reads +2.
            case "Chest68":
                claimlevel = 2801;
                if (PlayerPrefs.GetInt("lastOpenedLevel") >= 2800)
                {
                    claimScreen.gameObject.SetActive(true);
                    claimScreen.GetComponent<ChestGift>().OpenChestGift(68, 3, 4, 1, 1);

                }
                else
                {
                    GiftScreen.gameObject.SetActive(true);
                    GiftScreen.GetComponent<ChestGift>().OpenChestGift(68, 3, 4, 0, 0);
                    GiftScreen.transform.Find("Image").transform.Find("Label").gameObject.SetActive(true);
                    TextLocalization(claimlevel);
                }
                claimScreen.GetComponent<ChestGift>().reward1[3].transform.Find("Text").GetComponent<UnityEngine.UI.Text>().text = "+2";

                break;
            // Any name outside Chest1 to Chest68 lands here. claimlevel keeps its previous value
            // and no screen changes, although OnMouseDown has already played the click sound.
            default:
                break;

        }
    }
    /// <summary>
    /// Writes the "complete level N to get your gift" line into the gift screen's Label. It chooses
    /// the language from the saved GameLanguage string and inserts the level number. For example,
    /// with "English" and level 9 the Label reads "To take your gift, complete level 9."
    /// </summary>
    void TextLocalization(int level)
    {

        // The match is exact and case-sensitive. A language that is unset or not listed matches no
        // case, so the Label keeps whatever text it already held.
        switch (PlayerPrefs.GetString("GameLanguage"))
        {
            case "Turkish":
                // Each case concatenates the level into a fixed sentence in its own word order, so
                // the number can sit at the start, middle or end. Some sentences end with a
                // trailing space and some do not.
                GiftScreen.transform.Find("Image").transform.Find("Label").GetComponent<UnityEngine.UI.Text>().text = level + ". seviyeyi tamamla, hediyeni al";
                break;
            case "Chinese":
                // Chinese, Japanese and Korean sentences place the number inside the phrase,
                // surrounded by spaces.
                GiftScreen.transform.Find("Image").transform.Find("Label").GetComponent<UnityEngine.UI.Text>().text = "要领取您的礼物，请完成第 " + level + " 关。";
                break;
            case "French":
                GiftScreen.transform.Find("Image").transform.Find("Label").GetComponent<UnityEngine.UI.Text>().text = "Pour obtenir votre cadeau, finissez le niveau " + level + ".";
                break;
            case "Spanish":
                GiftScreen.transform.Find("Image").transform.Find("Label").GetComponent<UnityEngine.UI.Text>().text = "Para que ganes tu regalo, completa el nivel " + level + ".";
                break;
            case "Japanese":
                GiftScreen.transform.Find("Image").transform.Find("Label").GetComponent<UnityEngine.UI.Text>().text = "レベル " + level + " を完了してギフトを受け取ってください。";
                break;
            case "Portuguese":
                GiftScreen.transform.Find("Image").transform.Find("Label").GetComponent<UnityEngine.UI.Text>().text = "Conclua o nível " + level + " para pegar seu presente. ";
                break;
            case "Korean":
                GiftScreen.transform.Find("Image").transform.Find("Label").GetComponent<UnityEngine.UI.Text>().text = "선물을 받으려면 " + level + " 레벨을 완료하세요. ";
                break;
            case "Russian":
                GiftScreen.transform.Find("Image").transform.Find("Label").GetComponent<UnityEngine.UI.Text>().text = "Чтобы получить подарок, пройди уровень " + level + ". ";
                break;
            case "Arabic":
                // The Arabic line is built with the same left-to-right concatenation as the
                // others; the final order on screen is left to the text renderer.
                GiftScreen.transform.Find("Image").transform.Find("Label").GetComponent<UnityEngine.UI.Text>().text = "للحصول على هديتك، استكمل المستوى " + level + ".";
                break;
            case "German":
                GiftScreen.transform.Find("Image").transform.Find("Label").GetComponent<UnityEngine.UI.Text>().text = "Schließe Level " + level + " ab, um dein Geschenk zu erhalten.";
                break;
            case "Italian":
                GiftScreen.transform.Find("Image").transform.Find("Label").GetComponent<UnityEngine.UI.Text>().text = "Per prendere il tuo regalo, completa il livello " + level + ".";
                break;
            case "English":
                // English is matched only when GameLanguage holds exactly "English"; it is not the
                // fallback for other values.
                GiftScreen.transform.Find("Image").transform.Find("Label").GetComponent<UnityEngine.UI.Text>().text = "To take your gift, complete level " + level + ".";
                break;

            // Unknown languages leave the Label unchanged rather than falling back to a default
            // sentence.
            default:

                break;
        }
    }
}
