using UnityEngine;

public class PauseGame : MonoBehaviour {

    bool paused = false;

	// Use this for initialization
	void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
		
	}

    /// <summary>
    /// Pausing works by freezing timeScale, which the player controller also reads to ignore taps
    /// and fly-off while frozen.
    /// </summary>
    public void TogglePause() {
        if (paused) {
            Time.timeScale = 1.0f;
            paused = false;
        } else {
            Time.timeScale = 0.0f;
            paused = true;
        }
    }
}
