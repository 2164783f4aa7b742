/*
 * On each enable, syncs the "off" overlay images of the music and sound toggles with the
 * PlayerPrefs flags "Music" and "Sound", where 0 shows the overlay. The active scene's name picks
 * the hierarchy path under Canvas/MenuSettings: scenes other than "menu", "game" and "mapReward"
 * go through a SettingsContent child, while "game" and "mapReward" go through an Image child. The
 * "menu" scene is left unchanged. Objects are looked up by name on every enable, so these paths
 * must match the scene hierarchy exactly.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class AudioSettingsUI : MonoBehaviour
{
    // Use this for initialization
    void OnEnable()
    {
        // The three nested name checks together mean "any scene except menu, game and mapReward";
        // the menu scene falls through every branch here and below.
        if (UnityEngine.SceneManagement.SceneManager.GetActiveScene().name != "menu")
        {
            if (UnityEngine.SceneManagement.SceneManager.GetActiveScene().name != "game")
            {
                if (UnityEngine.SceneManagement.SceneManager.GetActiveScene().name != "mapReward")
                {
                    // PlayerPrefs.GetInt returns 0 for a missing key, so before any value is saved
                    // the music is shown as off.
                    if (PlayerPrefs.GetInt("Music") == 0)
                    {
                        // Music uses a child named "Offs" while sound uses "Off"; if any Find
                        // along the chain returns null, for example a renamed child, this line
                        // throws.
                        GameObject.Find("Canvas").transform.Find("MenuSettings").transform.Find("SettingsContent").transform.Find("MusicOff").transform.Find("Offs").gameObject.SetActive(true);

                    }
                    else
                    {
                        GameObject.Find("Canvas").transform.Find("MenuSettings").transform.Find("SettingsContent").transform.Find("MusicOff").transform.Find("Offs").gameObject.SetActive(false);

                    }
                    if (PlayerPrefs.GetInt("Sound") == 0)
                    {
                        GameObject.Find("Canvas").transform.Find("MenuSettings").transform.Find("SettingsContent").transform.Find("SoundOff").transform.Find("Off").gameObject.SetActive(true);

                    }
                    else
                    {
                        GameObject.Find("Canvas").transform.Find("MenuSettings").transform.Find("SettingsContent").transform.Find("SoundOff").transform.Find("Off").gameObject.SetActive(false);

                    }
                }
            }
        }
        // The game and mapReward branches are identical, both going through "Image" instead of
        // "SettingsContent".
        if (UnityEngine.SceneManagement.SceneManager.GetActiveScene().name == "game")
        {
            if (PlayerPrefs.GetInt("Music") == 0)
            {
                GameObject.Find("Canvas").transform.Find("MenuSettings").transform.Find("Image").transform.Find("MusicOff").transform.Find("Offs").gameObject.SetActive(true);
            }
            else
            {
                GameObject.Find("Canvas").transform.Find("MenuSettings").transform.Find("Image").transform.Find("MusicOff").transform.Find("Offs").gameObject.SetActive(false);

            }
            if (PlayerPrefs.GetInt("Sound") == 0)
            {
                GameObject.Find("Canvas").transform.Find("MenuSettings").transform.Find("Image").transform.Find("SoundOff").transform.Find("Off").gameObject.SetActive(true);
            }
            else
            {
                GameObject.Find("Canvas").transform.Find("MenuSettings").transform.Find("Image").transform.Find("SoundOff").transform.Find("Off").gameObject.SetActive(false);

            }
        }
        else if (UnityEngine.SceneManagement.SceneManager.GetActiveScene().name == "mapReward")
        {
            if (PlayerPrefs.GetInt("Music") == 0)
            {
                GameObject.Find("Canvas").transform.Find("MenuSettings").transform.Find("Image").transform.Find("MusicOff").transform.Find("Offs").gameObject.SetActive(true);

            }
            else
            {
                GameObject.Find("Canvas").transform.Find("MenuSettings").transform.Find("Image").transform.Find("MusicOff").transform.Find("Offs").gameObject.SetActive(false);

            }
            if (PlayerPrefs.GetInt("Sound") == 0)
            {
                GameObject.Find("Canvas").transform.Find("MenuSettings").transform.Find("Image").transform.Find("SoundOff").transform.Find("Off").gameObject.SetActive(true);

            }
            else
            {
                GameObject.Find("Canvas").transform.Find("MenuSettings").transform.Find("Image").transform.Find("SoundOff").transform.Find("Off").gameObject.SetActive(false);

            }
        }
    }
    // Update is called once per frame
    void Update()
    {

    }
}
