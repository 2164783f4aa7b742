/*
 * Picks and shows a one-off panel when this component starts, based on values saved in
 * PlayerPrefs. In the "game" scene it fills the boost panel's icon, image and texts for opened
 * level 4 or 14, choosing the string table by the saved language. In any other scene it first
 * checks the saved level against a fixed list of milestones for a one-time reward popup. Otherwise
 * it checks the session count for an offer or connect popup, and falls back to Next. Next saves
 * the level to open, shows a loading panel and starts ShowNextAfterDelay, which waits three
 * seconds and then opens MenuPlay, a final-levels popup or a new-levels panel, depending on level
 * progress, tagged scene objects and LevelUnlockManager.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
using Facebook.Unity;
using System.Collections.Generic;
using System;
/// <summary>
/// All work runs from Start, from the public Next and Ok methods, and from the coroutine Next
/// starts. Panels are found by name under an active object called "Canvas", so renaming any child
/// in the hierarchy breaks the matching lookup.
/// </summary>
public class newBoost : MonoBehaviour
{
    /// <summary>
    /// Only entries 1 and 2 are read, for opened level 4 and level 14 respectively, so the array
    /// needs at least three entries.
    /// </summary>
    public Sprite[] icons;
    /// <summary>
    /// Entry 0 is shown for opened level 4 and entry 1 for level 14, so at least two entries are
    /// needed.
    /// </summary>
    public Sprite[] images;
    /// <summary>
    /// Shared by nine languages. Turkish reads entries 3, 4 and 5, and the other eight read entries
    /// 0, 1 and 2, so Turkish needs at least six entries. In each group the lowest index goes to
    /// the congrats text and the next two are the level 4 and level 14 descriptions.
    /// </summary>
    public string[] titles;
    /// <summary>
    /// Entry 0 is the congrats text, entry 1 is the level 4 description and entry 2 is the level 14
    /// description.
    /// </summary>
    public string[] titlesFr;
    /// <summary>
    /// Same layout as titlesFr: congrats at 0, level 4 description at 1 and level 14 description at
    /// 2.
    /// </summary>
    public string[] titlesSp;

    /// <summary>
    /// Turkish reads entries 2 and 3, and the other eight languages that use this table read
    /// entries 0 and 1. In each pair the first entry is for level 4 and the second for level 14.
    /// </summary>
    public string[] boostnames;
    /// <summary>
    /// Entry 0 is for level 4 and entry 1 for level 14.
    /// </summary>
    public string[] boostnamesFr;
    /// <summary>
    /// Entry 0 is for level 4 and entry 1 for level 14.
    /// </summary>
    public string[] boostnamesSp;

    /// <summary>
    /// The UI targets from here down to congrats are only written in the "game" scene, and only
    /// when OpenLevel is 4 or 14. Otherwise they keep whatever the scene set.
    /// </summary>
    public Image icon;
    public Image image;
    public Text description;
    public Text boostname;
    public Text congrats;
    /// <summary>
    /// Next writes this value to the saved level key, so a raw saved value of 7 makes Next store 8.
    /// </summary>
    public int lastOpenedLevel;
    public int totalLevel;
    private int levllle = 15;
    /// <summary>
    /// Read once in Start from the "Session" key. PlayerPrefs.GetInt returns 0 when the key is
    /// missing, and 0 matches none of the offer lists.
    /// </summary>
    private int SessionCount;
    /// <summary>
    /// Filled from the last one or two characters of the tagged chest's name. Because it is a
    /// field, it keeps its previous value when a later chest name has neither 6 nor 7 characters.
    /// </summary>
    public string chestNumber;
    private static bool OneTime;
    static Dictionary<string, int> sj;
    /// <summary>
    /// Both branches read PlayerPrefs directly each time instead of caching, so writes made earlier
    /// in the same frame by other objects are seen here. Start runs once per enable of a new
    /// component instance, so the popup logic runs once per scene load.
    /// </summary>
    void Start()
    {
        // Logs the reward-warning flag as it was before the milestone switch below can set it to
        // 1.
        Debug.LogError("RewardGameWarning2: " + PlayerPrefs.GetInt("RewardGameWarning"));
        SessionCount = PlayerPrefs.GetInt("Session");
        // The +1 applies only to this field. The milestone switch and the checks in
        // ShowNextAfterDelay read the raw saved value instead.
        lastOpenedLevel = PlayerPrefs.GetInt("lastOpenedLevel") + 1;

        // The scene name decides between two unrelated jobs: the boost panel setup in "game", and
        // the milestone, offer or Next logic everywhere else.
        if (SceneManager.GetActiveScene().name == "game")
        {

            // PlayerPrefs.GetString returns an empty string for a missing key, which matches no
            // case. Any language not listed falls to default, and the panel keeps its authored
            // content.
            switch (PlayerPrefs.GetString("GameLanguage"))
            {
                // Turkish reads titles and boostnames at higher indices than the other languages
                // that share those arrays: description 4 or 5, congrats 3, and boost name 2 or 3.
                case "Turkish":
                    // OpenLevel is the key Next writes. Only 4 and 14 change the panel, and any
                    // other value leaves every field and both arrows untouched.
                    if (PlayerPrefs.GetInt("OpenLevel") == 4)
                    {
                        icon.sprite = icons[1];
                        description.text = titles[4];
                        boostname.text = boostnames[2];
                        image.sprite = images[0];
                        congrats.text = titles[3];
                        // GameObject.Find only returns active objects, so Canvas must be active.
                        // Transform.Find also walks inactive children, so NewBoost can still be
                        // hidden at this point. Setting both arrows every time leaves exactly one
                        // of Arrow4 and Arrow14 visible.
                        GameObject.Find("Canvas").transform.Find("NewBoost").transform.Find("Image").transform.Find("Arrow4").gameObject.SetActive(true);
                        GameObject.Find("Canvas").transform.Find("NewBoost").transform.Find("Image").transform.Find("Arrow14").gameObject.SetActive(false);
                    }
                    else if (PlayerPrefs.GetInt("OpenLevel") == 14)
                    {
                        // Level 14 uses the next entry in each table, swaps to the second image
                        // and flips the arrows. The congrats text is the same entry as for level
                        // 4.
                        icon.sprite = icons[2];
                        description.text = titles[5];
                        boostname.text = boostnames[3];
                        image.sprite = images[1];
                        congrats.text = titles[3];
                        // The opposite of the level 4 branch: Arrow4 is hidden and Arrow14 is
                        // shown.
                        GameObject.Find("Canvas").transform.Find("NewBoost").transform.Find("Image").transform.Find("Arrow4").gameObject.SetActive(false);
                        GameObject.Find("Canvas").transform.Find("NewBoost").transform.Find("Image").transform.Find("Arrow14").gameObject.SetActive(true);
                    }
                    break;
                // French has its own arrays, indexed from 0: congrats 0, descriptions 1 and 2, and
                // boost names 0 and 1.
                case "French":
                    if (PlayerPrefs.GetInt("OpenLevel") == 4)
                    {
                        // The sprites still come from the shared icons and images arrays. Only the
                        // texts are taken from the French tables.
                        icon.sprite = icons[1];
                        description.text = titlesFr[1];
                        boostname.text = boostnamesFr[0];
                        image.sprite = images[0];
                        congrats.text = titlesFr[0];
                        GameObject.Find("Canvas").transform.Find("NewBoost").transform.Find("Image").transform.Find("Arrow4").gameObject.SetActive(true);
                        GameObject.Find("Canvas").transform.Find("NewBoost").transform.Find("Image").transform.Find("Arrow14").gameObject.SetActive(false);
                    }
                    else if (PlayerPrefs.GetInt("OpenLevel") == 14)
                    {
                        icon.sprite = icons[2];
                        description.text = titlesFr[2];
                        boostname.text = boostnamesFr[1];
                        image.sprite = images[1];
                        congrats.text = titlesFr[0];
                        GameObject.Find("Canvas").transform.Find("NewBoost").transform.Find("Image").transform.Find("Arrow4").gameObject.SetActive(false);
                        GameObject.Find("Canvas").transform.Find("NewBoost").transform.Find("Image").transform.Find("Arrow14").gameObject.SetActive(true);
                    }
                    break;
                // Spanish follows the same index layout as French, reading titlesSp and
                // boostnamesSp.
                case "Spanish":
                    if (PlayerPrefs.GetInt("OpenLevel") == 4)
                    {
                        icon.sprite = icons[1];
                        description.text = titlesSp[1];
                        boostname.text = boostnamesSp[0];
                        image.sprite = images[0];
                        congrats.text = titlesSp[0];
                        GameObject.Find("Canvas").transform.Find("NewBoost").transform.Find("Image").transform.Find("Arrow4").gameObject.SetActive(true);
                        GameObject.Find("Canvas").transform.Find("NewBoost").transform.Find("Image").transform.Find("Arrow14").gameObject.SetActive(false);
                    }
                    else if (PlayerPrefs.GetInt("OpenLevel") == 14)
                    {
                        icon.sprite = icons[2];
                        description.text = titlesSp[2];
                        boostname.text = boostnamesSp[1];
                        image.sprite = images[1];
                        congrats.text = titlesSp[0];
                        GameObject.Find("Canvas").transform.Find("NewBoost").transform.Find("Image").transform.Find("Arrow4").gameObject.SetActive(false);
                        GameObject.Find("Canvas").transform.Find("NewBoost").transform.Find("Image").transform.Find("Arrow14").gameObject.SetActive(true);
                    }
                    break;
                // This case and the seven after it, through English, read the same titles and
                // boostnames entries (0, 1, 2 and 0, 1). These languages therefore show identical
                // text unless those arrays are swapped per language elsewhere.
                case "Japanese":
                    if (PlayerPrefs.GetInt("OpenLevel") == 4)
                    {
                        icon.sprite = icons[1];
                        description.text = titles[1];
                        boostname.text = boostnames[0];
                        image.sprite = images[0];
                        congrats.text = titles[0];
                        GameObject.Find("Canvas").transform.Find("NewBoost").transform.Find("Image").transform.Find("Arrow4").gameObject.SetActive(true);
                        GameObject.Find("Canvas").transform.Find("NewBoost").transform.Find("Image").transform.Find("Arrow14").gameObject.SetActive(false);
                    }
                    else if (PlayerPrefs.GetInt("OpenLevel") == 14)
                    {
                        icon.sprite = icons[2];
                        description.text = titles[2];
                        boostname.text = boostnames[1];
                        image.sprite = images[1];
                        congrats.text = titles[0];
                        GameObject.Find("Canvas").transform.Find("NewBoost").transform.Find("Image").transform.Find("Arrow4").gameObject.SetActive(false);
                        GameObject.Find("Canvas").transform.Find("NewBoost").transform.Find("Image").transform.Find("Arrow14").gameObject.SetActive(true);
                    }
                    break;
                case "Portuguese":
                    if (PlayerPrefs.GetInt("OpenLevel") == 4)
                    {
                        icon.sprite = icons[1];
                        description.text = titles[1];
                        boostname.text = boostnames[0];
                        image.sprite = images[0];
                        congrats.text = titles[0];
                        GameObject.Find("Canvas").transform.Find("NewBoost").transform.Find("Image").transform.Find("Arrow4").gameObject.SetActive(true);
                        GameObject.Find("Canvas").transform.Find("NewBoost").transform.Find("Image").transform.Find("Arrow14").gameObject.SetActive(false);
                    }
                    else if (PlayerPrefs.GetInt("OpenLevel") == 14)
                    {
                        icon.sprite = icons[2];
                        description.text = titles[2];
                        boostname.text = boostnames[1];
                        image.sprite = images[1];
                        congrats.text = titles[0];
                        GameObject.Find("Canvas").transform.Find("NewBoost").transform.Find("Image").transform.Find("Arrow4").gameObject.SetActive(false);
                        GameObject.Find("Canvas").transform.Find("NewBoost").transform.Find("Image").transform.Find("Arrow14").gameObject.SetActive(true);
                    }
                    break;
                case "Chinese":
                    if (PlayerPrefs.GetInt("OpenLevel") == 4)
                    {
                        icon.sprite = icons[1];
                        description.text = titles[1];
                        boostname.text = boostnames[0];
                        image.sprite = images[0];
                        congrats.text = titles[0];
                        GameObject.Find("Canvas").transform.Find("NewBoost").transform.Find("Image").transform.Find("Arrow4").gameObject.SetActive(true);
                        GameObject.Find("Canvas").transform.Find("NewBoost").transform.Find("Image").transform.Find("Arrow14").gameObject.SetActive(false);
                    }
                    else if (PlayerPrefs.GetInt("OpenLevel") == 14)
                    {
                        icon.sprite = icons[2];
                        description.text = titles[2];
                        boostname.text = boostnames[1];
                        image.sprite = images[1];
                        congrats.text = titles[0];
                        GameObject.Find("Canvas").transform.Find("NewBoost").transform.Find("Image").transform.Find("Arrow4").gameObject.SetActive(false);
                        GameObject.Find("Canvas").transform.Find("NewBoost").transform.Find("Image").transform.Find("Arrow14").gameObject.SetActive(true);
                    }
                    break;
                case "Korean":
                    if (PlayerPrefs.GetInt("OpenLevel") == 4)
                    {
                        icon.sprite = icons[1];
                        description.text = titles[1];
                        boostname.text = boostnames[0];
                        image.sprite = images[0];
                        congrats.text = titles[0];
                        GameObject.Find("Canvas").transform.Find("NewBoost").transform.Find("Image").transform.Find("Arrow4").gameObject.SetActive(true);
                        GameObject.Find("Canvas").transform.Find("NewBoost").transform.Find("Image").transform.Find("Arrow14").gameObject.SetActive(false);
                    }
                    else if (PlayerPrefs.GetInt("OpenLevel") == 14)
                    {
                        icon.sprite = icons[2];
                        description.text = titles[2];
                        boostname.text = boostnames[1];
                        image.sprite = images[1];
                        congrats.text = titles[0];
                        GameObject.Find("Canvas").transform.Find("NewBoost").transform.Find("Image").transform.Find("Arrow4").gameObject.SetActive(false);
                        GameObject.Find("Canvas").transform.Find("NewBoost").transform.Find("Image").transform.Find("Arrow14").gameObject.SetActive(true);
                    }
                    break;
                case "Russian":
                    if (PlayerPrefs.GetInt("OpenLevel") == 4)
                    {
                        icon.sprite = icons[1];
                        description.text = titles[1];
                        boostname.text = boostnames[0];
                        image.sprite = images[0];
                        congrats.text = titles[0];
                        GameObject.Find("Canvas").transform.Find("NewBoost").transform.Find("Image").transform.Find("Arrow4").gameObject.SetActive(true);
                        GameObject.Find("Canvas").transform.Find("NewBoost").transform.Find("Image").transform.Find("Arrow14").gameObject.SetActive(false);
                    }
                    else if (PlayerPrefs.GetInt("OpenLevel") == 14)
                    {
                        icon.sprite = icons[2];
                        description.text = titles[2];
                        boostname.text = boostnames[1];
                        image.sprite = images[1];
                        congrats.text = titles[0];
                        GameObject.Find("Canvas").transform.Find("NewBoost").transform.Find("Image").transform.Find("Arrow4").gameObject.SetActive(false);
                        GameObject.Find("Canvas").transform.Find("NewBoost").transform.Find("Image").transform.Find("Arrow14").gameObject.SetActive(true);
                    }
                    break;
                case "Arabic":
                    if (PlayerPrefs.GetInt("OpenLevel") == 4)
                    {
                        icon.sprite = icons[1];
                        description.text = titles[1];
                        boostname.text = boostnames[0];
                        image.sprite = images[0];
                        congrats.text = titles[0];
                        GameObject.Find("Canvas").transform.Find("NewBoost").transform.Find("Image").transform.Find("Arrow4").gameObject.SetActive(true);
                        GameObject.Find("Canvas").transform.Find("NewBoost").transform.Find("Image").transform.Find("Arrow14").gameObject.SetActive(false);
                    }
                    else if (PlayerPrefs.GetInt("OpenLevel") == 14)
                    {
                        icon.sprite = icons[2];
                        description.text = titles[2];
                        boostname.text = boostnames[1];
                        image.sprite = images[1];
                        congrats.text = titles[0];
                        GameObject.Find("Canvas").transform.Find("NewBoost").transform.Find("Image").transform.Find("Arrow4").gameObject.SetActive(false);
                        GameObject.Find("Canvas").transform.Find("NewBoost").transform.Find("Image").transform.Find("Arrow14").gameObject.SetActive(true);
                    }
                    break;
                case "German":
                    if (PlayerPrefs.GetInt("OpenLevel") == 4)
                    {
                        icon.sprite = icons[1];
                        description.text = titles[1];
                        boostname.text = boostnames[0];
                        image.sprite = images[0];
                        congrats.text = titles[0];
                        GameObject.Find("Canvas").transform.Find("NewBoost").transform.Find("Image").transform.Find("Arrow4").gameObject.SetActive(true);
                        GameObject.Find("Canvas").transform.Find("NewBoost").transform.Find("Image").transform.Find("Arrow14").gameObject.SetActive(false);
                    }
                    else if (PlayerPrefs.GetInt("OpenLevel") == 14)
                    {
                        icon.sprite = icons[2];
                        description.text = titles[2];
                        boostname.text = boostnames[1];
                        image.sprite = images[1];
                        congrats.text = titles[0];
                        GameObject.Find("Canvas").transform.Find("NewBoost").transform.Find("Image").transform.Find("Arrow4").gameObject.SetActive(false);
                        GameObject.Find("Canvas").transform.Find("NewBoost").transform.Find("Image").transform.Find("Arrow14").gameObject.SetActive(true);
                    }
                    break;
                // English shares its indices with Japanese through German. Changing an index here
                // without changing those cases makes the languages show different entries.
                case "English":
                    if (PlayerPrefs.GetInt("OpenLevel") == 4)
                    {
                        icon.sprite = icons[1];
                        description.text = titles[1];
                        boostname.text = boostnames[0];
                        image.sprite = images[0];
                        congrats.text = titles[0];
                        GameObject.Find("Canvas").transform.Find("NewBoost").transform.Find("Image").transform.Find("Arrow4").gameObject.SetActive(true);
                        GameObject.Find("Canvas").transform.Find("NewBoost").transform.Find("Image").transform.Find("Arrow14").gameObject.SetActive(false);
                    }
                    else if (PlayerPrefs.GetInt("OpenLevel") == 14)
                    {
                        icon.sprite = icons[2];
                        description.text = titles[2];
                        boostname.text = boostnames[1];
                        image.sprite = images[1];
                        congrats.text = titles[0];
                        GameObject.Find("Canvas").transform.Find("NewBoost").transform.Find("Image").transform.Find("Arrow4").gameObject.SetActive(false);
                        GameObject.Find("Canvas").transform.Find("NewBoost").transform.Find("Image").transform.Find("Arrow14").gameObject.SetActive(true);
                    }
                    break;
                    // An unlisted or missing language does nothing, so the NewBoost panel opens
                    // with its scene-authored texts and arrow states.
                    default:
                    break;

            }
        }
        else
        {

            // This switch uses the raw saved level, not the +1 field. For example, a saved 40 hits
            // the first case, while lastOpenedLevel is then 41.
            switch (PlayerPrefs.GetInt("lastOpenedLevel"))
            {
                // Level 40 opens RewardGameTutorial. Every later milestone opens RewardPopup
                // instead.
                case 40:
                    // A flag of 0 means no reward popup has been shown yet. This class only ever
                    // sets it to 1, so once any milestone shows a popup, every later milestone
                    // case here does nothing unless the value is returned to 0.
                    if (PlayerPrefs.GetInt("RewardGameWarning") == 0)
                    {
                        GameObject.Find("Canvas").transform.Find("RewardGameTutorial").gameObject.SetActive(true);
                        // Hides the Timer child nested under RewardGame/RewardGame/time while the
                        // tutorial is up. Canvas must be active for GameObject.Find to succeed,
                        // though RewardGame itself can be inactive.
                        GameObject.Find("Canvas").transform.Find("RewardGame").transform.Find("RewardGame").transform.Find("time").transform.Find("Timer").gameObject.SetActive(false);
                        // Written before any Save call, so the flag only reaches disk when
                        // PlayerPrefs next saves, for example during Next or on quit.
                        PlayerPrefs.SetInt("RewardGameWarning", 1);
                    }
                    // No milestone case calls Next, so on a milestone level Start never shows
                    // LoadingOpen or starts ShowNextAfterDelay, even when the flag is already 1
                    // and nothing opens.
                    break;

                // The milestones after 40 are 100, 140, 170 and 200, then every 50 up to 2000.
                // Each one has the same body that opens RewardPopup.
                case 100:
                    if (PlayerPrefs.GetInt("RewardGameWarning") == 0)
                    {

                        // RewardPopup is activated without checking activeSelf first, unlike the
                        // offer panels in the default branch.
                        GameObject.Find("Canvas").transform.Find("RewardPopup").gameObject.SetActive(true);
                        GameObject.Find("Canvas").transform.Find("RewardGame").transform.Find("RewardGame").transform.Find("time").transform.Find("Timer").gameObject.SetActive(false);
                        PlayerPrefs.SetInt("RewardGameWarning", 1);
                    }
                    break;

                case 140:
                    if (PlayerPrefs.GetInt("RewardGameWarning") == 0)
                    {

                        GameObject.Find("Canvas").transform.Find("RewardPopup").gameObject.SetActive(true);
                        GameObject.Find("Canvas").transform.Find("RewardGame").transform.Find("RewardGame").transform.Find("time").transform.Find("Timer").gameObject.SetActive(false);
                        PlayerPrefs.SetInt("RewardGameWarning", 1);
                    }
                    break;

                case 170:
                    if (PlayerPrefs.GetInt("RewardGameWarning") == 0)
                    {

                        GameObject.Find("Canvas").transform.Find("RewardPopup").gameObject.SetActive(true);
                        GameObject.Find("Canvas").transform.Find("RewardGame").transform.Find("RewardGame").transform.Find("time").transform.Find("Timer").gameObject.SetActive(false);
                        PlayerPrefs.SetInt("RewardGameWarning", 1);
                    }
                    break;

                case 200:
                    if (PlayerPrefs.GetInt("RewardGameWarning") == 0)
                    {

                        GameObject.Find("Canvas").transform.Find("RewardPopup").gameObject.SetActive(true);
                        GameObject.Find("Canvas").transform.Find("RewardGame").transform.Find("RewardGame").transform.Find("time").transform.Find("Timer").gameObject.SetActive(false);
                        PlayerPrefs.SetInt("RewardGameWarning", 1);
                    }
                    break;

                case 250:
                    if (PlayerPrefs.GetInt("RewardGameWarning") == 0)
                    {

                        GameObject.Find("Canvas").transform.Find("RewardPopup").gameObject.SetActive(true);
                        GameObject.Find("Canvas").transform.Find("RewardGame").transform.Find("RewardGame").transform.Find("time").transform.Find("Timer").gameObject.SetActive(false);
                        PlayerPrefs.SetInt("RewardGameWarning", 1);
                    }
                    break;

                case 300:
                    if (PlayerPrefs.GetInt("RewardGameWarning") == 0)
                    {

                        GameObject.Find("Canvas").transform.Find("RewardPopup").gameObject.SetActive(true);
                        GameObject.Find("Canvas").transform.Find("RewardGame").transform.Find("RewardGame").transform.Find("time").transform.Find("Timer").gameObject.SetActive(false);
                        PlayerPrefs.SetInt("RewardGameWarning", 1);
                    }
                    break;

                case 350:
                    if (PlayerPrefs.GetInt("RewardGameWarning") == 0)
                    {

                        GameObject.Find("Canvas").transform.Find("RewardPopup").gameObject.SetActive(true);
                        GameObject.Find("Canvas").transform.Find("RewardGame").transform.Find("RewardGame").transform.Find("time").transform.Find("Timer").gameObject.SetActive(false);
                        PlayerPrefs.SetInt("RewardGameWarning", 1);
                    }
                    break;

                case 400:
                    if (PlayerPrefs.GetInt("RewardGameWarning") == 0)
                    {

                        GameObject.Find("Canvas").transform.Find("RewardPopup").gameObject.SetActive(true);
                        GameObject.Find("Canvas").transform.Find("RewardGame").transform.Find("RewardGame").transform.Find("time").transform.Find("Timer").gameObject.SetActive(false);
                        PlayerPrefs.SetInt("RewardGameWarning", 1);
                    }
                    break;

                case 450:
                    if (PlayerPrefs.GetInt("RewardGameWarning") == 0)
                    {

                        GameObject.Find("Canvas").transform.Find("RewardPopup").gameObject.SetActive(true);
                        GameObject.Find("Canvas").transform.Find("RewardGame").transform.Find("RewardGame").transform.Find("time").transform.Find("Timer").gameObject.SetActive(false);
                        PlayerPrefs.SetInt("RewardGameWarning", 1);
                    }
                    break;

                case 500:
                    if (PlayerPrefs.GetInt("RewardGameWarning") == 0)
                    {

                        GameObject.Find("Canvas").transform.Find("RewardPopup").gameObject.SetActive(true);
                        GameObject.Find("Canvas").transform.Find("RewardGame").transform.Find("RewardGame").transform.Find("time").transform.Find("Timer").gameObject.SetActive(false);
                        PlayerPrefs.SetInt("RewardGameWarning", 1);
                    }
                    break;

                case 550:
                    if (PlayerPrefs.GetInt("RewardGameWarning") == 0)
                    {

                        GameObject.Find("Canvas").transform.Find("RewardPopup").gameObject.SetActive(true);
                        GameObject.Find("Canvas").transform.Find("RewardGame").transform.Find("RewardGame").transform.Find("time").transform.Find("Timer").gameObject.SetActive(false);
                        PlayerPrefs.SetInt("RewardGameWarning", 1);
                    }
                    break;

                case 600:
                    if (PlayerPrefs.GetInt("RewardGameWarning") == 0)
                    {

                        GameObject.Find("Canvas").transform.Find("RewardPopup").gameObject.SetActive(true);
                        GameObject.Find("Canvas").transform.Find("RewardGame").transform.Find("RewardGame").transform.Find("time").transform.Find("Timer").gameObject.SetActive(false);
                        PlayerPrefs.SetInt("RewardGameWarning", 1);
                    }
                    break;

                case 650:
                    if (PlayerPrefs.GetInt("RewardGameWarning") == 0)
                    {

                        GameObject.Find("Canvas").transform.Find("RewardPopup").gameObject.SetActive(true);
                        GameObject.Find("Canvas").transform.Find("RewardGame").transform.Find("RewardGame").transform.Find("time").transform.Find("Timer").gameObject.SetActive(false);
                        PlayerPrefs.SetInt("RewardGameWarning", 1);
                    }
                    break;
                case 700:
                    if (PlayerPrefs.GetInt("RewardGameWarning") == 0)
                    {

                        GameObject.Find("Canvas").transform.Find("RewardPopup").gameObject.SetActive(true);
                        GameObject.Find("Canvas").transform.Find("RewardGame").transform.Find("RewardGame").transform.Find("time").transform.Find("Timer").gameObject.SetActive(false);
                        PlayerPrefs.SetInt("RewardGameWarning", 1);
                    }
                    break;
                case 750:
                    if (PlayerPrefs.GetInt("RewardGameWarning") == 0)
                    {

                        GameObject.Find("Canvas").transform.Find("RewardPopup").gameObject.SetActive(true);
                        GameObject.Find("Canvas").transform.Find("RewardGame").transform.Find("RewardGame").transform.Find("time").transform.Find("Timer").gameObject.SetActive(false);
                        PlayerPrefs.SetInt("RewardGameWarning", 1);
                    }
                    break;
                case 800:
                    if (PlayerPrefs.GetInt("RewardGameWarning") == 0)
                    {

                        GameObject.Find("Canvas").transform.Find("RewardPopup").gameObject.SetActive(true);
                        GameObject.Find("Canvas").transform.Find("RewardGame").transform.Find("RewardGame").transform.Find("time").transform.Find("Timer").gameObject.SetActive(false);
                        PlayerPrefs.SetInt("RewardGameWarning", 1);
                    }
                    break;
                case 850:
                    if (PlayerPrefs.GetInt("RewardGameWarning") == 0)
                    {

                        GameObject.Find("Canvas").transform.Find("RewardPopup").gameObject.SetActive(true);
                        GameObject.Find("Canvas").transform.Find("RewardGame").transform.Find("RewardGame").transform.Find("time").transform.Find("Timer").gameObject.SetActive(false);
                        PlayerPrefs.SetInt("RewardGameWarning", 1);
                    }
                    break;
                case 900:
                    if (PlayerPrefs.GetInt("RewardGameWarning") == 0)
                    {

                        GameObject.Find("Canvas").transform.Find("RewardPopup").gameObject.SetActive(true);
                        GameObject.Find("Canvas").transform.Find("RewardGame").transform.Find("RewardGame").transform.Find("time").transform.Find("Timer").gameObject.SetActive(false);
                        PlayerPrefs.SetInt("RewardGameWarning", 1);
                    }
                    break;
                case 950:
                    if (PlayerPrefs.GetInt("RewardGameWarning") == 0)
                    {

                        GameObject.Find("Canvas").transform.Find("RewardPopup").gameObject.SetActive(true);
                        GameObject.Find("Canvas").transform.Find("RewardGame").transform.Find("RewardGame").transform.Find("time").transform.Find("Timer").gameObject.SetActive(false);
                        PlayerPrefs.SetInt("RewardGameWarning", 1);
                    }
                    break;
                case 1000:
                    if (PlayerPrefs.GetInt("RewardGameWarning") == 0)
                    {

                        GameObject.Find("Canvas").transform.Find("RewardPopup").gameObject.SetActive(true);
                        GameObject.Find("Canvas").transform.Find("RewardGame").transform.Find("RewardGame").transform.Find("time").transform.Find("Timer").gameObject.SetActive(false);
                        PlayerPrefs.SetInt("RewardGameWarning", 1);
                    }
                    break;
                case 1050:
                    if (PlayerPrefs.GetInt("RewardGameWarning") == 0)
                    {

                        GameObject.Find("Canvas").transform.Find("RewardPopup").gameObject.SetActive(true);
                        GameObject.Find("Canvas").transform.Find("RewardGame").transform.Find("RewardGame").transform.Find("time").transform.Find("Timer").gameObject.SetActive(false);
                        PlayerPrefs.SetInt("RewardGameWarning", 1);
                    }
                    break;
                case 1100:
                    if (PlayerPrefs.GetInt("RewardGameWarning") == 0)
                    {

                        GameObject.Find("Canvas").transform.Find("RewardPopup").gameObject.SetActive(true);
                        GameObject.Find("Canvas").transform.Find("RewardGame").transform.Find("RewardGame").transform.Find("time").transform.Find("Timer").gameObject.SetActive(false);
                        PlayerPrefs.SetInt("RewardGameWarning", 1);
                    }
                    break;
                case 1150:
                    if (PlayerPrefs.GetInt("RewardGameWarning") == 0)
                    {

                        GameObject.Find("Canvas").transform.Find("RewardPopup").gameObject.SetActive(true);
                        GameObject.Find("Canvas").transform.Find("RewardGame").transform.Find("RewardGame").transform.Find("time").transform.Find("Timer").gameObject.SetActive(false);
                        PlayerPrefs.SetInt("RewardGameWarning", 1);
                    }
                    break;
                case 1200:
                    if (PlayerPrefs.GetInt("RewardGameWarning") == 0)
                    {

                        GameObject.Find("Canvas").transform.Find("RewardPopup").gameObject.SetActive(true);
                        GameObject.Find("Canvas").transform.Find("RewardGame").transform.Find("RewardGame").transform.Find("time").transform.Find("Timer").gameObject.SetActive(false);
                        PlayerPrefs.SetInt("RewardGameWarning", 1);
                    }
                    break;
                case 1250:
                    if (PlayerPrefs.GetInt("RewardGameWarning") == 0)
                    {

                        GameObject.Find("Canvas").transform.Find("RewardPopup").gameObject.SetActive(true);
                        GameObject.Find("Canvas").transform.Find("RewardGame").transform.Find("RewardGame").transform.Find("time").transform.Find("Timer").gameObject.SetActive(false);
                        PlayerPrefs.SetInt("RewardGameWarning", 1);
                    }
                    break;
                case 1300:
                    if (PlayerPrefs.GetInt("RewardGameWarning") == 0)
                    {

                        GameObject.Find("Canvas").transform.Find("RewardPopup").gameObject.SetActive(true);
                        GameObject.Find("Canvas").transform.Find("RewardGame").transform.Find("RewardGame").transform.Find("time").transform.Find("Timer").gameObject.SetActive(false);
                        PlayerPrefs.SetInt("RewardGameWarning", 1);
                    }
                    break;
                case 1350:
                    if (PlayerPrefs.GetInt("RewardGameWarning") == 0)
                    {

                        GameObject.Find("Canvas").transform.Find("RewardPopup").gameObject.SetActive(true);
                        GameObject.Find("Canvas").transform.Find("RewardGame").transform.Find("RewardGame").transform.Find("time").transform.Find("Timer").gameObject.SetActive(false);
                        PlayerPrefs.SetInt("RewardGameWarning", 1);
                    }
                    break;
                case 1400:
                    if (PlayerPrefs.GetInt("RewardGameWarning") == 0)
                    {

                        GameObject.Find("Canvas").transform.Find("RewardPopup").gameObject.SetActive(true);
                        GameObject.Find("Canvas").transform.Find("RewardGame").transform.Find("RewardGame").transform.Find("time").transform.Find("Timer").gameObject.SetActive(false);
                        PlayerPrefs.SetInt("RewardGameWarning", 1);
                    }
                    break;
                case 1450:
                    if (PlayerPrefs.GetInt("RewardGameWarning") == 0)
                    {

                        GameObject.Find("Canvas").transform.Find("RewardPopup").gameObject.SetActive(true);
                        GameObject.Find("Canvas").transform.Find("RewardGame").transform.Find("RewardGame").transform.Find("time").transform.Find("Timer").gameObject.SetActive(false);
                        PlayerPrefs.SetInt("RewardGameWarning", 1);
                    }
                    break;
                case 1500:
                    if (PlayerPrefs.GetInt("RewardGameWarning") == 0)
                    {

                        GameObject.Find("Canvas").transform.Find("RewardPopup").gameObject.SetActive(true);
                        GameObject.Find("Canvas").transform.Find("RewardGame").transform.Find("RewardGame").transform.Find("time").transform.Find("Timer").gameObject.SetActive(false);
                        PlayerPrefs.SetInt("RewardGameWarning", 1);
                    }
                    break;
                case 1550:
                    if (PlayerPrefs.GetInt("RewardGameWarning") == 0)
                    {

                        GameObject.Find("Canvas").transform.Find("RewardPopup").gameObject.SetActive(true);
                        GameObject.Find("Canvas").transform.Find("RewardGame").transform.Find("RewardGame").transform.Find("time").transform.Find("Timer").gameObject.SetActive(false);
                        PlayerPrefs.SetInt("RewardGameWarning", 1);
                    }
                    break;
                case 1600:
                    if (PlayerPrefs.GetInt("RewardGameWarning") == 0)
                    {

                        GameObject.Find("Canvas").transform.Find("RewardPopup").gameObject.SetActive(true);
                        GameObject.Find("Canvas").transform.Find("RewardGame").transform.Find("RewardGame").transform.Find("time").transform.Find("Timer").gameObject.SetActive(false);
                        PlayerPrefs.SetInt("RewardGameWarning", 1);
                    }
                    break;
                case 1650:
                    if (PlayerPrefs.GetInt("RewardGameWarning") == 0)
                    {

                        GameObject.Find("Canvas").transform.Find("RewardPopup").gameObject.SetActive(true);
                        GameObject.Find("Canvas").transform.Find("RewardGame").transform.Find("RewardGame").transform.Find("time").transform.Find("Timer").gameObject.SetActive(false);
                        PlayerPrefs.SetInt("RewardGameWarning", 1);
                    }
                    break;
                case 1700:
                    if (PlayerPrefs.GetInt("RewardGameWarning") == 0)
                    {

                        GameObject.Find("Canvas").transform.Find("RewardPopup").gameObject.SetActive(true);
                        GameObject.Find("Canvas").transform.Find("RewardGame").transform.Find("RewardGame").transform.Find("time").transform.Find("Timer").gameObject.SetActive(false);
                        PlayerPrefs.SetInt("RewardGameWarning", 1);
                    }
                    break;
                case 1750:
                    if (PlayerPrefs.GetInt("RewardGameWarning") == 0)
                    {

                        GameObject.Find("Canvas").transform.Find("RewardPopup").gameObject.SetActive(true);
                        GameObject.Find("Canvas").transform.Find("RewardGame").transform.Find("RewardGame").transform.Find("time").transform.Find("Timer").gameObject.SetActive(false);
                        PlayerPrefs.SetInt("RewardGameWarning", 1);
                    }
                    break;
                case 1800:
                    if (PlayerPrefs.GetInt("RewardGameWarning") == 0)
                    {

                        GameObject.Find("Canvas").transform.Find("RewardPopup").gameObject.SetActive(true);
                        GameObject.Find("Canvas").transform.Find("RewardGame").transform.Find("RewardGame").transform.Find("time").transform.Find("Timer").gameObject.SetActive(false);
                        PlayerPrefs.SetInt("RewardGameWarning", 1);
                    }
                    break;
                case 1850:
                    if (PlayerPrefs.GetInt("RewardGameWarning") == 0)
                    {

                        GameObject.Find("Canvas").transform.Find("RewardPopup").gameObject.SetActive(true);
                        GameObject.Find("Canvas").transform.Find("RewardGame").transform.Find("RewardGame").transform.Find("time").transform.Find("Timer").gameObject.SetActive(false);
                        PlayerPrefs.SetInt("RewardGameWarning", 1);
                    }
                    break;
                case 1900:
                    if (PlayerPrefs.GetInt("RewardGameWarning") == 0)
                    {

                        GameObject.Find("Canvas").transform.Find("RewardPopup").gameObject.SetActive(true);
                        GameObject.Find("Canvas").transform.Find("RewardGame").transform.Find("RewardGame").transform.Find("time").transform.Find("Timer").gameObject.SetActive(false);
                        PlayerPrefs.SetInt("RewardGameWarning", 1);
                    }
                    break;
                case 1950:
                    if (PlayerPrefs.GetInt("RewardGameWarning") == 0)
                    {

                        GameObject.Find("Canvas").transform.Find("RewardPopup").gameObject.SetActive(true);
                        GameObject.Find("Canvas").transform.Find("RewardGame").transform.Find("RewardGame").transform.Find("time").transform.Find("Timer").gameObject.SetActive(false);
                        PlayerPrefs.SetInt("RewardGameWarning", 1);
                    }
                    break;
                case 2000:
                    if (PlayerPrefs.GetInt("RewardGameWarning") == 0)
                    {

                        GameObject.Find("Canvas").transform.Find("RewardPopup").gameObject.SetActive(true);
                        GameObject.Find("Canvas").transform.Find("RewardGame").transform.Find("RewardGame").transform.Find("time").transform.Find("Timer").gameObject.SetActive(false);
                        PlayerPrefs.SetInt("RewardGameWarning", 1);
                    }
                    break;
                // Any saved level that is not a milestone lands here. So does 0, which GetInt
                // returns when the key is missing.
                default:
                    // OneSessionOpen is set to 5 whenever an offer or connect popup is activated
                    // below. Any nonzero value skips straight to Next.
                    if (PlayerPrefs.GetInt("OneSessionOpen") == 0)
                    {
                        // First offer group. For example, a SessionCount of 15 with buyer 0 opens
                        // StarterPack, and with buyer nonzero it opens BestDeal. SessionCount 16
                        // matches no group and reaches the final else, which calls Next.
                        if (SessionCount == 3 || SessionCount == 15 || SessionCount == 25 || SessionCount == 55 || SessionCount == 100 || SessionCount == 150 || SessionCount == 180 || SessionCount == 250)
                        {
                            // The "buyer" key is read as 0 when it is missing, so players without
                            // the key get the StarterPack path.
                            if (PlayerPrefs.GetInt("buyer") == 0)
                            {
                                // If StarterPack is already active, the flag is not set and Next
                                // is not called, so Start finishes with nothing new shown.
                                if (!GameObject.Find("Canvas").transform.Find("StarterPack").gameObject.activeSelf)
                                {
                                    GameObject.Find("Canvas").transform.Find("StarterPack").gameObject.SetActive(true);
                                    // Marks that a popup was shown, so a later Start goes straight
                                    // to Next while the stored value stays nonzero.
                                    PlayerPrefs.SetInt("OneSessionOpen", 5);
                                }
                            }
                            else
                            {
                                // Players with a nonzero "buyer" value get BestDeal, with the same
                                // already-active check and flag write.
                                if (!GameObject.Find("Canvas").transform.Find("BestDeal").gameObject.activeSelf)
                                {
                                    GameObject.Find("Canvas").transform.Find("BestDeal").gameObject.SetActive(true);
                                    PlayerPrefs.SetInt("OneSessionOpen", 5);
                                }
                            }
                        }
                        else if (SessionCount == 20 || SessionCount == 35 || SessionCount == 75 || SessionCount == 130 || SessionCount == 200 || SessionCount == 350)
                        {
                            if (PlayerPrefs.GetInt("buyer") == 0)
                            {
                                // Follows the same pattern as StarterPack: the panel is only
                                // opened and the flag set when the panel is not already active.
                                if (!GameObject.Find("Canvas").transform.Find("SpecialOffer").gameObject.activeSelf)
                                {
                                    GameObject.Find("Canvas").transform.Find("SpecialOffer").gameObject.SetActive(true);
                                    PlayerPrefs.SetInt("OneSessionOpen", 5);
                                }
                            }
                            else
                            {
                                // Shown to players whose "buyer" value is nonzero.
                                if (!GameObject.Find("Canvas").transform.Find("ExclusiveOffer").gameObject.activeSelf)
                                {
                                    GameObject.Find("Canvas").transform.Find("ExclusiveOffer").gameObject.SetActive(true);
                                    PlayerPrefs.SetInt("OneSessionOpen", 5);
                                }
                            }
                        }
                        else if (SessionCount == 5 || SessionCount == 30 || SessionCount == 65 || SessionCount == 90 || SessionCount == 140 || SessionCount == 220)
                        {
                            // FB.IsLoggedIn comes from the Facebook SDK. When it is true no popup
                            // is needed, so control goes on to Next and OneSessionOpen stays 0.
                            if (FB.IsLoggedIn)
                            {
                                Next();
                            }
                            else
                            {
                                // When the player is not logged in, ConnectNowPopup opens once and
                                // Next is not called, the same as with the offer panels.
                                if (!GameObject.Find("Canvas").transform.Find("ConnectNowPopup").gameObject.activeSelf)
                                {
                                    GameObject.Find("Canvas").transform.Find("ConnectNowPopup").gameObject.SetActive(true);
                                    PlayerPrefs.SetInt("OneSessionOpen", 5);
                                }
                            }
                        }
                        else
                        {
                            // Session counts outside all three lists go straight to the loading
                            // hand-off.
                            Next();
                        }
                    }
                    else Next();

                    break;
            }
        }

    }
    /// <summary>
    /// Shows the loading panel, stores the level to open and starts the delayed hand-off in
    /// ShowNextAfterDelay. The target key depends on "RewadLevels". A value of 5 stores into
    /// "OpenLevel_reward", and any other value (including unset) stores into "OpenLevel". The key
    /// name is spelled "RewadLevels" and must be matched exactly by whatever writes it.
    /// </summary>
    public void Next()
    {
        // Shown before the wait, so the loading panel covers the three seconds ShowNextAfterDelay
        // spends before deciding what to open.
        GameObject.Find("Canvas").transform.Find("LoadingOpen").gameObject.SetActive(true);
        if (PlayerPrefs.GetInt("RewadLevels") == 5)
        {
            PlayerPrefs.SetInt("OpenLevel_reward", lastOpenedLevel);
            // PlayerPrefs.Save writes pending values to storage immediately. That includes any
            // flags set earlier in Start, such as RewardGameWarning.
            PlayerPrefs.Save();
        }
        else
        {
            PlayerPrefs.SetInt("OpenLevel", lastOpenedLevel);
            PlayerPrefs.Save();
        }
        // The coroutine runs on this MonoBehaviour, so disabling or destroying this object during
        // the three-second wait stops it before anything opens.
        StartCoroutine(ShowNextAfterDelay());

    }

    /// <summary>
    /// Closes the boost panel and opens MenuComplete, in that order, as two separate lookups under
    /// Canvas. This method does not read or write any PlayerPrefs.
    /// </summary>
    public void Ok()
    {


        GameObject.Find("Canvas").transform.Find("NewBoost").gameObject.SetActive(false);
        GameObject.Find("Canvas").transform.Find("MenuComplete").gameObject.SetActive(true);

    }
    /// <summary>
    /// After a three-second wait, this chooses one of three outcomes. If levels remain before the
    /// last one, it may open MenuPlay, depending on the MenuPlayOpen flag, UI-tagged objects and a
    /// tagged chest. At or past the last level, it opens a final-levels popup or a new-levels
    /// panel. Without a LevelUnlockManager instance, it only does the MenuPlay and chest check.
    /// </summary>
    IEnumerator ShowNextAfterDelay()
    {

        // Moves this object's transform to world position (300, 0, 0) before the wait starts. The
        // coroutine keeps running after the move because the object stays active.
        this.gameObject.transform.position = new Vector3(300, 0, 0);


        // WaitForSeconds uses scaled time, so with Time.timeScale at 0 this wait never ends and
        // nothing below runs.
        yield return new WaitForSeconds(3);
        // When no LevelUnlockManager instance exists, control skips the total-level check and goes
        // to the else branch further down.
        if (LevelUnlockManager.instance != null)
        {


            // The raw saved level is compared with the total minus one. For example, with a total
            // of 200, saved levels up to 198 take this branch, and 199 or higher take the
            // end-of-content branch.
            if (PlayerPrefs.GetInt("lastOpenedLevel") < LevelUnlockManager.instance.GetTotalLevel() - 1)
            {
                // MenuPlayOpen equal to 5 is the only value that lets MenuPlay be considered. Any
                // other value makes this branch do nothing.
                if (PlayerPrefs.GetInt("MenuPlayOpen") == 5)
                {
                    GameObject openPanel = null;

                    // GameObject.FindWithTag only returns active objects, so openPanel is non-null
                    // exactly when some active object carries the "UI" tag. In that case no
                    // MenuPlay panel is opened.
                    if (GameObject.FindWithTag("UI") != null)
                    {
                        openPanel = GameObject.FindWithTag("UI");

                    }





                    if (openPanel == null && PlayerPrefs.GetInt("MenuPlayOpen") == 5)
                    {
                        // FindWithTag returns one active object with the tag. If several chests
                        // are active, which one is returned is not defined here.
                        GameObject chest = null;

                        if (GameObject.FindWithTag("Chest") != null)
                        {
                            chest = GameObject.FindWithTag("Chest");

                        }
                        // With no active chest, MenuPlay opens and the flag is reset to 0. A later
                        // call then skips this block until something sets the flag back to 5.
                        if (chest == null)
                        {
                            GameObject.Find("Canvas").transform.Find("MenuPlay").gameObject.SetActive(true);
                            PlayerPrefs.SetInt("MenuPlayOpen", 0);

                        }
                        else
                        {


                            // Only names of length 6 or 7 are parsed: one digit from index 5, or
                            // two digits from indices 5 and 6. For example, a seven-character name
                            // ending in "12" gives chestNumber "12".
                            if (chest.name.Length == 6)
                            {
                                chestNumber = (chest.name[5]).ToString();
                            }
                            else if (chest.name.Length == 7)
                            {
                                chestNumber = (chest.name[5]).ToString() + "" + (chest.name[6]).ToString();
                            }


                            // Logs the extracted chest number at error level so it appears even in
                            // builds that filter lower log levels.
                            Debug.LogError("chestNumber: " + chestNumber);



                            int chestIndex = Int32.Parse(chestNumber);
                            // Chest numbers are 1-based, so chest N reads entry N - 1. For chest
                            // 3, that is the level at index 2. MenuPlay opens unless the saved
                            // level equals that chest's level; on that level the chest is left in
                            // front.
                            if (PlayerPrefs.GetInt("lastOpenedLevel") != (int)MapScreen.chestOpenLevel.GetValue(chestIndex - 1))
                            {
                                // Unlike the no-chest case, this path does not reset MenuPlayOpen
                                // to 0, so the check repeats on the next call.
                                GameObject.Find("Canvas").transform.Find("MenuPlay").gameObject.SetActive(true);

                            }

                        }




                    }
                }
            }
            else
            {
                // Reached when the saved level is at or past the total minus one, so no more
                // regular levels follow.
                GameObject openPanel = null;

                if (GameObject.FindWithTag("UI") != null)
                {
                    // The UI-tagged lookup here only affects the final-levels popup. The NewLevels
                    // panels below open whether or not a UI-tagged object is active.
                    openPanel = GameObject.FindWithTag("UI");

                }


                // When isDateReached is true, activatePopup runs only if no UI-tagged object is
                // active. When it is false, one of the two NewLevels panels always opens.
                if (LevelUnlockManager.instance.isDateReached()) // final level 
                {
                    if (openPanel == null)
                    {
                        LevelUnlockManager.instance.activatePopup(); // unlock final levels popup
                    }

                }
                else if (!LevelUnlockManager.instance.isDateReached()) // unlocked levels
                {
                    // Compares the last index of the level array with findStage(). For example,
                    // with 5 entries and a stage of 2, 4 > 2 opens NewLevels2, while a stage of 4
                    // opens NewLevels.
                    if (LevelUnlockManager.instance.level.Length - 1 > LevelUnlockManager.instance.findStage())
                    {
                        GameObject.Find("Canvas").transform.Find("NewLevels2").gameObject.SetActive(true);

                    }
                    else
                    {
                        GameObject.Find("Canvas").transform.Find("NewLevels").gameObject.SetActive(true);
                    }

                }
            }

        }
        else
        {

            // Without a LevelUnlockManager instance there is no total to compare against, so only
            // the chest and MenuPlay check below runs, for any saved level.
            GameObject openPanel = null;

            if (GameObject.FindWithTag("UI") != null)
            {
                openPanel = GameObject.FindWithTag("UI");

            }





            // Same condition as the MenuPlay path above: no active UI-tagged object and the flag
            // equal to 5. If either fails, the coroutine ends without opening anything.
            if (openPanel == null && PlayerPrefs.GetInt("MenuPlayOpen") == 5)
            {
                GameObject chest = null;

                if (GameObject.FindWithTag("Chest") != null)
                {
                    chest = GameObject.FindWithTag("Chest");

                }
                // No chest means MenuPlay opens and the flag resets to 0, the same as in the
                // branch above.
                if (chest == null)
                {
                    GameObject.Find("Canvas").transform.Find("MenuPlay").gameObject.SetActive(true);
                    PlayerPrefs.SetInt("MenuPlayOpen", 0);

                }
                else
                {


                    // Chest names of 6 or 7 characters give one or two digits. Any other length
                    // leaves chestNumber as it was from an earlier call.
                    if (chest.name.Length == 6)
                    {
                        chestNumber = (chest.name[5]).ToString();
                    }
                    else if (chest.name.Length == 7)
                    {
                        chestNumber = (chest.name[5]).ToString() + "" + (chest.name[6]).ToString();
                    }
                    // Parses as before and throws a FormatException on non-digit characters. Chest
                    // numbering is 1-based, so the value looked up is entry chestIndex - 1.
                    int chestIndex = Int32.Parse(chestNumber);
                    // MenuPlay opens unless the saved level equals the chest's level. For chest 3,
                    // the level read is entry 2 of chestOpenLevel. MenuPlayOpen is not reset here.
                    if (PlayerPrefs.GetInt("lastOpenedLevel") != (int)MapScreen.chestOpenLevel.GetValue(chestIndex - 1))
                    {
                        GameObject.Find("Canvas").transform.Find("MenuPlay").gameObject.SetActive(true);

                    }

                }




            }



        }



    }
}
