/*
 * Places a bomb on a random ball among this object's children as a reward boost. randomInterval
 * resets the search state and starts findBalls, which scans the children for the first ball below
 * y 4 and the last child, then hands off to setBomb. setBomb draws child indices in that range and
 * redraws while the pick is a special piece or touches a giant ball, until every index has been
 * tried. An accepted ball is retagged Bomb, and FlyToBomb animates the icon onto it.
 */
using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;

public class RewardedBoost : MonoBehaviour {
    public static RewardedBoost instance;
    public Transform firstball;
    public Transform lastball;
    /// <summary>
    /// Child index scanned by findBalls; once the scan ends it is one past the last child and
    /// serves as the exclusive top of setBomb's draw range.
    /// </summary>
    int counter;
    int firstballnumber;
    public List<GameObject> giantBall;
    /// <summary>
    /// Distinct indices setBomb has drawn; comparing its size with the range width decides when
    /// redrawing stops.
    /// </summary>
    HashSet<int> tried = new HashSet<int>();
    void Start () {
        instance = this;
    }

    /// <summary>
    /// Recurses once per child, advancing counter, until both a first ball below y 4 and the last
    /// child are found, or the children run out.
    /// </summary>
    public void findBalls()

    {
        if (counter < transform.childCount)
        {
            if (transform.GetChild(counter).gameObject.transform.position.y < 4 && firstball == null)
            {
                firstball = transform.GetChild(counter);
                firstballnumber = counter;
            }
            // GetChild throws once counter + 1 is past the end, so the catch marks the current
            // child as the last one.
            try
            {
                transform.GetChild(counter + 1);
            }
            catch (UnityException)
            {
                lastball = transform.GetChild(counter);
            }

        }
        counter++;

       
        if (firstball != null && lastball != null)
        {
            setBomb();
        }
        else if (counter < transform.childCount)
        {
            findBalls();
        }
    }

    void setBomb()
    {
        // Int Random.Range excludes its top: with the first ball at index 3 and 10 children,
        // counter is 10, picks run from 3 to 9, and at most 7 distinct indices can be tried.
        int pickIndex = UnityEngine.Random.Range(firstballnumber, counter);
        // Once every ball in range has been drawn and refused, there is nowhere to place the bomb.
        tried.Add(pickIndex);
        GameObject randomchild = transform.GetChild(pickIndex).gameObject;

       

        if (LevelData.mode == ModeGame.GiantBall)

        {

            if (giantBall != null)
            {
                giantBall.Clear();
            }
            for (int j = 0; j < transform.childCount; j++)

            {
                // The Count check stops the list from growing past TotalTargets giant balls.
                if (transform.GetChild(j).gameObject.tag.Contains("GiantBall") && giantBall.Count != mainscript.Instance.TotalTargets)
                {
                    giantBall.Add(transform.GetChild(j).gameObject);
                }
            }

            foreach (GameObject illegalball in giantBall)

            {

                for (int i = 0; i < giantBall.Count; i++)
                {

                    int layerMask = 1 << LayerMask.NameToLayer("Ball");
                    // Matching is by name, so the pick is refused when its collider lies within
                    // 0.5 units of any listed giant ball.
                    Collider2D[] colliders = Physics2D.OverlapCircleAll(giantBall[i].transform.position, .5f, layerMask);

                    foreach (Collider2D c in colliders)

                    {

                        if (randomchild.name == c.name)
                        {
                            // The return follows the redraw either way, so a refused pick is never
                            // tagged.
                            if (tried.Count < counter - firstballnumber) setBomb();
                            return;
                        }

                    }
                }
            }
        }
        // Special pieces and existing bombs are skipped by drawing again, until every ball in range
        // has been refused.
        if (randomchild.tag != "centerball" && randomchild.tag != "animal" && randomchild.tag != "Cage" && randomchild.tag != "Egg" && randomchild.tag != "wood" && randomchild.tag != "wood2" && randomchild.tag != "ice" && randomchild.tag != "GiantBall" && randomchild.tag != "Bomb" && randomchild.tag != "animalMed"
                && randomchild.tag != "animalLarge" && randomchild.tag != "ball_nimal" && randomchild.tag != "black_hole")
        {


            // Retagging at once makes any later draw skip this ball as a Bomb.
            randomchild.tag = "Bomb";
           


            StartCoroutine(FlyToBomb(randomchild));
            // Only counter and firstballnumber are reset here; randomInterval also clears
            // firstball, lastball and tried before the next search.
            counter = 0;
            firstballnumber = 0;


        }
        else if (tried.Count < counter - firstballnumber)
        {
            setBomb();
        }

    }

    IEnumerator FlyToBomb(GameObject targetBall)
    {
        GameObject BombBoostTuto = Instantiate(Resources.Load("Prefabs/BombBoostTutorial")) as GameObject;

        BombBoostTuto.transform.parent = GameObject.Find("Canvas").transform;

        BombBoostTuto.transform.localScale = new Vector3(1f, 1f, 1f);

        yield return new WaitForSeconds(1f);

        // After the one-second pause the Animator is switched off, so it no longer drives the icon
        // while the code scales and moves it.
        BombBoostTuto.GetComponentInChildren<Animator>().enabled = false;

        BombBoostTuto.transform.Find("Image").transform.localScale = new Vector3(.7f, .7f, .7f);

        var targetPos = targetBall.transform.position;

        // Both curves reach the target at 0.5 s; the loop runs to 0.6 s, and past the last key the
        // curves hold the target value.
        var curveX = new AnimationCurve(new Keyframe(0, BombBoostTuto.transform.position.x), new Keyframe(0.5f, targetPos.x));
        var curveY = new AnimationCurve(new Keyframe(0, BombBoostTuto.transform.position.y), new Keyframe(0.5f, targetPos.y));

        var startTime = Time.time;
        var startPos = BombBoostTuto.transform.position;
        float elapsed = 0;
        while (elapsed < 0.6f)
        {
            elapsed = Time.time - startTime;
            // Z is forced to 0 on every frame, whatever depth the icon started at.
            BombBoostTuto.transform.position = new Vector3(curveX.Evaluate(elapsed), curveY.Evaluate(elapsed), 0);
            yield return new WaitForEndOfFrame();
        }
        SoundBase.Instance.GetComponent<AudioSource>().PlayOneShot(SoundBase.Instance.click);
        GameObject bomb = Instantiate(Resources.Load("Prefabs/Bomb")) as GameObject;
        // The bomb sits at the ball's centre as its child, and the ball's sprite is cleared so
        // only the bomb shows.
        bomb.transform.SetParent(targetBall.transform);
        bomb.transform.localPosition = new Vector3(0f, 0f, 0f);
        targetBall.GetComponent<SpriteRenderer>().sprite = null;
        Destroy(BombBoostTuto);
    }
    public void randomInterval()
    {
        ((GameObject.Find("Canvas").transform.Find("PreTutorial")).gameObject).SetActive(false);
        firstball = null;
        lastball = null;
        counter = 0;
        firstballnumber = 0;
        tried.Clear();
        findBalls();
    }

    public void RewardedShow()
    {
        // Nothing happens when no video is ready; otherwise the reward button is hidden, and the
        // award count and PreTutorial flag are set as soon as the video is requested.
        if (AMR.AMRSDK.isRewardedVideoReady())
        {
            ((GameObject.Find("Canvas").transform.Find("PreTutorial")).transform.Find("Dynamite").transform.Find("RewardVideo").gameObject).SetActive(false);

            AMR.AMRSDK.showRewardedVideo();
            PlayerPrefs.SetInt("RewardedVideoAwards", 3);
            PreTutorial.rewardButton = true;
        }

    }
}
