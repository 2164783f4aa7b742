/*
 * Writes the remove-ads product's localized price into one label on every enable, so reopening the
 * panel picks up the price once the store is ready.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Purchasing;

public class RemovePrice : MonoBehaviour 
{
	public Text PriceText;
	 
	void OnEnable()
	{
		if (Purchaser.m_StoreController != null) {
			PriceText.text = Purchaser.m_StoreController.products.WithID ("501_removeads").metadata.localizedPriceString;
		}
	}

	void Update()
	{
     
	}
}
