/*
 * On menu start, sets preference flags, spawns an avatar manager prefab here, and one second later
 * hides the Login button if Facebook reports a login.
 */
using UnityEngine;
using Facebook.Unity;

public class MenuLogScreen : MonoBehaviour
{
    static int AppLaunch;
    void Start()
    {

        // Each menu start resets these preference flags before anything reads them.
        PlayerPrefs.SetInt("MenuPlayOpen", 0);
        AppLaunch = 1;
        Instantiate(Resources.Load("Prefabs/AvatarManager"), gameObject.transform.position, Quaternion.identity);
        PlayerPrefs.SetInt("RewadLevels", 0);
        PlayerPrefs.SetInt("openMenuPlay", 1);
        // Only a stored 1 is cleared; any other value stays as it was.
        if (PlayerPrefs.GetInt("FirstDailyReward") == 1)
        {
            PlayerPrefs.SetInt("FirstDailyReward", 0);
        }
        Invoke("LoginBtnClose", 1);
    }
    private void LoginBtnClose()
    {
        if(FB.IsLoggedIn)
          GameObject.Find("Canvas").transform.Find("Login").gameObject.SetActive(false);
    }
}
