/*
 * Plays the game scene through a Runner and checks each feature against what the player would see:
 * the state from r.State(), Time.timeScale, objects found by name, component values and the saved
 * JSON from r.Saved(). Play.Game, Play.Run and Runner.Start open the game, optionally with saved
 * JSON. The Runner commands Do, Tap, Wait, Sweep, Crash and MoveOntoPlayer push input and time
 * through it. Hop, WaitScore and SweepDelta wrap the common waits, polling in 0.02 second steps.
 * Some results, such as Play.Resumed and HeyzapAds.shown, are read from static members rather than
 * from the runner.
 */
using System.Linq;
using Heyzap;
using UnityEngine;
using UnityEngine.UI;
using UnityStandardAssets.ImageEffects;
using Xunit;

public class GameJobTests {
    [Fact]
    public void Job01_MainMenu_OpensFrozenWithBlurAndSavedHighScore() {
        Runner r = Play.Game("{\"highScore\":42,\"tutNumNotDone\":3}");
        Assert.Equal(StateControl.State.Start, r.State());
        Assert.Equal(0f, Time.timeScale);
        Assert.True(r.G().Camera.GetComponent<Blur>().enabled);
        Assert.Equal("42", Play.ChildText("HighScore"));
        Assert.Equal("42", Play.ChildText("StartScore"));
        Assert.Null(GameObject.Find("InGameUI"));
    }

    [Fact]
    public void Job02_Play_FirstShowsStartTutorialThenStartsRun() {
        Runner r = Play.Game();
        r.Do("press play");
        Assert.Equal(StateControl.State.Tutorial, r.State());
        Assert.NotNull(GameObject.Find("StartTutorial"));
        // The save is already written when play is pressed, before the tutorial is dismissed.
        Assert.Equal("{\"highScore\":0,\"tutNumNotDone\":0}", r.Saved());
        // Do returns a message, "pressed <name>" when the button was pressed or a reason
        // otherwise, as the tutorial test shows.
        Assert.Equal("pressed tutorial-play", r.Do("press tutorial-play"));
        Assert.Equal(StateControl.State.Playing, r.State());
        Assert.Equal(1f, Time.timeScale);
        Assert.True(r.G().Music.activeSelf && GameObject.Find("InGameUI") != null);
        Assert.Equal(9, GameObject.Find("Swingers").transform.childCount);
        Assert.Equal(new Vector3(0f, 1.2f, 0f), Play.Child(GameObject.Find("PowerUps"), "PowerUp").transform.position);
        GameObject start = r.PC().swinger_Current;
        r.Wait(5f);
        // Unity-style == makes a destroyed swinger equal null, so both halves are needed: it must
        // be the same object and not destroyed.
        Assert.True(start == r.PC().swinger_Current && start != null, "the start swinger is immortal");
    }

    [Fact]
    public void Job03_SwingAndTap_CirclesGrabsAndFlips() {
        Runner r = Play.Run();
        r.Wait(0.5f);
        PlayerController pc = r.PC();
        // With the start swinger at the origin, half a second in the player must circle it at a
        // radius of 1.5.
        Assert.Equal(1.5f, Vector3.Distance(pc.player.transform.position, Vector3.zero), 2);
        Assert.Equal(Vector3.zero, GameObject.Find("Trajectory").transform.position);
        Assert.Equal(Vector3.zero, GameObject.Find("Selector").transform.position);
        Assert.Equal(pc.player.transform.position, GameObject.Find("CollectLine").GetComponent<LineRenderer>().GetPosition(0));
        r.Tap(0f, 0f);
        Assert.Equal(-2.5f, pc.rotation_Vel);
        GameObject target = GameObject.Find("Swingers").transform.GetChild(1).gameObject;
        while (Vector3.Distance(pc.player.transform.position, target.transform.position) > 1.6f) r.Wait(0.02f);
        r.Tap(0f, 3f);
        Assert.True(pc.swinger_Current == target);
        float radius = Vector3.Distance(pc.player.transform.position, target.transform.position);
        r.Wait(1f);
        // Once grabbed, the player keeps the radius it had at the moment of the grab.
        Assert.Equal(radius, Vector3.Distance(pc.player.transform.position, target.transform.position), 2);
        // The start swinger lies below the player as seen from the swinger held: the angle is negative, and a negative window flips.
        pc.inverse_Angle_Min = -180f;
        pc.inverse_Angle_Max = -90f;
        while (pc.player.transform.position.y < 3.5f) r.Wait(0.02f);
        float velocity = pc.rotation_Vel;
        r.Tap(0f, 0f);
        Assert.Equal(-velocity, pc.rotation_Vel);
    }

    [Fact]
    public void Job04_SwingerDeath_WarnsThenPlayerFliesOffAndEndScreenOpens() {
        Runner r = Play.Run();
        r.FinishTutorial();
        GameObject swinger = r.PC().swinger_Current;
        r.Wait(1.6f);
        // About 1.6 seconds into holding, the swinger warns: child 1's sprite has red at 255 and
        // the text in child 0 shows 1, 2 or 3.
        Assert.Equal(255f, swinger.transform.GetChild(1).GetComponent<SpriteRenderer>().color.r);
        Assert.Contains(swinger.transform.GetChild(0).GetComponent<TextMesh>().text, new[] { "1", "2", "3" });
        Assert.True(swinger.transform.GetChild(0).gameObject.activeSelf);
        // A tutorial may pause the game here; resuming first keeps the remaining wait from being
        // frozen.
        if (r.TutorialShown() != null) r.Resume();
        System.IO.TextWriter error = System.Console.Error;
        System.IO.StringWriter scriptErrors = new System.IO.StringWriter();
        // Standard error is captured only around the death and then restored, so script exceptions
        // logged during it can be checked.
        System.Console.SetError(scriptErrors);
        r.Wait(1.5f);
        System.Console.SetError(error);
        Assert.DoesNotContain("NullReferenceException", scriptErrors.ToString());
        Assert.True(swinger == null && r.PC().player == null);
        Assert.NotNull(GameObject.Find("FlyOffAnim(Clone)"));
        Assert.NotNull(r.G().Death_Sound.lastClip);
        Assert.False(r.G().Music.activeSelf);
        // During the fly-off animation the state is still Playing; the end screen follows after
        // another 1.6 seconds.
        Assert.Equal(StateControl.State.Playing, r.State());
        r.Wait(1.6f);
        Assert.Equal(StateControl.State.End, r.State());
    }

    [Fact]
    public void Job05_EndScreen_ScoresSavesAndPulses() {
        Runner r = Play.Run();
        r.FinishTutorial();
        r.Wait(6f);
        if (r.TutorialShown() != null) { r.Resume(); r.Wait(3f); }
        Assert.Equal(StateControl.State.End, r.State());
        Assert.Equal("4", Play.ChildText("RunScore"));
        Assert.Equal("4", Play.ChildText("EndHighScore"));
        Assert.Contains("\"highScore\":4", r.Saved());
        bool shown = false, hidden = false;
        float alpha = r.G().Continue_Button.GetComponent<Image>().color.a;
        // Sixty samples 0.02 seconds apart cover 1.2 seconds, and the Wait in the increment runs
        // after each sample. Seeing the new-high-score label both on and off proves that it
        // blinks.
        for (int i = 0; i < 60; i++, r.Wait(0.02f)) { shown |= r.G().New_High_Score.activeSelf; hidden |= !r.G().New_High_Score.activeSelf; }
        Assert.True(shown && hidden);
        // The continue button's alpha, read before the loop, must have changed, which shows that
        // the button pulses.
        Assert.NotEqual(alpha, r.G().Continue_Button.GetComponent<Image>().color.a);
        r.Do("press replay");
        Assert.Equal(StateControl.State.Playing, r.State());
    }

    /// <summary>
    /// Taps (x, y) when the player is as close to it as its circle allows. closest is the absolute
    /// difference between the held swinger's distance to the target and the current radius. For
    /// example, a swinger at (0, 0) with radius 1.5 and a target at (0, 3) gives |3 − 1.5| = 1.5,
    /// so the tap comes once the player is within 1.6. After 500 steps (10 seconds) it taps anyway.
    /// </summary>
    static void Hop(Runner r, float x, float y) {
        Vector3 target = new Vector3(x, y, 0f);
        PlayerController pc = r.PC();
        float closest = Mathf.Abs(Vector3.Distance(pc.swinger_Current.transform.position, target) - Vector3.Distance(pc.swinger_Current.transform.position, pc.player.transform.position));
        for (int i = 0; i < 500 && Vector3.Distance(pc.player.transform.position, target) > closest + 0.1f; i++) r.Wait(0.02f);
        r.Tap(x, y);
    }

    /// <summary>
    /// Polls for up to 400 × 0.02 = 8 seconds, dismissing any tutorial that pauses play, then
    /// requires the exact score. Overshooting therefore fails as well as falling short.
    /// </summary>
    static void WaitScore(Runner r, int score) {
        for (int i = 0; i < 400 && r.PC().score_Current < score; i++) {
            if (r.TutorialShown() != null) r.Resume();
            r.Wait(0.02f);
        }
        Assert.Equal(score, r.PC().score_Current);
    }

    [Fact]
    public void Job06_TutorialPowerUps_FourSweepsEndImmortalityAndStartSpawning() {
        // With every tutorial seen, the first four points come from the tutorial power-ups, each
        // reached by hopping to the swinger at the given spot.
        Runner r = Play.Run(Play.TutorialsAllSeen);
        WaitScore(r, 1);
        Assert.Equal(new Vector3(1f, 3f, 0f), Play.Child(GameObject.Find("PowerUps"), "PowerUp").transform.position);
        Hop(r, 0f, 3f);
        WaitScore(r, 2);
        Hop(r, -2.6f, 4.5f);
        WaitScore(r, 3);
        Hop(r, -2.6f, 1.5f);
        WaitScore(r, 4);
        // After the fourth point, swinger creation and power-up spawning are switched on, and
        // within two frames the nine starting swingers become twelve.
        Assert.True(r.G().Swingers.create_Allowed && r.G().Power_Ups.spawn_Allowed);
        r.Wait(0.04f);
        Assert.Equal(12, GameObject.Find("Swingers").transform.childCount);
        Assert.NotNull(Play.Child(GameObject.Find("PowerUps"), "PowerUp"));
        // Four more bring the power-downs, which take the score back to 0; the next power-up replays no tutorial step.
        for (int i = 0; i < 4; i++) r.Sweep();
        r.Sweep("PowerDown");
        r.Sweep("PowerDown");
        r.Sweep();
        r.Wait(0.04f);
        // Four sweeps take the score from 4 to 8. Job08 measures a power-down at −5, so two of
        // them would reach −2, and the expected 1 after the last sweep relies on the score
        // stopping at 0.
        Assert.Equal(1, r.PC().score_Current);
        Assert.NotEqual(new Vector3(1f, 3f, 0f), Play.Child(GameObject.Find("PowerUps"), "PowerUp").transform.position);
        GameObject swinger = r.PC().swinger_Current;
        r.Wait(3.1f);
        // The grabbed swinger must be gone within 3.1 seconds, the same span in which the start
        // swinger dies in Job04.
        Assert.True(swinger == null, "the grabbed swinger is mortal now");
    }

    [Fact]
    public void Job07_PowerUpSpawning_FarHalfBatchesAndSpecialsWithTutorialsOnceInOrder() {
        Runner r = Play.Run();
        r.FinishTutorial();
        GameObject powerUps = GameObject.Find("PowerUps");
        for (int i = 1; i <= 12; i++) {
            // Gives the next power-up up to five frames to appear.
            for (int k = 0; k < 5 && Play.Child(powerUps, "PowerUp") == null; k++) r.Wait(0.02f);
            GameObject next = Play.Child(powerUps, "PowerUp");
            // The product of the two y values is zero or negative only when they lie on opposite
            // sides of y = 0 or on it.
            Assert.True(next.transform.position.y * r.G().Power_Ups.player_Pos_Current.y <= 0f, "placed in the half away from the player");
            // The fifth spawn is a batch holding two power-downs and brings up the PowerDown
            // tutorial. One frame later the power-down's collider is still solid rather than a
            // trigger while it warns.
            if (i == 5) Assert.Equal(2, Enumerable.Range(0, powerUps.transform.childCount).Count(k => powerUps.transform.GetChild(k).CompareTag("PowerDown")));
            if (i == 5) Assert.Equal("PowerDown", r.TutorialShown().name);
            if (i == 5) r.Wait(0.02f);
            if (i == 5) Assert.False(Play.Child(powerUps, "PowerDown").GetComponent<Collider2D>().isTrigger, "a power-down warns first");
            // The third spawn includes a vortex whose child 0 stays hidden for at least one frame.
            if (i == 3) r.Wait(0.02f);
            if (i == 3) Assert.False(Play.Child(powerUps, "PowerUpVortex").transform.GetChild(0).gameObject.activeSelf, "a vortex warns first");
            if (i == 12) Assert.NotNull(Play.Child(powerUps, "PowerUpFlipper"));
            if (i == 12) Assert.Equal("PowerUpFlipper", r.TutorialShown().name);
            r.Sweep();
        }
        // Play.Resumed lists the tutorials in the order they were dismissed, each only once,
        // ending with the flipper on the twelfth spawn. Five shown leaves tutNumNotDone at 5 in
        // the save.
        Assert.Equal(new[] { "Swinger", "PowerUpVortex", "PowerDown", "Cross", "PowerUpFlipper" }, Play.Resumed);
        Assert.Contains("\"tutNumNotDone\":5", r.Saved());
    }

    /// <summary>
    /// Score change caused by one sweep of a pickup with the given tag.
    /// </summary>
    static int SweepDelta(Runner r, string tag) {
        int before = r.PC().score_Current;
        r.Sweep(tag);
        return r.PC().score_Current - before;
    }

    [Fact]
    public void Job08_Pickups_ScoreEffectsAndSounds() {
        Runner r = Play.Run();
        GameObject cam = r.G().Camera.gameObject, score = GameObject.Find("Score");
        // A power-up adds 1. A tenth of a second later it has enlarged the score label, raised
        // bloom above its resting 0.5, coloured the text color_Inc and played its sound. 0.7
        // seconds after the pickup, bloom is back at 0.5.
        Assert.Equal(1, SweepDelta(r, "PowerUp"));
        r.Wait(0.1f);
        Assert.True(score.transform.localScale.x > 1f && cam.GetComponent<Bloom>().bloomIntensity > 0.5f);
        Assert.Equal(score.GetComponent<ScoreAnim>().color_Inc, score.transform.GetChild(0).GetComponent<Text>().color);
        Assert.True(GameObject.Find("PowerUpSound").GetComponent<AudioSource>().isPlaying);
        r.Wait(0.6f);
        Assert.Equal(0.5f, cam.GetComponent<Bloom>().bloomIntensity);
        // Fifteen more sweeps lift the score to 16, so the power-down's −5 is measured in full and
        // not cut off at 0.
        for (int i = 0; i < 15; i++) r.Sweep();
        Assert.Equal(-5, SweepDelta(r, "PowerDown"));
        r.Wait(0.1f);
        Assert.Equal(score.GetComponent<ScoreAnim>().color_Dic, score.transform.GetChild(0).GetComponent<Text>().color);
        Assert.True(score.transform.localScale.x < 1f && GameObject.Find("PowerDownSound").GetComponent<AudioSource>().isPlaying);
        // A vortex adds 10 and changes the camera's vortex angle and the music pitch. A flipper
        // adds 30 and rolls the camera with motion blur. After 0.6 seconds the camera is upside
        // down at 180 degrees with colour correction on.
        Assert.Equal(10, SweepDelta(r, "PowerUpVortex"));
        r.Wait(0.2f);
        Assert.NotEqual(0f, cam.GetComponent<UnityStandardAssets.ImageEffects.Vortex>().angle);
        Assert.NotEqual(1f, r.G().Music.transform.GetChild(0).GetComponent<AudioSource>().pitch);
        Assert.Equal(30, SweepDelta(r, "PowerUpFlipper"));
        r.Wait(0.1f);
        Assert.True(cam.transform.localEulerAngles.z > 0f && cam.GetComponent<MotionBlur>().enabled);
        r.Wait(0.5f);
        Assert.True(cam.GetComponent<ColorCorrectionCurves>().enabled);
        Assert.Equal(180f, cam.transform.localEulerAngles.z, 1);
    }

    [Fact]
    public void Job09_Difficulty_EveryTenFasterAndShorterEveryTwentyBackground() {
        Runner r = Play.Run();
        PlayerController pc = r.PC();
        // Ten points raise the absolute rotation speed from the 2.5 seen in Job12 to 2.8 and set
        // the swinger death time to 2.75.
        for (int i = 0; i < 10; i++) r.Sweep();
        Assert.Equal(2.8f, Mathf.Abs(pc.rotation_Vel), 3);
        Assert.Equal(2.75f, pc.swinger_Death_Time, 3);
        BackgroundControl background = r.G().Camera.GetComponent<BackgroundControl>();
        Assert.Equal(background.color_List[0], r.G().Camera.backgroundColor);
        // Twenty points move the camera background to the second colour of color_List. Going back
        // to the menu and playing again resets it and clears the obstacles.
        for (int i = 0; i < 10; i++) r.Sweep();
        Assert.Equal(background.color_List[1], r.G().Camera.backgroundColor);
        r.Do("key escape");
        r.Do("press play");
        Assert.Equal(background.color_List[0], r.G().Camera.backgroundColor);
        Assert.Equal(0, GameObject.Find("Obstacles").transform.childCount);
        // score_Temp is forced to 10 before each of ten frames, driving many difficulty steps at
        // once; afterwards the speed is expected at 4 and the death time at 1.5.
        for (int i = 0; i < 10; i++, r.Wait(0.02f)) pc.score_Temp = 10;
        Assert.Equal(4f, Mathf.Abs(pc.rotation_Vel), 3);
        Assert.Equal(1.5f, pc.swinger_Death_Time, 3);
    }

    [Fact]
    public void Job10_SwingerSpawning_FillsToMaxApartWithCurrentDeathTime() {
        Runner r = Play.Run();
        r.FinishTutorial();
        r.Wait(0.04f);
        Transform list = GameObject.Find("Swingers").transform;
        Assert.Equal(12, list.childCount);
        // The three new swingers, indices 9 to 11 after the nine placed at start, carry the
        // current death time and stand at least 2 from every other swinger. Each also has a spawn
        // animation within 1e-3 of its position.
        for (int i = 9; i < 12; i++) {
            Transform swinger = list.GetChild(i);
            Assert.Equal(r.PC().swinger_Death_Time, swinger.GetComponent<DestroyAfterClick>().death_Time);
            for (int k = 0; k < 12; k++)
                if (k != i) Assert.True(Vector3.Distance(swinger.position, list.GetChild(k).position) >= 2f);
            Assert.Contains(Engine.Objects, o => o.name == "SpawnAnim(Clone)" && Vector3.Distance(o.transform.position, swinger.position) < 1e-3f);
        }
    }

    [Fact]
    public void Job11_Obstacles_PlacedShownRemovedAndDeadly() {
        // tutNumNotDone 3 leaves only the Cross tutorial, the fourth in the order Job07 records,
        // to be shown.
        Runner r = Play.Run("{\"highScore\":0,\"tutNumNotDone\":3}");
        GameObject list = GameObject.Find("Obstacles");
        // No obstacle exists after nine sweeps. The tenth places one with its collider off and
        // child 0 hidden, and the next sweep arms it and shows child 1.
        for (int i = 0; i < 9; i++) r.Sweep();
        Assert.Equal(0, list.transform.childCount);
        r.Sweep();
        Assert.Equal(new[] { "Cross" }, Play.Resumed);
        GameObject obstacle = list.transform.GetChild(0).gameObject;
        Assert.False(obstacle.GetComponent<Collider2D>().enabled || obstacle.transform.GetChild(0).gameObject.activeSelf);
        r.Sweep();
        Assert.True(obstacle.GetComponent<Collider2D>().enabled && obstacle.transform.GetChild(1).gameObject.activeSelf);
        // Four more sweeps remove it. After five further sweeps a new one exists, and one sweep
        // later it is armed, so moving it onto the player kills within two frames.
        for (int i = 0; i < 4; i++) r.Sweep();
        Assert.True(obstacle == null);
        for (int i = 0; i < 5; i++) r.Sweep();
        obstacle = list.transform.GetChild(0).gameObject;
        r.Sweep();
        obstacle.transform.position = r.PC().player.transform.position;
        r.Wait(0.04f);
        Assert.True(r.PC().player == null);
        r.Wait(1.6f);
        Assert.Equal(StateControl.State.End, r.State());
    }

    [Fact]
    public void Job12_BoundaryAndWalls_BoundaryKillsBounceSpeedsUpSecondBounceKills() {
        Runner r = Play.Run();
        // A first wall bounce multiplies the speed by 1.5, from 2.5 to 3.75, and shows the bounce
        // effect; both revert within 1.6 seconds.
        r.MoveOntoPlayer("WallLeft");
        Assert.Equal(3.75f, r.PC().rotation_Vel, 3);
        Assert.True(r.G().Bounce_Effect.activeSelf);
        r.Wait(1.6f);
        Assert.Equal(2.5f, r.PC().rotation_Vel, 3);
        Assert.False(r.G().Bounce_Effect.activeSelf);
        // The player survives the right wall, but touching the left wall again kills.
        r.MoveOntoPlayer("WallRight");
        Assert.NotNull(r.PC().player);
        r.MoveOntoPlayer("WallLeft");
        Assert.True(r.PC().player == null);
        r.Wait(1.6f);
        Assert.Equal(StateControl.State.End, r.State());
        r.Do("press replay");
        GameObject.Find("BoundaryTop").transform.position = r.PC().player.transform.position + new Vector3(-7f, 0f, 0f);
        r.Wait(0.04f);
        Assert.True(r.PC().player == null, "the boundary reaches past the walls");
    }

    [Fact]
    public void Job13_TutorialInPlay_PausesShowsPlayAfterDelayThenCountsDown() {
        Runner r = Play.Run();
        r.ReachSwingerTutorial();
        Assert.Equal("Swinger", r.TutorialShown().name);
        Assert.Equal(0f, Time.timeScale);
        // The ok button stays hidden at first and Do reports that. After 1.5 seconds it can be
        // pressed, which starts a three-second countdown from "3" and then restores time scale 1.
        Assert.Equal("the button ok is not shown", r.Do("press ok"));
        r.Wait(1.5f);
        Assert.Equal("pressed ok", r.Do("press ok"));
        Assert.Equal(StateControl.State.Countdown, r.State());
        Assert.Equal("3", Play.Text(r.G().Countdown));
        r.Wait(3.1f);
        Assert.Equal(StateControl.State.Playing, r.State());
        Assert.Equal(1f, Time.timeScale);
    }

    [Fact]
    public void Job14_Pause_FreezesAndResumesAfterCountdown() {
        Runner r = Play.Run();
        // Pause holds the player still through a second of waiting, and pausing again resumes
        // through a countdown rather than at once.
        r.Do("press pause");
        Assert.Equal(StateControl.State.Paused, r.State());
        Vector3 at = r.PC().player.transform.position;
        r.Wait(1f);
        Assert.Equal(at, r.PC().player.transform.position);
        r.Do("press pause");
        Assert.Equal(StateControl.State.Countdown, r.State());
        r.Wait(3.1f);
        Assert.Equal(StateControl.State.Playing, r.State());
        Assert.Equal(1f, Time.timeScale);
        // freeze toggles the time scale directly between 1 and 0.
        r.Do("press freeze");
        Assert.Equal(0f, Time.timeScale);
        r.Do("press freeze");
        Assert.Equal(1f, Time.timeScale);
    }

    [Fact]
    public void Job15_Mute_TogglesEverySourceAndBothButtons() {
        Runner r = Play.Game();
        // Mute reaches both the music track and the warning sound, and the button sprite stays
        // SoundOff after play starts.
        r.Do("press mute");
        AudioSource track = r.G().Music.transform.GetChild(0).GetComponent<AudioSource>();
        Assert.True(track.mute && r.G().Warning_Sound.mute);
        Assert.Equal("SoundOff", GameObject.Find("MuteButton").GetComponent<Image>().sprite.name);
        r.Do("press play");
        r.Do("press tutorial-play");
        Assert.Equal("SoundOff", GameObject.Find("MuteButton").GetComponent<Image>().sprite.name);
        r.Do("press mute");
        Assert.False(track.mute || r.G().Warning_Sound.mute);
        Assert.Equal("SoundOn", GameObject.Find("MuteButton").GetComponent<Image>().sprite.name);
    }

    [Fact]
    public void Job16_Ads_BannerAtStartGameOverAdAfterPause() {
        Runner r = Play.Game(Play.TutorialDone);
        // The banner is placed at the bottom at start, and video, interstitial and rewarded ads
        // report available only after play is pressed.
        Assert.Equal("bottom", HZBannerAd.position);
        Assert.False(HZVideoAd.IsAvailable());
        r.Do("press play");
        Assert.True(HZVideoAd.IsAvailable() && HZInterstitialAd.IsAvailable() && HZIncentivizedAd.IsAvailable());
        // The first crash shows no ad. After 61 seconds of waiting the next crash shows a video,
        // and once a video has been shown the following crash shows an interstitial instead.
        r.Crash();
        Assert.Empty(HeyzapAds.shown);
        r.Wait(61f);
        r.Do("press replay");
        r.Crash();
        Assert.Equal(new[] { "video" }, HeyzapAds.shown);
        r.Wait(61f);
        r.Do("press replay");
        HZVideoAd.Show();
        r.Crash();
        Assert.Equal("interstitial", HeyzapAds.shown.Last());
    }

    [Fact]
    public void Job17_Continue_CompletedRewardedAdContinuesTheRun() {
        Runner r = Play.Game(Play.TutorialsAllSeen);
        r.Wait(61f);
        r.Do("press play");
        // Once a continue is earned, the button opens the rewarded ad. Its completion resumes play
        // with a score of 5, a new player on a start swinger at the origin and no obstacles.
        // Unlike the first start swinger, this one dies within 3.1 seconds.
        r.EarnContinue();
        Assert.True(r.G().Continue_Button.activeSelf);
        r.Do("press continue");
        Assert.Equal("incentivized", HeyzapAds.onScreen);
        r.Do("ad complete");
        Assert.Equal(StateControl.State.Playing, r.State());
        Assert.Equal(5, r.PC().score_Current);
        Assert.NotNull(r.PC().player);
        Assert.Equal(Vector3.zero, r.PC().swinger_Current.transform.position);
        Assert.Equal(0, GameObject.Find("Obstacles").transform.childCount);
        GameObject swinger = r.PC().swinger_Current;
        r.Wait(3.1f);
        Assert.True(swinger == null, "the continued start swinger is mortal");
    }

    [Fact]
    public void Job18_BackKey_MenuFromPlayQuitFromStart() {
        Runner r = Play.Run();
        r.ReachSwingerTutorial();
        // Escape during a tutorial returns to the menu and closes the tutorial; escape on the menu
        // requests quit.
        r.Do("key escape");
        Assert.Equal(StateControl.State.Start, r.State());
        Assert.Null(r.TutorialShown());
        Assert.False(Application.quitRequested);
        r.Do("key escape");
        Assert.True(Application.quitRequested);
    }

    [Fact]
    public void Job19_SavedData_ReadBackAtNextStart() {
        Runner r = Play.Run();
        r.Sweep();
        r.Sweep();
        // The crash saves the high score of 2, and a new Runner on the same persistent data path
        // reads it back. Play then starts the run directly, without the start tutorial that Job02
        // sees.
        r.Crash();
        Assert.Equal("{\"highScore\":2,\"tutNumNotDone\":0}", r.Saved());
        r = Runner.Start("game", Application.persistentDataPath, 1);
        Assert.Equal("2", Play.ChildText("HighScore"));
        r.Do("press play");
        Assert.Equal(StateControl.State.Playing, r.State());
    }

    [Fact]
    public void Job20_ScreenFit_LetterboxesATallScreenPillarboxesAWideOne() {
        Runner r = Play.Game();
        Assert.Equal(1f, r.G().Camera.rect.height, 3);
        // Both screens fit a target aspect of about 0.588. 1080 × 2340 has aspect 0.4615, so the
        // height is 0.4615 / 0.588 = 0.785 and y = (1 − 0.785) / 2 = 0.108. A square screen has
        // aspect 1, so the width is 0.588 and x = (1 − 0.588) / 2 = 0.206.
        r = Runner.Start("game", Application.persistentDataPath, 1, 1080, 2340);
        Assert.Equal(StateControl.State.Start, r.State());
        Assert.Equal(1f, r.G().Camera.rect.width, 3);
        Assert.Equal(0.785f, r.G().Camera.rect.height, 3);
        Assert.Equal(0.108f, r.G().Camera.rect.y, 3);
        r = Runner.Start("game", Application.persistentDataPath, 1, 1020, 1020);
        Assert.Equal(0.588f, r.G().Camera.rect.width, 3);
        Assert.Equal(0.206f, r.G().Camera.rect.x, 3);
    }

    [Fact]
    public void Job21_Cursor_HiddenFollowsAndClickPulses() {
        Runner r = Play.Run();
        // In play the system cursor is hidden and confined. The game's cursor object follows the
        // tap, gains a ClickAnim clone as child 1 and shrinks the finger below 0.3 within a tenth
        // of a second.
        Assert.False(UnityEngine.Cursor.visible);
        Assert.Equal(CursorLockMode.Confined, UnityEngine.Cursor.lockState);
        r.Tap(1f, 2f);
        Assert.Equal(1f, r.G().Cursor_Object.transform.position.x, 3);
        Assert.Equal(2f, r.G().Cursor_Object.transform.position.y, 3);
        Assert.Equal("ClickAnim(Clone)", r.G().Cursor_Object.transform.GetChild(1).name);
        r.Wait(0.1f);
        Assert.True(r.G().Finger.transform.localScale.x < 0.3f);
    }

    [Fact]
    public void Job22_SmallEffects_RotateDestroyAndFlash() {
        Runner r = Play.Run();
        r.Wait(0.5f);
        // The power-up spins at 90 degrees per second from time zero, compared modulo 360 to one
        // decimal.
        Assert.Equal(Time.time * 90f % 360f, Play.Child(GameObject.Find("PowerUps"), "PowerUp").transform.localEulerAngles.z, 1);
        r.Sweep();
        // The pickup animation is gone within 0.6 seconds. Once a swinger starts warning, the
        // alpha of WarningFill changes from one tenth of a second to the next.
        GameObject anim = GameObject.Find("PickUpAnim(Clone)");
        r.Wait(0.6f);
        Assert.True(anim == null);
        r.FinishTutorial();
        r.Wait(1.6f);
        SpriteRenderer fill = GameObject.Find("WarningFill").GetComponent<SpriteRenderer>();
        float alpha = fill.color.a;
        r.Wait(0.1f);
        Assert.NotEqual(alpha, fill.color.a);
    }
}
