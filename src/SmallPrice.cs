/*
 * Writes two pack prices, small camp and pack 1, into two labels once, in Start, and only if the
 * store controller exists then.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Purchasing;

public class SmallPrice : MonoBehaviour 
{
	public Text PriceText;
	public Text PriceText1;
	 
	void Start()
	{
		if (Purchaser.m_StoreController != null) {
			PriceText.text = Purchaser.m_StoreController.products.WithID ("fb_pack_smallcamp").metadata.localizedPriceString;
			PriceText1.text = Purchaser.m_StoreController.products.WithID ("fb_pack1").metadata.localizedPriceString;
		}
	}

	void Update()
	{
     
	}
}
