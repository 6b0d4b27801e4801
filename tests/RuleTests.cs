/*
 * Checks the game's rules inside the test process. InProcess sets up a menu or a round of a given
 * mode, and Do feeds it commands or actions and returns what was printed. The tests then read or
 * change the game's static state directly, such as StaticData, ScoreController.Instance and the
 * GetInstance singletons. That state outlives each test, so the ad and proxy settings changed
 * below are put back in a finally block. The assembly attribute in Phone.cs keeps tests from
 * running in parallel, and saved prefs are checked as key=value lines in InProcess.Prefs.
 */
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Text.RegularExpressions;
using Advertise;
using Dordevel.Purchasing;
using UnityEngine;
using UnityEngine.Advertisements;
using UnityEngine.Events;
using UnityEngine.Purchasing;
using Xunit;

public class ScoreRules
{
    [Fact]
    public void KillsCountUpTheAchievementAndTheCarsDeathIsFatality()
    {
        InProcess.Round(GameMode.FOUR_PEOPLE);
        var score = ScoreController.Instance;
        score.SetDefault();
        // The handler counts OnAchiveCompleted: two passenger deaths and the car's death raise it
        // three times, once per call, ending on DOUBLEKILL and then FATALITY.
        int completed = 0;
        UnityAction count = () => completed++;
        score.OnAchiveCompleted += count;
        score.PassengerDeath();
        score.PassengerDeath();
        Assert.Equal(AchiveType.DOUBLEKILL, score.GetCurrentAchive());
        Assert.Contains("UI/AchiveDialog/Text: \"" + Localizator.GetTextValue("double_kill") + "\"", InProcess.Do("screen"));
        score.CarDeath();
        // ScoreController.Instance is shared with later tests, so the handler comes off before
        // they raise more events into this counter.
        score.OnAchiveCompleted -= count;
        Assert.Equal(AchiveType.FATALITY, score.GetCurrentAchive());
        Assert.Equal(3, completed);
    }

    [Fact]
    public void ThePercentIsTheDamageRaisedByTheAchievementOverTheModesMaximum()
    {
        var score = ScoreController.Instance;
        StaticData.playerData.currentLevel = GameMode.TWO_PEOPLE;
        score.SetDefault();
        score.zombieScores = 150;
        // In TWO_PEOPLE, 150 damage gives 50 percent; at 200, the double kill's raise takes the
        // result to the full 100.
        Assert.Equal(50, score.GetResultDamageInPercent());
        score.zombieScores = 200;
        score.PassengerDeath();
        score.PassengerDeath();
        Assert.Equal(100, score.GetResultDamageInPercent());
    }

    [Fact]
    public void StarsCountTheThresholdsWithTheHitSidesDamageUpToTheModesCap()
    {
        var score = ScoreController.Instance;
        // Each check starts a fresh ONE_MAN round, so only one jolt counts: a LEFT hit earns 2
        // stars and a FRONT hit 3.
        InProcess.Round(GameMode.ONE_MAN);
        InProcess.Do("shake -3 0 -1");
        // SetDefault runs after the shake, yet the stars still follow the hit side, so the side
        // survives it.
        score.SetDefault();
        Assert.Equal(2, score.CalculateStarsPerLevel());
        InProcess.Round(GameMode.ONE_MAN);
        InProcess.Do("shake 0 3 -1");
        score.SetDefault();
        Assert.Equal(3, score.CalculateStarsPerLevel());
        // A damage of 1000 still gives 3 because ONE_MAN caps the stars there; the same score in
        // FOUR_PEOPLE gives 5.
        score.zombieScores = 1000;
        Assert.Equal(3, score.CalculateStarsPerLevel());
        StaticData.playerData.currentLevel = GameMode.FOUR_PEOPLE;
        Assert.Equal(5, score.CalculateStarsPerLevel());
    }
}

public class HitRules
{
    [Fact]
    public void AJoltAlongAnAxisHitsThatSideWithItsStrength()
    {
        InProcess.Round(GameMode.ONE_MAN);
        var hits = new List<HitInfo>();
        HitController.GetInstance().OnHitted += hits.Add;
        // With shake x y -1, a positive x jolt hits RIGHT, a negative x LEFT, a positive y FRONT
        // and a negative y BACK.
        foreach (var (jolt, side) in new[] { ("3 0", AutoPartType.RIGHT), ("-3 0", AutoPartType.LEFT), ("0 3", AutoPartType.FRONT), ("0 -3", AutoPartType.BACK) })
        {
            // Turned on again before each jolt so that all four register, whatever state the last
            // hit left.
            HitController.GetInstance().TurnOn();
            InProcess.Do("shake " + jolt + " -1");
            Assert.Equal(side, hits.Last().autoPart);
        }
        Assert.Equal(4, hits.Count);
        // For shake 3 0 -1 the hit's direction keeps an x near 3, and its strength equals that
        // direction's squared length times 100, compared to 3 decimals.
        Assert.InRange(hits[0].dir.x, 2.9f, 3f);
        Assert.Equal(hits[0].dir.sqrMagnitude * 100, hits[0].strength, 3);
    }

    [Fact]
    public void NoHitUnderTheThresholdOrWhileOff()
    {
        InProcess.Round(GameMode.ONE_MAN);
        var hits = new List<HitInfo>();
        HitController.GetInstance().OnHitted += hits.Add;
        // A 0.2 jolt stays under the threshold, and the full jolt after TurnOff is ignored, so
        // neither adds a hit.
        InProcess.Do("shake 0.2 -0.2 -1");
        HitController.GetInstance().TurnOff();
        InProcess.Do("shake 3 0 -1");
        Assert.Empty(hits);
    }
}

public class LevelRules
{
    [Fact]
    public void ALockedModeWithTooFewStarsShowsTheAlert()
    {
        InProcess.Menu();
        // Unlocking THREE_PEOPLE costs 75 stars: 74 is one short, so only the alert opens, while
        // the 80 below is enough and leaves 5.
        StaticData.playerData.starsCount = 74;
        StaticData.availableModes[(int)GameMode.THREE_PEOPLE] = false;
        // For a locked mode, CheckIsModeAvailable returns false and opens the dialog that fits the
        // star count.
        Assert.False(LevelController.CheckIsModeAvailable(GameMode.THREE_PEOPLE));
        string screen = InProcess.Do("screen");
        Assert.Contains("Canvas/AlertDialog/Text: \"" + Localizator.GetTextValue(_define.noStarsText) + "\"", screen);
        Assert.DoesNotContain("ChooseDialog", screen);
    }

    [Fact]
    public void ALockedModeWithEnoughStarsIsOfferedAndItsUnlockTakesTheStarsAndSaves()
    {
        InProcess.Menu();
        StaticData.playerData.starsCount = 80;
        StaticData.availableModes[(int)GameMode.THREE_PEOPLE] = false;
        Assert.False(LevelController.CheckIsModeAvailable(GameMode.THREE_PEOPLE));
        Assert.Contains("Canvas/ChooseDialog/Text: \"" + Localizator.GetTextValue(_define.noAvailableLevelText) + "\"", InProcess.Do("screen"));
        InProcess.Do("tap Ok");
        // Ok spends 75 of the 80 stars and writes both the unlock and the new count to prefs at
        // once; gameModesAvailableKeys[2] is THREE_PEOPLE's key.
        Assert.Equal(5, StaticData.playerData.starsCount);
        Assert.True(LevelController.IsModeAvailable(GameMode.THREE_PEOPLE));
        Assert.Contains(_define.gameModesAvailableKeys[2] + "=1", File.ReadAllLines(InProcess.Prefs));
        Assert.Contains(_define.starsCountKey + "=5", File.ReadAllLines(InProcess.Prefs));
    }
}

public class AdRules
{
    [Fact]
    public void TheVideosRewardComesAtOnceWithAdsOffAndFailsWithoutAConnection()
    {
        InProcess.Menu();
        string result = null;
        // With ads off, ShowVideo calls the finished callback at once. With ads on and the
        // in-process proxy left on a closed port, it calls the failed one.
        StaticData.availableAd = false;
        AdCernel.GetInstance().ShowVideo(AdType.REWARDED_VIDEO, () => result = "finished", () => result = "skipped", () => result = "failed");
        Assert.Equal("finished", result);
        StaticData.availableAd = true;
        AdCernel.GetInstance().ShowVideo(AdType.REWARDED_VIDEO, () => result = "finished", () => result = "skipped", () => result = "failed");
        Assert.Equal("failed", result);
    }
}

public class InProcessJobTests
{
    [Fact]
    public void AShakeCrashesTheCarOnThatSideAndThrowsAndHurtsThePassengers()
    {
        InProcess.Round(GameMode.TWO_PEOPLE);
        // A TWO_PEOPLE round holds a single Car, whose engine audio plays until the crash.
        var car = Object.FindObjectsOfType<Car>().Single();
        Assert.True(car.GetComponent<AudioSource>().isPlaying);
        // A -3 x jolt hits the LEFT side. The mesh swaps to the left-hit model, the engine stops
        // and an impact sound plays. Each of the two passengers cries once, bleeds and loses all
        // health, which shows the double kill.
        string output = InProcess.Do("shake -3 0 -1", "screen");
        Assert.Equal("car_left_hit", car.GetComponent<MeshFilter>().mesh.name);
        Assert.False(car.GetComponent<AudioSource>().isPlaying);
        Assert.Matches("sound: carimpact", output);
        Assert.Equal(2, Regex.Matches(output, "sound: zombie_").Count);
        Assert.All(Object.FindObjectsOfType<Passenger>(), p => Assert.True(p.blood.activeSelf));
        Assert.Contains("UI/Health2/Fill: image none width 0", output);
        Assert.Contains("UI/AchiveDialog/Text: \"" + Localizator.GetTextValue("double_kill") + "\"", output);
        // The video offer appears three seconds after the crash.
        Assert.Contains("UI/AdDialog/Watch: button", InProcess.Do("wait 3", "screen"));
    }

    [Fact]
    public void ARoundShowsAHealthBarForEachPassengerOfTheMode()
    {
        InProcess.Round(GameMode.TWO_PEOPLE);
        string screen = InProcess.Do("screen");
        Assert.Contains("UI/Health2/Fill: image none width 100", screen);
        Assert.DoesNotContain("Health3", screen);
        // UpdateInfo turns every health bar back on after all of them were hidden.
        var bars = Object.FindObjectsOfType<ImageSlider>();
        Assert.All(bars, bar => bar.gameObject.SetActive(false));
        GameUIController.GetInstance().UpdateInfo();
        Assert.All(bars, bar => Assert.True(bar.gameObject.activeSelf));
    }

    [Fact]
    public void ASkippedVideoEndsTheRoundOnTheResult()
    {
        // Ads must be on for the offer, and the shake and wait end the round before Watch is
        // tapped.
        StaticData.availableAd = true;
        InProcess.Round(GameMode.ONE_MAN);
        InProcess.Do("shake 0 3 -1", "wait 3");
        // An answering proxy passes the connection check, and a Skipped result ends the video
        // without the reward, so the round goes to its result.
        using var proxy = new Phone.Proxy(true);
        WebRequest.DefaultWebProxy = new WebProxy(proxy.Address);
        Advertisement.result = ShowResult.Skipped;
        try
        {
            Assert.Contains("UI/ResultDialog/Replay: button", InProcess.Do("tap Watch", "screen"));
        }
        finally
        {
            // Both are static settings read by later tests, so they return to a finished video and
            // the closed-port proxy even if the assert fails.
            Advertisement.result = ShowResult.Finished;
            WebRequest.DefaultWebProxy = new WebProxy("http://127.0.0.1:1");
        }
    }

    [Fact]
    public void APaidNoAdsPurchaseTurnsAdsOffHidesTheBannerAndTheButtonAndSaves()
    {
        StaticData.availableAd = true;
        InProcess.Menu();
        Assert.Contains("Canvas/MainPanel/NoAds: button", InProcess.Do("screen"));
        // A purchase event for the no-ads product, passed straight to ProcessPurchase, counts as
        // paid: ads go off, the banner hides, the button goes and advInitKey is saved as 0.
        var paid = new PurchaseEventArgs(new Product(_define.noAdsId, _define.noAdsId));
        string output = InProcess.Do(() => Purchaser.GetInsance().ProcessPurchase(paid), "screen");
        Assert.False(StaticData.availableAd);
        Assert.Contains("ad: banner hidden", output);
        Assert.DoesNotContain("NoAds", output);
        Assert.Contains(_define.advInitKey + "=0", File.ReadAllLines(InProcess.Prefs));
    }

    [Fact]
    public void TheStoreGivesAProductsPriceAndRestoresOnlyOnApple()
    {
        InProcess.Menu();
        // The store prices the no-ads product at 0.99 USD and gives null for an id it lacks;
        // restoring fails because the platform here reports Android.
        Assert.Equal("0.99 USD", Purchaser.GetInsance().GetProductLocalizedPriceByID(_define.noAdsId));
        Assert.Null(Purchaser.GetInsance().GetProductLocalizedPriceByID("unknown"));
        string output = InProcess.Do(() => Purchaser.GetInsance().RestorePurchases());
        Assert.Contains("RestorePurchases FAIL. Not supported on this platform. Current = Android", output);
    }
}
