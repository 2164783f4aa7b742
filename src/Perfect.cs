/*
 * Plays the Perfect sound and shows label 0 or 1 at random, since Range excludes its upper bound.
 * It deactivates after 0.8 s, which hides both labels.
 */
using UnityEngine;
using System.Collections;

public class Perfect : MonoBehaviour {
	public GameObject[] label;

	void OnEnable () {
		StartCoroutine (PerfectAction ());
		label [Random.Range(0,2)].SetActive (true);
	}
	IEnumerator PerfectAction(){
		SoundBase.Instance.GetComponent<AudioSource> ().PlayOneShot (SoundBase.Instance.Perfect);
		yield return new WaitForSeconds (0.8f);
		gameObject.SetActive (false);
	}
	void OnDisable(){
		label [0].gameObject.SetActive (false);
		label [1].gameObject.SetActive (false);
	}

	void Update () {
	}
}
