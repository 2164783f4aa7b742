/// <summary>
/// Shows the player's profile picture once it has been loaded.
/// </summary>
public interface IAvatarLoader
{
    void ShowPicture();
}
