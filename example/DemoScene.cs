/*
 * Builds the shockwave demo's objects and lets typed commands move its sliders and flip its
 * toggles. Build wires both control panels into one CreateNC_OnClick and then hides the second
 * panel. Command and Control act only on whichever panel Shown picks, so a name shared by both
 * panels reaches just the visible one. The four buttons are registered through the base class's
 * Button, so press reaches them by name. State reports the shared NegativeCircle.waves list and
 * the rotations of Spinner and Watcher.
 */
using System.Text;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The shockwave demo's scene: two control-set panels (set 2 hidden at start), the click spawner,
/// an object that emits waves, two turning objects and one that carries NegativeShader.
/// </summary>
public class DemoScene : Scene {
    public GameObject Control_Set_1, Control_Set_2, Spinner, Watcher;

    public override void Build() {
        GameObject cam = Obj("Main Camera", tag: "MainCamera");
        cam.transform.position = new Vector3(0f, 0f, -10f);
        Camera = Add<Camera>(cam);
        GameObject canvas = Obj("Canvas");
        Control_Set_1 = Obj("ControlSet1", canvas);
        Control_Set_2 = Obj("ControlSet2", canvas);
        GameObject controls = Obj("Controls");
        SwitchControls switcher = Add<SwitchControls>(controls, s => { s.ControlSet1 = Control_Set_1; s.ControlSet2 = Control_Set_2; });
        CreateNC_OnClick spawner = Add<CreateNC_OnClick>(controls, c => {
            // Both panels get a MaxRadius slider and a Reverse toggle under the same names, so a
            // command reaches the one on the panel now shown.
            c.MaxRadiusSlider_CS1 = Slider(Control_Set_1, "MaxRadius", 0.5f, out c.MaxRadiusText_CS1);
            c.DelaySlider_CS1 = Slider(Control_Set_1, "Delay", 1f, out c.DelayText_CS1);
            c.Speed1Slider_CS1 = Slider(Control_Set_1, "Speed1", 1f, out c.Speed1Text_CS1);
            c.Speed2Slider_CS1 = Slider(Control_Set_1, "Speed2", 1f, out c.Speed2Text_CS1);
            c.ReverseNSE_CS1 = Add<Toggle>(Obj("Reverse", Control_Set_1));
            c.MaxRadiusSlider_CS2 = Slider(Control_Set_2, "MaxRadius", 0.5f, out c.MaxRadiusText_CS2);
            c.WaveSizeSlider_CS2 = Slider(Control_Set_2, "WaveSize", 1f, out c.WaveSizeText_CS2);
            c.SpeedSlider_CS2 = Slider(Control_Set_2, "Speed", 1f, out c.SpeedText_CS2);
            c.ReverseNSE_CS2 = Add<Toggle>(Obj("Reverse", Control_Set_2));
            c.switchControls = switcher;
        });
        // This runs after the spawner's lambda, which Add invokes at once, so set 2 starts hidden
        // with its controls already built and wired.
        Control_Set_2.SetActive(false);
        GameObject buttons = Obj("Buttons", canvas);
        Button("switch", Label("SwitchButton", buttons, "Switch"), switcher.Switch);
        Button("pause-waves", Label("PauseButton", buttons, "Pause"), spawner.PauseShockWaves);
        Button("unpause-waves", Label("UnpauseButton", buttons, "Unpause"), spawner.UnPauseShockWaves);
        Button("destroy-waves", Label("DestroyButton", buttons, "Destroy all"), spawner.DestoryAll);
        Add<CreateNC_AtGameObject>(Obj("Emitter", null, 2f, 2f));
        Spinner = Obj("Spinner", null, -2f, 0f);
        Add<Rotate>(Spinner, r => r.speed = 2f);
        GameObject target = Obj("Target", null, 3f, -2f);
        Watcher = Obj("Watcher", null, 0f, -2f);
        Add<AlwaysFace>(Watcher, a => { a.Target = target; a.Speed = 5f; });
        Add<NegativeShader>(Obj("Shaded", null, -2f, 2f));
    }

    /// <summary>
    /// The Slider sits on a child of the panel named after the control, and its Text on a
    /// grandchild named Label, so Control finds the slider by the control's name.
    /// </summary>
    static Slider Slider(GameObject panel, string name, float value, out Text text) {
        GameObject go = Obj(name, panel);
        text = Add<Text>(Obj("Label", go));
        return Add<Slider>(go, s => s.value = value);
    }

    /// <summary>
    /// If set 1 is not active in the hierarchy, set 2 is returned even when it is hidden too.
    /// </summary>
    GameObject Shown() => Control_Set_1.activeInHierarchy ? Control_Set_1 : Control_Set_2;

    /// <summary>
    /// Only direct children of the shown panel are searched; the first child with a matching name
    /// wins, and null means none matched.
    /// </summary>
    GameObject Control(string name) {
        Transform panel = Shown().transform;
        for (int i = 0; i < panel.childCount; i++)
            if (panel.GetChild(i).name == name) return panel.GetChild(i).gameObject;
        return null;
    }

    public override string Command(string[] w) {
        // For example, "slider Delay 0.3" with set 2 shown finds no Delay child and returns the
        // "no slider" reply naming ControlSet2. A missing name or value makes w[1] or w[2] throw
        // IndexOutOfRangeException, which Runner.Do turns into its "missing value" reply.
        if (w[0] == "slider" || w[0] == "toggle") {
            GameObject control = Control(w[1]);
            // The word must match the component: "slider Reverse 0.5" finds the toggle, but it has
            // no Slider, so it falls to the error reply.
            if (w[0] == "slider" && control?.GetComponent<Slider>() != null) {
                control.GetComponent<Slider>().value = float.Parse(w[2], System.Globalization.CultureInfo.InvariantCulture);
            } else if (w[0] == "toggle" && control?.GetComponent<Toggle>() != null) {
                // A toggle command takes no value and inverts isOn each time it runs.
                control.GetComponent<Toggle>().isOn = !control.GetComponent<Toggle>().isOn;
            } else {
                return "no " + w[0] + " " + w[1] + " on the panel shown (" + Shown().name + ")";
            }
            Engine.Step();
            return w[0] + " " + w[1] + " set";
        }
        // Any other first word returns null, and Runner.Do then answers "unknown command".
        return null;
    }

    public override string State() {
        StringBuilder sb = new StringBuilder();
        sb.AppendLine("waves: " + NegativeCircle.waves.Count);
        // A wave tied to a target is named by that target; otherwise it is shown by its position,
        // marked "(screen)" when screenPosition is set.
        foreach (NegativeCircle.Wave wave in NegativeCircle.waves)
            sb.AppendLine("  " + (wave.reversed ? "reversed" : "started") + " at " + (wave.target != null ? wave.target.name : wave.position + (wave.screenPosition ? " (screen)" : ""))
                + ", values " + string.Join(" ", System.Array.ConvertAll(wave.values, F)) + (wave.paused ? ", paused" : ", running"));
        sb.Append("rotations: Spinner " + Spinner.transform.rotation + ", Watcher " + Watcher.transform.rotation);
        return sb.ToString();
    }
}
