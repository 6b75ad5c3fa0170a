// Stand-in for the NegativeCircle shockwave effect: nothing is drawn. Each wave the demo starts or
// reverses is recorded (where, which values, paused or not) in a list the host reads.
using System.Collections.Generic;
using UnityEngine;

public class NegativeCircle {
    public class Wave {
        public Vector3 position;
        public GameObject target;
        public bool screenPosition;
        public bool reversed;
        public float[] values;
        public bool paused;
    }

    static NegativeCircle instance;
    /// <summary>Host: the waves running or paused.</summary>
    public static readonly List<Wave> waves = new List<Wave>();

    public static NegativeCircle Get() => instance ??= new NegativeCircle();

    void Add(Vector3 position, GameObject target, bool screenPosition, bool reversed, params float[] values) =>
        waves.Add(new Wave { position = position, target = target, screenPosition = screenPosition, reversed = reversed, values = values });

    public void StartIt(Vector3 position, bool screenPosition, float maxRadius, float delay, float speed1, float speed2) => Add(position, null, screenPosition, false, maxRadius, delay, speed1, speed2);
    public void StartIt(Vector3 position, bool screenPosition, float maxRadius, float waveSize, float speed) => Add(position, null, screenPosition, false, maxRadius, waveSize, speed);
    public void ReverseIt(Vector3 position, bool screenPosition, float maxRadius, float delay, float speed1, float speed2) => Add(position, null, screenPosition, true, maxRadius, delay, speed1, speed2);
    public void ReverseIt(Vector3 position, bool screenPosition, float maxRadius, float waveSize, float speed) => Add(position, null, screenPosition, true, maxRadius, waveSize, speed);
    public void ReverseIt(GameObject target, float maxRadius, float delay, float speed) => Add(target.transform.position, target, false, true, maxRadius, delay, speed);

    public static void AllPause() { foreach (Wave w in waves) w.paused = true; }
    public static void AllUnPause() { foreach (Wave w in waves) w.paused = false; }
    public static void DestoryAll() { waves.Clear(); }

    internal static void Reset() { waves.Clear(); instance = null; }
}
