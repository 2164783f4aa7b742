/*
 * Flies an object along a curved path to exactly targetPos, then destroys it. It has no offset, no
 * reparenting and no counter.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class SmoothMove1 : MonoBehaviour
{
    public Vector3 targetPos;

    public SmoothMove1()
    {
    }

    private void Start()
    {
        base.StartCoroutine(this.StartMove());
    }

    private IEnumerator StartMove()
    {
        AnimationCurve curveX = new AnimationCurve(new Keyframe[]
        {
            new Keyframe(0f, base.transform.position.x),
            new Keyframe(0.5f, this.targetPos.x)
        });
        AnimationCurve curveY = new AnimationCurve(new Keyframe[]
        {
            new Keyframe(0f, base.transform.position.y),
            new Keyframe(0.5f, this.targetPos.y)
        });
        // The key at 0.2 pulls the path down to 4 units below its start before it rises to the
        // target at 0.5.
        curveY.AddKey(0.2f, base.transform.position.y - 4f);
        float startTime = Time.time;
        Vector3 startPos = base.transform.position;
        // The duration is 1/speed, about 1.7 to 2.5 seconds. Past 0.5 the curves hold at
        // targetPos, so the object waits there until distCovered reaches 1 and it is destroyed.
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
