/*
 * Puts a map level marker on sorting layer "New Layer 1", order 3. Number objects show what is
 * left after removing "Level" from the parent's name, so "Level12" gives 12; Cross objects show
 * LevelUnlockManager's total.
 */
using UnityEngine;

public class MapLevelNumber : MonoBehaviour {

	void Start () {
		if (gameObject.name == "Number" || gameObject.name == "NumberShadow") {
			GetComponent<Renderer> ().sortingLayerName = "New Layer 1";
			GetComponent<Renderer> ().sortingOrder = 3;
			int number = int.Parse (transform.parent.name.Replace ("Level", ""));
			GetComponent<TextMesh> ().text = "" + number;
		} else if(gameObject.name == "NumberCross" || gameObject.name == "NumberShadowCross"){
				GetComponent<Renderer> ().sortingLayerName = "New Layer 1";
				GetComponent<Renderer> ().sortingOrder = 3;
				int number = LevelUnlockManager.instance.GetTotalLevel ();
				GetComponent<TextMesh> ().text = "" + number;
		}
	}
}
