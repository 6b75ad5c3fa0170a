using System;
using System.Collections.Generic;
using System.IO;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>Starts the game as the example does and plays it as a player would.</summary>
static class Play {
    public const string TutorialDone = "{\"highScore\":0,\"tutNumNotDone\":0}";
    public const string TutorialsAllSeen = "{\"highScore\":0,\"tutNumNotDone\":5}";
    /// <summary>The tutorial panels resumed since the game started, in order.</summary>
    public static readonly List<string> Resumed = new List<string>();

    public static Runner Game(string saved = null) {
        string dir = Path.Combine(Path.GetTempPath(), "game-tests", Guid.NewGuid().ToString("N"));
        Directory.CreateDirectory(dir);
        if (saved != null) File.WriteAllText(Path.Combine(dir, "PlayerData.dat"), saved);
        Resumed.Clear();
        return Runner.Start("game", dir, 1);
    }

    /// <summary>A run started from the menu, the start tutorial already seen.</summary>
    public static Runner Run(string saved = TutorialDone) {
        Runner r = Game(saved);
        Assert.Equal("pressed play", r.Do("press play"));
        return r;
    }

    public static GameScene G(this Runner r) => (GameScene)r.Scene;
    public static PlayerController PC(this Runner r) => r.G().Player_Controller;
    public static StateControl.State State(this Runner r) => r.G().State_Control.state_Current;
    public static string Saved(this Runner r) => File.ReadAllText(Path.Combine(Application.persistentDataPath, "PlayerData.dat"));
    public static string Text(GameObject go) => go.GetComponent<Text>().text;
    public static string ChildText(string name) => Text(GameObject.Find(name).transform.GetChild(0).gameObject);

    public static GameObject Child(GameObject parent, string tag) {
        for (int i = 0; i < parent.transform.childCount; i++)
            if (parent.transform.GetChild(i).CompareTag(tag)) return parent.transform.GetChild(i).gameObject;
        return null;
    }

    public static GameObject TutorialShown(this Runner r) {
        Transform list = r.G().Tutorials.transform;
        for (int i = 0; i < list.childCount; i++) if (list.GetChild(i).gameObject.activeSelf) return list.GetChild(i).gameObject;
        return null;
    }

    /// <summary>Waits for the tutorial's play button, presses it and waits out the countdown.</summary>
    public static void Resume(this Runner r) {
        Resumed.Add(r.TutorialShown().name);
        r.Wait(1.6f);
        Assert.Equal("pressed ok", r.Do("press ok"));
        r.Wait(3.1f);
    }

    /// <summary>Brings the next pickup of the tag onto the collect line, as a swing would, until the line collects it.</summary>
    public static void Sweep(this Runner r, string tag = "PowerUp") {
        GameObject pickup = null;
        for (int i = 0; i < 300; i++) {
            if (r.TutorialShown() != null) r.Resume();
            if (pickup is null) pickup = Child(GameObject.Find("PowerUps"), tag);
            else if (pickup == null) break;
            if (!(pickup is null)) pickup.transform.position = GameObject.Find("CollectLine").transform.position;
            r.Wait(0.02f);
        }
        Assert.True(pickup == null, "the " + tag + " was not collected");
        if (r.TutorialShown() != null) r.Resume();
    }

    /// <summary>Collects the four tutorial power-ups; the swingers turn mortal.</summary>
    public static void FinishTutorial(this Runner r) {
        for (int i = 0; i < 4; i++) r.Sweep();
    }

    /// <summary>Scores the fifth point without resuming: the Swinger tutorial shows.</summary>
    public static void ReachSwingerTutorial(this Runner r) {
        r.FinishTutorial();
        r.Wait(0.04f);
        Child(GameObject.Find("PowerUps"), "PowerUp").transform.position = GameObject.Find("CollectLine").transform.position;
        r.Wait(0.04f);
    }

    /// <summary>Brings a scene object onto the player for a frame, then puts it back.</summary>
    public static void MoveOntoPlayer(this Runner r, string name) {
        GameObject go = GameObject.Find(name);
        Vector3 home = go.transform.position;
        go.transform.position = r.PC().player.transform.position;
        r.Wait(0.04f);
        go.transform.position = home;
        r.Wait(0.04f);
    }

    /// <summary>Ends the run on the top boundary and waits for the end screen.</summary>
    public static void Crash(this Runner r) {
        r.MoveOntoPlayer("BoundaryTop");
        r.Wait(1.6f);
        Assert.Equal(StateControl.State.End, r.State());
    }

    /// <summary>Scores the five points a continue needs, then ends the run.</summary>
    public static void EarnContinue(this Runner r) {
        for (int i = 0; i < 5; i++) r.Sweep();
        r.Crash();
    }
}
