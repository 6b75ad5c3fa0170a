/*
 * Drives the game through the Play helpers and checks its rules at their edges: score clamping,
 * high-score saving, rewarded-continue conditions, tutorial skipping, the resume countdown,
 * swinger death time, unreadable save data and the back key. Each test starts a fresh game in its
 * own temporary save folder, and the assembly turns off test parallelization because the tests
 * share scene and static state. Time moves only through Wait and the Do commands, so every timing
 * assertion depends on the waits chosen.
 */
using System;
using System.IO;
using Heyzap;
using UnityEngine;
using Xunit;

public class RuleTests {
    [Fact]
    public void Score_NeverShownBelowZero() {
        Runner r = Play.Run();
        // Eight sweeps score 8; the first PowerDown takes it to 3, so the second would give -2
        // without the floor at zero.
        for (int i = 0; i < 8; i++) r.Sweep();
        r.Sweep("PowerDown");
        Assert.Equal(3, r.PC().score_Current);
        r.Sweep("PowerDown");
        Assert.Equal(0, r.PC().score_Current);
        Assert.Equal("0", Play.Text(GameObject.Find("Score")));
    }

    [Fact]
    public void HighScore_TieNeitherSavesNorShowsMessage() {
        Runner r = Play.Run("{\"highScore\":2,\"tutNumNotDone\":0}");
        string file = Path.Combine(Application.persistentDataPath, "PlayerData.dat");
        r.Sweep();
        r.Sweep();
        // Backdating the save file means any write during the crash would change its timestamp.
        File.SetLastWriteTimeUtc(file, new DateTime(2000, 1, 1));
        r.Crash();
        // Sixty frames of 0.02 seconds each watch 1.2 seconds of the end screen for the message.
        for (int i = 0; i < 60; i++, r.Wait(0.02f)) Assert.False(r.G().New_High_Score.activeSelf);
        Assert.Equal(new DateTime(2000, 1, 1), File.GetLastWriteTimeUtc(file));
    }

    [Fact]
    public void RewardContinue_RefusedUnlessEveryRuleHolds() {
        Runner r = Play.Run();
        InitializeAds ads = r.G().Ads;
        ads.score_High = 0;
        ads.score_Cur = 5;
        Assert.False(ads.CheckRewardAd());
        // The wait alone turns the first refusal into an approval, with the scores unchanged.
        r.Wait(61f);
        Assert.True(ads.CheckRewardAd());
        ads.score_Cur = 4;
        Assert.False(ads.CheckRewardAd());
        ads.score_Cur = 5;
        // Scores 5 against 4 and high scores 33 against 34 are the edges where approval flips.
        ads.score_High = 34;
        Assert.False(ads.CheckRewardAd());
        ads.score_High = 33;
        Assert.True(ads.CheckRewardAd());
        HZIncentivizedAd.Show();
        Assert.False(ads.CheckRewardAd());
    }

    [Fact]
    public void RewardContinue_ClosedAdDoesNotContinueAndContinueComesOncePerRun() {
        Runner r = Play.Game(Play.TutorialDone);
        // Waiting before play lets the first continue pass the time check.
        r.Wait(61f);
        r.Do("press play");
        r.EarnContinue();
        r.Do("press continue");
        Assert.Equal("the rewarded ad was closed early", r.Do("ad close"));
        r.Wait(0.5f);
        Assert.Equal(StateControl.State.End, r.State());
        // The second run needs its own wait before another continue is approved.
        r.Wait(61f);
        r.Do("press replay");
        r.EarnContinue();
        r.Do("press continue");
        r.Do("ad complete");
        Assert.Equal(StateControl.State.Playing, r.State());
        r.Do("press pause");
        // This wait passes while paused, after the only continue of the run has been used.
        r.Wait(61f);
        r.Do("press pause");
        r.Wait(3.1f);
        if (r.TutorialShown() != null) r.Resume();
        r.Crash();
        // A third continue is not offered because this run has already continued once.
        Assert.False(r.G().Continue_Button.activeSelf);
    }

    [Fact]
    public void Tutorial_SkippedWhenItsIndexIsBelowSavedCount() {
        // With 3 saved, PowerDown is skipped, while Cross shows and raises the saved count to 4.
        Runner r = Play.Run("{\"highScore\":0,\"tutNumNotDone\":3}");
        r.G().State_Control.activateTutorial(StateControl.Tutorial.PowerDown);
        Assert.Null(r.TutorialShown());
        r.G().State_Control.activateTutorial(StateControl.Tutorial.Cross);
        Assert.Equal("Cross", r.TutorialShown().name);
        Assert.Contains("\"tutNumNotDone\":4", r.Saved());
    }

    [Fact]
    public void Countdown_Shows321ThenClears_PauseDuringItPausesAgain() {
        Runner r = Play.Run();
        r.Do("press pause");
        r.Do("press pause");
        Assert.Equal("3", Play.Text(r.G().Countdown));
        r.Wait(1f);
        Assert.Equal("2", Play.Text(r.G().Countdown));
        r.Wait(1f);
        Assert.Equal("1", Play.Text(r.G().Countdown));
        // The extra 0.04 seconds lets the frame that clears the text run.
        r.Wait(1.04f);
        Assert.Equal("", Play.Text(r.G().Countdown));
        Assert.Equal(StateControl.State.Playing, r.State());
        r.Do("press pause");
        r.Do("press pause");
        // A third press during the countdown pauses again, and timeScale stays 0 after the
        // countdown would have ended.
        r.Do("press pause");
        Assert.Equal(StateControl.State.Paused, r.State());
        Assert.False(r.G().Countdown.activeSelf);
        r.Wait(3.1f);
        Assert.Equal(0f, Time.timeScale);
    }

    [Fact]
    public void SwingerDeathTime_ShortenedOnlyByTapsInsideHalfSecond() {
        Runner r = Play.Run();
        r.FinishTutorial();
        DestroyAfterClick swinger = r.PC().swinger_Current.GetComponent<DestroyAfterClick>();
        r.Tap(0f, 0f);
        Assert.Equal(2.75f, swinger.death_Time, 3);
        r.Wait(0.6f);
        // A tap 0.6 seconds after the last one leaves death_Time at 2.75; an immediate tap cuts
        // 0.25 more.
        r.Tap(0f, 0f);
        Assert.Equal(2.75f, swinger.death_Time, 3);
        r.Tap(0f, 0f);
        Assert.Equal(2.5f, swinger.death_Time, 3);
    }

    [Fact]
    public void SavedData_UnreadableFileGivesZeroAndMinusOne() {
        Runner r = Play.Game("{not json");
        PlayerDataStorage storage = GameObject.Find("DataStorage").GetComponent<PlayerDataStorage>();
        Assert.Equal(0, storage.getHighScore());
        Assert.Equal(-1, storage.getTutNotDone());
        r.Do("press play");
        // The -1 count sends play into the start tutorial.
        Assert.Equal(StateControl.State.Tutorial, r.State());
    }

    [Fact]
    public void BackKey_ActsOncePerPress() {
        Runner r = Play.Run();
        // Holding Escape over several frames returns to the menu once and does not also quit; only
        // a fresh press from the menu quits.
        Input.Hold(KeyCode.Escape, true);
        r.Wait(0.1f);
        Assert.Equal(StateControl.State.Start, r.State());
        Assert.False(Application.quitRequested);
        Input.Hold(KeyCode.Escape, false);
        r.Wait(0.02f);
        r.Do("key escape");
        Assert.True(Application.quitRequested);
    }
}
