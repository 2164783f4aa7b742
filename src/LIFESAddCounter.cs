using UnityEngine;
using UnityEngine.UI;
using System;
using InitScriptName;
using Lean;

/// <summary>
/// Counts down to the next life at 15 minutes each, up to CapOfLife. Time spent away is measured
/// from the DateOfExit string.
/// </summary>
public class LIFESAddCounter : MonoBehaviour {

	Text text;
	float TotalTimeForRestLife = 15 * 60;
	static float TimeLeft; // In seconds

	bool startTimer;

	DateTime templateTime;

	// Use this for initialization
	void Start () {
		text = GetComponent<Text> ();
	}
	bool CheckPassedTime(){
		// A missing or default exit time is replaced by now, so elapsed time starts at zero.
		if (InitScript.DateOfExit == string.Empty || InitScript.DateOfExit == new DateTime().ToString()) {
			InitScript.DateOfExit = DateTime.Now.ToString ();
		}
		DateTime exitTime = DateTime.Parse (InitScript.DateOfExit);
		// Example: with two lives missing the limit is 1800 s. Beyond that all lives are restored,
		// and returning false keeps the timer from starting.
		if (DateTime.Now.Subtract (exitTime).TotalSeconds > TotalTimeForRestLife * (InitScript.CapOfLife - InitScript.Lifes)) {
			InitScript.Instance.RestoreLifes ();
			InitScript.RestLifeTimer = 0;
			return false;
		} else {
			// Otherwise the whole time away is applied as one tick. Example: 1000 s with a fresh
			// timer gives 900 − 1000 = −100, which adds a life at once.
			TimeCount (float.Parse (DateTime.Now.Subtract (exitTime).TotalSeconds.ToString ()));
		}
		return true;
	}
	void TimeCount(float tick){
		if (InitScript.RestLifeTimer <= 0) {
			ResetTimer ();
		}

		InitScript.RestLifeTimer -= tick;
		// Time left in hours, minutes, seconds
		int hours = Mathf.FloorToInt (InitScript.RestLifeTimer / (60 * 60));
		int minutes = Mathf.FloorToInt ((InitScript.RestLifeTimer - hours * 60 * 60) / 60);
		int seconds = Mathf.FloorToInt (InitScript.RestLifeTimer - hours * 60 * 60 - minutes * 60);
		// Lives added are one per full 900 s period counted down since the current period began,
		// capped at 5; what is left of the next period stays on the timer. Example: 100 s left and
		// 1100 s away count 1000 s past zero, so two lives are added and 800 s remain.
		if (InitScript.RestLifeTimer <= 1 && InitScript.Lifes < InitScript.CapOfLife) {
			float counted = TotalTimeForRestLife - InitScript.RestLifeTimer;
			if (counted > (TotalTimeForRestLife * 5))
				InitScript.Instance.AddLife (5);
			else if (counted > (TotalTimeForRestLife * 4))
				InitScript.Instance.AddLife (4);
			else if (counted > (TotalTimeForRestLife * 3))
				InitScript.Instance.AddLife (3);
			else if (counted > (TotalTimeForRestLife * 2))
				InitScript.Instance.AddLife (2);
			else 
				InitScript.Instance.AddLife (1);
			
			InitScript.RestLifeTimer = TotalTimeForRestLife - (-InitScript.RestLifeTimer % TotalTimeForRestLife);
		}

	}
	void ResetTimer(){
		InitScript.RestLifeTimer = TotalTimeForRestLife;
	}
	void Update () {
		if (!startTimer && DateTime.Now.Subtract (DateTime.Now).Days == 0) {
			InitScript.DateOfRestLife = DateTime.Now;
			if (InitScript.Lifes < InitScript.CapOfLife) {
				if (CheckPassedTime ())
					startTimer = true;
			}
		}
		if (startTimer)
			TimeCount (Time.deltaTime);
		
		if (gameObject.activeSelf) {
			if (InitScript.Lifes < InitScript.CapOfLife) {
				// MM:SS display; 899.5 s shows 14:59. The string is also copied to timeForReps.
				int minutes = Mathf.FloorToInt (InitScript.RestLifeTimer / 60);
				int seconds = Mathf.FloorToInt (InitScript.RestLifeTimer - minutes * 60);
				text.enabled = true;
				text.text = string.Format ("{0:00}:{1:00}", minutes, seconds);
				InitScript.timeForReps = (text.text);
			} else {
				// With full lives the timer is held at 900 s and the exit time cleared, which
				// CheckPassedTime reads as now, so the next lost life starts a full period from
				// when it is lost.
				text.text = LeanLocalization.GetTranslationText ("FULL");
				ResetTimer ();
				InitScript.DateOfExit = string.Empty;
			}
		}
	}
	/// <summary>
	/// Pausing saves the exit time. Resuming clears startTimer so the next Update reapplies the
	/// time away.
	/// </summary>
	void OnApplicationPause(bool pauseStatus){
		if (pauseStatus == true) {
			InitScript.DateOfExit = DateTime.Now.ToString ();
		} else {
			startTimer = false;
		}
	}



	/// <summary>
	/// Same pattern as pause: enable recounts, disable saves the exit time.
	/// </summary>
	void OnEnable(){
		startTimer = false;
	}
	void OnDisable(){
		InitScript.DateOfExit = DateTime.Now.ToString ();
	}
}
