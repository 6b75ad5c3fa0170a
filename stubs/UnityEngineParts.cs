// Stand-in for the rest of the UnityEngine that the game's scripts use: Time, Input, Screen, Cursor,
// Application, the orthographic Camera, 2D colliders, renderers, audio and JsonUtility. Plain holders
// of what the game sets; the host (example/) sets the input and reads the rest.
using System.Collections.Generic;
using System.Text.Json;

namespace UnityEngine {
    public static class Time {
        public static float time { get; private set; }
        public static float deltaTime { get; private set; }
        public static float realtimeSinceStartup { get; private set; }
        public static float timeScale { get; set; } = 1f;

        internal static void Reset() { time = 0f; deltaTime = 0f; realtimeSinceStartup = 0f; timeScale = 1f; }

        internal static void Advance(float frame) {
            deltaTime = frame * timeScale;
            time += deltaTime;
            realtimeSinceStartup += frame;
        }
    }

    public enum KeyCode { None, Escape }

    public enum CursorLockMode { None, Locked, Confined }

    public enum RuntimePlatform { WindowsEditor, Android, IPhonePlayer }

    public static class Input {
        static bool tapped;
        static readonly HashSet<KeyCode> held = new HashSet<KeyCode>();
        public static Vector3 mousePosition { get; set; }

        internal static void Reset() { tapped = false; held.Clear(); mousePosition = Vector3.zero; }
        internal static void EndFrame() { tapped = false; }

        /// <summary>Host: a tap at the current mouse position, seen in the next frame only.</summary>
        public static void Tap() { tapped = true; }
        /// <summary>Host: holds or releases a key.</summary>
        public static void Hold(KeyCode key, bool down) { if (down) held.Add(key); else held.Remove(key); }

        /// <summary>
        /// Only button 0 ever reports a press here; Unity also reports the right and middle
        /// buttons.
        /// </summary>
        public static bool GetMouseButtonDown(int button) => button == 0 && tapped;
        /// <summary>
        /// Any other button name gives false in this stub, unlike Unity, which throws for a name
        /// not set up in its input settings.
        /// </summary>
        public static bool GetButtonDown(string buttonName) => buttonName == "Fire1" && tapped;
        public static bool GetKey(KeyCode key) => held.Contains(key);
    }

    public static class Screen {
        /// <summary>
        /// Width and height can be set here; in Unity they are read-only.
        /// </summary>
        public static int width { get; set; } = 600;
        public static int height { get; set; } = 1020;
    }

    public static class Cursor {
        public static bool visible { get; set; } = true;
        public static CursorLockMode lockState { get; set; }
    }

    public static class Application {
        public static RuntimePlatform platform { get; set; }
        public static string persistentDataPath { get; set; } = ".";
        /// <summary>Host: true once the game has called Quit.</summary>
        public static bool quitRequested { get; private set; }
        public static void Quit() { quitRequested = true; }
        internal static void Reset() { quitRequested = false; }
    }

    public class Camera : Behaviour {
        public float orthographicSize = 5f;
        public Rect rect = new Rect(0f, 0f, 1f, 1f);
        public Color backgroundColor;

        // The camera looks along its local z; the screen maps onto its viewport rect.
        public Vector3 ScreenToWorldPoint(Vector3 screen) {
            float px = rect.x * Screen.width, py = rect.y * Screen.height, pw = rect.width * Screen.width, ph = rect.height * Screen.height;
            Vector3 local = new Vector3(((screen.x - px) / pw * 2f - 1f) * orthographicSize * pw / ph, ((screen.y - py) / ph * 2f - 1f) * orthographicSize, screen.z);
            return transform.position + transform.rotation * local;
        }

        public Vector3 WorldToScreenPoint(Vector3 world) {
            float px = rect.x * Screen.width, py = rect.y * Screen.height, pw = rect.width * Screen.width, ph = rect.height * Screen.height;
            Vector3 local = Quaternion.Inverse(transform.rotation) * (world - transform.position);
            return new Vector3(px + (local.x / (orthographicSize * pw / ph) + 1f) / 2f * pw, py + (local.y / orthographicSize + 1f) / 2f * ph, local.z);
        }
    }

    public abstract class Collider2D : Behaviour {
        public bool isTrigger;
        /// <summary>The collider as a segment with a radius, in world units.</summary>
        internal abstract void Shape(out Vector2 from, out Vector2 to, out float radius);
    }

    public class CircleCollider2D : Collider2D {
        public float radius = 0.5f;
        internal override void Shape(out Vector2 from, out Vector2 to, out float r) {
            Vector3 s = transform.lossyScale;
            from = to = transform.position;
            r = radius * System.Math.Max(System.Math.Abs(s.x), System.Math.Abs(s.y));
        }
    }

    // Upright: long along the object's local y, turned with the object.
    public class CapsuleCollider2D : Collider2D {
        public Vector2 size = new Vector2(1f, 1f);
        internal override void Shape(out Vector2 from, out Vector2 to, out float r) {
            Vector3 s = transform.lossyScale;
            float w = size.x * System.Math.Abs(s.x), h = size.y * System.Math.Abs(s.y);
            r = w / 2f;
            Vector3 half = transform.rotation * new Vector3(0f, System.Math.Max(0f, h / 2f - r), 0f);
            from = transform.position - half;
            to = transform.position + half;
        }
    }

    public class Sprite : Object { }

    public class SpriteRenderer : Behaviour {
        public Color color = Color.white;
        public Sprite sprite;
    }

    public class MeshRenderer : Behaviour {
        public int sortingOrder;
        public string sortingLayerName = "Default";
    }

    public class TextMesh : Component {
        public string text = "";
    }

    public class LineRenderer : Behaviour {
        Vector3[] positions = new Vector3[2];
        public void SetPosition(int index, Vector3 position) { positions[index] = position; }
        public Vector3 GetPosition(int index) => positions[index];
    }

    public class AudioClip : Object { }

    public class AudioSource : Behaviour {
        public float volume = 1f;
        public float pitch = 1f;
        public bool mute;
        public int timeSamples;
        public AudioClip lastClip;
        public bool isPlaying { get; private set; }
        public void Play() { isPlaying = true; }
        public void PlayOneShot(AudioClip clip, float volumeScale) { lastClip = clip; isPlaying = true; }
    }

    public static class AudioListener {
        public static float volume { get; set; } = 1f;
    }

    // Hands on to System.Text.Json over public fields.
    public static class JsonUtility {
        static readonly JsonSerializerOptions options = new JsonSerializerOptions { IncludeFields = true };
        /// <summary>
        /// Public properties are written too, which Unity's JsonUtility leaves out.
        /// </summary>
        public static string ToJson(object obj) => JsonSerializer.Serialize(obj, obj.GetType(), options);
        public static T FromJson<T>(string json) => JsonSerializer.Deserialize<T>(json, options);
    }
}
