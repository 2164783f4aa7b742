/// <summary>
/// Which kind of ad is meant: a plain interstitial or a rewarded video.
/// </summary>
public enum AdType
{
    Interstitial,
    Rewarded
}
