/*
 * Configures the shop panel each time it opens. It starts loading a rewarded video, shows the one
 * shop and banner for the saved buyer value, swaps in the lives panel that fits the
 * unlimited-lives flag, and shows the rewarded-ads button only if a video is ready at that moment.
 * OnDisable undoes this: it hides every shop and banner and, outside the "game" scene, brings back
 * the lives indicator that OnEnable hid. While in the "game" scene, Update copies the live timer
 * text into the shop's lives label. Instance keeps the first copy that sets it.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class ShopConditions : MonoBehaviour
{
	public static ShopConditions Instance;
	public GameObject [] Shops;
	public GameObject [] Banners;
	public bool oneTimePlay;
	public GameObject LifesUnlimited;
	public GameObject LifesGemsShop;
	public GameObject LifesGemsShopUnlimited;
	public GameObject LifesTimer;
	public Text LifesGemsShopText;
	public Text LifesGemsShopUnlimitedText;
	public GameObject RestoreButton;

	void Awake()
	{
		if (Instance == null) {
			Instance = this;
		}
		// RestoreButton is hidden on wake, and nothing in this class shows it again.
		RestoreButton.gameObject.SetActive (false);
	}
		
	void Start()
	{
		if (Instance == null) {
			Instance = this;
		}		
	}

	void OnEnable ()
	{	
		AMR.AMRSDK.loadRewardedVideo();

		if (Instance == null) {
			Instance = this;
		}

		// Buyer values 0 to 4 each show the shop and banner at the same index; any other value
		// shows neither. Nothing here hides the other entries, which is why OnDisable clears both
		// arrays.
		switch (PlayerPrefs.GetInt ("buyer")) {		
		case 0:
			Shops [0].gameObject.SetActive (true);
			Banners [0].gameObject.SetActive (true);
			break;
		
		case 1:
			Shops [1].gameObject.SetActive (true);
			Banners [1].gameObject.SetActive (true);
			break;

		case 2:
			Shops [2].gameObject.SetActive (true);
			Banners [2].gameObject.SetActive (true);
			break;
		
		case 3:
			Shops [3].gameObject.SetActive (true);
			Banners [3].gameObject.SetActive (true);
			break;
	
		case 4:
			Shops [4].gameObject.SetActive (true);
			Banners [4].gameObject.SetActive (true);
			break;
		
		}
		oneTimePlay = true;

		// In the "game" scene only the two gem-shop lives panels are swapped; the timer and
		// unlimited indicator are left as they are, and OnDisable skips this scene too.
		if (SceneManager.GetActiveScene ().name == "game") {
			switch (InitScriptName.InitScript.Instance.LifesUnlimited) {
			case 0:
				LifesGemsShop.gameObject.SetActive (true);
				LifesGemsShopUnlimited.gameObject.SetActive (false);
				break;
			case 1:
				LifesGemsShop.gameObject.SetActive (false);
				LifesGemsShopUnlimited.gameObject.SetActive (true);
				break;
			}
		} else {
			// Outside the game scene the indicator that matches the flag is hidden while the shop
			// is open: the timer for 0, the unlimited badge for 1. Other flag values change
			// nothing.
			switch (InitScriptName.InitScript.Instance.LifesUnlimited) {
			case 0:
				LifesGemsShop.gameObject.SetActive (true);
				LifesGemsShopUnlimited.gameObject.SetActive (false);
				LifesTimer.gameObject.SetActive (false);
				break;
			case 1:
				LifesUnlimited.gameObject.SetActive (false);
				LifesGemsShop.gameObject.SetActive (false);
				LifesGemsShopUnlimited.gameObject.SetActive (true);
				break;		
			}
		}
		// Readiness is checked only here. A video that finishes loading while the shop is open
		// does not show the button until the next enable.
		if (AMR.AMRSDK.isRewardedVideoReady ()) {
			GameObject.Find ("Canvas").transform.Find ("GemsShop").transform.Find ("Image").transform.Find ("RewardedAds").gameObject.SetActive (true);
		} else {
			GameObject.Find ("Canvas").transform.Find ("GemsShop").transform.Find ("Image").transform.Find ("RewardedAds").gameObject.SetActive (false);
		}
	}

	/// <summary>
	/// This reverses OnEnable. It restores the indicator hidden outside the game scene and hides
	/// every shop and banner, so the next open starts from a clean state.
	/// </summary>
	void OnDisable()
	{
		if (SceneManager.GetActiveScene ().name != "game") {
			switch (InitScriptName.InitScript.Instance.LifesUnlimited) {
			case 0:
				LifesTimer.gameObject.SetActive (true);
				break;
			case 1:
				LifesUnlimited.gameObject.SetActive (true);
				break;
			}
		}

		foreach (GameObject go in Shops) 
		{			
				go.SetActive (false);			
		}

		foreach (GameObject banner in Banners) 
		{			
				banner.SetActive (false);			
		}
	}

	/// <summary>
	/// Button handler. If no video is ready, it does nothing.
	/// </summary>
	public void ShowRewarded()
	{
		if (AMR.AMRSDK.isRewardedVideoReady ()) {
			AMR.AMRSDK.showRewardedVideo();

			GameObject.Find ("Canvas").transform.Find ("GemsShop").transform.Find ("Image").transform.Find ("RewardedAds").gameObject.SetActive (false);
			// Stores reward id 2, paid out after the video; the button is hidden so the video
			// cannot be played twice.
			PlayerPrefs.SetInt ("RewardedVideoAwards", 2);
		}
	}

	void Update()
	{
		if (SceneManager.GetActiveScene ().name == "game") {
			switch (InitScriptName.InitScript.Instance.LifesUnlimited) {
			case 0:
				// For flag 0 the text comes from an object named LifesTimer found anywhere in the
				// scene; for flag 1 it comes from a fixed path under Canvas. These lookups run
				// every frame.
				LifesGemsShopText.text = GameObject.Find ("LifesTimer").GetComponent<Text> ().text;
				break;
			case 1:
				LifesGemsShopUnlimitedText.text = GameObject.Find ("Canvas").transform.Find ("LifesUnlimited").transform.Find ("Image").transform.Find ("LifesTimerUnlimited").GetComponent<Text> ().text;
				break;		
			}
		}
	}
}
