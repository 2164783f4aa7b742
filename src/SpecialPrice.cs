/*
 * Fills a two-label price display for the special offer and shows or hides boosters by level
 * progress, on every enable. The price is read after a 0.2-second coroutine wait, and the labels
 * stay unchanged if the controller is still null.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Purchasing;

/// <summary>
/// Shows the special offer's price and a struck-out price as if it were 70% of the full price.
/// </summary>
public class SpecialPrice : MonoBehaviour 
{
	public Text[] PriceText;
	public static IStoreController m_StoreController;
	public GameObject[] Boosters;
	string discount;

	void OnEnable ()
	{
		StartCoroutine (TakePrice ());
		// With no saved level the value reads as 0, so boosters are hidden through level 12.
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
			// For example, 7.00 divided by 70 percent gives 10.00, shown as "10.00" with the
			// currency code appended and no space.
			decimal totalPrice = Purchaser.m_StoreController.products.WithID ("302_special").metadata.localizedPrice * 100 / 70;
			discount = totalPrice.ToString ("##.00");
			PriceText [0].text = Purchaser.m_StoreController.products.WithID ("302_special").metadata.localizedPriceString;
			PriceText [1].text = discount + Purchaser.m_StoreController.products.WithID ("302_special").metadata.isoCurrencyCode;
		}
	}
}
