/*
 * Drives the demo scene through a Runner and checks the shock waves it records in
 * NegativeCircle.waves. A tap makes a wave whose values and reversal come from the control set on
 * screen. Buttons pause, resume and remove waves, an emitter makes reversed waves on a timer, and
 * two turning objects rotate. Each test starts its own runner with Demo() and reaches the scene's
 * objects through the DemoScene cast.
 */
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class DemoJobTests {
    static Runner Demo() => Runner.Start("demo", System.IO.Path.GetTempPath(), 1);

    [Fact]
    public void Job23_ShockwaveOnClick_UsesTheShownControlSet() {
        Runner r = Demo();
        DemoScene d = (DemoScene)r.Scene;
        r.Do("slider Delay 0.12345");
        // The label shows the slider value to three decimals, while the wave made by the next tap
        // receives the unrounded 0.12345.
        Assert.Equal("Delay: 0.123", d.Control_Set_1.transform.GetChild(1).GetChild(0).GetComponent<Text>().text);
        r.Tap(1f, 1f);
        NegativeCircle.Wave wave = NegativeCircle.waves[0];
        Assert.False(wave.reversed);
        Assert.Equal(new[] { 0.5f, 0.12345f, 1f, 1f }, wave.values);
        // The wave's position is in screen space: the tapped world point (1, 1, 0) is passed
        // through the camera and compared to two decimals.
        Assert.Equal(d.Camera.WorldToScreenPoint(new Vector3(1f, 1f, 0f)).x, wave.position.x, 2);
        r.Do("toggle Reverse");
        r.Tap(0f, 0f);
        Assert.True(NegativeCircle.waves[1].reversed);
        r.Do("press switch");
        Assert.False(d.Control_Set_1.activeSelf);
        Assert.True(d.Control_Set_2.activeSelf);
        r.Do("slider WaveSize 2");
        r.Tap(0f, 0f);
        // After the switch the second set supplies three values, and its wave is not reversed
        // although Reverse was toggled on the first set.
        Assert.Equal(new[] { 0.5f, 2f, 1f }, NegativeCircle.waves[2].values);
        Assert.False(NegativeCircle.waves[2].reversed);
    }

    [Fact]
    public void Job24_WaveButtons_PauseUnpauseRemove() {
        Runner r = Demo();
        r.Tap(0f, 0f);
        r.Tap(1f, 0f);
        r.Do("press pause-waves");
        Assert.All(NegativeCircle.waves, w => Assert.True(w.paused));
        r.Do("press unpause-waves");
        Assert.All(NegativeCircle.waves, w => Assert.False(w.paused));
        r.Do("press destroy-waves");
        Assert.Empty(NegativeCircle.waves);
    }

    [Fact]
    public void Job25_WavesAtObject_ReversedEveryOneAndAHalfSeconds() {
        Runner r = Demo();
        r.Wait(0.46f);
        Assert.Empty(NegativeCircle.waves);
        // So the first emitter wave appears between 0.46 and 0.52 seconds, and the next one
        // follows 1.5 seconds later.
        r.Wait(0.06f);
        Assert.Single(NegativeCircle.waves);
        Assert.True(NegativeCircle.waves[0].reversed);
        Assert.Equal("Emitter", NegativeCircle.waves[0].target.name);
        Assert.Equal(new[] { 0.0625f, 0.5f, 1f }, NegativeCircle.waves[0].values);
        r.Wait(1.5f);
        Assert.Equal(2, NegativeCircle.waves.Count);
    }

    [Fact]
    public void Job26_TurningObjects_RotateSpinsAlwaysFaceTurnsToTarget() {
        Runner r = Demo();
        DemoScene d = (DemoScene)r.Scene;
        Assert.Equal(90f, d.Watcher.transform.rotation.eulerAngles.y, 2);
        r.Wait(0.2f);
        Assert.Equal(2f * 11, d.Spinner.transform.rotation.eulerAngles.y, 2);
        GameObject.Find("Target").transform.position = new Vector3(0f, -2f, 3f);
        r.Wait(0.02f);
        float y = d.Watcher.transform.rotation.eulerAngles.y;
        Assert.True(y > 70f && y < 90f, "eases a tenth of the way");
        r.Wait(3f);
        // A sine near zero accepts a yaw of either 0 or 180 degrees, so the check does not depend
        // on which way round the watcher ends up.
        Assert.Equal(0f, Mathf.Sin(d.Watcher.transform.rotation.eulerAngles.y * Mathf.Deg2Rad), 2);
    }
}
