/*
 * Fills a two-label price display for one store product and shows or hides a set of booster
 * objects by level progress, each time the object is enabled. The price is read in a coroutine
 * after a short delay; if the store controller is still null then, the labels keep their previous
 * text.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Purchasing;

public class ExclusivePrice : MonoBehaviour
{
	public Text[] PriceText;
	public static IStoreController m_StoreController;
	public GameObject[] Boosters;
	string discount;

	void OnEnable ()
	{
		StartCoroutine (TakePrice ());
		// An unset lastOpenedLevel reads as 0, so the boosters stay hidden up to level 12 and
		// appear from level 13 on.
		if (PlayerPrefs.GetInt ("lastOpenedLevel") <= 12) {
			foreach (GameObject go in Boosters) {
				go.SetActive (false);
			}
		} else {
			foreach (GameObject go in Boosters) {
				go.SetActive (true);
			}
		}
	}

	IEnumerator TakePrice ()
	{		
		yield return new WaitForSeconds (0.2f);
		if (Purchaser.m_StoreController != null) {
			// Dividing by 50 percent doubles the price: 4.99 becomes 9.98, shown as "9.98" with
			// the currency code appended directly, with no space.
			decimal totalPrice = Purchaser.m_StoreController.products.WithID ("304_exclusive").metadata.localizedPrice * 100 / 50;
			discount = totalPrice.ToString ("##.00");

			PriceText [0].text = Purchaser.m_StoreController.products.WithID ("304_exclusive").metadata.localizedPriceString;
			PriceText [1].text = discount + Purchaser.m_StoreController.products.WithID ("304_exclusive").metadata.isoCurrencyCode;
		}
	}
}
