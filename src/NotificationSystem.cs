/*
 * Schedules local notifications from saved player state each time this component is enabled. It
 * can warn before an unlimited-lives period ends, remind about a reward game at milestone levels,
 * and announce a new life when the game-over menu shows with no lives left. OnEnable checks
 * PlayerPrefs keys and three in-memory flags to decide which of three builders to call. Each
 * builder picks title and body text by the saved language and, where its conditions hold, passes a
 * Notification to NotificationManager under its own id (4, 3 or 1). PlayerPrefs markers set to 5
 * stop a notice from being scheduled again on later enables.
 */
using UnityEngine;

public class NotificationSystem : MonoBehaviour
{
    /// <summary>
    /// Loaded only in Start, so it is still 0 during the first OnEnable, which runs earlier, and
    /// later enables do not refresh it.
    /// </summary>
    private int Heart;
    public Texture2D LargeIcon;
    /// <summary>
    /// Defaults to false so the new-life check in OnEnable cannot pass before Start has loaded
    /// Heart. Start arms it and heartComesNot clears it, so each instance sends at most one
    /// new-life notice.
    /// </summary>
    private bool activeOnce;
    // Armed from the start: OnEnable runs before Start, and the first enable must already schedule.
    private bool activeOnceReward = true;
    /// <summary>
    /// Works together with the saved UnlimitedLifeTime_Not marker to gate the unlimited-lives
    /// check.
    /// </summary>
    private bool activeOnceLimited = true;
    /// <summary>
    /// These text fields are public, so a language with no case in the matching switch keeps
    /// whatever the field already holds, such as an inspector value.
    /// </summary>
    public string title;
    public string body;
    public string title_Unlimited;
    public string body_Unlimited;
    public string title_Reward;
    public string body_Reward;

    /// <summary>
    /// Runs once per instance, after the first OnEnable, and re-arms all three flags, including any
    /// that the first OnEnable has already cleared.
    /// </summary>
    void Start()
    {
        Heart = PlayerPrefs.GetInt("Lifes");

        activeOnce = true;
        activeOnceReward = true;
        activeOnceLimited = true;
    }

    private void OnEnable()
    {
        // The marker becomes 5 only when UnlimitedLifeTime is nonzero. With a zero value the flag
        // is cleared but nothing is saved, so a later enable can check again.
        if (PlayerPrefs.GetInt("UnlimitedLifeTime_Not") == 0 && activeOnceLimited == true)
        {
            activeOnceLimited = false;

            if(PlayerPrefs.GetInt("UnlimitedLifeTime") != 0)
            {
                unlimitedLifeNot();
                PlayerPrefs.SetInt("UnlimitedLifeTime_Not", 5);
            }
        }

        // The order of the && terms matters. The Canvas lookup runs only in the game scene with
        // activeOnce set, and if Find returned null the chained transform call would throw.
        if (UnityEngine.SceneManagement.SceneManager.GetActiveScene().name == "game"  &&
            activeOnce == true &&
            GameObject.Find("Canvas").transform.Find("MenuGameOver").gameObject.activeSelf == true &&
            Heart == 0)
        {
            heartComesNot();
        }

        if (PlayerPrefs.GetInt("rewardNot") == 0)
        {
            // The marker is set before the level test, so an enable at a non-milestone level still
            // uses up the chance. Only rewardGameNot_cancel puts it back to 0.
            PlayerPrefs.SetInt("rewardNot", 5);

            if(activeOnceReward == true)
            {
                activeOnceReward = false;

                // Only these milestone levels schedule the reminder. For example, lastOpenedLevel
                // 300 schedules it and 301 schedules nothing.
                switch (UnityEngine.PlayerPrefs.GetInt("lastOpenedLevel"))
                {
                    case 40: rewardGameNot(); break;
                    case 140: rewardGameNot(); break;
                    case 300: rewardGameNot(); break;
                    case 600: rewardGameNot(); break;
                    case 900: rewardGameNot(); break;
                    case 1200: rewardGameNot(); break;
                    case 1500: rewardGameNot(); break;
                    case 1800: rewardGameNot(); break;
                }
            }
            

        }
    }

    private void unlimitedLifeNot()
    {
        // The title and body chosen here are shared by every delay branch below.
        switch (PlayerPrefs.GetString("GameLanguage"))
        {

            case "Turkish":
                title_Unlimited = "Farm Bubbles";
                body_Unlimited = "Sınırsız canla oynamak için son 1 saat!";
                break;

            case "French":
                title_Unlimited = "Farm Bubbles";
                body_Unlimited = "Dernière heure pour jouer avec des vies infinies";
                break;

            case "Spanish":
                title_Unlimited = "Farm Bubbles";
                body_Unlimited = "Te queda 1 hora para jugar con vidas ilimitadas";
                break;

            case "Japanese":
                title_Unlimited = "";
                body_Unlimited = "制限なしのライフでプレイする残り時間1時間";
                break;

            case "Portuguese":
                title_Unlimited = "Farm Bubbles";
                body_Unlimited = "Última hora para jogar com vidas ilimitadas";
                break;

            case "Chinese":
                title_Unlimited = "Farm Bubbles";
                body_Unlimited = "可以无限次玩的最后1个小时";
                break;

            case "Korean":
                title_Unlimited = "Farm Bubbles";
                body_Unlimited = "무제한 생명으로 플레이할 마지막 1시간";
                break;

            case "Russian":
                title_Unlimited = "Farm Bubbles";
                body_Unlimited = "Остался 1 час для игры с неограниченными жизнями";
                break;

            case "Arabic":
                title_Unlimited = "Farm Bubbles";
                body_Unlimited = "آخر ساعة للعب بمحاولات غير محدودة";
                break;

            case "German":
                title_Unlimited = "Farm Bubbles";
                body_Unlimited = "Nur noch 1 Stunde, um mit unbegrenzten Leben zu spielen";
                break;

            case "English":
                title_Unlimited = "Farm Bubbles";
                body_Unlimited = "Last 1 hour to play with unlimited lives";
                break;

            case "Italian":
                title_Unlimited = "Farm Bubbles";
                body_Unlimited = "Ti rimane solo 1 ora per giocare con le vite illimitate";
                break;


        }

        // Counted in milliseconds, each delay is one hour less than the stored value read as
        // hours. 3 gives 7,200,000 (2 h), 6 gives 18,000,000 (5 h), 8 gives 25,200,000 (7 h) and
        // 12 gives 39,600,000 (11 h). Any other value schedules nothing, although the caller still
        // sets the marker.
        if (PlayerPrefs.GetInt("UnlimitedLifeTime") == 3)
        {
            Notification notification = new Notification(
                 "octopus",
               title_Unlimited,
                body_Unlimited);

            // This notice is silent, unlike the reward and new-life notices.
            notification.EnableSound(false);
            notification.SetSticky(false);
            notification.SetLargeIcon(LargeIcon);

            NotificationManager.ShowNotification(4, notification, 7200000, -1);
        }
        else if (PlayerPrefs.GetInt("UnlimitedLifeTime") == 6)
        {
            Notification notification = new Notification(
               "octopus",
               title_Unlimited,
               body_Unlimited);

            notification.EnableSound(false);
            notification.SetSticky(false);
            notification.SetLargeIcon(LargeIcon);

            NotificationManager.ShowNotification(4, notification, 18000000, -1);
        }
        else if (PlayerPrefs.GetInt("UnlimitedLifeTime") == 8)
        {
            Notification notification = new Notification(
                "octopus",
                title_Unlimited,
                body_Unlimited);

            notification.EnableSound(false);
            notification.SetSticky(false);
            notification.SetLargeIcon(LargeIcon);

            NotificationManager.ShowNotification(4, notification, 25200000, -1);
        }

        else if (PlayerPrefs.GetInt("UnlimitedLifeTime") == 12)
        {
            Notification notification = new Notification(
                "octopus",
                title_Unlimited,
                body_Unlimited);

            notification.EnableSound(false);
            notification.SetSticky(false);
            notification.SetLargeIcon(LargeIcon);

            NotificationManager.ShowNotification(4, notification, 39600000, -1);
        }

    }

    /// <summary>
    /// Schedules the reminder every time it is called, with no level or marker check, 86,400,000 ms
    /// (24 h) ahead under id 3. OnEnable applies the milestone gating before calling it.
    /// </summary>
    public void rewardGameNot()
    {
        switch (PlayerPrefs.GetString("GameLanguage"))
        {

            case "Turkish":
                title_Reward = "Farm Bubbles";
                body_Reward = "Ödüllü oyun oynamak için son 24 saat!";
                break;

            case "French":
                title_Reward = "Farm Bubbles";
                body_Reward = "Il est temps de t'amuser avec Farm Bubbles";
                break;

            case "Spanish":
                title_Reward = "Farm Bubbles";
                body_Reward = "Es hora de divertirse con Farm Bubbles";
                break;

            case "Japanese":
                title_Reward = "";
                body_Reward = "「ファーム・バブルズ」で楽しむ時間です！";
                break;

            case "Portuguese":
                title_Reward = "Farm Bubbles";
                body_Reward = "Tempo de se divertir no Jogo de Disparo de Bolhas Farm Bubbles";
                break;

            case "Chinese":
                title_Reward = "Farm Bubbles";
                body_Reward = "是时候在Farm Bubbles（农场泡泡）中寻找乐趣了";
                break;

            case "Korean":
                title_Reward = "";
                body_Reward = "농장 버블에서 재미있게 즐길 시간";
                break;

            case "Russian":
                title_Reward = "";
                body_Reward = "Осталось 24 часа бонусной игры";
                break;

            case "Arabic":
                title_Reward = "Farm Bubbles";
                body_Reward = " آخر 24 ساعة للعب المكافأة";
                break;

            case "German":
                title_Reward = "Farm Bubbles";
                body_Reward = "Nur noch 24 Stunden für das Belohnungsspiel";
                break;

            case "English":
                title_Reward = "Farm Bubbles";
                body_Reward = "Last 24 hours to play Reward Game";
                break;

            case "Italian":
                title_Reward = "Farm Bubbles";
                body_Reward = "Ultime 24 ore per giocare al Gioco ricompensa";
                break;


        }


            Notification notification = new Notification(
                "octopus",
                title_Reward,
                body_Reward);

            notification.EnableSound(true);
            notification.SetSticky(false);
            notification.SetLargeIcon(LargeIcon);

            NotificationManager.ShowNotification(3, notification, 86400000, -1);

            // FirstPlayNot is written here and not read anywhere in this class.
            PlayerPrefs.SetInt("FirstPlayNot", 5);
    }

    /// <summary>
    /// Cancels id 3 and resets rewardNot to 0. The next OnEnable at a milestone level can then
    /// schedule the reminder again, provided activeOnceReward is still set.
    /// </summary>
    public void rewardGameNot_cancel()
    {
        NotificationManager.Cancel(3);
        PlayerPrefs.SetInt("rewardNot", 0);
    }

    private void heartComesNot()
    {
        // Cleared first so OnEnable cannot reach this method again for this instance, because
        // Start, the only place that sets the flag, has already run.
        activeOnce = false;

        // Languages with no case here keep the current title and body.
        switch (PlayerPrefs.GetString("GameLanguage"))
        {

            case "Turkish":
                title = "Yeni bir can geldi.";
                body = "Yeni bir can geldi. Farm Bubbles oynamaya devam edebilirsin!";
                break;

            case "French":
                title = "Here is a new life.";
                body = "Here is a new life. Continue popping bubbles at Farm Bubbles!";
                break;

            case "Spanish":
                title = "Here is a new life.";
                body = "Here is a new life. Continue popping bubbles at Farm Bubbles!";
                break;

            case "Japanese":
                title = "ライフはフル状態です。";
                body = "ファームバブルで遊んで、バブルを破裂させていきましょう。";
                break;

            case "Portuguese":
                title = "Aqui está uma nova vida.";
                body = "Aqui está uma nova vida. Continue estourando bolhas no Bolhas da Fazenda";
                break;

            case "Chinese":
                title = "您获得一次新的生命。";
                body = "您获得一次新的生命。继续在农场泡泡打泡泡球吧。";
                break;

            case "Korean":
                title = "새로운 생명이 있습니다.";
                body = "새로운 생명이 있습니다. Farm Bubbles에서 계속 버블을 터뜨리세요.";
                break;

            case "Russian":
                title = "У тебя новая жизнь.";
                body = "У тебя новая жизнь. Можно и дальше лопать шарики в игре!";
                break;

            case "Arabic":
                title = "استمر في تفجير الفقاعات في لعب";
                body = "إليك محاولة جديدة. استمر في تفجير الفقاعات في لعبة Farm Bubbles!";
                break;

            case "German":
                title = "Hier ist ein neues Leben.";
                body = "Hier ist ein neues Leben. Lasse weiterhin Blasen zerplatzen bei Farm Bubbles!";
                break;

            case "English":
                title = "Here is a new life.";
                body = "Here is a new life. Continue popping bubbles at Farm Bubbles!";
                break;


        }

            Notification notification = new Notification(
                "octopus",
                title,
                body);

            notification.EnableSound(true);
            notification.SetSticky(false);
            notification.SetLargeIcon(LargeIcon);

            // 900,000 ms is 15 minutes. Id 1 keeps this notice apart from the reward (3) and
            // unlimited-lives (4) notices.
            NotificationManager.ShowNotification(1, notification, 900000, -1);

    }

}
