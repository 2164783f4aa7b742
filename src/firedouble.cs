/*
 * Reads the saved game language from PlayerPrefs once at Start and activates the single object for
 * it. The object number does not follow the order of the cases: English is double2 and Turkish is
 * double1. Any other value, or an unset key, activates nothing.
 */
using UnityEngine;

public class firedouble : MonoBehaviour {

	public GameObject double1;
	public GameObject double2;
	public GameObject double3;
	public GameObject double4;
	public GameObject double5;
	public GameObject double6;
	public GameObject double7;
	public GameObject double8;
	public GameObject double9;
	public GameObject double10;
	public GameObject double11;

	// Use this for initialization
	void Start () {

		switch (PlayerPrefs.GetString ("GameLanguage")) {
		case "Turkish":
			double1.SetActive (true);
			break;
		case "French":
			double3.SetActive (true);
			break;
		case "Spanish":
			double4.SetActive (true);
			break;
		case "Japanese":
			double5.SetActive (true);
			break;
		case "Portuguese":
			double6.SetActive (true);
			break;
		case "Chinese":
			double7.SetActive (true);
			break;
		case "Korean":
			double8.SetActive (true);
			break;
		case "Russian":
			double9.SetActive (true);
			break;
		case "Arabic":
			double10.SetActive (true);
			break;
		case "German":
			double11.SetActive (true);
			break;
		case "English":
			double2.SetActive (true);
			break;
		default:
			break;
		}
	}

}
