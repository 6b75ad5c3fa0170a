/*
 * Shows a three-second countdown in the Text on the same object. It uses real time, so it still
 * runs while Time.timeScale is zero, and CheckCountdown is true once it has ended or was never
 * started.
 */
using UnityEngine;
using UnityEngine.UI;

public class CountdownUnPause : MonoBehaviour {
    private float time_Offset;
    private bool counting;

    private float time_Countdown = 3.0f;

	// Use this for initialization
	void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
        UpdateCountdown();
	}

    public void StartCountdown()
    {
        counting = true;
        time_Offset = Time.realtimeSinceStartup;
    }

    public bool CheckCountdown()
    {
        return !counting;
    }

    private void UpdateCountdown()
    {
        if(counting)
        {
            // Elapsed 0.2 s gives (int)2.8 + 1 = 3; elapsed 2.5 s gives 1.
            int num = (int) (time_Countdown - (Time.realtimeSinceStartup - time_Offset)) + 1;
            GetComponent<Text>().text = num.ToString();
            counting = time_Countdown - (Time.realtimeSinceStartup - time_Offset) > 0;
            if(!counting)
            {
                GetComponent<Text>().text = string.Empty;
            }
        }
    }
}
