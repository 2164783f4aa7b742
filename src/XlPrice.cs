using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Purchasing;

/// <summary>
/// Writes two pack prices, super camp and pack 4, into two labels once, in Awake, which runs before
/// Start, and only if the store controller exists at that moment.
/// </summary>
public class XlPrice : MonoBehaviour 
{
	public Text PriceText;
	public Text PriceText1;
 
	void Awake()
	{
		if (Purchaser.m_StoreController != null) {
			PriceText.text = Purchaser.m_StoreController.products.WithID ("fb_pack_supercamp").metadata.localizedPriceString;
			PriceText1.text = Purchaser.m_StoreController.products.WithID ("fb_pack4").metadata.localizedPriceString;
		}
	}

	void Update()
	{
     
	}
}
