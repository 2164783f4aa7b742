/*
 * Plays a looping idle animation on a Spine skeleton and, on request, a one-time squash. The
 * squash runs only when the public AnimationPlay flag has been set first.
 */
using System.Collections;
using Spine;
using Spine.Unity;
using UnityEngine;

public class SpineBee : MonoBehaviour
{
    public static SpineBee Instance;

    [SpineAnimation("", "", true, false)]
    public string idleAnimation;

    [SpineAnimation("", "", true, false)]
    public string squash;

    private SkeletonAnimation skeletonAnimation;

    public bool AnimationPlay;

    public Spine.AnimationState spineAnimationState;

    public Skeleton skeleton;

    public SpineBee()
    {
    }

    private void Start()
    {
        this.skeletonAnimation = base.GetComponent<SkeletonAnimation>();
        this.spineAnimationState = this.skeletonAnimation.state;
        this.skeleton = this.skeletonAnimation.skeleton;
        this.spineAnimationState.SetAnimation(0, this.idleAnimation, true);
    }

    public void Squash()
    {
        base.StartCoroutine(this.Squashing());
    }

    private IEnumerator Squashing()
    {
        // If AnimationPlay is false, the coroutine ends at once and the idle loop keeps playing.
        if (this.AnimationPlay)
        {
            this.spineAnimationState.SetAnimation(0, this.squash, false);
            // The squash plays for one second, then idle resumes. Clearing the flag afterwards
            // means each squash needs AnimationPlay set again.
            yield return new WaitForSeconds(1f);
            this.spineAnimationState.SetAnimation(0, this.idleAnimation, true);
            this.AnimationPlay = false;
        }
        yield break;
    }

    private void Update()
    {
    }
}
