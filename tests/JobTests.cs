/*
 * Plays each job of the game end to end through Phone, which starts the example as its own process
 * on each Run. Run returns what the game printed: s[0] is start-up, then one entry per command, so
 * s[i] is the output of the i-th command. Most runs start from saved prefs, where Played marks the
 * first run as done, and Round drives a one-passenger round to its end. A Phone keeps its prefs
 * file across runs, so Saved reads back what the game wrote and a second Run sees the first run's
 * progress.
 */
using System;
using System.Linq;
using Xunit;

/// <summary>Each job of the game as a player plays it through the example, one run a phone start.</summary>
public class JobTests
{
    /// <summary>
    /// Saved before start-up, a first-run flag of 0 makes Play lead to the mode chooser rather than
    /// the tutorial; compare the fresh Phone in the tutorial test, whose Play opens scene Game.
    /// </summary>
    private static readonly (string, int) Played = (_define.firstRunKey, 0);

    /// <summary>
    /// Plays a one-passenger round from the menu: Play, Go on the chooser, a jolt that HitRules
    /// maps to the FRONT side, then a wait for the round to end. Its five commands fill s[1] to
    /// s[5], so whatever follows starts at s[6], where the video offer or the result appears.
    /// </summary>
    private static readonly string[] Round = { "tap Play", "tap Go", "wait 1", "shake 0 3 -1", "wait 3" };

    [Fact]
    public void StartLoadsProgressSetsUpAdsAndTheStoreAndOpensTheMenuUnlessSettingsAreCleared()
    {
        // Trace: screen is s[1], tap Play s[2], screen s[3]; the 20 stars saved before start show
        // on the chooser.
        var s = new Phone(Played, (_define.starsCountKey, 20)).Run("screen", "tap Play", "screen");
        // Start-up output opens with the Loading scene and then the store's report; the menu and
        // banner come later in s[0].
        Assert.Equal(new[] { "scene: Loading", "store: no_ads available" }, s[0].Split('\n').Take(2));
        Assert.Contains("scene: Menu\nad: banner shown", s[0]);
        Assert.Contains("Canvas/MainPanel/Play: image btn_play_eng", s[1]);
        Assert.Contains("Canvas/ChoosePanel/Stars: \"20\"", s[3]);

        // An ad flag saved as 0 hides both the banner and the NoAds button.
        var adsOff = new Phone(Played, (_define.advInitKey, 0)).Run("screen");
        Assert.DoesNotContain("ad: banner", adsOff[0]);
        Assert.DoesNotContain("NoAds", adsOff[1]);

        // --clear-settings makes the saved Played flag no longer count, so Play goes straight into
        // scene Game.
        var cleared = new Phone(Played, (_define.starsCountKey, 20)) { Options = "--clear-settings" }.Run("tap Play");
        Assert.Contains("scene: Game", cleared[1]);
    }

    [Fact]
    public void AFirstRunPlaysTheTutorialThenAFourPassengerRoundToTheResult()
    {
        // With no saved prefs, Play starts the tutorial round. The screens fall at s[2], s[4],
        // s[6], s[8] and s[10], one second apart, showing 3, 2, 1, the hint and then the arrow.
        // The shake is s[12] and the wait 3 that ends the round is s[14].
        var s = new Phone().Run("tap Play", "screen", "wait 1", "screen", "wait 1", "screen", "wait 1", "screen", "wait 1", "screen",
            "wait 1", "shake 0 3 -1", "screen", "wait 3", "screen");
        Assert.Contains("scene: Game", s[1]);
        Assert.Contains("Tutorial/Counter: \"3\"", s[2]);
        Assert.Contains("Tutorial/Counter: \"2\"", s[4]);
        Assert.Contains("Tutorial/Counter: \"1\"", s[6]);
        Assert.Contains("Tutorial/Counter: \"Strikes on the edge\"", s[8]);
        Assert.DoesNotContain("Counter", s[10]);
        Assert.Contains("Tutorial/Arrow: image arrow", s[10]);
        // The first-run round has four passengers, so a fourth health bar is shown and full.
        Assert.Contains("UI/Health4/Fill: image none width 100", s[10]);
        Assert.DoesNotContain("Arrow", s[13]);
        Assert.Contains("analytics: Player info mode=FOUR_PEOPLE", s[14]);
        Assert.Contains("UI/ResultDialog/Damage: \"100%\"", s[15]);
        // The tutorial's result comes without the video offer.
        Assert.DoesNotContain("AdDialog", s[15]);
    }

    [Fact]
    public void ModesAreChosenLockedOnesAlertOrOfferTheirUnlock()
    {
        var phone = new Phone(Played, (_define.starsCountKey, 20));
        // Trace: tap Mode3 is s[2] with its screen at s[3], the first tap Mode2 s[5] with its
        // screen at s[6], tap Ok s[7], the second tap Mode2 s[8] with its screen at s[9].
        var s = phone.Run("tap Play", "tap Mode3", "screen", "tap Ok", "tap Mode2", "screen", "tap Ok", "tap Mode2", "screen");
        Assert.Contains("ad: interstitial", s[1]);
        Assert.Contains("Canvas/AlertDialog/Text: \"You haven't enough stars for this level\"", s[3]);
        Assert.Contains("Canvas/ChooseDialog/Text: \"This level isn't available. Do you want open it?\"", s[6]);
        Assert.Contains("Canvas/ChoosePanel/Mode2: image mode_selected", s[9]);
        // Unlocking the second mode takes 15 of the 20 stars and leaves 5, on screen and in prefs;
        // gameModesAvailableKeys[1] is Mode2's key because arrays count from 0.
        Assert.Contains("Canvas/ChoosePanel/Stars: \"5\"", s[9]);
        Assert.DoesNotContain("Mode2/Cost", s[9]);
        Assert.Equal("1", phone.Saved(_define.gameModesAvailableKeys[1]));
        Assert.Equal("5", phone.Saved(_define.starsCountKey));
    }

    [Fact]
    public void AResultAddsAndSavesItsStarsAndReplayOrMenuShowAnInterstitialOnTheFirstAndEveryThirdExit()
    {
        var phone = new Phone(Played);
        var again = new[] { "tap Replay", "wait 1", "shake 0 3 -1", "wait 3", "tap NoThanks" };
        // Trace: Round fills s[1] to s[5], NoThanks s[6], screen s[7]; each five-command again
        // block then starts at s[8], s[13] and s[18], and tap Menu is s[23]. These four entries
        // are exits one to four, and the interstitial shows on exits 1 and 4.
        var s = phone.Run(Round.Concat(new[] { "tap NoThanks", "screen" }).Concat(again).Concat(again).Concat(again).Append("tap Menu").ToArray());
        Assert.Contains("analytics: Player info mode=ONE_MAN, stars=3, video watched=False, hits=1", s[6]);
        Assert.Contains("UI/ResultDialog/StarsFilled: image two_stars_fill fill 0.99", s[7]);
        Assert.Contains("UI/ResultDialog/Damage: \"100%\"", s[7]);
        Assert.Equal(new[] { true, false, false }, new[] { s[8], s[13], s[18] }.Select(o => o.Contains("ad: interstitial")));
        Assert.Contains("sound: car3", s[8]);
        Assert.Contains("ad: interstitial\nsound: button\nanalytics: Menu\nscene: Menu", s[23]);
        // Four rounds of 3 stars each, starting from none, give 12.
        Assert.Equal("12", phone.Saved(_define.starsCountKey));
    }

    [Fact]
    public void TheVideoOfferTimesOutOrResumesTheRoundOnceOrAlertsWithoutAConnection()
    {
        // s[6] is the offer with 4 on its timer; after five seconds, with no choice made, s[8]
        // shows the result.
        var timeout = new Phone(Played).Run(Round.Concat(new[] { "screen", "wait 5", "screen" }).ToArray());
        Assert.Contains("UI/AdDialog/Timer/Count: \"4\"", timeout[6]);
        Assert.Contains("UI/ResultDialog/Replay: button", timeout[8]);

        // Connected makes the proxy answer, so the video plays and the round resumes with no
        // dialog. The second jolt ends it with hits=2, and the result follows without a second
        // offer.
        var watched = new Phone(Played) { Connected = true }.Run(Round.Concat(new[] { "tap Watch", "screen", "wait 1", "shake 0 3 -1", "wait 3", "screen" }).ToArray());
        Assert.Contains("ad: video rewardedVideoZone", watched[6]);
        Assert.DoesNotContain("Dialog", watched[7]);
        Assert.Contains("analytics: Player info mode=ONE_MAN, stars=3, video watched=True, hits=2", watched[10]);
        Assert.Contains("UI/ResultDialog/Replay: button", watched[11]);

        // Without Connected the proxy is a closed port, so Watch raises the connection alert at
        // s[7], and its Ok leads to the result at s[9].
        var offline = new Phone(Played).Run(Round.Concat(new[] { "tap Watch", "screen", "tap Ok", "screen" }).ToArray());
        Assert.Contains("UI/AlertDialog/Text: \"Check your internet connection\"", offline[7]);
        Assert.Contains("UI/ResultDialog/Replay: button", offline[9]);
    }

    [Fact]
    public void ShareHandsTheLocalizedTextToTheShareSheet()
    {
        // tap Share is s[7], the entry after NoThanks.
        var s = new Phone(Played).Run(Round.Concat(new[] { "tap NoThanks", "tap Share" }).ToArray());
        Assert.Contains("share: ", s[7]);
        Assert.Contains("#gamedev #indiedev", s[7]);
    }

    [Fact]
    public void NoAdsAsksThenTheUnpaidPurchaseFailsAndAdsStay()
    {
        // Confirming the dialog at s[3] fails in the store as unpaid, so the NoAds button is still
        // there at s[4].
        var s = new Phone().Run("tap NoAds", "screen", "tap Ok", "screen");
        Assert.Contains("Canvas/ChooseDialog/Text: \"Do you want switch off AD ?\"", s[2]);
        Assert.Contains("store: no_ads not paid", s[3]);
        Assert.Contains("analytics: Purchase fail ads available=True", s[3]);
        Assert.Contains("Canvas/MainPanel/NoAds: button", s[4]);
    }

    [Fact]
    public void MoreGamesOpensThePublishersStorePage()
    {
        Assert.Contains("url: https://play.google.com/store/apps/developer?id=", new Phone().Run("tap MoreGames")[1]);
    }

    [Fact]
    public void TheBalanceSceneOfADebuggableBuildShowsAShakesSideAndStopsUntilPlay()
    {
        // Without --debuggable the menu has no Balance entry.
        Assert.DoesNotContain("Balance", new Phone().Run("screen")[1]);
        // Trace: tap Balance s[1], tap Play s[2], screen s[3] while it listens, shake s[4], screen
        // s[5] once the side is found, tap Back s[6].
        var s = new Phone { Options = "--debuggable" }.Run("tap Balance", "tap Play", "screen", "shake 3 0 -1", "screen", "tap Back");
        Assert.Contains("scene: Test", s[1]);
        Assert.DoesNotContain("Balance/Play", s[3]);
        Assert.Contains("Balance/Label: \"Right end\"", s[5]);
        Assert.Contains("Balance/Play: button", s[5]);
        Assert.Contains("scene: Menu", s[6]);
    }

    [Fact]
    public void TheBackKeyReturnsFromARoundToTheMenuAndQuitsFromTheMenuSaving()
    {
        var phone = new Phone();
        // The second back quits and ends the process, so the final screen command gets no entry
        // and s has four. The quit writes stars as 0 into prefs that started empty.
        var s = phone.Run("tap Play", "back", "back", "screen");
        Assert.Contains("scene: Menu", s[2]);
        Assert.Equal(4, s.Length);
        Assert.EndsWith("quit\n", s[3]);
        Assert.Equal("0", phone.Saved(_define.starsCountKey));
    }

    [Fact]
    public void TextsAndThePlaySpriteFollowTheSystemLanguage()
    {
        // Phone removes LC_ALL, so LANG alone picks the language.
        var russian = new Phone { Lang = "ru_RU.UTF-8" }.Run("screen")[1];
        Assert.Contains("Canvas/MainPanel/Play: image btn_play_rus", russian);
        Assert.Contains("Canvas/MainPanel/MoreGames/Label: \"Больше игр\"", russian);
        var english = new Phone().Run("screen")[1];
        Assert.Contains("Canvas/MainPanel/Play: image btn_play_eng", english);
        Assert.Contains("Canvas/MainPanel/MoreGames/Label: \"More games\"", english);
    }

    [Fact]
    public void EveryTapPlaysTheClickAndReportsTheButtonsName()
    {
        Assert.Contains("sound: button\nanalytics: MoreGames", new Phone().Run("tap MoreGames")[1]);
        // InProcess.Do calls the sound method directly and returns what it printed.
        Assert.Contains("sound: button", InProcess.Do(() => Sounder.me.PlayButtonSound()));
    }

    [Fact]
    public void ProgressAndTheFirstRunFlagSurviveARestart()
    {
        // A fresh Phone runs the tutorial first; wait 5 covers its countdown and hint before the
        // jolt.
        var phone = new Phone();
        phone.Run("tap Play", "wait 5", "shake 0 3 -1", "wait 3");
        // The same Phone reuses its prefs file, so this start skips the tutorial and shows the 5
        // stars the four-passenger round earned.
        var s = phone.Run("tap Play", "screen");
        Assert.DoesNotContain("scene: Game", s[1]);
        Assert.Contains("Canvas/ChoosePanel/Stars: \"5\"", s[2]);
    }
}
