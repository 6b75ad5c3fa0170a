/*
 * Toggles muting of every AudioSource on this object's direct children plus a separate warning
 * sound, and swaps two button images to match. The flag starts false, so the first call mutes.
 */
using UnityEngine;
using UnityEngine.UI;

public class MuteMusic : MonoBehaviour {

    public GameObject warning_Sound;
    public GameObject button_1;
    public GameObject button_2;
    public Sprite sprite_On;
    public Sprite sprite_Off;

    /// <summary>
    /// Holds the state last applied by ToggleMute; it is not read back from the sources.
    /// </summary>
    private bool mute = false;

	// Use this for initialization
	void Start () {
        // Sets the global listener volume once; the mute toggle never changes it.
        AudioListener.volume = 3.0f;
	}

	// Update is called once per frame
	void Update () {
		
	}

    public void ToggleMute() {
        if (!mute) {
            mute = true;
            // Every direct child needs an AudioSource, since GetComponent is dereferenced without
            // a check.
            for (int i = 0; i < transform.childCount; i++) {
                transform.GetChild(i).GetComponent<AudioSource>().mute = true;
            }
            warning_Sound.GetComponent<AudioSource>().mute = true;
            // While muted both buttons show sprite_On, and unmuting switches them to sprite_Off.
            button_1.GetComponent<Image>().sprite = sprite_On;
            button_2.GetComponent<Image>().sprite = sprite_On;
        } else {
            mute = false;
            for (int i = 0; i < transform.childCount; i++) {
                transform.GetChild(i).GetComponent<AudioSource>().mute = false;
            }
            warning_Sound.GetComponent<AudioSource>().mute = false;
            button_1.GetComponent<Image>().sprite = sprite_Off;
            button_2.GetComponent<Image>().sprite = sprite_Off;
        }
    }

}
