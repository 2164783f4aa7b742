/*
 * When Facebook is logged in at start, requests the player's picture at 128 by 128 from the Graph
 * API. The returned texture becomes a centred sprite in InitScript.profilePic and
 * OnPlayerPictureLoaded is raised. An error or missing texture leaves both untouched and raises
 * nothing.
 */
using System;
using Facebook.Unity;
using InitScriptName;
using UnityEngine;

/// <summary>
/// Loads the logged-in player's profile picture into InitScript.profilePic and tells the avatars.
/// </summary>
public class NetworkManager : MonoBehaviour
{
    public static event Action OnPlayerPictureLoaded;

    void Start()
    {
        if (FB.IsLoggedIn)
        {
            FB.API("/me/picture?width=128&height=128", HttpMethod.GET, result =>
            {
                if (string.IsNullOrEmpty(result.Error) && result.Texture != null)
                {
                    InitScript.profilePic = Sprite.Create(result.Texture, new Rect(0, 0, result.Texture.width, result.Texture.height), new Vector2(0.5f, 0.5f));
                    if (OnPlayerPictureLoaded != null)
                    {
                        OnPlayerPictureLoaded();
                    }
                }
            });
        }
    }
}
