/*
 * Runs the menu panels of a Unity ball-shooting game: closing, opening and chaining panels found
 * by path under "Canvas", the level-complete star and score count-up, the settings toggles, scene
 * changes, boost use and purchase, and the numbered gift packs. The same component sits on many
 * panels, and most handlers branch on this panel's GameObject name and on the active scene, where
 * "menu" and "game" are named scenes and any other name is handled as a level map. Progress,
 * settings and boost stock persist in PlayerPrefs, while gems, lives and boost counters go through
 * InitScript and play flow through GamePlay.Instance.GameStatus. Closing a panel while paused
 * moves the game to WaitAfterClose2 rather than straight back to Playing. Gift grants and boost
 * purchases are reported as Facebook SDK app events named SOURCE and SINK.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using UnityEngine.Purchasing;

/// <summary>
/// Each panel carrying this component has its own instance, so guards such as packGranted and
/// onceClick and the remembered lastBallColor hold per panel and start fresh whenever a new
/// instance is created, for example on a scene load.
/// </summary>
public class RewardManager: MonoBehaviour
{
  
    /// <summary>
    /// Latch for getRewardGameGifts so one instance grants at most one pack; Start sets it back to
    /// false.
    /// </summary>
    private bool packGranted;
    bool WaitForPickupFriends;
    bool WaitForAksFriends;
    /// <summary>
    /// Read from the "lastOpenedLevel" pref in GotoMap, where its range picks which map scene to
    /// load.
    /// </summary>
    public int lastOpenedLevel;
    private string progressionStatus;

    
    private string progression01;
    private string progression02;
    /// <summary>
    /// When true, OnEnable plays the first swish clip every time the panel is shown.
    /// </summary>
    public bool PlayOnEnable = true;
    public bool rewardedEvent;

    private bool inapp_close;
    private Animation star;
    private Dictionary<string, string> parameters;
    /// <summary>
    /// Copied from the "OpenLevel_reward" pref when Play starts a level from the MenuPlay panel.
    /// </summary>
    public int LevelDegeri;
    /// <summary>
    /// Gift ordinal set in Start from the RG_number pref as (RG_number + 1) / 2 with integer
    /// division, so RG_number 5 gives 3 and 6 also gives 3; it is sent as the game index of every
    /// analytics event.
    /// </summary>
    private int rewardNumber;
    /// <summary>
    /// Read once in Start from "OpenLevel_reward" and logged as the level index of the gift SOURCE
    /// events.
    /// </summary>
    private int rewardLevels;
    private bool levelRply;
    /// <summary>
    /// Set by the first GotoMap call that starts a load, so repeat taps on the same instance don't
    /// queue a second scene load; nothing here clears it.
    /// </summary>
    private bool onceClick;
    /// <summary>
    /// Tag of the ball in the catapult, captured when the colour or fire boost button is pressed
    /// with no boost active; it restores that colour if the boost is undone and gates
    /// OpenBoostShop.
    /// </summary>
    private string lastBallColor;
    private static Dictionary<string, int> so;

    public void Start()
    {
        // Read before getRewardGameGifts increments RG_number, so gift events log the ordinal of
        // the pack being granted: RG_number 1 logs 1, RG_number 3 logs 2.
        rewardNumber = (PlayerPrefs.GetInt("RG_number")+1)/2;
        rewardLevels=PlayerPrefs.GetInt("OpenLevel_reward");
         packGranted = false;
    }

    // Update is called once per frame
    void Update()
    {
        // Escape closes one layer per press, and only while some active object tagged "UI" exists,
        // since FindWithTag ignores inactive objects.
        if (Input.GetKeyDown(KeyCode.Escape))
        {
            GameObject ui = null;
            
                if (GameObject.FindWithTag("UI") != null)
                {
                    ui = GameObject.FindWithTag("UI");
                }
            
            
           
            if(ui != null)
            {
                // Fixed priority: an open GemsShop is closed first, then BoostShopSingle, and only
                // when neither is open is the UI-tagged object itself hidden.
                if (GameObject.Find("Canvas").transform.Find("GemsShop").gameObject.activeSelf)
                {
                    GameObject.Find("Canvas").transform.Find("GemsShop").gameObject.SetActive(false);
                }
                else if (GameObject.Find("Canvas").transform.Find("BoostShopSingle").gameObject.activeSelf)
                {
                    GameObject.Find("Canvas").transform.Find("BoostShopSingle").gameObject.SetActive(false);
                }
                else
                {

                    GameObject.FindWithTag("UI").SetActive(false);
                }
               

            }
        }
    }

    void OnEnable()
    {
        // The null check lets a panel be enabled before the sound singleton exists without
        // throwing.
        if (PlayOnEnable && SoundBase.Instance != null) SoundBase.Instance.GetComponent<AudioSource>().PlayOneShot(SoundBase.Instance.swish[0]);
        // Only the panel named MenuComplete runs the two reveal coroutines, and they run side by
        // side: stars and gems in one, the score count-up in the other.
        if (gameObject.name == "MenuComplete")
        {
            StartCoroutine(MenuComplete());
            StartCoroutine(MenuCompleteScoring());
        }
    }

    /// <summary>
    /// The level-complete video reward: one more star as a gem, counted on the GemsEnd label.
    /// </summary>
    public IEnumerator ShootStar()
    {
        // The label is re-read from InitScript.Gems after AddGems, so it shows the stored total
        // rather than a local count; the closing 0.6 s wait only delays a caller that yields on
        // this coroutine.
        InitScriptName.InitScript.Instance.AddGems(1);
        Text gemsEndText = GameObject.Find("Canvas").transform.Find("MenuComplete").transform.Find("Gems").transform.Find("GemsEnd").GetComponent<Text>();
        SoundBase.Instance.GetComponent<AudioSource>().PlayOneShot(SoundBase.Instance.hit);
        gemsEndText.text = InitScriptName.InitScript.Gems.ToString();
        GameObject.Find("Canvas").transform.Find("MenuComplete").transform.Find("Gems").transform.Find("Image").gameObject.GetComponent<Animation>().Play("star_animation");
        yield return new WaitForSeconds(0.6f);
    }
	
	
    private IEnumerator MenuComplete()
    {
        // Only stars beyond the best saved under "LevelStars" earn gems: 3 stars now with 1 saved
        // gives 2 gems, while a replay with equal or fewer stars gives 0 or less and adds nothing.
        int starScoreReal = mainscript.Instance.stars - PlayerPrefs.GetInt("LevelStars");
        if (starScoreReal > 0)
        {

            InitScriptName.InitScript.Gems = InitScriptName.InitScript.Gems + starScoreReal;
        }

        

        Text gemsEndText;
        gemsEndText=GameObject.Find("Canvas").transform.Find("MenuComplete").transform.Find("Gems").transform.Find("GemsEnd").GetComponent<Text>();
        // The visible counter starts from the "Gems" pref and is raised by one per new star below;
        // it is not read back from InitScript.Gems.
        int shownGems = PlayerPrefs.GetInt("Gems");
        // Shows child images Star1 to StarN 0.2 s apart, N being the stars earned: 2 stars shows
        // Star1 and Star2, and 0 stars skips the loop.
        for (int i = 1; i <= mainscript.Instance.stars; i++)
        {
            transform.Find("Image").Find("Star" + i).gameObject.SetActive(true);
            yield return new WaitForSeconds(0.2f);
            SoundBase.Instance.GetComponent<AudioSource>().PlayOneShot(SoundBase.Instance.hit);
        }
        // The Next button appears only after every star has been revealed.
        GameObject.Find("Canvas").transform.Find("MenuComplete").transform.Find("Image").transform.Find("Next").gameObject.SetActive(true);
		// Same formula as starScoreReal, but the "LevelStars" pref is read again after the star
		// reveal waits.
		int starScore = mainscript.Instance.stars-PlayerPrefs.GetInt("LevelStars");
        star=GameObject.Find("Canvas").transform.Find("MenuComplete").transform.Find("Gems").transform.Find("Image").gameObject.GetComponent<Animation>();
        if (starScore>0)
		{
			// One tick per new star, 0.6 s apart, each raising the label by one and playing the
			// hit sound and star animation: 2 new stars over a stored 40 shows 41 and then 42.
			for (int i = 1; i <= starScore; i++)
			{
			    shownGems++;
				gemsEndText.text = shownGems.ToString();
				SoundBase.Instance.GetComponent<AudioSource>().PlayOneShot(SoundBase.Instance.hit);
                star.Play("star_animation");
                yield return new WaitForSeconds(0.6f);
            }
		}
        // The final assignment also covers starScore of zero or less, leaving the stored pref
        // value on the label.
        gemsEndText.text = shownGems.ToString();

	}


    private IEnumerator MenuCompleteScoring()
    {
        // The score text counts up in steps of 1500, about one step per frame because the wait is
        // tiny: a score of 4000 shows 0, 1500 and 3000, then the exact 4000 from the line after
        // the loop.
        Text scores = transform.Find("Image").Find("Scores").GetComponent<Text>();
        for (int i = 0; i <= mainscript.Score; i += 1500)
        {
            scores.text = string.Empty + i;
            yield return new WaitForSeconds(0.00001f);
        }
        scores.text = string.Empty +  mainscript.Score;

    }

    public IEnumerator Close()
    {
        
        // Only waits 0.5 s and changes nothing, so it serves as a delay only for a caller that
        // yields on it.
        yield return new WaitForSeconds(0.5f);

        
    }



    public void CloseMenuBoostShopSingle()
    {
        // Hides just this panel, with no sound, follow-up panel or game state change, unlike
        // CloseMenu.
        this.gameObject.SetActive(false);
  
    }

    public void CloseMenu()
    {


        // Shared close handler: the branch on this panel's name picks the follow-up panel, and the
        // common tail below plays the swish, handles a pause and hides this panel.
        SoundBase.Instance.GetComponent<AudioSource>().PlayOneShot(SoundBase.Instance.click01);
        if (gameObject.name == "CampaignShop")
        {

            // Closing CampaignShop leads on to the game-over panel.
            GameObject.Find("Canvas").transform.Find("MenuGameOver").gameObject.SetActive(true);
        }
        else if (gameObject.name == "MenuPreGameOver")
        {

            // ShowGameOver hides this panel and opens MenuGameOver with the game-over sound.
            ShowGameOver();
        }
        else if (gameObject.name == "MenuShare")
        {

            GameObject.Find("Canvas").transform.Find("MenuShare").gameObject.SetActive(false);
            GameObject.Find("Canvas").transform.Find("MenuComplete").gameObject.SetActive(true);
        }
        else if (gameObject.name == "LiveReward")
        {

            // On map scenes LiveReward goes back to LiveShop and in the game scene to
            // MenuPreGameOver; in the "menu" scene neither branch runs, and only the common tail
            // hides it.
            if (SceneManager.GetActiveScene().name != "menu" && SceneManager.GetActiveScene().name != "game")
            {
                GameObject.Find("Canvas").transform.Find("LiveReward").gameObject.SetActive(false);
                GameObject.Find("Canvas").transform.Find("LiveShop").gameObject.SetActive(true);
            }
            else if(SceneManager.GetActiveScene().name == "game")
            {
                GameObject.Find("Canvas").transform.Find("LiveReward").gameObject.SetActive(false);
                GameObject.Find("Canvas").transform.Find("MenuPreGameOver").gameObject.SetActive(true);
            }
        }
        else if(gameObject.name == "RemoveAdsShop")
        {
            // RemoveAdsShop reopens the level-complete menu only in the game scene, not while paused.
            if(SceneManager.GetActiveScene().name == "game" && GamePlay.Instance.GameStatus != GameState.Pause)
            {
                GameObject.Find("Canvas").transform.Find("MenuComplete").gameObject.SetActive(true);

            }
        }
        else if(gameObject.name == "GemsShop")
        {
            GameObject.Find("Canvas").transform.Find("GemsShop").gameObject.SetActive(false);
        }else if(gameObject.name== "MenuPlay")
        {
            // Closing MenuPlay clears the boosts chosen for the next level.
            BoostVariables.resetBoostsMap();
        }
        SoundBase.Instance.GetComponent<AudioSource>().PlayOneShot(SoundBase.Instance.swish[1]);

        // This check must follow the RemoveAdsShop branch, which relies on the Pause status still
        // being in place; a panel closed while paused then waits in WaitAfterClose2 instead of
        // returning straight to play.
        if (SceneManager.GetActiveScene().name == "game" && GamePlay.Instance.GameStatus == GameState.Pause)
        {
            GamePlay.Instance.GameStatus = GameState.WaitAfterClose2;
        }

        this.gameObject.SetActive(false);


        // On map scenes, meaning neither "menu" nor "game", the level buttons under
        // LevelsMap/Levels are switched back on after any panel closes.
        if (SceneManager.GetActiveScene().name != "menu")
        {
            if (SceneManager.GetActiveScene().name != "game")
            {
                GameObject.Find("LevelsMap").transform.Find("Levels").gameObject.SetActive(true);
            }
        }



    }

    public void Text5Anim()
    {
        GameObject.Find("Canvas").transform.Find("MenuPreGameOver").gameObject.SetActive(false);
        GameObject.Find("Canvas").transform.Find("Text5").gameObject.SetActive(false);
        // Hides the pre-game-over panel and the Text5 banner and adds 5 to LevelData.LimitAmount,
        // the same limit that lose_button sets to 0.
        LevelData.LimitAmount +=5;
    }

    public void LifeStarAnim()
    {
        // Ends the life-star animation by showing Text5 and setting WaitAfterClose, a different
        // state from the WaitAfterClose2 used when menus close.
        GameObject.Find("Canvas").transform.Find("LifeStarAnim").gameObject.SetActive(false);
        GameObject.Find("Canvas").transform.Find("Text5").gameObject.SetActive(true);
        GamePlay.Instance.GameStatus = GameState.WaitAfterClose;
        if (GameObject.Find("Canvas").transform.Find("MenuPreGameOver").gameObject.activeSelf)
        {

            GameObject.Find("Canvas").transform.Find("MenuPreGameOver").gameObject.SetActive(false);
        }
    }

    public void Play()
    {
        // Marks "star5" as 1 the first time any panel's Play is pressed, whatever its name.
        if(PlayerPrefs.GetInt("star5")==0)
        {
            PlayerPrefs.SetInt("star5",1);
        }
        SoundBase.Instance.GetComponent<AudioSource>().PlayOneShot(SoundBase.Instance.click);
        // Only the MenuPlay panel starts a level: it hides its close button and the gems bar and
        // resets "LevelStarsEnd" to 0.
        if (this.gameObject.name == "MenuPlay")
        {
            GameObject.Find("Canvas").transform.Find("MenuPlay").transform.Find("Image").transform.Find("Close").gameObject.SetActive(false);
            GameObject.Find("Canvas").transform.Find("Gems").gameObject.SetActive(false);
            PlayerPrefs.SetInt("LevelStarsEnd", 0);
            StartCoroutine(GotoGame());
            // Runs before the scene changes, because GotoGame waits 0.7 s before loading.
            LevelDegeri = PlayerPrefs.GetInt("OpenLevel_reward");
        }
    }
    private void startGotoGameCoroutine()
    {
        StartCoroutine(GotoGame());
    }
    IEnumerator  GotoGame()
    {
        // Shows the LoadingMapUp overlay, waits 0.7 s, then loads the "game" scene; GotoMenu does
        // the same for "menu".
        GameObject.Find("Canvas").transform.Find("LoadingMapUp").gameObject.SetActive(true);
        yield return new WaitForSeconds(0.7f);
        SceneManager.LoadScene("game");
    }
    IEnumerator  GotoMenu()
    {
        GameObject.Find("Canvas").transform.Find("LoadingMapUp").gameObject.SetActive(true);
        yield return new WaitForSeconds(0.7f);
        SceneManager.LoadScene("menu");
    }
    public void GotoMap()
    {

        lastOpenedLevel = PlayerPrefs.GetInt("lastOpenedLevel");
        Debug.Log("lastOpenedLevel" + lastOpenedLevel);
        // Hides whichever of Confetti, child2 and child3 under RewardMenuGift/Image are still
        // active before leaving.
        if (GameObject.Find("Canvas").transform.Find("RewardMenuGift").transform.Find("Image").transform.Find("Confetti").gameObject.activeSelf)
        {
            GameObject.Find("Canvas").transform.Find("RewardMenuGift").transform.Find("Image").transform.Find("Confetti").gameObject.SetActive(false);
        }
        if (GameObject.Find("Canvas").transform.Find("RewardMenuGift").transform.Find("Image").transform.Find("child2").gameObject.activeSelf)
        {
            GameObject.Find("Canvas").transform.Find("RewardMenuGift").transform.Find("Image").transform.Find("child2").gameObject.SetActive(false);
        }
        if (GameObject.Find("Canvas").transform.Find("RewardMenuGift").transform.Find("Image").transform.Find("child3").gameObject.activeSelf)
        {
            GameObject.Find("Canvas").transform.Find("RewardMenuGift").transform.Find("Image").transform.Find("child3").gameObject.SetActive(false);
        }

        // Clears the same "RewadLevels" key that Quit clears when it returns to the map.
        PlayerPrefs.SetInt("RewadLevels", 0);
        if (!onceClick)
        {
            GameObject.Find("Canvas").transform.Find("LoadingMapUp").gameObject.SetActive(true);
            PlayerPrefs.SetInt("openMenuPlay", 1);
            onceClick = true;
            // The saved level picks the scene: 0 to 999 loads "map" and 1000 to 2999 loads "map2",
            // so 1250 loads "map2"; a value below 0 or of 3000 and above loads nothing, although
            // the overlay, the "openMenuPlay" pref and onceClick are already set.
            if ((lastOpenedLevel >= 0) && (lastOpenedLevel < 1000))
            {
               
                SceneManager.LoadSceneAsync("map");
            }
            else if ((lastOpenedLevel >= 1000) && (lastOpenedLevel < 3000))
            {
                SceneManager.LoadSceneAsync("map2");
            }
        }
    }

    private static string applink = "https://applink.example/game";
  
    public void getRewardGameGifts()
    {
    
        // The packGranted latch limits each instance to one grant even if the button is pressed
        // again.
        if (packGranted == false)
        {
            packGranted = true;
            // RG_number picks the pack, and only the odd values 1 to 31 have a case; each case
            // starts InOutManager.rewardedGameWin with four numbers, raises boost stock in
            // PlayerPrefs under the BoostType name, and, except case 31, opens or extends
            // unlimited lives; an unmatched value still runs the bookkeeping after the switch.
            switch (PlayerPrefs.GetInt("RG_number"))
            {
                case 1:
                    StartCoroutine(InOutManager.instance.rewardedGameWin(0,104,0,0));
                    // LifesUnlimited 0 opens a new unlimited-lives period and 1 extends the
                    // current one and cancels notification 4; any other value grants no lives. In
                    // every case the logged InfiniteLives value is ten times the amount passed, so
                    // 24 here is logged as 240.
                    switch (InitScriptName.InitScript.Instance.LifesUnlimited)
                    {
                        case 0:

                            InitScriptName.InitScript.Instance.LifesUnlimitedOpen(24);
                            break;
                        case 1:

                            InitScriptName.InitScript.Instance.LifesUnlimitedAdd(24);
                            NotificationManager.Cancel(4);
                            break;
                    }
                    LogSOURCEEvent("Reward_InfiniteLives", "RewardGame", rewardNumber, rewardLevels, 240,240);
                    break;
                case 3:
                    StartCoroutine(InOutManager.instance.rewardedGameWin(0,103,1,0));
                    // BoostType + string.Empty turns the enum into its name, which is the pref key
                    // holding that boost's stock; here it rises by 1 alongside a lives amount of
                    // 12.
                    PlayerPrefs.SetInt(BoostType.FireBallBoost + string.Empty, PlayerPrefs.GetInt(BoostType.FireBallBoost + string.Empty) + 1);
                    switch (InitScriptName.InitScript.Instance.LifesUnlimited)
                    {
                        case 0:
                      
                            InitScriptName.InitScript.Instance.LifesUnlimitedOpen(12);
                            break;
                        case 1:
                      
                            InitScriptName.InitScript.Instance.LifesUnlimitedAdd(12);
                            NotificationManager.Cancel(4);
                            break;
                    }
                    LogSOURCEEvent("Reward_FireBall", "RewardGame", rewardNumber, rewardLevels, 15,15);
                    LogSOURCEEvent("Reward_InfiniteLives", "RewardGame", rewardNumber, rewardLevels, 120, 120);
                    break;
                case 5:
                    // Pack 5: lives amount 6, logged as 60, plus 2 fireballs logged as 30.
                    StartCoroutine(InOutManager.instance.rewardedGameWin(0,101,2,0));
                    switch (InitScriptName.InitScript.Instance.LifesUnlimited)
                    {
                        case 0:
                      
                            InitScriptName.InitScript.Instance.LifesUnlimitedOpen(6);
                            break;
                        case 1:
                      
                            InitScriptName.InitScript.Instance.LifesUnlimitedAdd(6);
                            NotificationManager.Cancel(4);
                            break;
                    }
                    PlayerPrefs.SetInt(BoostType.FireBallBoost + string.Empty, PlayerPrefs.GetInt(BoostType.FireBallBoost + string.Empty) + 2);
                    LogSOURCEEvent("Reward_InfiniteLives", "RewardGame", rewardNumber, rewardLevels, 60, 60);
                    LogSOURCEEvent("Reward_FireBall", "RewardGame", rewardNumber, rewardLevels, 30, 30);
                    break;


                case 7:
                    // Pack 7 is the first with a colour ball: 1 added, logged as 14, and a lives
                    // amount of 10 logged as 100.
                    StartCoroutine(InOutManager.instance.rewardedGameWin(0,106, 0, 1));
                    PlayerPrefs.SetInt(BoostType.ColorBallBoost + string.Empty, PlayerPrefs.GetInt(BoostType.ColorBallBoost + string.Empty) + 1);
                    switch (InitScriptName.InitScript.Instance.LifesUnlimited)
                    {
                        case 0:
                      
                            InitScriptName.InitScript.Instance.LifesUnlimitedOpen(10);
                            break;
                        case 1:
                      
                            InitScriptName.InitScript.Instance.LifesUnlimitedAdd(10);
                            NotificationManager.Cancel(4);
                            break;
                    }
                    LogSOURCEEvent("Reward_ColorBall", "RewardGame", rewardNumber, rewardLevels, 14, 14);
                    LogSOURCEEvent("Reward_InfiniteLives", "RewardGame", rewardNumber, rewardLevels, 100, 100);
                    break;
                case 9:
                    StartCoroutine(InOutManager.instance.rewardedGameWin(0,100, 0, 2));
                    PlayerPrefs.SetInt(BoostType.ColorBallBoost + string.Empty, PlayerPrefs.GetInt(BoostType.ColorBallBoost + string.Empty) + 2);
                    switch (InitScriptName.InitScript.Instance.LifesUnlimited)
                    {
                        case 0:
                      
                            InitScriptName.InitScript.Instance.LifesUnlimitedOpen(4);
                            break;
                        case 1:
                      
                            InitScriptName.InitScript.Instance.LifesUnlimitedAdd(4);
                            NotificationManager.Cancel(4);
                            break;
                    }
                    LogSOURCEEvent("Reward_ColorBall", "RewardGame", rewardNumber, rewardLevels, 28, 28);
                    LogSOURCEEvent("Reward_InfiniteLives", "RewardGame", rewardNumber, rewardLevels, 40, 40);
                    break;
                case 11:
                    StartCoroutine(InOutManager.instance.rewardedGameWin(0,106, 1, 0));
                    PlayerPrefs.SetInt(BoostType.FireBallBoost + string.Empty, PlayerPrefs.GetInt(BoostType.FireBallBoost + string.Empty) + 1);
                    switch (InitScriptName.InitScript.Instance.LifesUnlimited)
                    {
                        case 0:
                      
                            InitScriptName.InitScript.Instance.LifesUnlimitedOpen(10);
                            break;
                        case 1:
                      
                            InitScriptName.InitScript.Instance.LifesUnlimitedAdd(10);
                            NotificationManager.Cancel(4);
                            break;
                    }
                    LogSOURCEEvent("Reward_FireBall", "RewardGame", rewardNumber, rewardLevels, 15, 15);
                    LogSOURCEEvent("Reward_InfiniteLives", "RewardGame", rewardNumber, rewardLevels, 100, 100);
                    break;
                case 13:
                    StartCoroutine(InOutManager.instance.rewardedGameWin(0,101, 2, 0));
                    PlayerPrefs.SetInt(BoostType.FireBallBoost + string.Empty, PlayerPrefs.GetInt(BoostType.FireBallBoost + string.Empty) + 2);
                    switch (InitScriptName.InitScript.Instance.LifesUnlimited)
                    {
                        case 0:
                      
                            InitScriptName.InitScript.Instance.LifesUnlimitedOpen(6);
                            break;
                        case 1:
                      
                            InitScriptName.InitScript.Instance.LifesUnlimitedAdd(6);
                            NotificationManager.Cancel(4);
                            break;
                    }
                    LogSOURCEEvent("Reward_FireBall", "RewardGame", rewardNumber, rewardLevels, 30, 30);
                    LogSOURCEEvent("Reward_InfiniteLives", "RewardGame", rewardNumber, rewardLevels, 60, 60);
                    break;
                case 15:
                    StartCoroutine(InOutManager.instance.rewardedGameWin(0,103,0,0));
                    switch (InitScriptName.InitScript.Instance.LifesUnlimited)
                    {
                        case 0:
                      
                            InitScriptName.InitScript.Instance.LifesUnlimitedOpen(12);
                            break;
                        case 1:
                      
                            InitScriptName.InitScript.Instance.LifesUnlimitedAdd(12);
                            NotificationManager.Cancel(4);
                            break;
                    }
                    LogSOURCEEvent("Reward_InfiniteLives", "RewardGame", rewardNumber, rewardLevels, 120, 120);
                    break;
                case 17:
                    StartCoroutine(InOutManager.instance.rewardedGameWin(0,106, 0, 0));
                    switch (InitScriptName.InitScript.Instance.LifesUnlimited)
                    {
                        case 0:
                      
                            InitScriptName.InitScript.Instance.LifesUnlimitedOpen(10);
                            break;
                        case 1:
                      
                            InitScriptName.InitScript.Instance.LifesUnlimitedAdd(10);
                            NotificationManager.Cancel(4);
                            break;
                    }
                    LogSOURCEEvent("Reward_InfiniteLives", "RewardGame", rewardNumber, rewardLevels, 100, 100);
                    break;
                case 19:
                    StartCoroutine(InOutManager.instance.rewardedGameWin(0,102,2,0));
                    PlayerPrefs.SetInt(BoostType.FireBallBoost + string.Empty, PlayerPrefs.GetInt(BoostType.FireBallBoost + string.Empty) + 2);
                    switch (InitScriptName.InitScript.Instance.LifesUnlimited)
                    {
                        case 0:
                      
                            InitScriptName.InitScript.Instance.LifesUnlimitedOpen(8);
                            break;
                        case 1:
                      
                            InitScriptName.InitScript.Instance.LifesUnlimitedAdd(8);
                            NotificationManager.Cancel(4);
                            break;
                    }
                    LogSOURCEEvent("Reward_FireBall", "RewardGame", rewardNumber, rewardLevels, 30, 30);
                    LogSOURCEEvent("Reward_InfiniteLives", "RewardGame", rewardNumber, rewardLevels, 80, 80);
                    break;
                case 21:
                    StartCoroutine(InOutManager.instance.rewardedGameWin(0, 106,0,0));
                    switch (InitScriptName.InitScript.Instance.LifesUnlimited)
                    {
                        case 0:
                      
                            InitScriptName.InitScript.Instance.LifesUnlimitedOpen(10);
                            break;
                        case 1:
                      
                            InitScriptName.InitScript.Instance.LifesUnlimitedAdd(10);
                            NotificationManager.Cancel(4);
                            break;
                    }
                    LogSOURCEEvent("Reward_InfiniteLives", "RewardGame", rewardNumber, rewardLevels, 100, 100);
                    break;
                case 23:
                    StartCoroutine(InOutManager.instance.rewardedGameWin(0, 102, 0, 0));
                    switch (InitScriptName.InitScript.Instance.LifesUnlimited)
                    {
                        case 0:
                      
                            InitScriptName.InitScript.Instance.LifesUnlimitedOpen(8);
                            break;
                        case 1:
                      
                            InitScriptName.InitScript.Instance.LifesUnlimitedAdd(8);
                            NotificationManager.Cancel(4);
                            break;
                    }
                    LogSOURCEEvent("Reward_InfiniteLives", "RewardGame", rewardNumber, rewardLevels, 80, 80);
                    break;
                case 25:
                    // Pack 25 raises the colour-ball stock by 3 before starting rewardedGameWin
                    // and logs that as 32.
                    PlayerPrefs.SetInt(BoostType.ColorBallBoost + string.Empty, PlayerPrefs.GetInt(BoostType.ColorBallBoost + string.Empty) + 3);
                    StartCoroutine(InOutManager.instance.rewardedGameWin(0, 101,0,3));
                    switch (InitScriptName.InitScript.Instance.LifesUnlimited)
                    {
                        case 0:
                      
                            InitScriptName.InitScript.Instance.LifesUnlimitedOpen(6);
                            break;
                        case 1:
                      
                            InitScriptName.InitScript.Instance.LifesUnlimitedAdd(6);
                            NotificationManager.Cancel(4);
                            break;
                    }
                    LogSOURCEEvent("Reward_ColorBall", "RewardGame", rewardNumber, rewardLevels, 32, 32);
                    LogSOURCEEvent("Reward_InfiniteLives", "RewardGame", rewardNumber, rewardLevels, 60, 60);
                    break;
                case 27:
                    StartCoroutine(InOutManager.instance.rewardedGameWin(0, 106, 0, 0));
                    switch (InitScriptName.InitScript.Instance.LifesUnlimited)
                    {
                        case 0:
                      
                            InitScriptName.InitScript.Instance.LifesUnlimitedOpen(10);
                            break;
                        case 1:
                      
                            InitScriptName.InitScript.Instance.LifesUnlimitedAdd(10);
                            NotificationManager.Cancel(4);
                            break;
                    }
                    LogSOURCEEvent("Reward_InfiniteLives", "RewardGame", rewardNumber, rewardLevels, 100, 100);
                    break;
                case 29:
                    PlayerPrefs.SetInt(BoostType.FireBallBoost + string.Empty, PlayerPrefs.GetInt(BoostType.FireBallBoost + string.Empty) + 3);
                    StartCoroutine(InOutManager.instance.rewardedGameWin(0, 102, 3, 0));
                    switch (InitScriptName.InitScript.Instance.LifesUnlimited)
                    {
                        case 0:
                      
                            InitScriptName.InitScript.Instance.LifesUnlimitedOpen(8);
                            break;
                        case 1:
                      
                            InitScriptName.InitScript.Instance.LifesUnlimitedAdd(8);
                            NotificationManager.Cancel(4);
                            break;
                    }
                    LogSOURCEEvent("Reward_FireBall", "RewardGame", rewardNumber, rewardLevels, 32, 32);
                    LogSOURCEEvent("Reward_InfiniteLives", "RewardGame", rewardNumber, rewardLevels, 80, 80);
                    break;
                case 31:
                    // Pack 31 is the only case without lives: 3 fireballs and 2 colour balls,
                    // logged as 45 and 28.
                    PlayerPrefs.SetInt(BoostType.FireBallBoost + string.Empty, PlayerPrefs.GetInt(BoostType.FireBallBoost + string.Empty) + 3);
                    PlayerPrefs.SetInt(BoostType.ColorBallBoost + string.Empty, PlayerPrefs.GetInt(BoostType.ColorBallBoost + string.Empty) + 2);
                    StartCoroutine(InOutManager.instance.rewardedGameWin(0, 0, 3, 2));
                    LogSOURCEEvent("Reward_FireBall", "RewardGame", rewardNumber, rewardLevels, 45, 45);
                    LogSOURCEEvent("Reward_ColorBall", "RewardGame", rewardNumber, rewardLevels, 28, 28);
                    break;
            }
            // Logged at error level so the granted number stands out in the log; it is the value
            // before the increment below.
            Debug.LogError("RG_numberGift: " + PlayerPrefs.GetInt("RG_number"));
            // Advances the pack counter by one after any grant or non-grant: 5 becomes 6, and
            // since even values have no case, a later call at 6 grants nothing and moves the
            // counter to 7 unless something else changes the pref.
            PlayerPrefs.SetInt("RG_number", PlayerPrefs.GetInt("RG_number") + 1);
            // 2160 * 60 = 129600 is written to RestLifeTimer4 on every call that passes the latch.
            InitScriptName.InitScript.RestLifeTimer4 = 2160 * 60;
            // Resets the star counts under keys built from i = 1 to 10, "R_Level.001.StarsCount"
            // being the first.
            for (int i = 1; i <= 10; i++)
            {
                PlayerPrefs.SetInt("R_Level.00" + i + ".StarsCount", 0); 
            }
            // Also the level index that BuyBoost reads for its SINK events, so purchases after a
            // gift log level 0 until the pref is set again.
            PlayerPrefs.SetInt("lastOpenedLevel_rewarded", 0);
        }

    }

   public void TiredOpen()
    {
        // Opens RemoveAdsShop over GemsShop; on map scenes an open MenuPlay is hidden as well.
        GameObject.Find("Canvas").transform.Find("RemoveAdsShop").gameObject.SetActive(true);
        GameObject.Find("Canvas").transform.Find("GemsShop").gameObject.SetActive(false);
        if (SceneManager.GetActiveScene().name != "menu")
        {
            if (SceneManager.GetActiveScene().name != "game")
            {
                if(GameObject.Find("Canvas").transform.Find("MenuPlay").gameObject.activeSelf)
                {
                    GameObject.Find("Canvas").transform.Find("MenuPlay").gameObject.SetActive(false);
                }
            }
        }

    }

	public void lose_button()
	{
        // The limit is zeroed before the status changes to GameOver.
        LevelData.LimitAmount = 0;
		GamePlay.Instance.GameStatus = GameState.GameOver;
	}
	
	public void win_button()
	{

		GamePlay.Instance.GameStatus = GameState.Win;
	}
	
	public void Next()
	{

		SoundBase.Instance.GetComponent<AudioSource>().PlayOneShot(SoundBase.Instance.click);
        // DateTime.Now.ToString gives local time in the current culture's format, so whatever
        // reads "DateOfExit2" back has to parse it with a matching culture.
        PlayerPrefs.SetString("DateOfExit2", DateTime.Now.ToString());
	}

    public void BuyGems()
    {
        SoundBase.Instance.GetComponent<AudioSource>().PlayOneShot(SoundBase.Instance.click);
        // Also the fallback of BuyBoost when the player has fewer gems than the price.
        GameObject.Find("Canvas").transform.Find("GemsShop").gameObject.SetActive(true);

    }

    private void ShowGameOver()
    {
        SoundBase.Instance.GetComponent<AudioSource>().PlayOneShot(SoundBase.Instance.gameOver);
        this.gameObject.SetActive(false);
        GameObject.Find("Canvas").transform.Find("MenuGameOver").gameObject.SetActive(true);
    }

    public void MenuSettings()
    {
        SoundBase.Instance.GetComponent<AudioSource>().PlayOneShot(SoundBase.Instance.click);
        GameObject.Find("Canvas").transform.Find("MenuSettings").gameObject.SetActive(true);
        // The support labels are refreshed every time settings open: the app version after "V "
        // and the id stored under the "playfabid" pref.
        GameObject.Find("Canvas").transform.Find("MenuSettings").transform.Find("Image").transform.Find("Support").transform.Find("Version").GetComponent<Text>().text = "V "+Application.version;
        GameObject.Find("Canvas").transform.Find("MenuSettings").transform.Find("Image").transform.Find("Support").transform.Find("PlayfabId").GetComponent<Text>().text = "User Id :  "+PlayerPrefs.GetString("playfabid");
    }

    public void ContinueSettings(GameObject menuSettings)
    {
        SoundBase.Instance.GetComponent<AudioSource>().PlayOneShot(SoundBase.Instance.click);
        menuSettings.SetActive(false);
        // Resumes through WaitAfterClose2, as CloseMenu does after a pause.
        GamePlay.Instance.GameStatus = GameState.WaitAfterClose2;
    }

    public void ContinueSettings2(GameObject menuSettings)
    {
        SoundBase.Instance.GetComponent<AudioSource>().PlayOneShot(SoundBase.Instance.click);
        // Hides the given panel and leaves GameStatus untouched.
        menuSettings.SetActive(false);

    }

    public void ShowSettings(GameObject menuSettings)
    {
        // Ignored once the level is won; otherwise it toggles the panel, pausing on open and
        // setting WaitAfterClose2 on close.
        if(GamePlay.Instance.GameStatus != GameState.Win)
        {
            if(menuSettings.activeSelf == false)
            {
                SoundBase.Instance.GetComponent<AudioSource>().PlayOneShot(SoundBase.Instance.click);
                menuSettings.SetActive(true);
                GamePlay.Instance.GameStatus = GameState.Pause;
                GameObject.Find("Canvas").transform.Find("MenuSettings").transform.Find("Image").transform.Find("Support").transform.Find("Version").GetComponent<Text>().text = "V " + Application.version;
                GameObject.Find("Canvas").transform.Find("MenuSettings").transform.Find("Image").transform.Find("Support").transform.Find("PlayfabId").GetComponent<Text>().text = "User Id :  " + PlayerPrefs.GetString("playfabid");
            }
            else
            {

                SoundBase.Instance.GetComponent<AudioSource>().PlayOneShot(SoundBase.Instance.click);
                menuSettings.SetActive(false);
                GamePlay.Instance.GameStatus = GameState.WaitAfterClose2;
            }
        }
    }

    public void ZendeskLink()
    {
        SoundBase.Instance.GetComponent<AudioSource>().PlayOneShot(SoundBase.Instance.click);
        // Opens the support request page in the platform browser through Application.OpenURL.
        Application.OpenURL("https://support-desk.example/hc/en-us/requests/new");

    }

    public void ShowSettings2(GameObject menuSettings)
    {
        // Toggles settings without touching GameStatus; opening also hides MenuPlay and GemsShop
        // so only settings shows, and closing plays the Close clip.
        if(menuSettings.activeSelf == false)
        {
            SoundBase.Instance.GetComponent<AudioSource>().PlayOneShot(SoundBase.Instance.click01);
            menuSettings.SetActive(true);
            if(GameObject.Find("Canvas").transform.Find("MenuPlay").gameObject.activeSelf)
            {
                GameObject.Find("Canvas").transform.Find("MenuPlay").gameObject.SetActive(false);
            }

            if (GameObject.Find("Canvas").transform.Find("GemsShop").gameObject.activeSelf)
            {
                GameObject.Find("Canvas").transform.Find("GemsShop").gameObject.SetActive(false);
            }
            GameObject.Find("Canvas").transform.Find("MenuSettings").transform.Find("Image").transform.Find("Support").transform.Find("Version").GetComponent<Text>().text = "V " + Application.version;
            GameObject.Find("Canvas").transform.Find("MenuSettings").transform.Find("Image").transform.Find("Support").transform.Find("PlayfabId").GetComponent<Text>().text = "User Id :  " + PlayerPrefs.GetString("playfabid");
        }
        else
        {

            SoundBase.Instance.GetComponent<AudioSource>().PlayOneShot(SoundBase.Instance.Close);
            menuSettings.SetActive(false);
        }
    }

    public void BackButton()
    {
        SoundBase.Instance.GetComponent<AudioSource>().PlayOneShot(SoundBase.Instance.click);
        // Plays the click and then follows GotoMap, including its onceClick guard.
        GotoMap();
    }

    public void QuitSettings(GameObject QuitSettings)
    {
        SoundBase.Instance.GetComponent<AudioSource>().PlayOneShot(SoundBase.Instance.click);
        // Plain show or hide toggle of the given panel, with the click sound either way.
        if (QuitSettings.activeSelf == false)
        {

            QuitSettings.SetActive(true);
        }
        else
        {

            QuitSettings.SetActive(false);
        }
    }

    public void QuitSettingsBtn(GameObject QuitSettings)
    {
        SoundBase.Instance.GetComponent<AudioSource>().PlayOneShot(SoundBase.Instance.click);
        if (QuitSettings.activeSelf == false)
        {

            QuitSettings.SetActive(true);
        }
        else
        {

            // Unlike QuitSettings, hiding here adds the Close clip after the click.
            SoundBase.Instance.GetComponent<AudioSource>().PlayOneShot(SoundBase.Instance.Close);
            QuitSettings.SetActive(false);
        }
    }

    public void Exit()
    {
        // Same as BackButton but without the click sound.
        GotoMap();
    }

    public void SoundOff()
    {
        SoundBase.Instance.GetComponent<AudioSource>().PlayOneShot(SoundBase.Instance.click);
        // The current state is read from whether the "Off" overlay is active, not from the "Sound"
        // pref, so the overlay and the pref must stay in step.
        if(GameObject.Find("Canvas").transform.Find("MenuSettings").transform.Find("Image").transform.Find("SoundOff").transform.Find("Off").gameObject.activeSelf == false)
        {
            // The click above is played before the volume drops to 0.
            SoundBase.Instance.GetComponent<AudioSource>().volume = 0;
            PlayerPrefs.SetInt("Sound", 0);
            InitScriptName.InitScript.sound = false;
            GameObject.Find("Canvas").transform.Find("MenuSettings").transform.Find("Image").transform.Find("SoundOff").transform.Find("Off").gameObject.SetActive(true);
        }
        else
        {
            SoundBase.Instance.GetComponent<AudioSource>().volume = 2;
            PlayerPrefs.SetInt("Sound", 1);
            InitScriptName.InitScript.sound = true;
            GameObject.Find("Canvas").transform.Find("MenuSettings").transform.Find("Image").transform.Find("SoundOff").transform.Find("Off").gameObject.SetActive(false);

        }
        // PlayerPrefs.Save writes the setting to storage at once instead of waiting for a normal
        // quit.
        PlayerPrefs.Save();
    }


    public void MusicOff()
    {
        SoundBase.Instance.GetComponent<AudioSource>().PlayOneShot(SoundBase.Instance.click);
        // As with SoundOff, the "Offs" overlay holds the current state; outside the game scene the
        // music object is looked up as "Music(Clone)" and inside it as "Music".
        if (GameObject.Find("Canvas").transform.Find("MenuSettings").transform.Find("Image").transform.Find("MusicOff").transform.Find("Offs").gameObject.activeSelf == false)
        {
            if(SceneManager.GetActiveScene().name != "game")
            {
                GameObject.Find("Music(Clone)").GetComponent<AudioSource>().volume = 0;
            }
            else
            {
                GameObject.Find("Music").GetComponent<AudioSource>().volume = 0;
            }
            PlayerPrefs.SetInt("Music", 0);
            InitScriptName.InitScript.music = false;
            GameObject.Find("Canvas").transform.Find("MenuSettings").transform.Find("Image").transform.Find("MusicOff").transform.Find("Offs").gameObject.SetActive(true);
        }
        else
        {
            if (SceneManager.GetActiveScene().name != "game")
            {
                GameObject.Find("Music(Clone)").GetComponent<AudioSource>().volume = 0.7f;
            }
            else
            {
                GameObject.Find("Music").GetComponent<AudioSource>().volume = 0.7f;
            }
            PlayerPrefs.SetInt("Music", 1);
            InitScriptName.InitScript.music = true;
            GameObject.Find("Canvas").transform.Find("MenuSettings").transform.Find("Image").transform.Find("MusicOff").transform.Find("Offs").gameObject.SetActive(false);

        }
        PlayerPrefs.Save();
    }

    public void Info()
    {
        SoundBase.Instance.GetComponent<AudioSource>().PlayOneShot(SoundBase.Instance.click);
        // On map scenes Info opens Tutorial directly; in "menu" or "game" it pauses first and
        // opens PreTutorial.
        if (SceneManager.GetActiveScene().name != "menu" && SceneManager.GetActiveScene().name != "game")
        {
            GameObject.Find("Canvas").transform.Find("Tutorial").gameObject.SetActive(true);
            GameObject.Find("Canvas").transform.Find("MenuSettings").gameObject.SetActive(false);
        }
        else
        {
            GamePlay.Instance.GameStatus = GameState.Pause;
            GameObject.Find("Canvas").transform.Find("PreTutorial").gameObject.SetActive(true);
            GameObject.Find("Canvas").transform.Find("MenuSettings").gameObject.SetActive(false);
        }

    }

    public void Quit()
    {
        SoundBase.Instance.GetComponent<AudioSource>().PlayOneShot(SoundBase.Instance.click);
        // In the game scene Quit only pauses and asks for confirmation through the Quit panel.
        if (SceneManager.GetActiveScene().name == "game")
        {
            GameObject.Find("Canvas").transform.Find("MenuSettings").gameObject.SetActive(false);
            GamePlay.Instance.GameStatus = GameState.Pause;
            GameObject.Find("Canvas").transform.Find("Quit").gameObject.SetActive(true);
        }
        else
        {
            if (SceneManager.GetActiveScene().name != "menu")

            {
                // LoadScene finishes on a later frame, so the pref write after it still runs in
                // this scene.
                SceneManager.LoadScene("map");
                PlayerPrefs.SetInt("RewadLevels",0);
            }
            else
            {

                // Application.Quit is skipped on iPhone, so there the button does nothing from the
                // menu scene.
                if (Application.platform != RuntimePlatform.IPhonePlayer)
                {
                    Application.Quit();
                }

            }


        }

    }

    public void FiveBallsBoost()
    {
        // Works only while Playing and only when no colour or fire boost is active; with stock
        // left it spends one, and otherwise it opens the boost shop.
        if (GamePlay.Instance.GameStatus != GameState.Playing)
            return;
        SoundBase.Instance.GetComponent<AudioSource>().PlayOneShot(SoundBase.Instance.click);
       

       
        if(InitScriptName.InitScript.Instance.BoostActivated==false)
        {
            if (InitScriptName.InitScript.Instance.FiveBallsBoost >0)
            {
                if (GamePlay.Instance.GameStatus == GameState.Playing)
                {

                    InitScriptName.InitScript.Instance.SpendBoost(BoostType.FiveBallsBoost);
                }

                // BoostActivated is cleared after the spend.
                InitScriptName.InitScript.Instance.BoostActivated = false;

            }
            else
            {

                OpenBoostShop(BoostType.FiveBallsBoost);
            }
        }
        
   
    }

    public void ColorBallBoost()
    {
        
          

        // Busy is the ball currently held by the catapult grid; both branches below act on it.
        GameObject busyObj = mainscript.Instance.boxCatapult.GetComponent<Grid>().Busy;
        if (InitScriptName.InitScript.Instance.BoostActivated == false)
        {

            // The tag is recorded before the Playing check, so it is updated even when the press
            // is then ignored.
            lastBallColor = busyObj.gameObject.tag;
            if (GamePlay.Instance.GameStatus != GameState.Playing)
                return;

            SoundBase.Instance.GetComponent<AudioSource>().PlayOneShot(SoundBase.Instance.click);
            // With stock left one colour ball is spent; with none, the boost shop opens for this
            // type.
            if (InitScriptName.InitScript.Instance.ColorBallBoost > 0)
            {



                if (GamePlay.Instance.GameStatus == GameState.Playing)
                {

                    InitScriptName.InitScript.Instance.SpendBoost(BoostType.ColorBallBoost);
                }
            }
            else
            {
                OpenBoostShop(BoostType.ColorBallBoost);
            }
        }
        else
        {
            // Pressing again while a boost is active undoes a colour ball: only a ball tagged
            // "Ball" that is not a fireball qualifies, and then the flag is cleared, the
            // Rainbow(Clone) child is destroyed and one colour ball is refunded.
            if(busyObj.gameObject.tag== "Ball")
            {
                if (!busyObj.GetComponent<ball>().fireBall)
                {
                    InitScriptName.InitScript.Instance.BoostActivated = false;
                    SoundBase.Instance.GetComponent<AudioSource>().PlayOneShot(SoundBase.Instance.click);
                    Destroy(busyObj.transform.Find("Rainbow(Clone)").gameObject);
                    InitScriptName.InitScript.Instance.ColorBallBoost++;
                    // Restores the colour captured in lastBallColor; a tag outside these five
                    // leaves the colour as it is.
                    switch (lastBallColor)
                    {
                        case "blue":
                            busyObj.GetComponent<ColorBallScript>().SetColor(BallColor.blue);
                            break;
                        case "green":
                            busyObj.GetComponent<ColorBallScript>().SetColor(BallColor.green);
                            break;
                        case "red":
                            busyObj.GetComponent<ColorBallScript>().SetColor(BallColor.red);
                            break;
                        case "violet":
                            busyObj.GetComponent<ColorBallScript>().SetColor(BallColor.violet);
                            break;
                        case "yellow":
                            busyObj.GetComponent<ColorBallScript>().SetColor(BallColor.yellow);
                            break;
                    }

                    // Resets the boost button tints to opaque white; the FiveMoreBall tutorial
                    // image is set to red, and the 5BallsBoost button is touched only while
                    // active.
                    Color c = new Color(1, 1, 1, 1);
                    if (GameObject.Find("Canvas").transform.Find("GameTutorial").transform.Find("Mask").transform.Find("FiveMoreBall").gameObject.activeSelf)
                    {
                        GameObject.Find("Canvas").transform.Find("GameTutorial").transform.Find("Mask").transform.Find("FiveMoreBall").transform.Find("Image").GetComponent<Image>().color = new Color(1, 0, 0, 1);
                        GameObject.Find("Canvas").transform.Find("GameTutorial").transform.Find("Mask").transform.Find("FiveMoreBall").transform.Find("Image").transform.Find("Text").GetComponent<Text>().color = (c);
                    }

                    if (GameObject.Find("Canvas").transform.Find("5BallsBoost").gameObject.activeSelf)
                    {
                        GameObject.Find("Canvas").transform.Find("5BallsBoost").transform.Find("image").GetComponent<Image>().color = (c);
                        GameObject.Find("Canvas").transform.Find("5BallsBoost").transform.Find("image1").GetComponent<Image>().color = (c);
                        GameObject.Find("Canvas").transform.Find("5BallsBoost").transform.Find("ball2").GetComponent<Image>().color = (c);
                        GameObject.Find("Canvas").transform.Find("5BallsBoost").transform.Find("Image").GetComponent<Image>().color = (c);
                        GameObject.Find("Canvas").transform.Find("5BallsBoost").transform.Find("Count").GetComponent<Image>().color = (c);
                        GameObject.Find("Canvas").transform.Find("5BallsBoost").transform.Find("Count").transform.Find("5BallsBoost").GetComponent<Text>().color = (c);
                    }
                    GameObject.Find("Canvas").transform.Find("FireBallBoost").transform.Find("image").GetComponent<Image>().color = (c);
                    GameObject.Find("Canvas").transform.Find("FireBallBoost").transform.Find("image1").GetComponent<Image>().color = (c);
                    GameObject.Find("Canvas").transform.Find("FireBallBoost").transform.Find("image2").GetComponent<Image>().color = (c);
                    GameObject.Find("Canvas").transform.Find("FireBallBoost").transform.Find("Image").GetComponent<Image>().color = (c);
                    GameObject.Find("Canvas").transform.Find("FireBallBoost").transform.Find("Count").GetComponent<Image>().color = (c);
                    GameObject.Find("Canvas").transform.Find("FireBallBoost").transform.Find("Count").transform.Find("FireBallBoost").GetComponent<Text>().color = (c);


                }
            }
        }
    }

    public void FireBallBoost()
    {


        GameObject busyObj = mainscript.Instance.boxCatapult.GetComponent<Grid>().Busy;

        

        // Mirrors ColorBallBoost: first press records the ball tag and spends a fireball or opens
        // the shop.
        if (InitScriptName.InitScript.Instance.BoostActivated == false)
        {
            lastBallColor = busyObj.gameObject.tag;
            if (GamePlay.Instance.GameStatus != GameState.Playing)
                return;
            SoundBase.Instance.GetComponent<AudioSource>().PlayOneShot(SoundBase.Instance.click);
            if (InitScriptName.InitScript.Instance.FireBallBoost > 0)
            {



                if (GamePlay.Instance.GameStatus == GameState.Playing)
                {
                    InitScriptName.InitScript.Instance.SpendBoost(BoostType.FireBallBoost);
                }

            }
            else
            {
                OpenBoostShop(BoostType.FireBallBoost);
            }
        }
        else
        {

            // Undo applies only to a ball tagged "Ball" whose fireBall flag is set: it destroys
            // Fireball(Clone), refunds one fireball, clears the flag, restores the recorded colour
            // and resets the ColorBallBoost button tints.
            if (busyObj.gameObject.tag == "Ball")
            {
                if (busyObj.GetComponent<ball>().fireBall)
                {
                    InitScriptName.InitScript.Instance.BoostActivated = false;
                    SoundBase.Instance.GetComponent<AudioSource>().PlayOneShot(SoundBase.Instance.click);
                    Destroy(busyObj.transform.Find("Fireball(Clone)").gameObject);
                    InitScriptName.InitScript.Instance.FireBallBoost++;
                    busyObj.GetComponent<ball>().fireBall = false;
                    switch (lastBallColor)
                    {
                        case "blue":
                            busyObj.GetComponent<ColorBallScript>().SetColor(BallColor.blue);
                            break;
                        case "green":
                            busyObj.GetComponent<ColorBallScript>().SetColor(BallColor.green);
                            break;
                        case "red":
                            busyObj.GetComponent<ColorBallScript>().SetColor(BallColor.red);
                            break;
                        case "violet":
                            busyObj.GetComponent<ColorBallScript>().SetColor(BallColor.violet);
                            break;
                        case "yellow":
                            busyObj.GetComponent<ColorBallScript>().SetColor(BallColor.yellow);
                            break;
                    }

                    Color c = new Color(1, 1, 1, 1);
                    if (GameObject.Find("Canvas").transform.Find("GameTutorial").transform.Find("Mask").transform.Find("FiveMoreBall").gameObject.activeSelf)
                    {
                        GameObject.Find("Canvas").transform.Find("GameTutorial").transform.Find("Mask").transform.Find("FiveMoreBall").transform.Find("Image").GetComponent<Image>().color = new Color(1, 0, 0, 1);
                        GameObject.Find("Canvas").transform.Find("GameTutorial").transform.Find("Mask").transform.Find("FiveMoreBall").transform.Find("Image").transform.Find("Text").GetComponent<Text>().color = (c);
                    }
                    if (GameObject.Find("Canvas").transform.Find("5BallsBoost").gameObject.activeSelf)
                    {
                        GameObject.Find("Canvas").transform.Find("5BallsBoost").transform.Find("image").GetComponent<Image>().color = (c);
                        GameObject.Find("Canvas").transform.Find("5BallsBoost").transform.Find("image1").GetComponent<Image>().color = (c);
                        GameObject.Find("Canvas").transform.Find("5BallsBoost").transform.Find("ball2").GetComponent<Image>().color = (c);
                        GameObject.Find("Canvas").transform.Find("5BallsBoost").transform.Find("Image").GetComponent<Image>().color = (c);
                        GameObject.Find("Canvas").transform.Find("5BallsBoost").transform.Find("Count").GetComponent<Image>().color = (c);
                        GameObject.Find("Canvas").transform.Find("5BallsBoost").transform.Find("Count").transform.Find("5BallsBoost").GetComponent<Text>().color = (c);
                    }
                    GameObject.Find("Canvas").transform.Find("ColorBallBoost").transform.Find("image").GetComponent<Image>().color = (c);
                    GameObject.Find("Canvas").transform.Find("ColorBallBoost").transform.Find("image1").GetComponent<Image>().color = (c);
                    GameObject.Find("Canvas").transform.Find("ColorBallBoost").transform.Find("image2").GetComponent<Image>().color = (c);
                    GameObject.Find("Canvas").transform.Find("ColorBallBoost").transform.Find("Image").GetComponent<Image>().color = (c);
                    GameObject.Find("Canvas").transform.Find("ColorBallBoost").transform.Find("Count").GetComponent<Image>().color = (c);
                    GameObject.Find("Canvas").transform.Find("ColorBallBoost").transform.Find("Count").transform.Find("ColorBallBoost").GetComponent<Text>().color = (c);
                }
            }
        }
    }

    

    public void OpenMenuShare()
    {
        // Swaps the level-complete panel for the share panel; CloseMenu on MenuShare swaps them
        // back.
        GameObject.Find("Canvas").transform.Find("MenuShare").gameObject.SetActive(true);
        GameObject.Find("Canvas").transform.Find("MenuComplete").gameObject.SetActive(false);
    }

    public void OpenBoostShop(BoostType boosType)
    {
        // No shop when the recorded tag is "Ball"; if no boost button has recorded a tag yet, the
        // field is null and the shop opens.
        if (lastBallColor != "Ball")
        {

            SoundBase.Instance.GetComponent<AudioSource>().PlayOneShot(SoundBase.Instance.click);
            // Passes the boost type to the BoostShop component's SetBoost.
            GameObject.Find("Canvas").transform.Find("BoostShop").gameObject.GetComponent<BoostShop>().SetBoost(boosType);

        }
    }

    public void BuyBoost(BoostType boostType, int price, int count)
    {
        SoundBase.Instance.GetComponent<AudioSource>().PlayOneShot(SoundBase.Instance.click);
        // A balance equal to the price is enough; below it the gems shop opens instead.
        if (InitScriptName.InitScript.Gems >= price)
        {
            // In "menu" or "game" with the game-over booster picker hidden, no booster icon is
            // marked before the purchase.
            if ((SceneManager.GetActiveScene().name == "menu" || SceneManager.GetActiveScene().name == "game" ) && !GameObject.Find("Canvas").transform.Find("MenuGameoverSelectBooster").gameObject.activeSelf)
            {
               
            }
            else
            {
                // On map scenes the matching MenuPlay booster icon is marked and a start SINK
                // event is logged; a five-balls purchase marks nothing here.
                if (SceneManager.GetActiveScene().name != "menu" && SceneManager.GetActiveScene().name != "game")
                {
                    if (boostType == BoostType.ColorBallBoost)
                    {
                        GameObject.Find("Canvas").transform.Find("MenuPlay").transform.Find("Image").transform.Find("Boosters").transform.Find("ColorBallBoost").GetComponent<BoostIcon>().checkColorBall = true;
                        LogSINKREWARDEDEvent("Booster_Colorball_Start", rewardNumber, PlayerPrefs.GetInt("lastOpenedLevel_rewarded"), price, price);
                    }
                    else if (boostType == BoostType.FireBallBoost)
                    {
                        GameObject.Find("Canvas").transform.Find("MenuPlay").transform.Find("Image").transform.Find("Boosters").transform.Find("FireBallBoost").GetComponent<BoostIcon>().checkFireBall = true;
                        
                        LogSINKREWARDEDEvent("Booster_Fireball_Start", rewardNumber, PlayerPrefs.GetInt("lastOpenedLevel_rewarded"), price, price);
                    }
                }
                else if (GameObject.Find("Canvas").transform.Find("MenuGameoverSelectBooster").gameObject.activeSelf)
                {
                    if (boostType == BoostType.ColorBallBoost)
                    {
                        GameObject.Find("Canvas").transform.Find("MenuGameoverSelectBooster").transform.Find("Image").transform.Find("Boosters").transform.Find("ColorBallBoost").GetComponent<BoostIcon>().checkColorBall = true;
                        LogSINKREWARDEDEvent("Booster_Colorball_Start", rewardNumber, PlayerPrefs.GetInt("lastOpenedLevel_rewarded"), price, price);
                    }
                    else if (boostType == BoostType.FireBallBoost)
                    {
                        GameObject.Find("Canvas").transform.Find("MenuGameoverSelectBooster").transform.Find("Image").transform.Find("Boosters").transform.Find("FireBallBoost").GetComponent<BoostIcon>().checkFireBall = true;
                        LogSINKREWARDEDEvent("Booster_Fireball_Start", rewardNumber, PlayerPrefs.GetInt("lastOpenedLevel_rewarded"), price, price);
                    }
                }
            }

            // InitScript.BuyBoost receives the type, price and count.
            InitScriptName.InitScript.Instance.BuyBoost(boostType, price, count);

            // In the game scene, when neither picker icon is marked, the boost just bought is
            // spent at once and a SINK event names the pack: five balls only for count 1, colour
            // and fire balls only for 3, 6 or 12; any other count logs nothing.
            if (SceneManager.GetActiveScene().name == "game" && GameObject.Find("Canvas").transform.Find("MenuGameoverSelectBooster").transform.Find("Image").transform.Find("Boosters").transform.Find("ColorBallBoost").GetComponent<BoostIcon>().checkColorBall == false && GameObject.Find("Canvas").transform.Find("MenuGameoverSelectBooster").transform.Find("Image").transform.Find("Boosters").transform.Find("FireBallBoost").GetComponent<BoostIcon>().checkFireBall == false)
            {
                InitScriptName.InitScript.Instance.SpendBoost(boostType);
                if(boostType == BoostType.FiveBallsBoost)
                {
                    if(count == 1)
                    {
                        LogSINKREWARDEDEvent("Booster_+5Ball", rewardNumber, PlayerPrefs.GetInt("lastOpenedLevel_rewarded"), price, price);
                    }
                }
                else if (boostType == BoostType.ColorBallBoost)
                {
                    if (count == 3)
                    {
                        LogSINKREWARDEDEvent("Booster_Colorball3", rewardNumber, PlayerPrefs.GetInt("lastOpenedLevel_rewarded"), price, price);
                    }
                    else if (count == 6)
                    {
                        LogSINKREWARDEDEvent("Booster_Colorball6", rewardNumber, PlayerPrefs.GetInt("lastOpenedLevel_rewarded"), price, price);
                    }
                    else if (count == 12)
                    {
                        LogSINKREWARDEDEvent("Booster_Colorball12", rewardNumber, PlayerPrefs.GetInt("lastOpenedLevel_rewarded"), price, price);
                    }
                }
                else if (boostType == BoostType.FireBallBoost)
                {
                    if (count == 3)
                    {
                        LogSINKREWARDEDEvent("Booster_Fireball3", rewardNumber, PlayerPrefs.GetInt("lastOpenedLevel_rewarded"), price, price);
                    }
                    else if (count == 6)
                    {
                        LogSINKREWARDEDEvent("Booster_Fireball6", rewardNumber, PlayerPrefs.GetInt("lastOpenedLevel_rewarded"), price, price);
                    }
                    else if (count == 12)
                    {
                        LogSINKREWARDEDEvent("Booster_Fireball12", rewardNumber, PlayerPrefs.GetInt("lastOpenedLevel_rewarded"), price, price);
                    }
                }

            }
            // Closes this panel through CloseMenu, so its name-based branches and the pause
            // handling apply.
            CloseMenu();
        }
        else
        {

            BuyGems();
        }
    }

    public void RewardedVideo()
    {
        SoundBase.Instance.GetComponent<AudioSource>().PlayOneShot(SoundBase.Instance.click);
        // Swaps LiveShop for LiveReward; CloseMenu on LiveReward reverses this on map scenes.
        GameObject.Find("Canvas").transform.Find("LiveShop").gameObject.SetActive(false);
        GameObject.Find("Canvas").transform.Find("LiveReward").gameObject.SetActive(true);
    }

    public void LogSINKREWARDEDEvent(string label,int reward_Index,int level_Index, int value, double valToSum)
    {
        // A fresh local dictionary is built for every call, separate from the parameters field.
        var parameters = new Dictionary<string, object>();
        parameters["Label"] = label;
        parameters["Game_Index"] = reward_Index;
        parameters["Level_Index"] = level_Index;
        parameters["Value"] = value;

        // Sent as app event "SINK", with valToSum narrowed to float as the event value and the
        // parameters attached.
        Facebook.Unity.FB.LogAppEvent("SINK", (float)valToSum, parameters);
    }

    public void LogSOURCEEvent(string action,string label,int game_Index,int level_Index,int value,double valToSum)
    {
        var parameters = new Dictionary<string, object>();
        parameters["Action"] = action;
        parameters["Label"] = label;
        parameters["Game_Index"] = game_Index;
        parameters["Level_Index"] = level_Index;
        parameters["Value"] = value;

        // Same shape as the SINK event plus an Action entry, sent as app event "SOURCE".
        Facebook.Unity.FB.LogAppEvent("SOURCE", (float)valToSum, parameters);
    }
}
