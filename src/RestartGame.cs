using UnityEngine;

/// <summary>
/// Runs the death delay, the trip to the end screen, a full restart and a continue with kept score.
/// </summary>
public class RestartGame : MonoBehaviour {
    public GameObject player_Prefab;
    public GameObject swinger_Start;
    public GameObject swinger_List;
    public float time_Restart;
    public GameObject player_Start;
    public GameObject UI_In_Game;
    public GameObject UI_End_Screen;
    public GameObject camera_Main;
    public GameObject warning_Fill;
    public GameObject state_Control;
    public AudioClip death_Audio_Clip;
    public AudioSource death_Audio_Sorce;
    public GameObject music;

    private Vector3 pos_Player_Start;
    private GameObject player_Current;
    private float time_Offset;
    private bool restarting = false;

	// Use this for initialization
	void Start () {
        pos_Player_Start = new Vector3(player_Start.transform.position.x, player_Start.transform.position.y, player_Start.transform.position.z);
	}

    // Update is called once per frame
    void Update () {
        //goes to the end screen once the restart time has elapsed since the time offset
        if(restarting && Time.time > time_Offset + time_Restart) {
            restarting = false;
            int score = gameObject.GetComponent<PlayerController>().score_Current;
            UI_End_Screen.GetComponent<EndScreenUI>().setScore(score);
            state_Control.GetComponent<StateControl>().SetScore(score);
            state_Control.GetComponent<StateControl>().GoEndScreen();
        }
	}

    //restarts the game to the original state
    public void Restart() {
        //destroy all swingers
        for (int i = 0; i < swinger_List.transform.GetChildCount(); ++i) {
            Destroy(swinger_List.transform.GetChild(i).gameObject);
        }
        //recreate a new start up swinger so that we are not constantly updating the current one's display
        GameObject new_Swinger = Instantiate(swinger_Start, Vector3.zero, Quaternion.identity);
        new_Swinger.transform.parent = swinger_List.transform;
        // The fresh start swinger is made immortal on restart; the continue path leaves it mortal.
        new_Swinger.GetComponent<DestroyAfterClick>().SetImmortal(true);
        GetComponent<PlayerController>().swinger_Current = new_Swinger;
        // Reset reads swinger_Current, so it must be assigned first.
        GetComponent<PlayerController>().Reset();
        //destroy power ups
        GameObject power_Ups = GameObject.Find("PowerUps");
        for (int i = 0; i < power_Ups.transform.GetChildCount(); ++i) {
            Destroy(power_Ups.transform.GetChild(i).gameObject);
        }
        power_Ups.GetComponent<SpawnPowerUp>().time_Offset = Time.time;
        restarting = false;

        //reset tutorial
        swinger_List.GetComponent<CreateSwingers>().ResetTutorial();

        //make sure spawn power up is reset for game restart
        GameObject.Find("PowerUps").GetComponent<SpawnPowerUp>().spawn_Allowed = false;
    }

    //initiate restart
    public void InitiateRestart() {
        // Death sound and music stop play only on the first call, though repeated calls still push
        // the end screen later.
        if (!restarting) {
            death_Audio_Sorce.PlayOneShot(death_Audio_Clip, 0.5f);
            music.SetActive(false);
        }
        restarting = true;
        time_Offset = Time.time;
        //does not destroy the player instantly
        GetComponent<PlayerController>().collect_Line.SetActive(false);
        GetComponent<PlayerController>().selector.SetActive(false);
    }

    //continue playing after ad has been showns
    public void ContinuePlaying(int newScore) {
        //destroy all swingers
        for (int i = 0; i < swinger_List.transform.GetChildCount(); ++i) {
            Destroy(swinger_List.transform.GetChild(i).gameObject);
        }
        //recreate a new start up swinger so that we are not constantly updating the current one's display
        GameObject new_Swinger = Instantiate(swinger_Start, Vector3.zero, Quaternion.identity);
        new_Swinger.transform.parent = swinger_List.transform;
        GetComponent<PlayerController>().swinger_Current = new_Swinger;
        // PlayerController.ContinuePlaying reads swinger_Current, so it must be set first.
        GetComponent<PlayerController>().ContinuePlaying(newScore);
        //destroy power ups
        GameObject power_Ups = GameObject.Find("PowerUps");
        for (int i = 0; i < power_Ups.transform.GetChildCount(); ++i) {
            Destroy(power_Ups.transform.GetChild(i).gameObject);
        }
        power_Ups.GetComponent<SpawnPowerUp>().time_Offset = Time.time;
        restarting = false;

        //allow power ups to spawn again when playing continues
        GameObject.Find("PowerUps").GetComponent<SpawnPowerUp>().spawn_Allowed = true;
    }
}
