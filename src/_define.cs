/// <summary>
/// The game's constants: Localizator keys, StaticData.Audio keys, tags, PlayerPrefs keys, analytics
/// names, the store's product id and the round's timings.
/// </summary>
public static class _define
{
    public const string noStarsText = "no_stars";
    public const string noAvailableLevelText = "no_level";
    public const string adPurchaseText = "buy_ad";
    public const string noConnection = "no_inet";
    public const string tutorialText = "tutorial_hit";
    public const string shareText = "share";

    public static readonly string[] carCrashSoundsName = { "impact_1", "impact_2", "impact_3" };
    public static readonly string[] zombieInjuredSoundsName = { "death_1", "death_2", "death_3" };

    public const string saloonTag = "Saloon";
    public const string carTag = "Car";

    public const string firstRunKey = "first_run";
    public const string starsCountKey = "stars_count";
    public const string advInitKey = "adv_available";
    public static readonly string[] gameModesAvailableKeys = { "mode_1", "mode_2", "mode_3", "mode_4" };
    public const int modesCount = 4;

    public const string playerInfoKey = "Player info";
    public const string modeInfoKey = "mode";
    public const string starsInfoKey = "stars";
    public const string advWatchInfoKey = "video watched";
    public const string hitInfoKey = "hits";
    public const string purchaseSucKey = "Purchase success";
    public const string purchaseFailKey = "Purchase fail";
    public const string noAdsKey = "ads available";

    public const string noAdsId = "no_ads";

    /// <summary>
    /// Seconds from a crash to the result or the video offer.
    /// </summary>
    public const float crashTime = 3f;
    public const int adsPeriod = 3;
    /// <summary>
    /// One tick of the tutorial's and the video offer's countdowns, in seconds.
    /// </summary>
    public const float timeStep = 1f;
    public const float carMaxSpeed = 100f;
}
