/*
 * At Start, activates the one "coming soon" object that matches the saved language, using index 6,
 * the English entry, for any unlisted or missing language.
 */
using UnityEngine;
using Lean;
public class ComingSoon : MonoBehaviour {

    public GameObject[] comingSoonObj;
   
	// Use this for initialization
	void Start () {
        #region Translate
        // GetString returns an empty string for a missing key, so unset languages and "Chinese"
        // fall to default. The index order is specific to this array, with Korean at 5 and English
        // at 6. No entry is ever deactivated, so each one must start inactive in the scene.
        switch (PlayerPrefs.GetString("GameLanguage"))
        {

            case "Turkish":
                comingSoonObj[0].gameObject.SetActive(true);
                break;
            case "French":
                comingSoonObj[1].gameObject.SetActive(true);
                break;
            case "Spanish":
                comingSoonObj[2].gameObject.SetActive(true);
                break;
            case "Japanese":
                comingSoonObj[3].gameObject.SetActive(true);
                break;
            case "Portuguese":
                comingSoonObj[4].gameObject.SetActive(true);
                break;
            case "Korean":
                comingSoonObj[5].gameObject.SetActive(true);
                break;
            case "English":
                comingSoonObj[6].gameObject.SetActive(true);
                break;
            case "Russian":
                comingSoonObj[7].gameObject.SetActive(true);
                break;

            case "Arabic":
                comingSoonObj[8].gameObject.SetActive(true);
                break;

            case "German":
                comingSoonObj[9].gameObject.SetActive(true);
                break;
            case "Italian":
                comingSoonObj[10].gameObject.SetActive(true);
                break;
            default:
                comingSoonObj[6].gameObject.SetActive(true);
                break;
        }
        #endregion

    }
	
	// Update is called once per frame
	void Update () {
		
	}
}
