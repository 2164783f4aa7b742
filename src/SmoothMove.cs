/*
 * Flies an object along a curved path toward targetPos, then destroys it. On creation it moves its
 * parent under "-Meshes". Each instance adds one to mainscript.TargetCounter1: if the game is not
 * in play, it counts at once and stays in place without moving.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class SmoothMove : MonoBehaviour
{
    public Vector3 targetPos;

    public SmoothMove()
    {
    }

    private void Start()
    {
        base.transform.parent.SetParent(GameObject.Find("-Meshes").transform);
        if (GamePlay.Instance.GameStatus == GameState.Playing)
        {
            base.StartCoroutine(this.StartMove());
        }
        else
        {
            mainscript.Instance.TargetCounter1++;
        }
    }

    private IEnumerator StartMove()
    {
        mainscript.Instance.TargetCounter1++;
        // The curves treat distCovered as time. x and y reach targetPos plus a small offset at
        // 0.5, and the curve holds that last key value until the loop ends at 1.
        AnimationCurve curveX = new AnimationCurve(new Keyframe[]
        {
            new Keyframe(0f, base.transform.position.x),
            new Keyframe(0.5f, this.targetPos.x + 0.35f)
        });
        AnimationCurve curveY = new AnimationCurve(new Keyframe[]
        {
            new Keyframe(0f, base.transform.position.y),
            new Keyframe(0.5f, this.targetPos.y + 0.3f)
        });
        // The extra key at 0.2 makes the path first drop to 4 units below its start, then rise to
        // the target.
        curveY.AddKey(0.2f, base.transform.position.y - 4f);
        float startTime = Time.time;
        Vector3 startPos = base.transform.position;
        // Progress is elapsed time times speed, so the flight lasts 1/speed seconds. With speed
        // 0.4 to 0.6 that is about 1.7 to 2.5 seconds, and the target is reached at half of that.
        float speed = UnityEngine.Random.Range(0.4f, 0.6f);
        float distCovered = 0f;
        while (distCovered < 1f)
        {
            distCovered = (Time.time - startTime) * speed;
            base.transform.position = new Vector3(curveX.Evaluate(distCovered), curveY.Evaluate(distCovered), 0f);
            yield return new WaitForEndOfFrame();
        }
        UnityEngine.Object.Destroy(base.gameObject);
        yield break;
    }
}
