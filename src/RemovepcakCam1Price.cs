/*
 * Writes one camp pack's localized price into a label once, in Start; if the store controller is
 * null then, the label keeps its scene text.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Purchasing;

public class RemovepcakCam1Price : MonoBehaviour 
{
	public Text PriceText;
	 
	void Start()
	{
		if (Purchaser.m_StoreController != null) {
			PriceText.text = Purchaser.m_StoreController.products.WithID ("fb_pack_smallcamp").metadata.localizedPriceString;
		}
	}

	void Update()
	{
     
	}
}
