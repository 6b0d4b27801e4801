/// <summary>
/// Player progress: current mode, star total, hit count, video, level reward and played flags.
/// </summary>
public struct PlayerData
{
    public GameMode currentLevel;
    public int starsCount;
    public int hitCount;
    public bool isVideoWatched;
    public int rewardForLevel;
    public bool isGamePlayed;
}
