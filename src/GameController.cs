/*
 * Runs one round. It starts the road and shake detection, turns each detected hit into a crash,
 * and decides what follows. After _define.crashTime, Crash either offers a rewarded video, once
 * per round and never on the first run, or ends the round through Stop. Stop turns the score into
 * stars, saves, logs an analytics event and opens the result window, whose buttons lead to Replay
 * or OnBackToMenu. A watched video leads to Resume, which keeps progress. Hits fan out from
 * HitController to this class, the car and every passenger through OnEnable's subscriptions.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using UnityEngine.SceneManagement;
using Advertise;

public class GameController : MonoBehaviour {


    private static GameController _instance;

    public Car carObj;
    public Passenger[] passObjs;
    public RoadController road;


    private bool isPlaying;
    private bool isResultScenePlaying;
    private HitInfo mCurrenHitInfo;

    private void Awake()
    {
        if (_instance == null)
        {
            _instance = this;
        }
        else
        {
            Destroy(gameObject);
        }
        // Runs in every copy, including a duplicate, because Destroy takes effect only at the end
        // of the frame.
        ScoreController.Instance.SetDefault();
    }

	void Start () {
        if (StaticData.firstRun)
        {
            // On the first run the tutorial plays first, with Play as its end callback, and the
            // four-passenger mode is forced.
            TutorialController.GetInstance().OnEnded = Play;
            TutorialController.GetInstance().Run();
            StaticData.playerData.currentLevel = GameMode.FOUR_PEOPLE;

        }
        else
        {
            Play();
        }

        // Cleared on every scene load, so the hit count and the video offer apply per visit to
        // this scene.
        StaticData.playerData.hitCount = 0;
        StaticData.playerData.isVideoWatched = false;

    }

    public static GameController GetInstance()
    {
        return _instance;
    }

    private void OnEnable()
    {
        // Crash is subscribed first, so it runs before the car and passenger handlers for the same
        // hit, since a multicast delegate calls handlers in subscription order.
        HitController.GetInstance().OnHitted += Crash;
        HitController.GetInstance().OnHitted += carObj.TakeHit;
        ScoreController.Instance.OnAchiveCompleted += GameUIController.GetInstance().ShowAchiveWindow;
        for (int i = 0; i < passObjs.Length; i++)
        {
            HitController.GetInstance().OnHitted += passObjs[i].TakeHit;
        }
    }

    private void OnDisable()
    {
        HitController.GetInstance().OnHitted -= Crash;
        HitController.GetInstance().OnHitted -= carObj.TakeHit;
        ScoreController.Instance.OnAchiveCompleted -= GameUIController.GetInstance().ShowAchiveWindow;
        for (int i = 0; i < passObjs.Length; i++)
        {
            HitController.GetInstance().OnHitted -= passObjs[i].TakeHit;
        }

    }

    public void OnBackToMenu()
    {
        StaticData.playerData.isGamePlayed = true;
        SceneManager.LoadScene("Menu");
    }

    private void OnBackClick()
    {
        OnBackToMenu();
    }

    /// <summary>
    /// Keeps passengers 0 through (int)mode active and deactivates the rest; for example, a value
    /// of 1 with four passengers disables indices 2 and 3. Nothing here reactivates a passenger.
    /// </summary>
    public void SetMode(GameMode mode)
    {
        for (int i = (int)mode + 1; i < passObjs.Length; i++)
        {
            passObjs[i].SetActive(false);
        }
    }

    /// <summary>
    /// Shared by the first start, the tutorial's end, Replay and Resume. It only restarts the road
    /// and detection and leaves passengers and score as they are.
    /// </summary>
    public void Play()
    {
        Sounder.me.Refresh();
        SetMode(StaticData.playerData.currentLevel);
        GameUIController.GetInstance().UpdateInfo();

        isPlaying = true;
        RoadController.GetInstance().Run();
        HitController.GetInstance().TurnOn();
    }

    public void Stop()
    {
   	    // Ending the first round clears the first-run flag, so later crashes can offer the video.
   	    if (StaticData.firstRun)
            	StaticData.firstRun = false;
	    isResultScenePlaying = false;
        // The stars are both added to the running total and kept as this round's reward, and
        // SaveInfo persists both.
        int stars = ScoreController.Instance.CalculateStarsPerLevel();
        StaticData.playerData.starsCount += stars;
        StaticData.playerData.rewardForLevel = stars;
        StaticData.SaveInfo();
        Dictionary<string, object> args = new Dictionary<string, object>();
        args.Add(_define.modeInfoKey, StaticData.playerData.currentLevel);
        args.Add(_define.starsInfoKey, StaticData.playerData.rewardForLevel);
        args.Add(_define.advWatchInfoKey, StaticData.playerData.isVideoWatched);
        args.Add(_define.hitInfoKey, StaticData.playerData.hitCount);
        Analytics.LogEvent(_define.playerInfoKey, args);
        GameUIController.GetInstance().ShowResultWindow();
    }

    /// <summary>
    /// Switching detection off here stops further frames of the same shake from producing more
    /// crashes.
    /// </summary>
    private void Crash(HitInfo info)
    {
        isPlaying = false;
        isResultScenePlaying = true;
        mCurrenHitInfo = info;
        StaticData.playerData.hitCount++;
        road.Stop();
        HitController.GetInstance().TurnOff();
        // The video is offered only while it is unwatched this round and never on the first run;
        // otherwise the round ends after the same delay.
        if (!StaticData.playerData.isVideoWatched && !StaticData.firstRun)
        {
            // Invoke looks up the method by its string name, so renaming ShowAdvDialog or Stop
            // silently breaks this delay.
            Invoke("ShowAdvDialog", _define.crashTime);
        }
        else
        {
            Invoke("Stop", _define.crashTime);
        }
        // The integer Random.Range excludes its upper bound, so any index from 0 to Length - 1 can
        // be picked.
        string soundKey = _define.carCrashSoundsName[UnityEngine.Random.Range(0, _define.carCrashSoundsName.Length)];
        Sounder.Play(soundKey);
    }

    /// <summary>
    /// Full restart: score, the video flag, every passenger and the car are reset before Play.
    /// </summary>
    public void Replay()
    {
        GameUIController.GetInstance().HideAll();
        ScoreController.Instance.SetDefault();
        StaticData.playerData.isVideoWatched = false;
        for (int i = 0; i < passObjs.Length; i++)
        {
            passObjs[i].SetDefault();
        }
        carObj.SetDefault();
        Play();
    }

    /// <summary>
    /// Continues the same round after a watched video. Score and car stay as they are, and the flag
    /// set here makes the next crash end the round.
    /// </summary>
    public void Resume()
    {
        GameUIController.GetInstance().HideAll();
        StaticData.playerData.isVideoWatched = true;
        for (int i = 0; i < passObjs.Length; i++)
        {
            passObjs[i].Resume();
        }
        Play();
    }

    public void AgreeShowAd()
    {
        // Finishing resumes the round, a skip ends it, and failure or no connection opens the
        // no-internet window, whose OK ends the round.
        AdCernel.GetInstance().ShowVideo(AdType.REWARDED_VIDEO, Resume, Stop, GameUIController.GetInstance().ShowNoInternetWindow);
    }

    public bool IsPlaying()
    {
        return isPlaying;
    }

    public bool IsResultScenePlaying()
    {
        return isResultScenePlaying;
    }

    public HitInfo GetLastHitInfo()
    {
        return mCurrenHitInfo;
    }

    private void ShowAdvDialog()
    {
        // Cleared before the dialog opens, so IsResultScenePlaying reports false while the offer
        // is on screen.
        isResultScenePlaying = false;
        GameUIController.GetInstance().ShowAdvertWindow();
    }
}
