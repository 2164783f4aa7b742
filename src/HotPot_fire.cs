/*
 * Hides its own GameObject one second after every enable, so each re-enable starts a fresh
 * one-second countdown.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class HotPot_fire : MonoBehaviour
{


    private void OnEnable()
    {
        StartCoroutine(HideAfterOneSecond());
    }

    IEnumerator HideAfterOneSecond()
    {

        yield return new WaitForSeconds(1f);

        gameObject.SetActive(false);
    }

    // Update is called once per frame
    void Update()
    {

    }

  
}
