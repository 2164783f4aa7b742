/*
 * Drives a Spine character's animations from player input, move count and game state. Start caches
 * the Spine state and schedules a greeting. Update reacts to presses and releases during play and
 * plays a bored animation after 10 idle seconds. Delayed Invoke calls to Idle and CheckEnd return
 * the character to a resting pose that depends on LevelData.LimitAmount. The flags winAction,
 * doubleJoy and winActionTuna each make one reaction fire at most once per component.
 */
using Spine;
using Spine.Unity;
using UnityEngine;

public class Rooster : MonoBehaviour
{
    public static Rooster Instance;

    [SpineAnimation("", "", true, false)]
    public string idleAnimation;

    [SpineAnimation("", "", true, false)]
    public string hitA;

    [SpineAnimation("", "", true, false)]
    public string hitB;

    [SpineAnimation("", "", true, false)]
    public string endise;

    [SpineAnimation("", "", true, false)]
    public string sadness;

    [SpineAnimation("", "", true, false)]
    public string kazanma;

    [SpineAnimation("", "", true, false)]
    public string change;

    [SpineAnimation("", "", true, false)]
    public string woory_change;

    [SpineAnimation("", "", true, false)]
    public string hello;

    [SpineAnimation("", "", true, false)]
    public string boring;

    [SpineAnimation("", "", true, false)]
    public string doubleScore_joy;

    private SkeletonAnimation skeletonAnimation;

    private Vector2 worldPos;

    public Spine.AnimationState spineAnimationState;

    public Skeleton skeleton;

    public GameObject FireEffect;

    private bool winAction;

    private bool doubleJoy;

    private bool winActionTuna;

    /// <summary>
    /// Seconds left before the bored animation. It is reset to 10 on every press, release and bored
    /// playback.
    /// </summary>
    private float timeLeft = 10f;

    /// <summary>
    /// While true, the bored animation is held back. A release clears it, so boredom can fire 10
    /// seconds after the last release.
    /// </summary>
    private bool timerDown = true;

    public Rooster()
    {
    }

    private void Start()
    {
        this.winAction = false;
        this.skeletonAnimation = base.GetComponent<SkeletonAnimation>();
        this.spineAnimationState = this.skeletonAnimation.state;
        this.skeleton = this.skeletonAnimation.skeleton;
        // The greeting runs 4 seconds after Start. HelloRooster then returns to Idle.
        base.Invoke("HelloRooster", 4f);
    }

    private void Update()
    {
        // The countdown runs every frame. When timerDown is false and it goes below zero, the
        // bored animation plays, Idle follows 3 seconds later, and the count restarts at 10.
        this.timeLeft -= Time.deltaTime;
        if (!this.timerDown && this.timeLeft < 0f)
        {
            this.spineAnimationState.SetAnimation(0, this.boring, false);
            base.Invoke("Idle", 3f);
            this.timeLeft = 10f;
        }
        // Input only counts during play, when the catapult grid's Busy is set and
        // mainscript.newBall2 is null.
        if (GamePlay.Instance.GameStatus == GameState.Playing && mainscript.Instance.boxCatapult.GetComponent<Grid>().Busy != null && mainscript.Instance.newBall2 == null)
        {
            if (Input.GetMouseButtonDown(0))
            {
                this.timerDown = true;
                this.timeLeft = 10f;
                // Presses are ignored while any listed Canvas panel is open or while the game is
                // paused or in the tutorial.
                if (!GameObject.Find("Canvas").transform.Find("OutOfMoves").gameObject.activeSelf && !GameObject.Find("Canvas").transform.Find("GemsShop").gameObject.activeSelf && !GameObject.Find("Canvas").transform.Find("MenuComplete").gameObject.activeSelf && !GameObject.Find("Canvas").transform.Find("MenuGameOver").gameObject.activeSelf && !GameObject.Find("Canvas").transform.Find("MenuPreGameOver").gameObject.activeSelf && !GameObject.Find("Canvas").transform.Find("Tutorial").gameObject.activeSelf && !GameObject.Find("Canvas").transform.Find("PreTutorial").gameObject.activeSelf && !GameObject.Find("Canvas").transform.Find("MenuSettings").gameObject.activeSelf && !GameObject.Find("Canvas").transform.Find("Quit").gameObject.activeSelf && GamePlay.Instance.GameStatus != GameState.Pause && GamePlay.Instance.GameStatus != GameState.GameTutorial)
                {
                    this.worldPos = Camera.main.ScreenToWorldPoint(Input.mousePosition);
                    // Two y bands are excluded, -6.6 to -5.8 and -4.5 to -3.1, and so is anything
                    // at 5.68 or above. The looping hitA plays only when DrawLine is not drawing.
                    if ((this.worldPos.y > -5.8f || this.worldPos.y < -6.6f) && (this.worldPos.y > -3.1f || this.worldPos.y < -4.5f) && this.worldPos.y < 5.68f && !mainscript.StopControl && !DrawLine._instance.draw)
                    {
                        this.spineAnimationState.SetAnimation(0, this.hitA, true);
                    }
                }
            }
            else if (Input.GetMouseButtonUp(0))
            {
                this.timerDown = false;
                this.timeLeft = 10f;
                if (!GameObject.Find("Canvas").transform.Find("OutOfMoves").gameObject.activeSelf && !GameObject.Find("Canvas").transform.Find("GemsShop").gameObject.activeSelf && !GameObject.Find("Canvas").transform.Find("MenuComplete").gameObject.activeSelf && !GameObject.Find("Canvas").transform.Find("MenuGameOver").gameObject.activeSelf && !GameObject.Find("Canvas").transform.Find("MenuPreGameOver").gameObject.activeSelf && !GameObject.Find("Canvas").transform.Find("Tutorial").gameObject.activeSelf && !GameObject.Find("Canvas").transform.Find("PreTutorial").gameObject.activeSelf && !GameObject.Find("Canvas").transform.Find("MenuSettings").gameObject.activeSelf && !GameObject.Find("Canvas").transform.Find("Quit").gameObject.activeSelf && GamePlay.Instance.GameStatus != GameState.Pause && GamePlay.Instance.GameStatus != GameState.GameTutorial)
                {
                    // The release reuses worldPos from the last press that passed the panel check;
                    // it does not read the pointer again. Unlike the press, this branch requires
                    // DrawLine to be drawing.
                    if ((this.worldPos.y > -5.8f || this.worldPos.y < -6.6f) && (this.worldPos.y > -3.1f || this.worldPos.y < -4.5f) && this.worldPos.y < 5.68f && !mainscript.StopControl && DrawLine._instance.draw)
                    {
                        // hitB plays at double speed. Idle follows after 0.5 seconds, and CheckEnd
                        // runs after 1.5 seconds, once the move result is known.
                        this.spineAnimationState.SetAnimation(0, this.hitB, false).timeScale = 2f;
                        base.Invoke("Idle", 0.5f);
                        base.Invoke("CheckEnd", 1.5f);
                    }
                    else
                    {
                        this.Change();
                        base.Invoke("Idle", 0.5f);
                    }
                }
            }
        }
        // winActionTuna makes the looping win animation start only once, on the first frame the
        // status is Win.
        if (!this.winActionTuna && GamePlay.Instance.GameStatus == GameState.Win)
        {
            this.spineAnimationState.SetAnimation(0, this.kazanma, true);
            this.winActionTuna = true;
        }
    }

    private void Change()
    {
        // With 5 or fewer moves left, the worried variant plays instead.
        if (LevelData.LimitAmount <= 5)
        {
            this.spineAnimationState.SetAnimation(0, this.woory_change, false);
        }
        else
        {
            this.spineAnimationState.SetAnimation(0, this.change, false);
        }
    }

    private void CheckEnd()
    {
        // With no moves left, the sad animation plays unless the level is won, and no other
        // reaction is tried.
        if (LevelData.LimitAmount == 0)
        {
            if (GamePlay.Instance.GameStatus != GameState.Win)
            {
                this.spineAnimationState.SetAnimation(0, this.sadness, false);
            }
            return;
        }
        if (this.FireEffect.gameObject.activeSelf)
        {
            // While FireEffect is active, the joy animation plays once per component, and only
            // with 6 or more moves left.
            if (LevelData.LimitAmount >= 6 && !this.doubleJoy)
            {
                this.spineAnimationState.SetAnimation(0, this.doubleScore_joy, false);
                this.timerDown = true;
                base.Invoke("Idle", 1.2f);
                this.doubleJoy = true;
            }
        }
        else if (GamePlay.Instance.GameStatus == GameState.Win)
        {
            this.spineAnimationState.SetAnimation(0, this.kazanma, false);
            base.Invoke("Idle", 1.2f);
            this.timerDown = true;
            // Setting winAction stops Idle from switching to the low-move loop after a win.
            this.winAction = true;
        }
    }

    public void Idle()
    {
        // With 1 to 5 moves left, the low-move loop plays. If MenuComplete is open or a win was
        // shown, nothing changes; for example, 3 moves after a win leave the current animation
        // running. At 0 moves, or 6 and above, the normal idle plays.
        if (LevelData.LimitAmount <= 5 && LevelData.LimitAmount > 0)
        {
            if (!GameObject.Find("Canvas").transform.Find("MenuComplete").gameObject.activeSelf && !this.winAction)
            {
                this.spineAnimationState.SetAnimation(0, this.endise, true);
                this.timerDown = true;
            }
            return;
        }
        this.spineAnimationState.SetAnimation(0, this.idleAnimation, true);
    }

    private void HelloRooster()
    {
        this.spineAnimationState.SetAnimation(0, this.hello, false);
        base.Invoke("Idle", 1.2f);
    }
}
