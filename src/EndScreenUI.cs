/*
 * Fills the end screen: setScore shows the final score, stores it as the high score when it is
 * strictly higher and passes it to StateControl. Each frame the high-score message blinks while
 * that flag is set, and the continue button's alpha pulses.
 */
using UnityEngine;
using UnityEngine.UI;

public class EndScreenUI : MonoBehaviour {
    public GameObject score_Current;
    public GameObject score_High;

    public GameObject message_High_Score;

    public GameObject data_Storage;

    public GameObject continue_Button;

    public GameObject state_Control;

    public float continue_Freq = 4.0f;

    private bool new_High_Score;

    private bool continue_Active;

	// Use this for initialization
	void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
        tellThatHigh();
        ContButtonAnim();
	}

    public void setScore(int newScore)
    {
        score_Current.transform.GetChild(0).GetComponent<Text>().text = newScore.ToString();
        int highScore = data_Storage.GetComponent<PlayerDataStorage>().getHighScore();
        new_High_Score = false;
        // An equal score does not count as a new high score.
        if(newScore > highScore)
        {
            highScore = newScore;
            data_Storage.GetComponent<PlayerDataStorage>().setHighScore(highScore);
            new_High_Score = true;
        }

        score_High.transform.GetChild(0).GetComponent<Text>().text = highScore.ToString();

        state_Control.GetComponent<StateControl>().SetScore(newScore);

    }

    private void tellThatHigh()
    {
        if(!new_High_Score)
        {
            message_High_Score.SetActive(false);
            return;
        }

        // Visible for half of each period of 2π/6, about 1.05 s.
        float pulse = Mathf.Sin(Time.time * 6.0f);

        if (pulse > 0.0f)
        {
            message_High_Score.SetActive(true);
        }
        else
        {
            message_High_Score.SetActive(false);
        }
    }

    public void ActivateContButton(bool arg)
    {
        continue_Active = arg;
        continue_Button.SetActive(arg);
    }

    private void ContButtonAnim()
    {
        Color col = continue_Button.GetComponent<Image>().color;
        // Alpha swings between 100/255 and 1; with continue_Freq 4 a cycle takes about 1.57 s. It
        // runs even while the button is hidden.
        col.a = (100.0f + 155.0f * (0.5f + 0.5f * Mathf.Sin(Time.time * continue_Freq))) / 255.0f;
        continue_Button.GetComponent<Image>().color = col;
    }
}
