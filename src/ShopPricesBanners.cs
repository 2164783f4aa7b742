/*
 * Fills five offer banners, each with a store price and a higher struck-out price. The struck-out
 * price is derived from a per-offer discount percentage. Boosters are shown or hidden by level
 * progress first, then prices are read at once on enable, with no delay.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Purchasing;

public class ShopPricesBanners : MonoBehaviour 
{
	public Text[] PriceText;
	public Text[] DiscountPriceText;
	public static IStoreController m_StoreController;
	public GameObject[] Boosters;
	string[] discount = new string[5];

	void OnEnable ()
	{
		// The cutoff here is 13, one higher than the single-offer scripts: a player on level 13
		// still sees no boosters.
		if (PlayerPrefs.GetInt ("lastOpenedLevel") <= 13) {
			foreach (GameObject go in Boosters) {
				go.SetActive (false);
			}
		} else {
			foreach (GameObject go in Boosters) {
				go.SetActive (true);
			}
		}
		if (Purchaser.m_StoreController != null) {
			// The divisors are the percentage each offer's price represents: 50, 60, 70, 75 and
			// 40. For example, a price of 1.50 divided by 75 percent gives 2.00. A result below 1
			// formats without a leading digit, so 0.40 becomes ".40".
			decimal totalPrice1 = Purchaser.m_StoreController.products.WithID ("201_welcome").metadata.localizedPrice * 100 / 50;
			discount [0] = totalPrice1.ToString ("##.00");
			decimal totalPrice2 = Purchaser.m_StoreController.products.WithID ("202_harvest").metadata.localizedPrice * 100 / 60;
			discount [1] = totalPrice2.ToString ("##.00");
			decimal totalPrice3 = Purchaser.m_StoreController.products.WithID ("203_farmer").metadata.localizedPrice * 100 / 70;
			discount [2] = totalPrice3.ToString ("##.00");
			decimal totalPrice4 = Purchaser.m_StoreController.products.WithID ("204_barn").metadata.localizedPrice * 100 / 75;
			discount [3] = totalPrice4.ToString ("##.00");
			decimal totalPrice5 = Purchaser.m_StoreController.products.WithID ("205_all").metadata.localizedPrice * 100 / 40;
			discount [4] = totalPrice5.ToString ("##.00");
			
			// PriceText and DiscountPriceText each need five entries, both in the order welcome,
			// harvest, farmer, barn, all.
			PriceText [0].text = Purchaser.m_StoreController.products.WithID ("201_welcome").metadata.localizedPriceString;
			PriceText [1].text = Purchaser.m_StoreController.products.WithID ("202_harvest").metadata.localizedPriceString;
			PriceText [2].text = Purchaser.m_StoreController.products.WithID ("203_farmer").metadata.localizedPriceString;
			PriceText [3].text = Purchaser.m_StoreController.products.WithID ("204_barn").metadata.localizedPriceString;
			PriceText [4].text = Purchaser.m_StoreController.products.WithID ("205_all").metadata.localizedPriceString;

			// The currency code is appended straight after the number, as in "2.00USD".
			DiscountPriceText [0].text = discount [0] + Purchaser.m_StoreController.products.WithID ("201_welcome").metadata.isoCurrencyCode;
			DiscountPriceText [1].text = discount [1] + Purchaser.m_StoreController.products.WithID ("202_harvest").metadata.isoCurrencyCode;
			DiscountPriceText [2].text = discount [2] + Purchaser.m_StoreController.products.WithID ("203_farmer").metadata.isoCurrencyCode;
			DiscountPriceText [3].text = discount [3] + Purchaser.m_StoreController.products.WithID ("204_barn").metadata.isoCurrencyCode;
			DiscountPriceText [4].text = discount [4] + Purchaser.m_StoreController.products.WithID ("205_all").metadata.isoCurrencyCode;
		}
	}
}
