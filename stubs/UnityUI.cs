// Stand-in for Unity's UI (UnityEngine.UI) and the standard image effects
// (UnityStandardAssets.ImageEffects): plain holders of the values the game sets, nothing is drawn.
namespace UnityEngine.UI {
    public class Text : Behaviour {
        public string text = "";
        public Color color = Color.white;
    }

    public class Image : Behaviour {
        public Sprite sprite;
        public Color color = Color.white;
    }

    public class Slider : Behaviour {
        public float value;
    }

    public class Toggle : Behaviour {
        public bool isOn;
    }
}

namespace UnityStandardAssets.ImageEffects {
    using UnityEngine;

    public class Blur : MonoBehaviour { }

    public class MotionBlur : MonoBehaviour { }

    public class ColorCorrectionCurves : MonoBehaviour { }

    public class Vortex : MonoBehaviour {
        public float angle;
        public Vector2 center = new Vector2(0.5f, 0.5f);
    }

    public class Bloom : MonoBehaviour {
        public float bloomIntensity = 0.5f;
    }
}
