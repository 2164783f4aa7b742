/*
 * Fills two price labels for the store product "303_best" and shows or hides every booster by
 * saved level progress each time the object is enabled. Prices come from Purchaser's store
 * controller after a 0.2-second coroutine wait.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Purchasing;
using UnityEngine.UI;

public class BestPrice : MonoBehaviour
{
    public Text[] PriceText;
    public GameObject[] Boosters;
    public  static IStoreController m_StoreController;
    string discount;

    void OnEnable()
    {
        StartCoroutine(TakePrice());

        // A missing key reads as 0, so levels up to 12 hide the boosters and level 13 onward shows
        // them.
        if (PlayerPrefs.GetInt("lastOpenedLevel") <= 12)
        {
            foreach (GameObject booster in Boosters)
            {
                booster.SetActive(false);
            }
        }
        else
        {
            foreach (GameObject booster in Boosters)
            {
                booster.SetActive(true);
            }
        }
    }

    IEnumerator TakePrice()
    {
        yield return new WaitForSeconds(0.2f);

        // While the store controller is still null, both labels keep their current text.
        if (Purchaser.m_StoreController != null) 
        {
            // Scales the price by 100/60 and keeps two decimals: 6.00 gives "10.00", while 0.30
            // gives ".50" because the format drops a leading zero.
            discount = (Purchaser.m_StoreController.products.WithID("303_best").metadata.localizedPrice * 100 / 60).ToString("##.00");

            PriceText[0].text = Purchaser.m_StoreController.products.WithID("303_best").metadata.localizedPriceString;
            PriceText[1].text = discount + Purchaser.m_StoreController.products.WithID("303_best").metadata.isoCurrencyCode;
        }

    }
}
