/*
 * Flies an object to an offset from targetPos, then adds three to LevelData.LimitAmount before
 * destroying it. Start moves its parent under "-Meshes" and starts the flight at once, whatever
 * the game state.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class SmoothMove2 : MonoBehaviour
{
    public static SmoothMove2 Instance;

    public Vector3 targetPos;

    public SmoothMove2()
    {
    }

    private void Start()
    {
        base.transform.parent.SetParent(GameObject.Find("-Meshes").transform);
        base.StartCoroutine(this.StartMove());
    }

    private IEnumerator StartMove()
    {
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
        // Like the other movers, the path dips to 4 units below its start at 0.2 and reaches the
        // target at 0.5.
        curveY.AddKey(0.2f, base.transform.position.y - 4f);
        float startTime = Time.time;
        Vector3 startPos = base.transform.position;
        // A higher speed range of 0.8 to 1.2 gives a flight of about 0.83 to 1.25 seconds.
        float speed = UnityEngine.Random.Range(0.8f, 1.2f);
        float distCovered = 0f;
        while (distCovered < 1f)
        {
            // The OutOfMoves panel is hidden on every frame of the flight, so it cannot stay open
            // while the object is in the air.
            if (GameObject.Find("Canvas").transform.Find("OutOfMoves").gameObject.activeSelf)
            {
                GameObject.Find("Canvas").transform.Find("OutOfMoves").gameObject.SetActive(false);
            }
            distCovered = (Time.time - startTime) * speed;
            base.transform.position = new Vector3(curveX.Evaluate(distCovered), curveY.Evaluate(distCovered), 0f);
            yield return new WaitForEndOfFrame();
        }
        // i takes the values 0, 2 and 4, so the loop runs three times. It adds one move every 0.1
        // seconds, three in all, after the object arrives and before it is destroyed.
        for (int i = 0; i <= 4; i += 2)
        {
            yield return new WaitForSeconds(0.1f);
            LevelData.LimitAmount++;
        }
        UnityEngine.Object.Destroy(base.gameObject);
        yield break;
    }
}
