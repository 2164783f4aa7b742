using UnityEngine;

/// <summary>
/// Each frame, the fire is hidden while the MenuComplete or Loading panel is open, or when the
/// Music pref is 0.
/// </summary>
public class firesound : MonoBehaviour {

	AudioSource musicSource;


	public GameObject fire;
	public GameObject Music;

	void Update(){
		//ses düzeyini 0 yapacağız
		if (musicSource != null && musicSource.volume != 0) {
			musicSource.volume = 0;
		}
		//MenuComplete ya da Loading açıkken ateşi kapat
		if (GameObject.Find ("Canvas").transform.Find("MenuComplete").gameObject.activeSelf
		    || GameObject.Find ("Canvas").transform.Find("Loading").gameObject.activeSelf) {
			fire.gameObject.SetActive (false);
		} else {
			///ses kapalıysa ses paneli açımakpatmaya çalıştığımızda alev gelmeyecek
			if (PlayerPrefs.GetInt ("Music") == 0) {
				fire.gameObject.SetActive (false);
			} else {
				fire.gameObject.SetActive (true);
			}
		}
	}


	/// <summary>
	/// Reads the AudioSource here, so Update touches it only after the component has been enabled.
	/// </summary>
	void OnEnable () {
		musicSource = Music.GetComponent<AudioSource>();
		//müzik açıksa sesi kapat
		if(PlayerPrefs.GetInt ("Music") == 1){
			musicSource.volume = 0;
		}
	}

	//etkin olmadığında sesi aç
	void OnDisable () {
		// Restores full volume on disable only when the Music pref is 1.
		if (PlayerPrefs.GetInt ("Music") == 1) {
			musicSource.volume = 1;
		}
	}
}
