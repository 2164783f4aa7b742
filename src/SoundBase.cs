using UnityEngine;

/// <summary>
/// The shared sound clips, played through the AudioSource on this object.
/// </summary>
[RequireComponent(typeof(AudioSource))]
public class SoundBase : MonoBehaviour
{
    public static SoundBase Instance;
    public AudioClip click;
    public AudioClip click01;
    public AudioClip hit;
    public AudioClip[] swish;
    public AudioClip Perfect;
    public AudioClip aplauds;
    public AudioClip bugDissapier;
    public AudioClip gameOver;
    public AudioClip Close;

    void Awake()
    {
        Instance = this;
    }
}
