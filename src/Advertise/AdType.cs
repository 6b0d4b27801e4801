/// <summary>
/// Ad kinds: two banner kinds, an interstitial and a rewarded video.
/// </summary>
public enum AdType
{
    BANNER,
    BANNER_BOTTOM,
    INTERSTITIAL,
    REWARDED_VIDEO
}
