/*
 * Shows one purchase-status message by index: every status text and the continue button are hidden
 * first, then the chosen text, and for some statuses the button, is turned back on.
 */
using UnityEngine;

public class PurchaseStatus : MonoBehaviour
{
	public static PurchaseStatus Instance;
	public GameObject[] StatusTextObject;
	public GameObject ContinueButton;

	public void OpenPurchaseStatus(int StatusNumber)
	{


		// Hiding everything first means only the chosen status stays visible, whatever was left
		// showing before.
		for (int i = 0; i < StatusTextObject.Length; i++)
		{
			if (StatusTextObject[i].activeSelf)
			{
				StatusTextObject[i].SetActive(false);
			}
		}
		if (ContinueButton.activeSelf)
		{
			ContinueButton.SetActive(false);
		}


		// 0, 1 and 2 show their text, and 1 and 2 also the continue button; any other number leaves
		// everything hidden.
		switch (StatusNumber)
		{


			case 0:
				StatusTextObject[0].SetActive(true);
				break;

			case 1:
				StatusTextObject[1].SetActive(true);
				ContinueButton.SetActive(true);

				break;

			case 2:
				StatusTextObject[2].SetActive(true);
				ContinueButton.SetActive(true);

				break;

			default:

				break;

		}
	}
}
