using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Text;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// A scene built in code, as Unity would load it from the scene file, with the UI buttons a player can press.
/// </summary>
public abstract class Scene {
    public Camera Camera;
    readonly Dictionary<string, List<(GameObject shown, Action click)>> buttons = new Dictionary<string, List<(GameObject, Action)>>();

    public abstract void Build();
    /// <summary>The scene's own state, printed under the objects by show.</summary>
    public abstract string State();
    /// <summary>The scene's own commands; null when the command is not one of them.</summary>
    public virtual string Command(string[] words) => null;

    protected void Button(string name, GameObject shown, Action click) {
        if (!buttons.ContainsKey(name)) buttons[name] = new List<(GameObject, Action)>();
        buttons[name].Add((shown, click));
    }

    /// <summary>Clicks a button, only when it is shown.</summary>
    public bool Press(string name) {
        if (!buttons.TryGetValue(name, out var list)) return false;
        foreach ((GameObject shown, Action click) in list)
            if (shown.activeInHierarchy) { click(); return true; }
        return false;
    }

    protected static GameObject Obj(string name, GameObject parent = null, float x = 0f, float y = 0f, string tag = null, bool active = true) {
        GameObject go = new GameObject(name);
        if (tag != null) go.tag = tag;
        if (parent != null) go.transform.parent = parent.transform;
        go.transform.position = new Vector3(x, y, 0f);
        go.SetActive(active);
        return go;
    }

    protected static T Add<T>(GameObject go, Action<T> set = null) where T : Component, new() {
        T c = go.AddComponent<T>();
        set?.Invoke(c);
        return c;
    }

    protected static GameObject Label(string name, GameObject parent, string text, bool active = true) {
        GameObject go = Obj(name, parent, active: active);
        Add<Text>(go, t => t.text = text);
        return go;
    }

    protected static string F(float f) => f.ToString("0.###", CultureInfo.InvariantCulture);

    /// <summary>Each active object with its tag, position and text, indented under its parent.</summary>
    public string Screen() {
        StringBuilder sb = new StringBuilder();
        foreach (GameObject go in Engine.Objects)
            if (go.transform.parent == null) Print(go, 0, sb);
        return sb.ToString();
    }

    static void Print(GameObject go, int depth, StringBuilder sb) {
        if (!go.activeInHierarchy) return;
        sb.Append(new string(' ', depth * 2)).Append(go.name);
        if (go.tag != "Untagged") sb.Append(" [").Append(go.tag).Append(']');
        sb.Append(' ').Append(go.transform.position);
        string text = go.GetComponent<Text>()?.text ?? go.GetComponent<TextMesh>()?.text;
        if (!string.IsNullOrEmpty(text)) sb.Append(" \"").Append(text).Append('"');
        sb.AppendLine();
        for (int i = 0; i < go.transform.childCount; i++) Print(go.transform.GetChild(i).gameObject, depth + 1, sb);
    }
}

/// <summary>
/// Does the host's part: clears the stand-in, sets the device's screen, builds a scene, steps frames and turns typed commands into a player's input.
/// </summary>
public class Runner {
    public readonly Scene Scene;

    Runner(Scene scene) { Scene = scene; }

    public static Runner Start(string sceneName, string dataDir, int seed, int width = 600, int height = 1020) {
        Scene scene = sceneName == "game" ? new GameScene() : sceneName == "demo" ? new DemoScene() : null;
        if (scene == null) throw new ArgumentException("unknown scene: " + sceneName + " (game or demo)");
        Engine.Reset();
        PlayerDataStorage.player_Storage = null;
        UnityEngine.Random.InitState(seed);
        UnityEngine.Screen.width = width;
        UnityEngine.Screen.height = height;
        Application.platform = RuntimePlatform.Android;
        Directory.CreateDirectory(dataDir);
        Application.persistentDataPath = dataDir;
        scene.Build();
        Engine.Step();
        return new Runner(scene);
    }

    public void Wait(float seconds) {
        for (int i = (int)Math.Round(seconds / Engine.FrameTime); i > 0 && !Application.quitRequested; i--) Engine.Step();
    }

    public void Tap(float x, float y) {
        Vector3 screen = Scene.Camera.WorldToScreenPoint(new Vector3(x, y, 0f));
        Input.mousePosition = new Vector3(screen.x, screen.y, 0f);
        Input.Tap();
        Engine.Step();
    }

    /// <summary>Runs one command line and returns what it shows.</summary>
    public string Do(string line) {
        string[] w = line.Trim().Split(' ', StringSplitOptions.RemoveEmptyEntries);
        try {
            switch (w[0]) {
                case "wait": Wait(Num(w[1])); return "waited " + w[1] + " s";
                case "tap": Tap(Num(w[1]), Num(w[2])); return "tapped (" + w[1] + ", " + w[2] + ")";
                case "press":
                    if (!Scene.Press(w[1])) return "the button " + w[1] + " is not shown";
                    Engine.Step();
                    return "pressed " + w[1];
                case "show": return Scene.Screen() + Scene.State();
            }
            return Scene.Command(w) ?? "unknown command: " + line;
        } catch (IndexOutOfRangeException) {
            return "missing value: " + line;
        } catch (FormatException) {
            return "not a number: " + line;
        }
    }

    static float Num(string s) => float.Parse(s, CultureInfo.InvariantCulture);
}
