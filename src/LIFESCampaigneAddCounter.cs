/*
 * Counts down a six-hour sale that runs while PlayerPrefs SuperSaleCampaigne is 5. The remaining
 * seconds are kept in InitScript.RestLifeTimer2 and the last exit time, as a string, in
 * DateOfExit2. Disabling or pausing stores the exit time. After enabling or resuming, Update calls
 * CheckPassedTime until it succeeds, which subtracts the time spent away in one step, and then
 * counts down by frame time. When time runs out, the flag is set to 0 and the SuperCamp object is
 * hidden.
 */
using UnityEngine;
using UnityEngine.UI;
using System;
using InitScriptName;
using Lean;

public class LIFESCampaigneAddCounter : MonoBehaviour {

	Text text;
	float saleDuration = 6 * 3600;
	static float TimeLeft; // In seconds

	bool startTimer;

	DateTime templateTime;

	// Use this for initialization
	void Start () {
		text = GetComponent<Text> ();
	}
	bool CheckPassedTime(){
		print (InitScript.DateOfExit2);
		if (InitScript.DateOfExit2 == string.Empty || InitScript.DateOfExit2 == new DateTime().ToString()) {
			InitScript.DateOfExit2 = DateTime.Now.ToString ();
		}
		DateTime exitTime = DateTime.Parse (InitScript.DateOfExit2);
		// Being away longer than 21600 s zeroes the timer without starting it. The zero then
		// formats as "00:00:00", which ends the sale in Update.
		if (DateTime.Now.Subtract (exitTime).TotalSeconds > saleDuration) {
			InitScript.RestLifeTimer2 = 0;
			return false;
		} else {
			// For example, 10000 s left and 7200 s away leave 2800 s.
			TimeCount (float.Parse (DateTime.Now.Subtract (exitTime).TotalSeconds.ToString ()));
		}
		return true;
	}
	void TimeCount(float tick){
		if (InitScript.RestLifeTimer2 <= 0) {
			ResetTimer ();
		}

		InitScript.RestLifeTimer2 -= tick;

		//Campaigne

		if (InitScript.RestLifeTimer2 <= 1 && PlayerPrefs.GetInt ("SuperSaleCampaigne") == 5 ) {
			Debug.Log ("Süre Bitince Olacak Olan");
			PlayerPrefs.SetInt ("SuperSaleCampaigne", 0);
			GameObject.Find ("Canvas").transform.Find ("SuperCamp").gameObject.SetActive (false); 
			ResetTimer ();
		}
	}
	public void ResetTimer(){
		InitScript.RestLifeTimer2 = saleDuration;
	}
	void Update () {
		if (!startTimer && DateTime.Now.Subtract (DateTime.Now).Days == 0) {
			InitScript.DateOfRestLife2 = DateTime.Now;
			if (PlayerPrefs.GetInt ("SuperSaleCampaigne") == 5) {
				if (CheckPassedTime ())
					startTimer = true;
			}
		}
		if (startTimer)
			TimeCount (Time.deltaTime);
		
		if (gameObject.activeSelf) {
			if (PlayerPrefs.GetInt ("SuperSaleCampaigne") == 5) {
				// Example: 3725 s gives totalMinutes 62, hours 1, minutes 2 and seconds 5, so the
				// text reads "01:02:05".
				int totalMinutes = Mathf.FloorToInt (InitScript.RestLifeTimer2 / 60);
				int hours = Mathf.FloorToInt (totalMinutes / 60f);
				int seconds = Mathf.FloorToInt (InitScript.RestLifeTimer2 - totalMinutes * 60);
				int minutes = Mathf.FloorToInt (totalMinutes - hours * 60);
				text.enabled = true;
				text.text = string.Format ("{0:00}:{1:00}:{2:00}", hours, minutes, seconds);
			}
			if (text.text == ("00:00:00")) {
				GameObject.Find ("Canvas").transform.Find ("SuperCamp").gameObject.SetActive (false); 
				PlayerPrefs.SetInt ("SuperSaleCampaigne", 0);
			}
		}
	}
	void OnApplicationPause(bool pauseStatus){
		if (pauseStatus == true) {
			InitScript.DateOfExit2 = DateTime.Now.ToString ();
		} else {
			startTimer = false;
		}
	}



	void OnEnable(){
		startTimer = false;
	}
	void OnDisable(){
		InitScript.DateOfExit2 = DateTime.Now.ToString ();
	}
}
