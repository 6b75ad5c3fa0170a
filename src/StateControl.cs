/*
 * Drives the game's screens through the single state_Current value, switching UI panels, camera
 * blur, music and Time.timeScale together on each transition. A player with no stored tutorial
 * progress is routed from the start menu to the start tutorial. Later tutorials pause play
 * mid-game. Leaving a tutorial or a pause goes through a countdown that Update polls until it
 * finishes and resumes play. Tutorial progress is read from and written to the PlayerDataStorage
 * on data_Storage, and the end screen asks the InitializeAds component whether a one-time continue
 * is offered.
 */
using UnityEngine;

public class StateControl : MonoBehaviour
{
    public enum State
    {
        Start,
        Playing,
        End,
        Tutorial,
        Countdown,
        Paused
    }

    /// <summary>
    /// Each value maps to a child index of tutorial_List in activateTutorial, from Swinger 0 to
    /// PowerUpFlipper 4, so those children must stay in this order.
    /// </summary>
    public enum Tutorial
    {
        Swinger,
        PowerUpVortex,
        PowerDown,
        Cross,
        PowerUpFlipper
    }

    public State state_Current;

    public GameObject camera_Main;
    public GameObject UI_In_Game;
    public GameObject UI_End_Screen;
    public GameObject UI_Start_Screen;
    public GameObject UI_Tutorial_Screen;
    public GameObject tutorial_List;
    public GameObject game_Controller;
    public GameObject swinger_List;
    public GameObject UI_Start_Score;
    public GameObject data_Storage;
    public GameObject music;
    public GameObject countDown;
    public GameObject warningFill;
    public GameObject ads_Control;

    private bool isPaused;
    private int tutNum;
    /// <summary>
    /// Holds the index of the next tutorial not yet shown; -1 means even the start tutorial is
    /// pending. Start replaces it with the stored value.
    /// </summary>
    private int tutNumNotDone = -1;
    private int score_Current;
    private bool return_Pressed;

    /// <summary>
    /// Set when a continue is taken, so each run offers at most one continue.
    /// </summary>
    private bool continue_Used;

    // Start is called before the first frame update
    void Start()
    {
        // The menu is shown first, which also pauses time, and only then is stored tutorial
        // progress loaded.
        GoMainMenu();
        tutNumNotDone = data_Storage.GetComponent<PlayerDataStorage>().getTutNotDone();
    }

    // Update is called once per frame
    void Update()
    {
        ReactReturnButton();
        manageCountDown();
    }

    public void GoMainMenu()
    {
        state_Current = State.Start;
        camera_Main.GetComponent<UnityStandardAssets.ImageEffects.Blur>().enabled = true;
        UI_In_Game.SetActive(false);
        UI_End_Screen.SetActive(false);
        UI_Start_Screen.SetActive(true);
        UI_Tutorial_Screen.SetActive(false);
        for (int i = 0; i < tutorial_List.transform.childCount; i++)
        {
            tutorial_List.transform.GetChild(i).gameObject.SetActive(false);
        }

        UI_Start_Screen.GetComponent<StartScreenUI>().UpdateScore();

        Pause();
        music.SetActive(false);
        warningFill.SetActive(false);

        int temp_Score = data_Storage.GetComponent<PlayerDataStorage>().getHighScore();
        UI_Start_Score.transform.GetChild(0).GetComponent<UnityEngine.UI.Text>().text = temp_Score.ToString();
    }

    public void PlayGame()
    {
        // A progress of -1 or lower turns the first Play press into the start tutorial and stores
        // 0, so the next press starts the game.
        if(state_Current == State.Start && tutNumNotDone <= -1)
        {
            tutNumNotDone++;
            doStartTutorial();
            data_Storage.GetComponent<PlayerDataStorage>().setTutNotDone(tutNumNotDone);
        }
        else
        {
        state_Current = State.Playing;
        camera_Main.GetComponent<UnityStandardAssets.ImageEffects.Blur>().enabled = false;
        UI_In_Game.SetActive(true);
        UI_End_Screen.SetActive(false);
        UI_Start_Screen.SetActive(false);
        UI_Tutorial_Screen.SetActive(false);
        game_Controller.GetComponent<RestartGame>().Restart();
        UnPause();
        music.SetActive(true);

        ads_Control.GetComponent<InitializeAds>().FetchAds();
        continue_Used = false;
    }
}

    public void GoEndScreen()
    {
        state_Current = State.End;
        camera_Main.GetComponent<UnityStandardAssets.ImageEffects.Blur>().enabled = true;
        UI_In_Game.SetActive(false);
        UI_End_Screen.SetActive(true);
        UI_Start_Screen.SetActive(false);
        UI_Tutorial_Screen.SetActive(false);
        music.SetActive(false);

        ads_Control.GetComponent<InitializeAds>().ShowInterstitialAd();
        // The continue button is enabled only when no continue was used this run and the ads
        // component reports a reward ad for the given scores.
        if (!continue_Used)
        {
            UI_End_Screen.GetComponent<EndScreenUI>().ActivateContButton(DoReward());
        }
        else
        {
            UI_End_Screen.GetComponent<EndScreenUI>().ActivateContButton(false);
        }
    }

    public void Pause()
    {
        isPaused = true;
        Time.timeScale = 0;
    }

    public void UnPause()
    {
        isPaused = false;
        Time.timeScale = 1;
    }

    public void activateTutorial(Tutorial newTut)
    {
        if(newTut == Tutorial.Swinger)
        {
            tutNum = 0;
        }
        if(newTut == Tutorial.PowerUpVortex)
        {
            tutNum = 1;
        }
        if(newTut == Tutorial.PowerDown)
        {
            tutNum = 2;
        }
        if(newTut == Tutorial.Cross)
        {
            tutNum = 3;
        }
        if (newTut == Tutorial.PowerUpFlipper)
        {
            tutNum = 4;
        }

        // Progress is re-read on every call, so the check below uses the stored value.
        tutNumNotDone = data_Storage.GetComponent<PlayerDataStorage>().getTutNotDone();

        // Tutorials below the progress index count as seen. Progress rises by one per shown
        // tutorial instead of jumping to tutNum plus one. With progress 1, PowerDown (2) is shown
        // and progress becomes 2; a later PowerUpVortex (1) is then skipped.
        if(tutNum < tutNumNotDone)
        {
            return;
        }

        Pause();
        UI_In_Game.SetActive(false);
        UI_End_Screen.SetActive(false);
        UI_Start_Screen.SetActive(false);
        UI_Tutorial_Screen.SetActive(false);
        tutorial_List.transform.GetChild(tutNum).gameObject.SetActive(true);
        tutorial_List.transform.GetChild(tutNum).GetComponent<PlayButtonDelay>().InitiateDelay();
        camera_Main.GetComponent<UnityStandardAssets.ImageEffects.Blur>().enabled = true;

        tutNumNotDone++;
        data_Storage.GetComponent<PlayerDataStorage>().setTutNotDone(tutNumNotDone);
    }

    public void doStartTutorial()
    {
        state_Current = State.Tutorial;
        UI_In_Game.SetActive(false);
        UI_End_Screen.SetActive(false);
        UI_Start_Screen.SetActive(false);
        UI_Tutorial_Screen.SetActive(true);
    }

    public void deactivateTutorial()
    {
        UI_In_Game.SetActive(true);
        UI_End_Screen.SetActive(false);
        UI_Start_Screen.SetActive(false);
        UI_Tutorial_Screen.SetActive(false);
        for (int i = 0; i < tutorial_List.transform.childCount; i++)
        {
            tutorial_List.transform.GetChild(i).gameObject.SetActive(false);
        }
        camera_Main.GetComponent<UnityStandardAssets.ImageEffects.Blur>().enabled = false;

        // Time stays paused here; manageCountDown lifts the pause once the countdown reports it is
        // finished.
        state_Current = State.Countdown;
        countDown.gameObject.SetActive(true);
        countDown.GetComponent<CountdownUnPause>().StartCountdown();
    }

    private void manageCountDown()
    {
        if(state_Current != State.Countdown)
        {
            countDown.gameObject.SetActive(false);
        }else
        {
            // Polled every frame from Update; in any other state the countdown object is kept
            // hidden.
            if(countDown.GetComponent<CountdownUnPause>().CheckCountdown())
            {
                countDown.gameObject.SetActive(false);
                UnPause();
                state_Current = State.Playing;
            }
        }
    }

    public void togglePause()
    {
        // A press while paused starts the countdown. A press while playing, or again during the
        // countdown, cancels it and pauses.
        if(isPaused && (state_Current != State.Countdown))
        {
            state_Current = State.Countdown;
            countDown.gameObject.SetActive(true);
            countDown.GetComponent<CountdownUnPause>().StartCountdown();
        }else
        {
            isPaused = true;
            Time.timeScale = 0;
            countDown.gameObject.SetActive(false);
            state_Current = State.Paused;
        }
    }

    private bool DoReward()
    {
        // Copies the stored high score and the score last given to SetScore into the ads
        // component, then returns its CheckRewardAd answer.
        ads_Control.GetComponent<InitializeAds>().score_High = data_Storage.GetComponent<PlayerDataStorage>().getHighScore();
        ads_Control.GetComponent<InitializeAds>().score_Cur = score_Current;
        return ads_Control.GetComponent<InitializeAds>().CheckRewardAd();
    }

    public void ContinuePlaying()
    {
        state_Current = State.Playing;
        camera_Main.GetComponent<UnityStandardAssets.ImageEffects.Blur>().enabled = false;
        UI_In_Game.SetActive(true);
        UI_End_Screen.SetActive(false);
        UI_Start_Screen.SetActive(false);
        UI_Tutorial_Screen.SetActive(false);
        game_Controller.GetComponent<RestartGame>().ContinuePlaying(score_Current);
        swinger_List.GetComponent<CreateSwingers>().create_Allowed = true;
        UnPause();
        music.SetActive(true);

        ads_Control.GetComponent<InitializeAds>().FetchAds();
        continue_Used = true;
    }

    public void SetScore(int newScore)
    {
        score_Current = newScore;
    }

    private void ReactReturnButton()
    {
        if(Application.platform == RuntimePlatform.Android)
        {
            // Android's back button arrives as Escape. return_Pressed makes a held key act only on
            // its first frame down, and it clears when the key is released.
            if (Input.GetKey(KeyCode.Escape))
            {
                if (!return_Pressed)
                {
                    // Back on the start menu quits the app; anywhere else it returns to the menu.
                    if(state_Current == State.Start)
                    {
                        Application.Quit();
                    }
                    else
                    {
                        GoMainMenu();
                    }
                }
                return_Pressed = true;
            }
            else
            {
                return_Pressed = false;
            }
        }
    }
}
