/*
 * Hides the first child, then shows it again once 1.5 real-time seconds have passed since the last
 * InitiateDelay call, checked every frame.
 */
using UnityEngine;

public class PlayButtonDelay : MonoBehaviour {

    float time_Offset;
    float time_Delay = 1.5f;

	// Use this for initialization
	void Start () {
        transform.GetChild(0).gameObject.SetActive(false);
	}
	
	// Update is called once per frame
	void Update () {
        UpdatePlay();
	}

    public void InitiateDelay() {
        // realtimeSinceStartup ignores Time.timeScale, so the delay still runs while the game is
        // paused.
        time_Offset = Time.realtimeSinceStartup;
        transform.GetChild(0).gameObject.SetActive(false);
    }

    void UpdatePlay() {
        if (Time.realtimeSinceStartup - time_Offset >= time_Delay) {
            transform.GetChild(0).gameObject.SetActive(true);
        }
    }
}
