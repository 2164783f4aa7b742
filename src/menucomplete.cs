/*
 * Plays applause through the shared sound object when shown; when hidden, the sound object waits
 * one second, then resets its volume to full unless it is at zero.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using UnityEngine.UI;
using SimpleJSON;

public class menucomplete : MonoBehaviour
{
    void Start()
    {

    }

    void OnEnable()
    {
        SoundBase.Instance.GetComponent<AudioSource>().PlayOneShot(SoundBase.Instance.aplauds);
    }

    void OnDisable()
    {
        // This object is already inactive here, so the sound object runs the restore.
        SoundBase.Instance.StartCoroutine(Close());
    }

    public IEnumerator Close()
    {
        yield return new WaitForSeconds(1f);
        if (SoundBase.Instance.GetComponent<AudioSource>().volume != 0)
        {
            SoundBase.Instance.GetComponent<AudioSource>().volume = 1;
        }
    }
}
