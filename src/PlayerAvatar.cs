/*
 * Shows either a default rooster image or the player's profile picture. Start chooses which object
 * is visible from internet reachability and FB.IsLoggedIn. ShowPicture copies
 * InitScript.profilePic into the image and runs on NetworkManager.OnPlayerPictureLoaded while
 * enabled and after delayed Invoke calls.
 */
using UnityEngine;
using UnityEngine.UI;
using InitScriptName;
using Facebook.Unity;
public class PlayerAvatar : MonoBehaviour, IAvatarLoader {

    /// <summary>
    /// Only the first instance to run Start is stored; later ones leave it unchanged.
    /// </summary>
    public static PlayerAvatar instance;

    public Image image;
    public GameObject imageRooster;
    public GameObject imageAvatar;
    // Use this for initialization
    void Start () {

        if (instance == null)
        {
            instance = this;
        }

        if (Application.internetReachability == NetworkReachability.NotReachable)
        {
            imageRooster.gameObject.SetActive(true);
            imageAvatar.gameObject.SetActive(false);
        }
        else if (FB.IsLoggedIn)
        {
            imageRooster.gameObject.SetActive(false);
            imageAvatar.gameObject.SetActive(true);
            Invoke("ShowPicture", 2.5f);

        }
        else
        {
            imageRooster.gameObject.SetActive(true);
            imageAvatar.gameObject.SetActive(false);
        }
    }

    private void OnEnable()
    {
        NetworkManager.OnPlayerPictureLoaded += ShowPicture;
        // OnEnable runs before Start, so a logged-in player gets two delayed ShowPicture calls;
        // each one simply reassigns the sprite from InitScript.profilePic.
        Invoke("ShowPicture", 2.5f);
    }

    private void OnDisable()
    {
        NetworkManager.OnPlayerPictureLoaded -= ShowPicture;
    }

    public void ShowPicture()
    {
        image.sprite = InitScript.profilePic;
        image.enabled = true;
    }

}
