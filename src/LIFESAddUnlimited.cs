/*
 * Counts down the unlimited-lives time held in InitScript.RestLifeTimer3. After each enable or
 * resume, one catch-up step subtracts the seconds since DateOfExit3. After that, each frame
 * subtracts that frame's time. Pausing and disabling record DateOfExit3 for the next catch-up.
 */
using UnityEngine;
using UnityEngine.UI;
using System;
using InitScriptName;

/// <summary>
/// Counts unlimited lives down from UnlimitedLifeTime hours, measuring time away from
/// DateOfExit3, and shows HH:MM:SS. At zero unlimited lives end and the lives counter returns.
/// </summary>
public class LIFESAddUnlimited : MonoBehaviour {

	Text text;
	public static float TotalTimeForRestLife;

	bool startTimer;

	void Start () {
		text = GetComponent<Text> ();
	}
	bool CheckPassedTime(){
		// An unset or default exit time is replaced by now, so the catch-up subtracts nothing.
		if (InitScript.DateOfExit3 == string.Empty || InitScript.DateOfExit3 == new DateTime().ToString()) {
			InitScript.DateOfExit3 = DateTime.Now.ToString ();
		}
		DateTime exitTime = DateTime.Parse (InitScript.DateOfExit3);
		TimeCount ((float)DateTime.Now.Subtract (exitTime).TotalSeconds);
		return InitScript.Instance.LifesUnlimited == 1;
	}
	void TimeCount(float tick){
		TotalTimeForRestLife = PlayerPrefs.GetInt ("UnlimitedLifeTime") * 3600;
		// A timer at or below zero restarts at the full UnlimitedLifeTime hours; for example, 2
		// hours gives 7200 seconds.
		if (InitScript.RestLifeTimer3 <= 0) {
			InitScript.RestLifeTimer3 = TotalTimeForRestLife;
		}

		InitScript.RestLifeTimer3 -= tick;
		// Anything at or below one second ends the period at once.
		if (InitScript.RestLifeTimer3 <= 1) {
			InitScript.RestLifeTimer3 = 0;
			InitScript.Instance.LifesUnlimited = 0;
			PlayerPrefs.SetInt ("LifesUnlimited", 0);
			// The next grant schedules its own reminder.
			PlayerPrefs.SetInt ("UnlimitedLifeTime_Not", 0);
			InitScript.Instance.LifesObjectChange ();
		}
	}
	void Update () {
		if (InitScript.Instance.LifesUnlimited != 1)
			return;
		if (!startTimer) {
			if (CheckPassedTime ())
				startTimer = true;
		} else {
			TimeCount (Time.deltaTime);
		}
		// For 3725 seconds left this gives 1, 2 and 5, shown as 01:02:05.
		int hours = Mathf.FloorToInt (InitScript.RestLifeTimer3 / 3600);
		int minutes = Mathf.FloorToInt ((InitScript.RestLifeTimer3 - hours * 3600) / 60);
		int seconds = Mathf.FloorToInt (InitScript.RestLifeTimer3 - hours * 3600 - minutes * 60);
		text.text = string.Format ("{0:00}:{1:00}:{2:00}", hours, minutes, seconds);
	}
	void OnApplicationPause(bool pauseStatus){
		if (pauseStatus == true) {
			InitScript.DateOfExit3 = DateTime.Now.ToString ();
		} else {
			startTimer = false;
		}
	}
	void OnEnable(){
		startTimer = false;
	}
	void OnDisable(){
		InitScript.DateOfExit3 = DateTime.Now.ToString ();
	}
}
