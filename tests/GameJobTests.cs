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
        Assert.Null(GameObject.Find("InGameUI"));
    }

    [Fact]
    public void Job02_Play_FirstShowsStartTutorialThenStartsRun() {
        Runner r = Play.Game();
        r.Do("press play");
        Assert.Equal(StateControl.State.Tutorial, r.State());
        Assert.NotNull(GameObject.Find("StartTutorial"));
        Assert.Equal("{\"highScore\":0,\"tutNumNotDone\":0}", r.Saved());
        Assert.Equal("pressed tutorial-play", r.Do("press tutorial-play"));
        Assert.Equal(StateControl.State.Playing, r.State());
        Assert.Equal(1f, Time.timeScale);
        Assert.True(r.G().Music.activeSelf && GameObject.Find("InGameUI") != null);
        Assert.Equal(9, GameObject.Find("Swingers").transform.childCount);
        Assert.Equal(new Vector3(0f, 1.2f, 0f), Play.Child(GameObject.Find("PowerUps"), "PowerUp").transform.position);
        GameObject start = r.PC().swinger_Current;
        r.Wait(5f);
        Assert.True(start == r.PC().swinger_Current && start != null, "the start swinger is immortal");
    }

    [Fact]
    public void Job03_SwingAndTap_CirclesGrabsAndFlips() {
        Runner r = Play.Run();
        r.Wait(0.5f);
        PlayerController pc = r.PC();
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
        Assert.Equal(radius, Vector3.Distance(pc.player.transform.position, target.transform.position), 2);
    }

    [Fact]
    public void Job04_SwingerDeath_WarnsThenPlayerFliesOffAndEndScreenOpens() {
        Runner r = Play.Run();
        r.FinishTutorial();
        GameObject swinger = r.PC().swinger_Current;
        r.Wait(1.6f);
        Assert.Equal(255f, swinger.transform.GetChild(1).GetComponent<SpriteRenderer>().color.r);
        Assert.Contains(swinger.transform.GetChild(0).GetComponent<TextMesh>().text, new[] { "1", "2", "3" });
        Assert.True(swinger.transform.GetChild(0).gameObject.activeSelf);
        if (r.TutorialShown() != null) r.Resume();
        r.Wait(1.5f);
        Assert.True(swinger == null && r.PC().player == null);
        Assert.NotNull(GameObject.Find("FlyOffAnim(Clone)"));
        Assert.NotNull(r.G().Death_Sound.lastClip);
        Assert.False(r.G().Music.activeSelf);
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
        for (int i = 0; i < 60; i++, r.Wait(0.02f)) { shown |= r.G().New_High_Score.activeSelf; hidden |= !r.G().New_High_Score.activeSelf; }
        Assert.True(shown && hidden);
        Assert.NotEqual(alpha, r.G().Continue_Button.GetComponent<Image>().color.a);
        r.Do("press replay");
        Assert.Equal(StateControl.State.Playing, r.State());
    }

    static void Hop(Runner r, float x, float y) {
        Vector3 target = new Vector3(x, y, 0f);
        PlayerController pc = r.PC();
        float closest = Mathf.Abs(Vector3.Distance(pc.swinger_Current.transform.position, target) - Vector3.Distance(pc.swinger_Current.transform.position, pc.player.transform.position));
        for (int i = 0; i < 500 && Vector3.Distance(pc.player.transform.position, target) > closest + 0.1f; i++) r.Wait(0.02f);
        r.Tap(x, y);
    }

    static void WaitScore(Runner r, int score) {
        for (int i = 0; i < 400 && r.PC().score_Current < score; i++) {
            if (r.TutorialShown() != null) r.Resume();
            r.Wait(0.02f);
        }
        Assert.Equal(score, r.PC().score_Current);
    }

    [Fact]
    public void Job06_TutorialPowerUps_FourSweepsEndImmortalityAndStartSpawning() {
        Runner r = Play.Run();
        WaitScore(r, 1);
        Assert.Equal(new Vector3(1f, 3f, 0f), Play.Child(GameObject.Find("PowerUps"), "PowerUp").transform.position);
        Hop(r, 0f, 3f);
        WaitScore(r, 2);
        Hop(r, -2.6f, 4.5f);
        WaitScore(r, 3);
        if (r.TutorialShown() != null) r.Resume();
        Hop(r, -2.6f, 1.5f);
        WaitScore(r, 4);
        Assert.True(r.G().Swingers.create_Allowed && r.G().Power_Ups.spawn_Allowed);
        r.Wait(0.04f);
        Assert.Equal(12, GameObject.Find("Swingers").transform.childCount);
        Assert.NotNull(Play.Child(GameObject.Find("PowerUps"), "PowerUp"));
        GameObject swinger = r.PC().swinger_Current;
        r.Wait(3.1f);
        Assert.True(swinger == null, "the grabbed swinger is mortal now");
    }
}
