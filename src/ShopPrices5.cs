/*
 * On every enable, hides the remove-ads entries when the saved flag equals 5, then fills six price
 * labels. The slots are small, medium, large, xxl, super, then remove-ads, with xl and extra left
 * out.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Purchasing;

public class ShopPrices5 : MonoBehaviour 
{
	public Text[] PriceText;
	public static IStoreController m_StoreController;
	public GameObject[] removeAds;
	public GameObject removeAdsButton;

	void OnEnable ()
	{
		// Only exactly 5 hides them; the default 0 changes nothing.
		if (PlayerPrefs.GetInt ("remove_ads") == 5) {
			foreach (GameObject go in removeAds) {				
					go.SetActive (false);				
			}
			removeAdsButton.gameObject.SetActive (false);				
		}
		// Slot 3 holds xxl and slot 4 holds super, unlike the other shop tiers.
		if (Purchaser.m_StoreController != null) {
		

			PriceText [0].text = Purchaser.m_StoreController.products.WithID ("101_small").metadata.localizedPriceString;
			PriceText [1].text = Purchaser.m_StoreController.products.WithID ("102_medium").metadata.localizedPriceString;
			PriceText [2].text = Purchaser.m_StoreController.products.WithID ("103_large").metadata.localizedPriceString;
			PriceText [3].text = Purchaser.m_StoreController.products.WithID ("105_xxl").metadata.localizedPriceString;
			PriceText [4].text = Purchaser.m_StoreController.products.WithID ("107_super").metadata.localizedPriceString;
			PriceText [5].text = Purchaser.m_StoreController.products.WithID ("501_removeads").metadata.localizedPriceString;
		}
	}
}
