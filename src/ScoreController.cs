/*
 * The round's score. Passengers add their damage to zombieScores and report each death; the kill
 * count is the achievement, and a car's death is FATALITY. The result damage is the passengers'
 * damage raised by the achievement's bonus; the stars count the DamageForStars thresholds that it
 * reaches together with the damage of the car's side that was hit, up to the mode's cap.
 */
using UnityEngine;
using UnityEngine.Events;

public class ScoreController
{
    private static ScoreController _instance;

    public int zombieScores;

    public event UnityAction OnAchiveCompleted;

    private int mKills;
    private AchiveType mAchive;

    public static ScoreController Instance
    {
        get
        {
            if (_instance == null)
            {
                _instance = new ScoreController();
            }
            return _instance;
        }
    }

    public void SetDefault()
    {
        zombieScores = 0;
        mKills = 0;
        mAchive = AchiveType.NONE;
    }

    public void PassengerDeath()
    {
        mKills++;
        CompleteAchive((AchiveType)mKills);
    }

    public void CarDeath()
    {
        CompleteAchive(AchiveType.FATALITY);
    }

    public AchiveType GetCurrentAchive()
    {
        return mAchive;
    }

    /// <summary>
    /// With every passenger of the mode killed at 100 points each, this is 100.
    /// </summary>
    public int GetResultDamageInPercent()
    {
        return (int)(100 * GetResultDamage() / StaticData.LevelMaxDamage[StaticData.playerData.currentLevel]);
    }

    public int CalculateStarsPerLevel()
    {
        float damage = GetResultDamage() + StaticData.AutoPartDamg[GameController.GetInstance().GetLastHitInfo().autoPart];
        int stars = 0;
        for (int i = 0; i < StaticData.DamageForStars.Length; i++)
        {
            if (damage >= StaticData.DamageForStars[i])
            {
                stars++;
            }
        }
        return Mathf.Min(stars, StaticData.MaxStarsCountPerLevel[(int)StaticData.playerData.currentLevel]);
    }

    private float GetResultDamage()
    {
        return zombieScores * (1 + StaticData.AchiveBonus[mAchive]);
    }

    private void CompleteAchive(AchiveType achive)
    {
        mAchive = achive;
        if (OnAchiveCompleted != null)
        {
            OnAchiveCompleted();
        }
    }
}
