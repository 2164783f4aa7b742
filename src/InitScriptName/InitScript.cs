/*
 * Keeps the player's lives, gems, booster counts and life-refill timers in static fields that
 * mirror PlayerPrefs keys, and shows or hides canvas objects found by name to match them. Awake
 * loads the saved values and writes defaults on a first launch. Start spends a life on the first
 * play and shows the unlimited-lives badge. Update turns a stored rewarded-video flag into a gem
 * and uses Escape to close popups or return to the menu scene. Purchase and spend methods change a
 * value and save it at once, and ReloadBoosts re-reads booster counts and updates their buttons;
 * pause, disable and quit write timers, exit times, lives and gems back to storage.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Text;
using Facebook.Unity;
using UnityEngine;
using UnityEngine.Analytics.Experimental;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Debug = UnityEngine.Debug;
using Random = System.Random;

namespace InitScriptName
{
    /// <summary>
    /// Serves as the map's progress manager: star counts come from a fixed formula in
    /// LoadLevelStarsCount, saving stars only logs, and a level click opens the play popup through
    /// OnLevelClicked.
    /// </summary>
    public class InitScript : MonoBehaviour, IMapProgressManager
    {
        /// <summary>
        /// Parameterless signature used by the OnMenuPlay event.
        /// </summary>
        public delegate void GameStateEvents();

        /// <summary>
        /// Assigned in Awake and used both by other classes and by this class's own methods.
        /// Statics are shared across instances, but fields such as the booster counts belong to
        /// whichever object was assigned last.
        /// </summary>
        public static InitScript Instance;
        /// <summary>
        /// Upper bound applied by AddLife and GetLife, and the lives granted on a fresh install;
        /// RestoreLifes and Restore5Lifes use the literals 4 and 5 instead.
        /// </summary>
        public static int CapOfLife = 5;
        /// <summary>
        /// Lives added per RestoreLifes call while Lifes is below 4; with 2, a player at 3 reaches
        /// 5.
        /// </summary>
        public static int BuyLife = 2;
        /// <summary>
        /// Level number last chosen on the map through OnLevelClicked, in either reward or normal
        /// mode.
        /// </summary>
        public static int openLevel;
        public static bool boostJelly;
        public static bool boostMix;
        public static bool boostChoco;
        public static bool sound;
        public static bool music;
        public static int waitedPurchaseGems;
        public static Sprite profilePic;
        public static bool Lauched;
        public static int scoresForLeadboardSharing;

        public static int lastPlace;
        public static int savelastPlace;
        public static bool beaten;
        public static List<string> Beatedfriends;

        private int messCount;

        public static bool loggedIn;
        public static bool FirstTime;

        /// <summary>
        /// In-memory copies of the stored Lifes and Gems keys. Each method that changes them writes
        /// them back, and GetLife reloads Lifes from storage before clamping.
        /// </summary>
        public static int Lifes;
        public static int Gems;

        /// <summary>
        /// Booster counts that ReloadBoosts reads from keys named after the BoostType members.
        /// SpendBoost lowers the colour and fire counts here without touching storage, so a later
        /// ReloadBoosts replaces them with whatever storage holds.
        /// </summary>
        public int FiveBallsBoost;
        public int ColorBallBoost;
        public int FireBallBoost;
        /// <summary>
        /// Set by SpendBoost and cleared straight away only for FiveBallsBoost.
        /// </summary>
        public bool BoostActivated = false;

        /// <summary>
        /// Four timer and exit-time pairs, loaded in Awake and saved on pause, disable and quit.
        /// The third pair is the one that LifesUnlimitedOpen and LifesUnlimitedAdd change.
        /// </summary>
        public static float RestLifeTimer;
        public static float RestLifeTimer2;
        public static float RestLifeTimer3;
        public static float RestLifeTimer4;

        /// <summary>
        /// Written as DateTime.Now.ToString(), so they follow the current culture's date format;
        /// Awake loads an empty string for any key that was never saved.
        /// </summary>
        public static string DateOfExit;
        public static string DateOfExit2;
        public static string DateOfExit3;
        public static string DateOfExit4;

        public static DateTime today;
        public static DateTime DateOfRestLife;
        public static DateTime DateOfRestLife2;
        public static DateTime DateOfRestLife3;
        public static DateTime DateOfRestLife4;

        public static string timeForReps;

        public static bool openNext;
        public static bool openAgain;

        private string currency;
        private int amount = 0;
        private string itemType;
        private string itemId;
        private string cartType;
        private string receipt;
        private string signature;

        /// <summary>
        /// Backing field for LifesUnlimited. It is loaded from storage in Awake but written back
        /// only on pause, disable and quit; LifesObjectChange acts on 0 and 1 only.
        /// </summary>
        private int lifesUnlimited;
        private bool friendsOnMapLoaded;
        /// <summary>
        /// Raised by OnLevelClicked under the conditions described there; listeners subscribe from
        /// elsewhere.
        /// </summary>
        public static event GameStateEvents OnMenuPlay;

        private bool _isShow;

        /// <summary>
        /// Reset to false on every Awake.
        /// </summary>
        public static bool boostPurchased;

        private int _levelNumber = 1;
        private int _starsCount = 1;

        Hashtable mapFriends = new Hashtable();
        /// <summary>
        /// Compared with the stored lastOpenedLevel when the daily-rewards popup is closed;
        /// MenuPlay is not reopened once the two are equal.
        /// </summary>
        private int totalLevel = 1275;
        public void Awake()
        {
            // Set first, so other objects and the rest of Awake can reach this instance before any
            // Start runs.
            Instance = this;


            // Scenes other than menu and game open with the MenuPlay popup hidden. GameObject.Find
            // returns null when no active object named Canvas exists, so each of these scenes
            // needs one with a MenuPlay child.
            var sceneName = SceneManager.GetActiveScene().name;
            if (sceneName != "menu" && sceneName != "game") {
                var menuPlay = GameObject.Find("Canvas").transform.Find("MenuPlay").gameObject;
                if(menuPlay.activeSelf) menuPlay.SetActive(false);
            }
            // GetFloat and GetInt return 0 for keys never written, so a fresh install starts with
            // zero timers, lives and gems until the first-launch branch below.
            RestLifeTimer = PlayerPrefs.GetFloat("RestLifeTimer");
            RestLifeTimer2 = PlayerPrefs.GetFloat("RestLifeTimer2");
            RestLifeTimer3 = PlayerPrefs.GetFloat("RestLifeTimer3");
            RestLifeTimer4 = PlayerPrefs.GetFloat("RestLifeTimer4");

            DateOfExit = PlayerPrefs.GetString("DateOfExit", "");
            DateOfExit2 = PlayerPrefs.GetString("DateOfExit2", "");
            DateOfExit3 = PlayerPrefs.GetString("DateOfExit3", "");
            DateOfExit4 = PlayerPrefs.GetString("DateOfExit4", "");

            Gems = PlayerPrefs.GetInt("Gems");
            Lifes = PlayerPrefs.GetInt("Lifes");
            LifesUnlimited = PlayerPrefs.GetInt("LifesUnlimited");
            // A zero Lauched key marks the first launch. Defaults of CapOfLife lives and 5 gems
            // are written only when AccountManager reports no migrated data, so migrated values
            // read above are kept. Music and sound are switched on and everything is saved at
            // once.
            if (PlayerPrefs.GetInt("Lauched") == 0)
            {
                FirstTime = true;
                if (!AccountManager.Instance.IsDataMigrated)
                {
                    Lifes = InitScript.CapOfLife;
                    Gems = 5;
                    PlayerPrefs.SetInt("Gems", Gems);
                    PlayerPrefs.SetInt("Lifes", Lifes);
                }
                PlayerPrefs.SetInt("Lauched", 1);
                PlayerPrefs.SetInt("Music", 1);
                PlayerPrefs.SetInt("Sound", 1);
                PlayerPrefs.Save();
            }
            // With sound off, the shared SoundBase source is muted by setting its volume to 0
            // rather than by disabling it.
            if (PlayerPrefs.GetInt("Sound") == 0)
            {
                SoundBase.Instance.GetComponent<AudioSource>().volume = 0;
            }
            // The static friends list is replaced by an empty one on every Awake, so it keeps
            // nothing across reloads of this object.
            Beatedfriends = new List<string>();
            boostPurchased = false;
        }

        private void Start()
        {
            // FirstPlay is 0 only until this block has run once. One life is spent, and the key is
            // set to 5 so it never repeats. On a fresh install without migrated data, Awake left 5
            // lives, so the player starts with 4.
            if (PlayerPrefs.GetInt("FirstPlay") == 0)
            {
                InitScript.Instance.SpendLife(1);
                PlayerPrefs.SetInt("FirstPlay", 5);
            }

            // The 60 fps cap applies only when running in the Windows editor.
            if (Application.platform == RuntimePlatform.WindowsEditor)
            {
                Application.targetFrameRate = 60;
            }

            if (PlayerPrefs.GetInt("Login") == 1)
            {
            }

            // With unlimited lives on, map scenes swap the lives counter for the unlimited badge
            // unless RewadLevels is non-zero, while the game scene only turns the badge on.
            if (LifesUnlimited == 1)
            {
                var sceneName = SceneManager.GetActiveScene().name;
                if (sceneName != "menu" && sceneName != "game")
                {
                    if (PlayerPrefs.GetInt("RewadLevels") == 0)
                    {
                        GameObject.Find("Canvas").transform.Find("LifesUnlimited").gameObject.SetActive(true);
                        GameObject.Find("Canvas").transform.Find("Lifes").gameObject.SetActive(false);
                    }
                }

                if (sceneName == "game")
                {
                    GameObject.Find("Canvas").transform.Find("LifesUnlimited").gameObject.SetActive(true);
                }
            }
        }

        private void Update()
        {
            // Rewarded
            if (PlayerPrefs.GetInt("RewardVideo") == 1)
            {
                // Checked every frame. A RewardVideo value of 1 grants one gem, and moving the key
                // to 5 stops the grant from repeating on the next frame.
                Gems = Gems + 1;
                PlayerPrefs.SetInt("Gems", Gems);
                PlayerPrefs.SetInt("RewardVideo",5);
            }

            // Escape is handled only outside the menu, game and mapReward scenes.
            // FindGameObjectsWithTag returns only active objects, and the last one in the returned
            // array is the one acted on.
            if (Input.GetKeyDown(KeyCode.Escape))
            {
                var sceneName = SceneManager.GetActiveScene().name;
                if (sceneName != "menu" && sceneName != "game" && sceneName != "mapReward")
                {
                    List<GameObject> uiPopups = new List<GameObject>(GameObject.FindGameObjectsWithTag("UI"));
                    if (uiPopups.Count != 0)
                    {
                        GameObject topPopup = uiPopups[uiPopups.Count - 1];
                        if (topPopup != null)
                        {
                            // Settings, claim and completion popups are not hidden here.
                            // MenuSettings is closed through its own Close call below, and the
                            // other two stay open.
                            if (topPopup.name != "MenuSettings" && topPopup.name != "Claimscreen" && topPopup.name != "MenuComplete")
                            {
                                topPopup.gameObject.SetActive(false);
                            }

                            // After hiding a popup, the switch restores what it covered.
                            // LiveReward reopens LiveShop, LiveShop and MenuPlay also hide an open
                            // BoostTutorial, and RewardPopup shows the reward timer again.
                            switch (topPopup.name)
                            {
                                case "LiveShop":
                                    if (GameObject.Find("Canvas").transform.Find("BoostTutorial").gameObject.activeSelf)
                                    {
                                        GameObject.Find("Canvas").transform.Find("BoostTutorial").gameObject.SetActive(
                                            false);
                                    }

                                    break;
                                case "MenuSettings":
                                    GameObject.Find("Canvas").transform.Find("MenuSettings").gameObject
                                        .GetComponent<MenuSettings>().Close();
                                    break;
                                case "LiveReward":
                                    GameObject.Find("Canvas").transform.Find("LiveShop").gameObject.SetActive(
                                        true);
                                    break;
                                case "MenuPlay":
                                    if (GameObject.Find("Canvas").transform.Find("BoostTutorial").gameObject.activeSelf)
                                    {
                                        GameObject.Find("Canvas").transform.Find("BoostTutorial").gameObject.SetActive(
                                            false);
                                    }

                                    break;
                                case "DailyRewardsPopup":
                                    // MenuPlay is reopened only when it is not already showing and
                                    // lastOpenedLevel has not reached totalLevel.
                                    if (!GameObject.Find("Canvas").transform.Find("MenuPlay").gameObject.activeSelf &&
                                        PlayerPrefs.GetInt("lastOpenedLevel") != totalLevel)
                                    {
                                        GameObject.Find("Canvas").transform.Find("MenuPlay").gameObject.SetActive(
                                            true);
                                    }

                                    // FirstDailyReward goes from 0 to 1 the first time this popup
                                    // is closed with Escape and stays at 1 after that.
                                    if (PlayerPrefs.GetInt("FirstDailyReward") == 0)
                                    {
                                        PlayerPrefs.SetInt("FirstDailyReward", 1);
                                    }

                                    break;
                                case "RewardPopup":
                                    GameObject.Find("Canvas").transform.Find("RewardGame").transform
                                        .Find("RewardGame").transform.Find("time").transform.Find("Timer").gameObject
                                        .SetActive(true);
                                    break;
                                default:
                                    break;
                            }
                        }
                    }
                    else if(uiPopups.Count == 0)
                    {
                        // With no active UI popup, Escape goes back to the menu scene, and the
                        // Loading object is turned on before the load.
                        GameObject.Find("Canvas").transform.Find("Loading").gameObject.SetActive(true);
                        SceneManager.LoadScene("menu");
                    }
                   
                }
            }
        }

        /// <summary>
        /// Overwrites the balance instead of adding to it, and saves immediately.
        /// </summary>
        public void SetGems(int count)
        {
            Gems = count;
            PlayerPrefs.SetInt("Gems", Gems);
            PlayerPrefs.Save();
        }

        /// <summary>
        /// A negative count subtracts, and nothing caps the result; the balance is saved at once,
        /// so it survives the app being killed before the next pause or quit save.
        /// </summary>
        public void AddGems(int count)
        {
            Gems = Gems + count;
            PlayerPrefs.SetInt("Gems", Gems);
            PlayerPrefs.Save();
            if (FB.IsLoggedIn)
            {
            }
        }

        /// <summary>
        /// There is no lower bound here: spending 10 from 3 stores -7.
        /// </summary>
        public void SpendGems(int count)
        {
            Gems -= count;
            PlayerPrefs.SetInt("Gems", Gems);
            PlayerPrefs.Save();
            if (FB.IsLoggedIn)
            {
            }
        }

        /// <summary>
        /// Below 4 lives, BuyLife lives are added, so 3 becomes 5 and 2 becomes 4. At exactly 4
        /// only one life is added, so the result stops at 5. At 5 or more nothing changes and
        /// nothing is saved.
        /// </summary>
        public void RestoreLifes()
        {
            if (Lifes < 4)
            {
                Lifes = BuyLife + Lifes;

                PlayerPrefs.SetInt("Lifes", Lifes);
                PlayerPrefs.Save();
            }
            else if (Lifes == 4)
            {
                Lifes++;
                PlayerPrefs.SetInt("Lifes", Lifes);
                PlayerPrefs.Save();
            }
        }  
        /// <summary>
        /// Tops lives up to the literal 5 rather than CapOfLife; a value already at or above 5 is
        /// left as it is.
        /// </summary>
        public void Restore5Lifes()
        {
            if (Lifes < 5)
            {
                Lifes = 5;
                PlayerPrefs.SetInt("Lifes", Lifes);
                PlayerPrefs.Save();
            }
        }
        /// <summary>
        /// Adds and then clamps to CapOfLife: 4 plus 3 gives 7, which is stored as 5. A negative
        /// count lowers lives with no floor.
        /// </summary>
        public void AddLife(int count)
        {
            Lifes += count;
            if (Lifes > InitScript.CapOfLife)
            {
                Lifes = InitScript.CapOfLife;
            }
            PlayerPrefs.SetInt("Lifes", Lifes);
            PlayerPrefs.Save();
            if (FB.IsLoggedIn)
            {
            }
        }

        public void Events()
        {

        }

        /// <summary>
        /// Reads storage, not the in-memory value, so an unsaved change to Lifes is replaced. A
        /// stored 7 is clamped to 5 and written back; a value at or below the cap, including a
        /// negative one, is returned unchanged.
        /// </summary>
        public int GetLife()
        {
            Lifes = PlayerPrefs.GetInt("Lifes");
            if(Lifes > InitScript.CapOfLife)
            {
                Lifes = InitScript.CapOfLife;
                PlayerPrefs.SetInt("Lifes", Lifes);
                PlayerPrefs.Save();
                if (FB.IsLoggedIn)
                {
                }
            }
            return Lifes;
        }
        /// <summary>
        /// A coroutine, so it must be run with StartCoroutine. It waits 1.5 seconds, then hides
        /// star_anim under Gems and plays the bugDissapier clip.
        /// </summary>
        public IEnumerator CloseStarAnim()
        {
            yield return new WaitForSeconds(1.5f);
            GameObject.Find("Canvas").transform.Find("Gems").transform.Find("star_anim").gameObject.SetActive(false);
            SoundBase.Instance.GetComponent<AudioSource>().PlayOneShot(SoundBase.Instance.bugDissapier);
        }
        public void SpendLife(int count)
        {            
            // Lives are taken only while Lifes is positive. The guard does not compare count
            // with Lifes, so spending 2 with 1 life stores -1.
            if (Lifes > 0)
            {
                Lifes -= count;
            // Saved immediately, so the deduction survives the app being killed before the next
            // pause or quit save.
            PlayerPrefs.SetInt("Lifes", Lifes);
            PlayerPrefs.Save();
            }
            else
            {
            }
        }

        public void BuyBoost(BoostType boostType, int price, int count)
        {
            // The price is taken through SpendGems first, which saves the new balance before the
            // booster is granted.
            SpendGems(price);
            // Counted boosters store the count under the enum member's name and replace any
            // earlier value, so buying 3 with 2 stored leaves 3, not 5. Aim and extra-switch
            // boosts are not counted: they set a BoostVariables flag and show their icon's marks,
            // so an active object named after the boost must exist.
            if (boostType != BoostType.AimBoost && boostType != BoostType.ExtraSwitchBallsBoost)
            {
                PlayerPrefs.SetInt("" + boostType, count);
                PlayerPrefs.Save();
            }
            else
            {
                if (boostType == BoostType.AimBoost)
                {
                    GameObject.Find("AimBoost").GetComponent<BoostIcon>().checkaim.SetActive(true);
                    GameObject.Find("AimBoost").GetComponent<BoostIcon>().selectedAim.SetActive(true);
                    BoostVariables.AimBoost = true;
                }
                else if (boostType == BoostType.ExtraSwitchBallsBoost)
                {
                    GameObject.Find("ExtraSwitchBallsBoost").GetComponent<BoostIcon>().checkswitch.SetActive(true);
                    GameObject.Find("ExtraSwitchBallsBoost").GetComponent<BoostIcon>().selectedSwap.SetActive(true);
                    BoostVariables.ExtraSwitchBallsBoost = true;
                }
            }
            // In the game scene, colour and fire purchases also play InOutManager's boosterBuy
            // animation. They switch the button between its Count and Image children by the same
            // rule ReloadBoosts uses, where a stored count above 0 shows Count.
            if (SceneManager.GetActiveScene().name == "game")
            {
                // The five-balls booster's "+5" animation plays only when a stored
                // count exists.
                if (boostType == BoostType.FiveBallsBoost)
                {
                    if (PlayerPrefs.GetInt("" + BoostType.FiveBallsBoost) > 0)
                    {
                        StartCoroutine(InOutManager.instance.boosterBuy("+5"));
                    }
                }
                if (boostType == BoostType.ColorBallBoost)
                {
                    StartCoroutine(InOutManager.instance.boosterBuy("Colorball"));
                    if (PlayerPrefs.GetInt("" + BoostType.ColorBallBoost) > 0)
                    {
                        GameObject.Find("Canvas").transform.Find("ColorBallBoost").transform.Find("Count").gameObject
                            .SetActive(true);
                        GameObject.Find("Canvas").transform.Find("ColorBallBoost").transform.Find("Image").gameObject
                            .SetActive(false);
                    }
                    else
                    {
                        GameObject.Find("Canvas").transform.Find("ColorBallBoost").transform.Find("Count").gameObject
                            .SetActive(false);
                        GameObject.Find("Canvas").transform.Find("ColorBallBoost").transform.Find("Image").gameObject
                            .SetActive(true);
                    }
                }

                if (boostType == BoostType.FireBallBoost)
                {
                    StartCoroutine(InOutManager.instance.boosterBuy("Fireball"));
                    if (PlayerPrefs.GetInt("" + BoostType.FireBallBoost) > 0)
                    {
                        GameObject.Find("Canvas").transform.Find("FireBallBoost").transform.Find("Count").gameObject
                            .SetActive(true);
                        GameObject.Find("Canvas").transform.Find("FireBallBoost").transform.Find("Image").gameObject
                            .SetActive(false);
                    }
                    else
                    {
                        GameObject.Find("Canvas").transform.Find("FireBallBoost").transform.Find("Count").gameObject
                            .SetActive(false);
                        GameObject.Find("Canvas").transform.Find("FireBallBoost").transform.Find("Image").gameObject
                            .SetActive(true);
                    }
                }
            }


            // Runs at the end of every purchase, so the three counted booster fields match storage
            // afterwards.
            ReloadBoosts();
        }

        /// <summary>
        /// Applies a booster during play. Non-zero types are handed to the ball currently in the
        /// catapult. FiveBallsBoost is applied immediately instead.
        /// </summary>
        public void SpendBoost(BoostType boostType)
        {
            // BoostActivated stays true for boosters handed to the ball; only the five-balls
            // branch clears it again.
            InitScript.Instance.BoostActivated = true;

            if (boostType != BoostType.FiveBallsBoost)
            {
                // Needs a ball in the catapult: the Busy object on the catapult's Grid is the ball
                // that receives the booster.
                mainscript.Instance.boxCatapult.GetComponent<Grid>().Busy.GetComponent<ball>().SetBoost(boostType);
            }
            else if (boostType == BoostType.FiveBallsBoost)
            {
                // Adds 5 to LevelData.LimitAmount, so 20 becomes 25. The stored count is set to 0
                // rather than lowered by one, and the 5BallsBoost button is hidden before the
                // counts are reloaded.
                LevelData.LimitAmount += 5;
                InitScript.Instance.BoostActivated = false;

                PlayerPrefs.SetInt("" + BoostType.FiveBallsBoost, 0);
                PlayerPrefs.Save();
                GameObject.Find("Canvas").transform.Find("5BallsBoost").gameObject.SetActive(false);
                ReloadBoosts();
            }

            if (boostType == BoostType.ColorBallBoost)
            {
                // Only the in-memory ColorBallBoost count drops, and storage is not changed here.
                // The tutorial's FiveMoreBall, the 5BallsBoost button when shown and the
                // FireBallBoost button are tinted grey at half alpha, with 0.5 for each RGBA part.
                InitScript.Instance.ColorBallBoost = InitScript.Instance.ColorBallBoost - 1;
                Color boosterColor = new Color(0.5f, 0.5f, 0.5f, 0.5f);
                if (GameObject.Find("Canvas").transform.Find("GameTutorial").transform.Find("Mask")
                    .transform.Find("FiveMoreBall").gameObject.activeSelf)
                {
                    GameObject.Find("Canvas").transform.Find("GameTutorial").transform.Find("Mask")
                        .transform.Find("FiveMoreBall").transform.Find("Image").GetComponent<Image>().color = boosterColor;
                    GameObject.Find("Canvas").transform.Find("GameTutorial").transform.Find("Mask")
                        .transform.Find("FiveMoreBall").transform.Find("Image").transform.Find("Text").GetComponent<Text>().color = boosterColor;
                }

                if (GameObject.Find("Canvas").transform.Find("5BallsBoost").gameObject.activeSelf)
                {
                    
                    GameObject.Find("Canvas").transform.Find("5BallsBoost").transform.Find("image").GetComponent<Image>().color = boosterColor;
                    GameObject.Find("Canvas").transform.Find("5BallsBoost").transform.Find("image1").GetComponent<Image>().color = boosterColor;
                    GameObject.Find("Canvas").transform.Find("5BallsBoost").transform.Find("ball2").GetComponent<Image>().color = boosterColor;
                    GameObject.Find("Canvas").transform.Find("5BallsBoost").transform.Find("Image").GetComponent<Image>().color = boosterColor;
                    GameObject.Find("Canvas").transform.Find("5BallsBoost").transform.Find("Count").GetComponent<Image>().color = boosterColor;
                    GameObject.Find("Canvas").transform.Find("5BallsBoost").transform.Find("Count").transform.Find("5BallsBoost").GetComponent<Text>().color = boosterColor;
                }

                GameObject.Find("Canvas").transform.Find("FireBallBoost").transform.Find("image").GetComponent<Image>().color = boosterColor;
                GameObject.Find("Canvas").transform.Find("FireBallBoost").transform.Find("image1").GetComponent<Image>().color = boosterColor;
                GameObject.Find("Canvas").transform.Find("FireBallBoost").transform.Find("image2").GetComponent<Image>().color = boosterColor;
                GameObject.Find("Canvas").transform.Find("FireBallBoost").transform.Find("Image").GetComponent<Image>().color = boosterColor;
                GameObject.Find("Canvas").transform.Find("FireBallBoost").transform.Find("Count").GetComponent<Image>().color = boosterColor;
                GameObject.Find("Canvas").transform.Find("FireBallBoost").transform.Find("Count").transform.Find("FireBallBoost").GetComponent<Text>().color = boosterColor;

            }
            else if (boostType == BoostType.FireBallBoost)
            {
                // Same steps as the colour-ball branch: the fire count drops by one in memory, and
                // the ColorBallBoost button is greyed along with the five-balls ones.
                InitScript.Instance.FireBallBoost = InitScript.Instance.FireBallBoost - 1;
                Color boosterColor = new Color(0.5f, 0.5f, 0.5f, 0.5f);
                if (GameObject.Find("Canvas").transform.Find("GameTutorial").transform.Find("Mask")
                    .transform.Find("FiveMoreBall").gameObject.activeSelf)
                {
                    GameObject.Find("Canvas").transform.Find("GameTutorial").transform.Find("Mask")
                        .transform.Find("FiveMoreBall").transform.Find("Image").GetComponent<Image>().color = boosterColor;
                    GameObject.Find("Canvas").transform.Find("GameTutorial").transform.Find("Mask")
                        .transform.Find("FiveMoreBall").transform.Find("Image").transform.Find("Text").GetComponent<Text>().color = boosterColor;
                }

                if (GameObject.Find("Canvas").transform.Find("5BallsBoost").gameObject.activeSelf)
                {

                    GameObject.Find("Canvas").transform.Find("5BallsBoost").transform.Find("image").GetComponent<Image>().color = boosterColor;
                    GameObject.Find("Canvas").transform.Find("5BallsBoost").transform.Find("image1").GetComponent<Image>().color = boosterColor;
                    GameObject.Find("Canvas").transform.Find("5BallsBoost").transform.Find("ball2").GetComponent<Image>().color = boosterColor;
                    GameObject.Find("Canvas").transform.Find("5BallsBoost").transform.Find("Image").GetComponent<Image>().color = boosterColor;
                    GameObject.Find("Canvas").transform.Find("5BallsBoost").transform.Find("Count").GetComponent<Image>().color = boosterColor;
                    GameObject.Find("Canvas").transform.Find("5BallsBoost").transform.Find("Count").transform.Find("5BallsBoost").GetComponent<Text>().color = boosterColor;
                }

                GameObject.Find("Canvas").transform.Find("ColorBallBoost").transform.Find("image").GetComponent<Image>().color = boosterColor;
                GameObject.Find("Canvas").transform.Find("ColorBallBoost").transform.Find("image1").GetComponent<Image>().color = boosterColor;
                GameObject.Find("Canvas").transform.Find("ColorBallBoost").transform.Find("image2").GetComponent<Image>().color = boosterColor;
                GameObject.Find("Canvas").transform.Find("ColorBallBoost").transform.Find("Image").GetComponent<Image>().color = boosterColor;
                GameObject.Find("Canvas").transform.Find("ColorBallBoost").transform.Find("Count").GetComponent<Image>().color = boosterColor;
                GameObject.Find("Canvas").transform.Find("ColorBallBoost").transform.Find("Count").transform.Find("ColorBallBoost").GetComponent<Text>().color = boosterColor;

            }
        }

        public void ReloadBoosts()
        {
            // Copies the stored counts into the instance fields on every call. The buttons are
            // updated only in the game scene, and other scenes get no visible change.
            FiveBallsBoost = PlayerPrefs.GetInt("" + BoostType.FiveBallsBoost);
            ColorBallBoost = PlayerPrefs.GetInt("" + BoostType.ColorBallBoost);
            FireBallBoost = PlayerPrefs.GetInt("" + BoostType.FireBallBoost);

            if (SceneManager.GetActiveScene().name == "game")
            {
                if (PlayerPrefs.GetInt("" + BoostType.FiveBallsBoost) > 0)
                {

                }
                // A count above 0 shows the Count child and hides the Image child, and 0 does the
                // reverse.
                if (PlayerPrefs.GetInt("" + BoostType.ColorBallBoost) > 0)
                {
                    GameObject.Find("Canvas").transform.Find("ColorBallBoost").transform.Find("Count").gameObject
                        .SetActive(true);
                    GameObject.Find("Canvas").transform.Find("ColorBallBoost").transform.Find("Image").gameObject
                        .SetActive(false);
                }
                else
                {
                    GameObject.Find("Canvas").transform.Find("ColorBallBoost").transform.Find("Count").gameObject
                        .SetActive(false);
                    GameObject.Find("Canvas").transform.Find("ColorBallBoost").transform.Find("Image").gameObject
                        .SetActive(true);
                }
                if (PlayerPrefs.GetInt("" + BoostType.FireBallBoost) > 0)
                {
                    GameObject.Find("Canvas").transform.Find("FireBallBoost").transform.Find("Count").gameObject
                        .SetActive(true);
                    GameObject.Find("Canvas").transform.Find("FireBallBoost").transform.Find("Image").gameObject
                        .SetActive(false);
                }
                else
                {
                    GameObject.Find("Canvas").transform.Find("FireBallBoost").transform.Find("Count").gameObject
                        .SetActive(false);
                    GameObject.Find("Canvas").transform.Find("FireBallBoost").transform.Find("Image").gameObject
                        .SetActive(true);
                }
                // The game-over booster panel is updated only while it is active, and only to show
                // Count for a count above 0; a count of 0 leaves its children as they are.
                if (GameObject.Find("Canvas").transform.Find("MenuGameoverSelectBooster").gameObject.activeSelf)
                {
                    if (PlayerPrefs.GetInt("" + BoostType.ColorBallBoost) > 0)
                    {
                        GameObject.Find("Canvas").transform.Find("MenuGameoverSelectBooster")
                            .transform.Find("Image").transform.Find("Boosters").transform.Find("ColorBallBoost")
                            .transform.Find("Count").gameObject.SetActive(true);
                        GameObject.Find("Canvas").transform.Find("MenuGameoverSelectBooster")
                            .transform.Find("Image").transform.Find("Boosters").transform.Find("ColorBallBoost")
                            .transform.Find("Image").gameObject.SetActive(false);
                    }
                    else
                    {

                    }

                    if (PlayerPrefs.GetInt("" + BoostType.FireBallBoost) > 0)
                    {
                        GameObject.Find("Canvas").transform.Find("MenuGameoverSelectBooster")
                            .transform.Find("Image").transform.Find("Boosters").transform.Find("FireBallBoost")
                            .transform.Find("Count").gameObject.SetActive(true);
                        GameObject.Find("Canvas").transform.Find("MenuGameoverSelectBooster")
                            .transform.Find("Image").transform.Find("Boosters").transform.Find("FireBallBoost")
                            .transform.Find("Image").gameObject.SetActive(false);
                    }
                    else
                    {

                    }
                }
            }
            else if (SceneManager.GetActiveScene().name != "menu")
            {
                if (PlayerPrefs.GetInt("" + BoostType.FiveBallsBoost) > 0)
                {
                }
            }
        }

        public int LoadLevelStarsCount(int level)
        {
            // Fixed star counts: levels 1 to 10 follow level % 3 + 1, so level 1 gives 2, level 2
            // gives 3 and level 3 gives 1, while level 11 and above give 0.
            return (level >= 11) ? 0 : level % 3 + 1;
        }

        public void SaveLevelStarsCount(int level, int starsCount)
        {
            // Only writes the values to the log; nothing is stored.
            Debug.Log(string.Format("Stars count {0} of level {1} saved.", starsCount, level));
        }

        public void ClearLevelProgress(int level)
        {
        }

        public void OnLevelClicked(object sender, LevelReachedEventArgs args)
        {
            // The click sound plays even when a popup blocks the selection.
            SoundBase.Instance.GetComponent<AudioSource>().PlayOneShot(SoundBase.Instance.click);
            // A RewadLevels value of 5 marks reward-level mode. There, the chosen number goes to
            // OpenLevel_reward and the mode is kept; otherwise it goes to OpenLevel and the mode
            // is reset to 0.
            if (PlayerPrefs.GetInt("RewadLevels") == 5)
            {
                GameObject openPanel = null;
                // FindWithTag finds only active objects, so a level opens only when no UI-tagged
                // popup is showing; otherwise the click changes nothing.
                if (GameObject.FindWithTag("UI") != null)
                {
                    openPanel = GameObject.FindWithTag("UI");
                }

                if (openPanel == null)
                {
                    GameObject.Find("Canvas").transform.Find("MenuPlay").gameObject.SetActive(true);
                   PlayerPrefs.SetInt("OpenLevel_reward", args.Number);
                    PlayerPrefs.SetInt("RewadLevels",5);
                    PlayerPrefs.Save();
                    openLevel = args.Number;
                }
            }
            else
            {
                GameObject openPanel = null;
                if (GameObject.FindWithTag("UI") != null)
                {
                    openPanel = GameObject.FindWithTag("UI");
                }
                if (openPanel == null)
                {
                    GameObject.Find("Canvas").transform.Find("MenuPlay").gameObject.SetActive(true);
                    PlayerPrefs.SetInt("RewadLevels", 0);
                    PlayerPrefs.SetInt("OpenLevel", args.Number);
                    PlayerPrefs.Save();
                    openLevel = args.Number;
                }

                // When a popup blocked this click, the stored OpenLevel still holds the previous
                // choice, so the comparison below uses that older value.
                if (FB.IsLoggedIn)
                {
                    // OnMenuPlay is raised only for a logged-in player opening a level at or below
                    // the last opened level, and only when something listens.
                    if (PlayerPrefs.GetInt("OpenLevel") <= PlayerPrefs.GetInt("lastOpenedLevel") && OnMenuPlay != null)
                    {
                        OnMenuPlay();
                    }
                }
            }
            

            
            
        }

        /// <summary>
        /// Plain wrapper over lifesUnlimited with no range check; Awake and the save paths move it
        /// to and from storage.
        /// </summary>
        public int LifesUnlimited
        {
            get
            {
                return lifesUnlimited;
            }
            set
            {
                lifesUnlimited = value;
            }
        }

        public void LifesObjectChange()
        {
            // A value of 0 shows the Lifes counter and 1 shows the LifesUnlimited badge, while any
            // other value leaves both unchanged.
            switch (InitScript.Instance.LifesUnlimited)
            {
                case 0:
                    GameObject.Find("Canvas").transform.Find("LifesUnlimited").gameObject.SetActive(false);
                    GameObject.Find("Canvas").transform.Find("Lifes").gameObject.SetActive(true);
                    break;
                case 1:
                    GameObject.Find("Canvas").transform.Find("LifesUnlimited").gameObject.SetActive(true);
                    GameObject.Find("Canvas").transform.Find("Lifes").gameObject.SetActive(false);
                    break;
                default:
                    break;
            }
        }

        public void LifesUnlimitedOpen(int time)
        {
            // The duration goes to UnlimitedLifeTime and reaches disk with the next
            // PlayerPrefs.Save. The third exit time is set to now and its timer to 0, and the flag
            // itself is stored only on pause, disable or quit.
            InitScript.Instance.LifesUnlimited = 1;
            PlayerPrefs.SetInt("UnlimitedLifeTime",time);
            DateOfExit3 = DateTime.Now.ToString();
            RestLifeTimer3 = 0;
        }

        public void LifesUnlimitedAdd(int time)
        {
            // Multiplies by 60 twice, so a time of 2 becomes 120 and adds 7200 to RestLifeTimer3;
            // nothing is saved here.
            time = time * 60;
            RestLifeTimer3 = RestLifeTimer3 + (60 * time);
        }

        private void OnApplicationPause(bool pauseStatus)
        {
            // Only the move to the background (true) saves; returning (false) does nothing. Every
            // exit time is set to now, and the account is also saved through AccountManager while
            // Facebook login is active.
            if (pauseStatus)
            {
                PlayerPrefs.SetInt("LifesUnlimited", LifesUnlimited);
                PlayerPrefs.SetFloat("TotalTimeForRestLife", LIFESAddUnlimited.TotalTimeForRestLife);
                // Timers are written down to zero, so one that ran out is not brought back at an
                // older value if the paused app is killed. OnDisable writes all four without a check.
                if (RestLifeTimer >= 0)
                {
                    PlayerPrefs.SetFloat("RestLifeTimer", RestLifeTimer);
                }
                if (RestLifeTimer2 >= 0)
                {
                    PlayerPrefs.SetFloat("RestLifeTimer2", RestLifeTimer2);
                }
                if (RestLifeTimer3 >= 0)
                {
                    PlayerPrefs.SetFloat("RestLifeTimer3", RestLifeTimer3);
                }
                if (RestLifeTimer4 >= 0)
                {
                    PlayerPrefs.SetFloat("RestLifeTimer4", RestLifeTimer4);
                }
                PlayerPrefs.SetInt("Lifes", Lifes);
                PlayerPrefs.SetString("DateOfExit", DateTime.Now.ToString());
                PlayerPrefs.SetString("DateOfExit2", DateTime.Now.ToString());
                PlayerPrefs.SetString("DateOfExit3", DateTime.Now.ToString());
                PlayerPrefs.SetString("DateOfExit4", DateTime.Now.ToString());
                PlayerPrefs.SetInt("Gems", Gems);

                PlayerPrefs.Save();
                if (FB.IsLoggedIn)
                {
                    AccountManager.Instance.Save();
                }
            }
        }

        private void OnEnable()
        {
            // Paired with the removal in OnDisable, so a disabled or destroyed object no longer
            // receives the static LevelSelected event.
            LevelsMap.LevelSelected += OnLevelClicked;
        }

        private void OnDisable()
        {
            // OnDisable also runs when the object is destroyed on a scene change, so each scene
            // change writes the unlimited flag, timers, lives, gems and exit times. Unlike pause
            // and quit, it does not save the account.
            PlayerPrefs.SetInt("LifesUnlimited", LifesUnlimited);
            PlayerPrefs.SetFloat("TotalTimeForRestLife", LIFESAddUnlimited.TotalTimeForRestLife);

            LevelsMap.LevelSelected -= OnLevelClicked;
            
            // Unlike pause and quit, every timer is written here, whatever its value.
            PlayerPrefs.SetFloat("RestLifeTimer", RestLifeTimer);
            PlayerPrefs.SetFloat("RestLifeTimer2", RestLifeTimer2);
            PlayerPrefs.SetFloat("RestLifeTimer3", RestLifeTimer3);
            PlayerPrefs.SetFloat("RestLifeTimer4", RestLifeTimer4);

            PlayerPrefs.SetInt("Lifes", Lifes);
            PlayerPrefs.SetString("DateOfExit", DateTime.Now.ToString());
            PlayerPrefs.SetString("DateOfExit2", DateTime.Now.ToString());
            PlayerPrefs.SetString("DateOfExit3", DateTime.Now.ToString());
            PlayerPrefs.SetString("DateOfExit4", DateTime.Now.ToString());
            PlayerPrefs.SetInt("Gems", Gems);
            PlayerPrefs.Save();
        }

        private void OnApplicationQuit()
        {
            // Sends a LevelQuit analytics event for the stored OpenLevel with the gem balance
            // under the TOTAL STARS label. This local openLevel hides the static field of the same
            // name.
            var openLevel = PlayerPrefs.GetInt("OpenLevel");
            AnalyticsEvent.LevelQuit(openLevel, "Level", new Dictionary<string, object>() {{"TOTAL STARS", Gems},});

            PlayerPrefs.SetInt("LifesUnlimited", LifesUnlimited);
            PlayerPrefs.SetFloat("TotalTimeForRestLife", LIFESAddUnlimited.TotalTimeForRestLife);
            // Timers are saved here only when strictly above 0, a stricter test than the >= 0 used
            // on pause, so a timer at exactly 0 keeps whatever value was stored before.
            if (RestLifeTimer > 0)
            {
                PlayerPrefs.SetFloat("RestLifeTimer", RestLifeTimer);
            }
            if (RestLifeTimer2 > 0)
            {
                PlayerPrefs.SetFloat("RestLifeTimer2", RestLifeTimer2);
            }
            if (RestLifeTimer3 > 0)
            {
                PlayerPrefs.SetFloat("RestLifeTimer3", RestLifeTimer3);
            }
            if (RestLifeTimer4 > 0)
            {
                PlayerPrefs.SetFloat("RestLifeTimer4", RestLifeTimer4);
            }

            PlayerPrefs.SetInt("Lifes", Lifes);
            PlayerPrefs.SetString("DateOfExit", DateTime.Now.ToString());
            PlayerPrefs.SetString("DateOfExit2", DateTime.Now.ToString());
            PlayerPrefs.SetString("DateOfExit3", DateTime.Now.ToString());
            PlayerPrefs.SetString("DateOfExit4", DateTime.Now.ToString());
            PlayerPrefs.SetInt("Gems", Gems);
            PlayerPrefs.Save();
            // The account is saved through AccountManager only while Facebook login is active, as
            // on pause.
            if (FB.IsLoggedIn)
            {
                AccountManager.Instance.Save();
            }
        }
    }
}
