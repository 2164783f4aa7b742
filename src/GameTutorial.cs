/*
 * Shows a level's tutorial overlays and pauses play by setting GamePlay's status to GameTutorial.
 * Start records the level and either opens a popup or schedules PlayingTutorial, which closes the
 * overlay by deactivating this object. OnEnable hides every panel, then opens at most one
 * level-specific panel from its else-if chain and advances a PlayerPrefs flag. OnDisable reads the
 * same flags and panels to choose the status to restore: Win with the completion menu, or Playing.
 * Unity calls OnEnable before Start, so OnEnable's level checks use the level set by an earlier
 * Start.
 */
using UnityEngine;
using InitScriptName;

public class GameTutorial : MonoBehaviour {
	public static GameTutorial Instance;
	[Header("Popup Tutorial Object")]
	public GameObject[] PopupTutorial;
	[Header("Mask Tutorial Object")]
	public GameObject[] MaskTutorial;
	[Header("Anim Tutorial Object")]
	public GameObject[] AnimTutorial;
	private int OpenLevel;
	public static int step;

	public GameObject Popup, Mask, Anim;
	void Start () {
		GamePlay.Instance.GameStatus = GameState.GameTutorial;
		OpenLevel = mainscript.Instance.currentLevel;
		// Level 1 and every unlisted level close the overlay after 0.1 s. Each listed level opens
		// its PopupTutorial entry, so level 98 needs that array to hold at least 15 entries.
		switch(OpenLevel) {
			case 1: 
					step = 0;
					Invoke ("PlayingTutorial", 0.1f);
					break;
			case 2:
					Popup.SetActive (true);
					PopupTutorial [1].SetActive (true);
					break;
			case 3:
					Popup.SetActive (true);
					PopupTutorial [2].SetActive (true);
					break;
			case 26:
					Popup.SetActive (true);
					PopupTutorial [8].SetActive (true);
					break;
			case 35:
					Popup.SetActive (true);
					PopupTutorial [10].SetActive (true);
					break;
			case 37:
					Popup.SetActive (true);
					PopupTutorial [11].SetActive (true);
					break;
			case 39:
					Popup.SetActive (true);
					PopupTutorial [12].SetActive (true);
					break;
			case 98:
					Popup.SetActive (true);
					PopupTutorial [14].SetActive (true); 
					break;
			default:
					Invoke ("PlayingTutorial", 0.1f);
					break;
		}
	}
	void OnEnable(){
		// Clearing every panel first means each enable starts from a blank overlay, and only the
		// branches below decide what shows.
		for (int i = 0; i < PopupTutorial.Length; i++) {
			PopupTutorial [i].gameObject.SetActive (false);
		}
		for (int i = 0; i < MaskTutorial.Length; i++) {
			MaskTutorial [i].gameObject.SetActive (false);
		}
		for (int i = 0; i < AnimTutorial.Length; i++) {
			AnimTutorial [i].gameObject.SetActive (false);
		}
		if (Popup.activeSelf) {
			Popup.SetActive (false);
		}
		if (Mask.activeSelf) {
			Mask.SetActive (false);
		}
		if (Anim.activeSelf) {
			Anim.SetActive (false);
		} 
		// The five-ball mask is checked outside the chain below, so it can show alongside a level
		// panel.
		if (PlayerPrefs.GetInt ("FiveBallTutorial") == 0 && GameObject.Find ("Canvas").transform.Find ("5BallsBoost").gameObject.activeSelf) {
			Mask.SetActive(true);
			MaskTutorial [3].SetActive (true);
		}
		if (OpenLevel == 1 && GamePlay.Instance.GameStatus == GameState.GameTutorial && step == 0) {
			Anim.SetActive (true);
			AnimTutorial [GameTutorial.step].SetActive (true);
		} else if (OpenLevel == 4 && PlayerPrefs.GetInt ("ChangeBall") == 0) {
			// For level 4, ChangeBall moves forward: 0 shows mask 0; 1 on a win shows popup 3 and
			// becomes 2; OnDisable turns 2 into 3; 3 on a win closes the overlay so OnDisable
			// opens the completion menu.
			Mask.SetActive (true);
			MaskTutorial [0].SetActive (true);
			GamePlay.Instance.GameStatus = GameState.GameTutorial;
		} else if (OpenLevel == 4 && PlayerPrefs.GetInt ("ChangeBall") == 1 && GamePlay.Instance.GameStatus == GameState.Win) {
			Popup.SetActive (true);
			PopupTutorial [3].SetActive (true);
			PlayerPrefs.SetInt ("ChangeBall", 2);
			GamePlay.Instance.GameStatus = GameState.GameTutorial;
		} else if (OpenLevel == 4 && PlayerPrefs.GetInt ("ChangeBall") == 3 && GamePlay.Instance.GameStatus == GameState.Win) {
			PlayingTutorial ();
		} else if (OpenLevel == 5 && PlayerPrefs.GetInt ("ColorballTutorial") == 1) {
			// Settings is hidden while the boost mask shows and is shown again by OnDisable once
			// the flag is 2.
			if(GameObject.Find ("Canvas").transform.Find ("Settings").gameObject.activeSelf){
				GameObject.Find ("Canvas").transform.Find ("Settings").gameObject.SetActive (false);
			}
			// The boost count is stored under the enum name as key. Three are added and copied to
			// InitScript before ReloadBoosts, so a stored 2 becomes 5.
			PlayerPrefs.SetInt ("" + BoostType.ColorBallBoost, PlayerPrefs.GetInt ("" + BoostType.ColorBallBoost) + 3);
			InitScript.Instance.ColorBallBoost = PlayerPrefs.GetInt ("" + BoostType.ColorBallBoost);
			InitScript.Instance.ReloadBoosts ();
			Mask.SetActive (true);
			MaskTutorial [1].SetActive (true);
			GameObject.Find ("Canvas").transform.Find ("ColorBallBoost").transform.Find ("Mask").gameObject.SetActive (true);
			// Setting 2 marks this step as shown, so OnDisable undoes the mask and later enables
			// skip the step.
			PlayerPrefs.SetInt ("ColorballTutorial", 2);
			GamePlay.Instance.GameStatus = GameState.GameTutorial;
		}else if (OpenLevel == 14 && GamePlay.Instance.GameStatus == GameState.Win) {
			Popup.SetActive (true);
		    PopupTutorial [6].SetActive (true);
			GamePlay.Instance.GameStatus = GameState.GameTutorial;
		} else if (OpenLevel == 15 && PlayerPrefs.GetInt ("FireballTutorial") == 1) {
			// This is the same step as level 5, but for the fire ball boost, mask 2 and
			// FireballTutorial.
			if(GameObject.Find ("Canvas").transform.Find ("Settings").gameObject.activeSelf){
				GameObject.Find ("Canvas").transform.Find ("Settings").gameObject.SetActive (false);
			}
			PlayerPrefs.SetInt ("" + BoostType.FireBallBoost, PlayerPrefs.GetInt ("" + BoostType.FireBallBoost) + 3);
			InitScript.Instance.FireBallBoost = PlayerPrefs.GetInt ("" + BoostType.FireBallBoost);
			InitScript.Instance.ReloadBoosts ();
			Mask.SetActive (true);
			MaskTutorial [2].SetActive (true);
			GameObject.Find ("Canvas").transform.Find ("FireBallBoost").transform.Find ("Mask").gameObject.SetActive (true);
			PlayerPrefs.SetInt ("FireballTutorial", 2);
			GamePlay.Instance.GameStatus = GameState.GameTutorial;
		}
	}
	void OnDisable(){
		// The win popups set GameTutorial over Win, so the popup still shown is what tells a win
		// apart here, and Win is put back.
		if (OpenLevel == 4 && PlayerPrefs.GetInt ("ChangeBall") == 2 && PopupTutorial [3].activeSelf) {
			GamePlay.Instance.GameStatus = GameState.Win;
			GameObject.Find ("Canvas").transform.Find ("MenuComplete").gameObject.SetActive (true);
			PlayerPrefs.SetInt ("ChangeBall", 3);
		} else if (OpenLevel == 4 && PlayerPrefs.GetInt ("ChangeBall") == 3 && GamePlay.Instance.GameStatus == GameState.Win) {
			GameObject.Find ("Canvas").transform.Find ("MenuComplete").gameObject.SetActive (true);
		} else if (OpenLevel == 14 && PopupTutorial [6].activeSelf) {
			GamePlay.Instance.GameStatus = GameState.Win;
			GameObject.Find ("Canvas").transform.Find ("MenuComplete").gameObject.SetActive (true);
 		} else if (OpenLevel == 5 && PlayerPrefs.GetInt ("ColorballTutorial") == 2) {
			// Undoes the color ball step from OnEnable and moves the flag to 3, so the step
			// doesn't repeat.
			GameObject.Find ("Canvas").transform.Find ("ColorBallBoost").transform.Find ("Mask").gameObject.SetActive (false);
			if (!GameObject.Find ("Canvas").transform.Find ("Settings").gameObject.activeSelf) {
				GameObject.Find ("Canvas").transform.Find ("Settings").gameObject.SetActive (true);
			}
			GamePlay.Instance.GameStatus = GameState.Playing;
			PlayerPrefs.SetInt ("ColorballTutorial", 3);
		} else if (OpenLevel == 15 && PlayerPrefs.GetInt ("FireballTutorial") == 2) {
			GameObject.Find ("Canvas").transform.Find ("FireBallBoost").transform.Find ("Mask").gameObject.SetActive (false);
			if (!GameObject.Find ("Canvas").transform.Find ("Settings").gameObject.activeSelf) {
				GameObject.Find ("Canvas").transform.Find ("Settings").gameObject.SetActive (true);
			}
			GamePlay.Instance.GameStatus = GameState.Playing;
			PlayerPrefs.SetInt ("FireballTutorial", 3);
		} else {
			GamePlay.Instance.GameStatus = GameState.Playing;
		}
	}
	/// <summary>
	/// Button handler that plays the click sound and closes the overlay after 0.1 s. dropDownTime
	/// ends up 0.5 s after the click, which is 0.4 s after the close.
	/// </summary>
	public void PlayTutorial(){
		SoundBase.Instance.GetComponent<AudioSource> ().PlayOneShot (SoundBase.Instance.click);
		Invoke ("PlayingTutorial", 0.1f);
		mainscript.Instance.dropDownTime = Time.time + 0.5f;
	}
	public void PlayingTutorial(){
		// Deactivating fires OnDisable, which restores the game status; this is the only place the
		// class closes its overlay.
		gameObject.SetActive (false);
	}
}
