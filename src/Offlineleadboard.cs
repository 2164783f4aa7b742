/*
 * Shows the score saved under "Score" plus the OpenLevel value, so level 7 reads "Score7", and
 * clears it on disable.
 */
using UnityEngine;
using UnityEngine.UI;

public class Offlineleadboard : MonoBehaviour {

	Text label;

	void OnEnable () {
		label = transform.Find ("Slot").Find ("Score").GetComponent<Text> ();
		label.text = "" + PlayerPrefs.GetInt ("Score" + PlayerPrefs.GetInt ("OpenLevel"));
	}
	void OnDisable () {
		label.text = "";
	}
}
