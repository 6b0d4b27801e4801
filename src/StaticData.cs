/*
 * Process-wide game data: progress kept in PlayerPrefs, plus fixed tables for damage,
 * achievements, mode costs, star sprites and audio clips. Init fills everything once. The very
 * first launch uses defaults, and later launches read back the saved mode flags, ad flag and star
 * count. SaveInfo writes those same values, and the other PlayerData fields restart at zero or
 * false on every launch.
 */
using System.Collections.Generic;
using UnityEngine;

public static class StaticData {
    /// <summary>
    /// Guards Init, since the tables are filled with Dictionary.Add, which throws on a repeated
    /// key.
    /// </summary>
    private static bool sIsInited = false;


    public static bool[] availableModes;
    public static bool availableAd;
    public static PlayerData playerData;
    public static bool firstRun;
    public static readonly Dictionary<PartType, int> BodyPartDamg = new Dictionary<PartType, int>();
    public static readonly Dictionary<AutoPartType, int> AutoPartDamg = new Dictionary<AutoPartType, int>();
    public static readonly Dictionary<AchiveType, string> AchiveText = new Dictionary<AchiveType, string>();
    public static readonly Dictionary<AchiveType, float> AchiveBonus = new Dictionary<AchiveType, float>();
    public static readonly Dictionary<GameMode, int> GameModeCost = new Dictionary<GameMode, int>();
    public static readonly Dictionary<GameMode, int> LevelMaxDamage = new Dictionary<GameMode, int>();
    public static readonly Dictionary<GameMode, Sprite> StarsPerLevelImage = new Dictionary<GameMode, Sprite>();
    public static readonly Dictionary<GameMode, Sprite> StarsPerLevelImageFilled = new Dictionary<GameMode, Sprite>();
    public static readonly Dictionary<string, AudioClip> Audio = new Dictionary<string, AudioClip>();

    public static readonly int[] DamageForStars = new int[] { 80, 150, 350, 650, 1000 };
    public static readonly int[] MaxStarsCountPerLevel = new int[] { 3, 4, 5, 5 };

    public static float Sound = 1f;


    public static void Init() {
        if (!sIsInited) {
            sIsInited = true;
            LoadInfo();
        }
    }

    private static void LoadInfo() {
        firstRun = IsFirstRun();
        if (firstRun) {
            LoadDefaultData();
        } else {
            LoadData();
        }

        InitParams();
        LoadAudio();
        LoadImage();
    }

    /// <summary>
    /// Needs Init first, because availableModes and playerData come from loading; each mode flag is
    /// written under its key from _define.gameModesAvailableKeys.
    /// </summary>
    public static void SaveInfo() {
        PlayerPrefs.SetInt(_define.advInitKey, availableAd ? 1 : 0);
        for (int i = 0; i < _define.modesCount; i++) {
            PlayerPrefs.SetInt(_define.gameModesAvailableKeys[i], availableModes[i] ? 1 : 0);
        }
        PlayerPrefs.SetInt(_define.starsCountKey, playerData.starsCount);
        PlayerPrefs.Save();
    }

    private static void LoadData() {
        availableModes = new bool[_define.modesCount];
        for (int i = 0; i < _define.modesCount; i++) {
            availableModes[i] = PlayerPrefs.GetInt(_define.gameModesAvailableKeys[i], 0) == 1;
        }
        // The first mode is unlocked whatever was saved.
        availableModes[(int)GameMode.ONE_MAN] = true;
        // When no ad flag has been saved yet, ads stay enabled.
        if (PlayerPrefs.HasKey(_define.advInitKey)) {
            availableAd = PlayerPrefs.GetInt(_define.advInitKey) == 1;
        } else {
            availableAd = true;
        }

        // Only starsCount is read back; hit count, video and reward fields restart on every
        // launch.
        playerData = default(PlayerData);
        playerData.hitCount = 0;
        playerData.isVideoWatched = false;
        playerData.rewardForLevel = 0;
        playerData.starsCount = PlayerPrefs.GetInt(_define.starsCountKey, 0);
        playerData.isGamePlayed = false;
    }

    private static void LoadDefaultData() {
        availableModes = new bool[_define.modesCount];
        availableModes[(int)GameMode.ONE_MAN] = true;
        availableModes[(int)GameMode.TWO_PEOPLE] = false;
        availableModes[(int)GameMode.THREE_PEOPLE] = false;
        availableModes[(int)GameMode.FOUR_PEOPLE] = false;
        availableAd = true;

        playerData = default(PlayerData);
        playerData.hitCount = 0;
        playerData.isVideoWatched = false;
        playerData.rewardForLevel = 0;
        playerData.starsCount = 0;
        playerData.isGamePlayed = false;
    }

    private static bool IsFirstRun() {
        if (PlayerPrefs.HasKey(_define.firstRunKey)) {
            return false;
        }

        // Writing the marker here makes this return true once per install and false on every later
        // launch.
        PlayerPrefs.SetInt(_define.firstRunKey, 0);
        PlayerPrefs.Save();

        return true;
    }

    /// <summary>
    /// Sets per-part damage caps used by Passenger, damage per car side, achievement text keys and
    /// bonus fractions, mode unlock costs and each mode's maximum damage.
    /// </summary>
    private static void InitParams() {
        BodyPartDamg.Add(PartType.SPINE, 100);
        BodyPartDamg.Add(PartType.HEAD, 100);
        BodyPartDamg.Add(PartType.LEFT_ARM, 25);
        BodyPartDamg.Add(PartType.RIGHT_ARM, 25);
        BodyPartDamg.Add(PartType.LEFT_LEG, 25);
        BodyPartDamg.Add(PartType.RIGHT_LEG, 25);

        AutoPartDamg.Add(AutoPartType.FRONT, 500);
        AutoPartDamg.Add(AutoPartType.BACK, 200);
        AutoPartDamg.Add(AutoPartType.LEFT, 150);
        AutoPartDamg.Add(AutoPartType.RIGHT, 150);

        AchiveText.Add(AchiveType.ONEKILL, "one_kill");
        AchiveText.Add(AchiveType.DOUBLEKILL, "double_kill");
        AchiveText.Add(AchiveType.TRIPPLEKILL, "tripple_kill");
        AchiveText.Add(AchiveType.QUADROKILL, "quadro_kill");
        AchiveText.Add(AchiveType.FATALITY, "fatality_kill");

        // Only the bonus table has an entry for NONE.
        AchiveBonus.Add(AchiveType.NONE, 0);
        AchiveBonus.Add(AchiveType.ONEKILL, 0.25f);
        AchiveBonus.Add(AchiveType.DOUBLEKILL, 0.5f);
        AchiveBonus.Add(AchiveType.TRIPPLEKILL, 0.75f);
        AchiveBonus.Add(AchiveType.QUADROKILL, 1f);
        AchiveBonus.Add(AchiveType.FATALITY, 1f);

        GameModeCost.Add(GameMode.ONE_MAN, 0);
        GameModeCost.Add(GameMode.TWO_PEOPLE, 15);
        GameModeCost.Add(GameMode.THREE_PEOPLE, 75);
        GameModeCost.Add(GameMode.FOUR_PEOPLE, 200);

        LevelMaxDamage.Add(GameMode.ONE_MAN, 125);
        LevelMaxDamage.Add(GameMode.TWO_PEOPLE, 300);
        LevelMaxDamage.Add(GameMode.THREE_PEOPLE, 525);
        LevelMaxDamage.Add(GameMode.FOUR_PEOPLE, 800);
    }

    private static void LoadAudio() {
        Audio.Add("click", Resources.Load<AudioClip>("Audio/button"));
        Audio.Add("car", Resources.Load<AudioClip>("Audio/car3"));
        Audio.Add("impact_1", Resources.Load<AudioClip>("Audio/carimpact2"));
        Audio.Add("impact_2", Resources.Load<AudioClip>("Audio/carimpact3"));
        Audio.Add("impact_3", Resources.Load<AudioClip>("Audio/carimpact5"));
        Audio.Add("death_1", Resources.Load<AudioClip>("Audio/zombie_1"));
        Audio.Add("death_2", Resources.Load<AudioClip>("Audio/zombie_2"));
        Audio.Add("death_3", Resources.Load<AudioClip>("Audio/zombie_3"));
    }

    /// <summary>
    /// The third and fourth modes share the same five-star sprites.
    /// </summary>
    private static void LoadImage() {
        StarsPerLevelImage.Add(GameMode.ONE_MAN, Resources.Load<Sprite>("Images/GUI/two_stars_empty"));
        StarsPerLevelImage.Add(GameMode.TWO_PEOPLE, Resources.Load<Sprite>("Images/GUI/four_stars_empty"));
        StarsPerLevelImage.Add(GameMode.THREE_PEOPLE, Resources.Load<Sprite>("Images/GUI/five_stars_empty"));
        StarsPerLevelImage.Add(GameMode.FOUR_PEOPLE, Resources.Load<Sprite>("Images/GUI/five_stars_empty"));

        StarsPerLevelImageFilled.Add(GameMode.ONE_MAN, Resources.Load<Sprite>("Images/GUI/two_stars_fill"));
        StarsPerLevelImageFilled.Add(GameMode.TWO_PEOPLE, Resources.Load<Sprite>("Images/GUI/four_stars_fill"));
        StarsPerLevelImageFilled.Add(GameMode.THREE_PEOPLE, Resources.Load<Sprite>("Images/GUI/five_stars_fill"));
        StarsPerLevelImageFilled.Add(GameMode.FOUR_PEOPLE, Resources.Load<Sprite>("Images/GUI/five_stars_fill"));
    }
}
