/*
 * Writes the localized prices of six pack products into six labels, in pack order 1 to 6. This
 * runs once in Start, so the labels are filled only if the store controller exists at that moment.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Purchasing;


public class Price1 : MonoBehaviour 
{
	public Text[] PriceText; 
	public static IStoreController m_StoreController;

	void Start()
	{
		// PriceText needs at least six entries; slot n gets pack n+1.
		if (Purchaser.m_StoreController != null) {
			
			PriceText [0].text = Purchaser.m_StoreController.products.WithID ("fb_pack1").metadata.localizedPriceString;
			PriceText [1].text = Purchaser.m_StoreController.products.WithID ("fb_pack2").metadata.localizedPriceString;
			PriceText [2].text = Purchaser.m_StoreController.products.WithID ("fb_pack3").metadata.localizedPriceString;
			PriceText [3].text = Purchaser.m_StoreController.products.WithID ("fb_pack4").metadata.localizedPriceString;
			PriceText [4].text = Purchaser.m_StoreController.products.WithID ("fb_pack5").metadata.localizedPriceString;
			PriceText [5].text = Purchaser.m_StoreController.products.WithID ("fb_pack6").metadata.localizedPriceString;

		}
	}
}
