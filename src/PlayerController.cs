using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Moves the player on a circle around the current swinger, handles taps to grab swingers, scales
/// difficulty with score and drives death and bounce.
/// </summary>
public class PlayerController : MonoBehaviour {
    //object references
    public GameObject swinger_Current;
    public GameObject player;
    public float rotation_Vel;
    public GameObject swinger_List;
    public GameObject selector;
    public GameObject anim_Death_FlyOff;
    public GameObject obstacle_List;
    public float area_Width;
    public float area_Height;
    public float distance_Select;
    public Camera camera_Main;
    public GameObject collect_Line;
    public float collect_Line_Width;
    public int score_Current;
    public int score_Temp;
    public int score_Temp_2;
    public GameObject score_Text;
    public float rotation_Vel_Inc;
    public float rotation_Vel_Max;
    public float swinger_Death_Time;
    public float swinger_Death_Time_Dic;
    public float swinger_Death_Time_Min;
    public float inverse_Angle_Max;
    public float inverse_Angle_Min;
    public GameObject warning_Fill;
    public GameObject player_Prefab;
    public bool playing;
    public AudioSource sound_Swinger;
    public AudioSource sound_Swinger_2;
    public GameObject state_Controller;
    public GameObject trajectory;
    public float time_Bounce;
    public float bounce_Increase;
    public Color player_Color_Bounce;
    public GameObject anim_Bounce_Vur;

    //player physics related values
    private bool selected;
    private float distance;
    private float distance_Start;
    private float angle_Start;
    private Vector2 distance_Vec;
    private Vector2 center_Vec;
    private float time_Offset;
    private float screen_Width;
    private float screen_Height;
    private float angle_Current;
    private float swinger_Death_Time_Start;
    private float rotation_Vel_Start;
    private Vector3 player_Start_Pos;
    //bouncy related values
    private float time_Offset_Bounce;
    private float vel_Pre_Bounce;
    private bool bounce_Complete;
    private Color player_Color_Origin;

	// Use this for initialization
	void Start () {
        //calculates the physics of the player by using the current swinger
        distance_Vec = new Vector2(-(player.transform.position.x) + swinger_Current.transform.position.x, -(player.transform.position.y) + swinger_Current.transform.position.y);     
        // The distance must not be zero, or the Acos below divides by zero and the angle becomes
        // NaN.
        distance = Mathf.Sqrt(Mathf.Pow(distance_Vec.x, 2f) + Mathf.Pow(distance_Vec.y, 2f));
        distance_Start = distance;
        // Acos gives 0..pi; multiplying by the sign of y extends it to -pi..pi. For a vector of
        // (0,-2) the angle is -pi/2.
        angle_Start = Mathf.Sign(distance_Vec.y) * Mathf.Acos((distance_Vec.x) / distance);
        angle_Current = angle_Start;
        center_Vec = new Vector2(swinger_Current.transform.position.x, swinger_Current.transform.position.y);
        //these trivial values control the next update loop
        time_Offset = 0f;
        screen_Width = Screen.width;
        screen_Height = Screen.height;
        //setting start so we can reset to this values after the game has ended
        rotation_Vel_Start = rotation_Vel;
        swinger_Death_Time_Start = swinger_Death_Time;
        player_Start_Pos = player.transform.position;
        //by setting time_Offset_Bounce to a value that has clearly passed the first bounce always speeds the player up
        time_Offset_Bounce = -1000.0f;
        bounce_Complete = true;
        player_Color_Origin = player.transform.GetChild(0).GetComponent<SpriteRenderer>().color;
	}
	
	// Update is called once per frame
	void Update () {
        CheckMouse();
        // A destroyed GameObject compares equal to null under Unity's overloaded equality, so this
        // catches the player after death.
        if (player.gameObject == null) {
            warning_Fill.gameObject.SetActive(false);
        }
        //check to see if we should increase difficulty and give correct block the ability to speed up swingers current after a period
        //of time
        IncreaseDifficulty();
        //make sure score never drops to -1 but stays at 0
        if (score_Current < 0) {
            score_Current = 0;
        }

        //since we may have skipped the last tutorial event we may still not be displaying some events and so we force the tutorial to do so when we pass four
        if (score_Current > 4) {
            state_Controller.GetComponent<StateControl>().activateTutorial(StateControl.Tutorial.Swinger);
        }
        score_Text.GetComponent<Text>().text = "" + score_Current;
	}

    /// <summary>
    /// Position is rebuilt from centre, radius and angle each step, so the radius stays fixed until
    /// a new swinger is grabbed.
    /// </summary>
    void FixedUpdate() {
        //increase the angle of rotation around the poin by the rotation velocity
        //set the position of the player mass by using static distance & center 
        angle_Current += rotation_Vel * Time.deltaTime;
        // Positions are center minus the radius vector, matching distance_Vec pointing from player
        // to swinger.
        player.transform.position = new Vector3(    center_Vec.x - distance * Mathf.Cos(angle_Current),
                                                    center_Vec.y - distance * Mathf.Sin(angle_Current), 0);
        //ends the bounce after time_Bounce and keeps its effect on the player
        DoBounceSpeedUp(false);
        trajectory.transform.position = center_Vec;
        // The trajectory ring scales with the ratio to the starting radius; at twice the start
        // distance it draws at scale 2.
        trajectory.transform.localScale = Vector3.one * distance / distance_Start;
        //mouse adjucent selector
        SetSelector();
        //power up line
        UpdateLine();
        //pass player position to the power up controller for knowledge of where to spawn the next power up
        GameObject.Find("PowerUps").GetComponent<SpawnPowerUp>().player_Pos_Current = new Vector2(player.transform.position.x, player.transform.position.y);
        //if swinger does not exist destroy the player and initate restart
        CheckFlyOff();
        // StartDeath is called every physics step on the current swinger.
        swinger_Current.GetComponent<DestroyAfterClick>().StartDeath();
    }

    //the current swinger or any other swinger that is clicked is found and the player begins swinging on it
    void CheckMouse() {
        // Taps are ignored whenever timeScale is below one, which includes pause.
        if (Time.timeScale < 1.0f) { return; }
        if (Input.GetButtonDown("Fire1")) {
            Vector3 mouse_Pos = camera_Main.ScreenToWorldPoint(Input.mousePosition);
            mouse_Pos.z = 0f;
            //check for current swinger
            Vector3 pos;
            float dis;
            if (swinger_Current.gameObject != null) {
                pos = swinger_Current.transform.position;
                dis = Vector3.Distance(pos, mouse_Pos);
                if (dis < distance_Select) {
                    //set player values
                    center_Vec = new Vector2(pos.x, pos.y);
                    distance_Vec = new Vector2(center_Vec.x - player.transform.position.x, center_Vec.y - player.transform.position.y);
                    distance = Mathf.Sqrt(Mathf.Pow(distance_Vec.x, 2f) + Mathf.Pow(distance_Vec.y, 2f));
                    // Tapping the current swinger keeps the radius but flips the swing direction;
                    // angle_Current is left as is so the player does not jump.
                    angle_Start = Mathf.Acos(distance_Vec.x / distance) * Mathf.Sign(distance_Vec.y);
                    //set controller physics
                    //check for inverse case
                    rotation_Vel *= -1f;
                    time_Offset = Time.time;
                    swinger_Current.GetComponent<DestroyAfterClick>().StartDeath();
                    //update the death time increase to the magnitude of the firt swinger
                    swinger_Current.GetComponent<DestroyAfterClick>().death_Time_Dic = swinger_Death_Time_Dic;
                    swinger_Current.GetComponent<DestroyAfterClick>().UpdateDeath();
                    //get new click sound with a slightly random pitch
                    sound_Swinger_2.pitch = Random.Range(240, 260) / 100f;
                    sound_Swinger_2.timeSamples = 2650;
                    sound_Swinger_2.Play();
                    return;
                }
            }
            //check for new swinger
            //i feel like the purposeful poor optimization here plays nice into the theme
            for (int i = 0; i < swinger_List.transform.childCount; ++i) {
                pos = swinger_List.transform.GetChild(i).transform.position;
                dis = Vector3.Distance(pos, mouse_Pos);
                if (dis < distance_Select) {
                    //calculate inverse angle
                    Vector3 vec_Swinger_New = -swinger_Current.transform.position + swinger_List.transform.GetChild(i).transform.position;
                    Vector3 vec_Player = -swinger_Current.transform.position + player.transform.position;
                    // The sign term makes the angle between the two vectors signed by whether the
                    // new swinger lies above or below the player relative to the old one.
                    float sign = 1f;
                    if (vec_Swinger_New.y < vec_Player.y) { sign *= -1f; }
                    float angle_Test = Mathf.Rad2Deg * (Mathf.Acos(Vector3.Dot(vec_Swinger_New, vec_Player) / (Vector3.Magnitude(vec_Swinger_New) * Vector3.Magnitude(vec_Player))) * Mathf.Sign(sign));
                    // Direction flips only when the angle falls inside the configured window and
                    // the new swinger is farther than the player from the old one.
                    if (angle_Test <= inverse_Angle_Max && angle_Test >= inverse_Angle_Min && Vector3.Magnitude(vec_Swinger_New) > Vector3.Magnitude(vec_Player)) {
                        rotation_Vel *= -1f;
                    }
                    //set player values
                    center_Vec = new Vector2(pos.x, pos.y);
                    distance_Vec = new Vector2(center_Vec.x - player.transform.position.x, center_Vec.y - player.transform.position.y);
                    distance = Mathf.Sqrt(Mathf.Pow(distance_Vec.x, 2f) + Mathf.Pow(distance_Vec.y, 2f));
                    angle_Start = Mathf.Acos(distance_Vec.x / distance) * Mathf.Sign(distance_Vec.y);
                    // Unlike the current-swinger case, the angle is reset so the player starts
                    // from its real position on the new circle.
                    angle_Current = angle_Start;
                    //set controller physics
                    time_Offset = Time.time;
                    //call death sequence for other swinger
                    swinger_List.transform.GetChild(i).GetComponent<DestroyAfterClick>().StartDeath();
                    //switch current swinger to new one
                    swinger_Current = swinger_List.transform.GetChild(i).gameObject;
                    //get new click sound with a slightly random pitch
                    sound_Swinger_2.pitch = Random.Range(240, 260) / 100f;
                    sound_Swinger_2.timeSamples = 2650;
                    sound_Swinger_2.Play();
                    // Only the first swinger within reach in child order is taken.
                    break;
                }
            }
        }
    }

    //updates the power up collection line drawer
    void UpdateLine() {
        //sets line and hides it if no current swinger is defined
        if (swinger_Current.gameObject != null) {
            collect_Line.SetActive(true);
            collect_Line.GetComponent<LineRenderer>().SetPosition(1, swinger_Current.transform.position);
            collect_Line.GetComponent<LineRenderer>().SetPosition(0, player.transform.position);
        } else {
            warning_Fill.gameObject.SetActive(false);
            collect_Line.SetActive(false);
            return;
        }
        //scale below
        Transform tran_Player = this.player.transform;
        Transform tran_Swinger = this.swinger_Current.transform;
        LineRenderer line_Renderer = collect_Line.GetComponent<LineRenderer>();
        CapsuleCollider2D line_Coll = collect_Line.GetComponent<CapsuleCollider2D>();
        //calculates the scaling for the line
        //force x to a fixed width, stretch y to the distance
        float distance = Vector3.Distance(tran_Player.position, tran_Swinger.position);
        Vector3 vec = tran_Swinger.position - tran_Player.position;
        collect_Line.transform.position = (tran_Player.position + tran_Swinger.position) / 2f;
        // The x scale is collect_Line_Width while y stretches to the full player-to-swinger distance.
        collect_Line.transform.localScale = new Vector2(collect_Line_Width, distance);
        // The sprite runs along its local y axis, so 90 degrees is added to the direction angle; a
        // vector pointing right gives 90.
        collect_Line.transform.localEulerAngles = new Vector3(0f, 0f, 90f + Mathf.Acos(vec.x / distance) * Mathf.Sign(vec.y) * Mathf.Rad2Deg);
    }

    //sets the selector to display when a player is not about to die
    void SetSelector() {
        // With no current swinger, the warning is hidden and the selector keeps its last state.
        if (swinger_Current.gameObject == null) { 
            warning_Fill.gameObject.SetActive(false);
        } else { 
            selector.transform.position = swinger_Current.transform.position;
            //check if warning is hit and set selector
            if (swinger_Current.GetComponent<DestroyAfterClick>().warning) { 
                selector.gameObject.SetActive(false); 
                warning_Fill.gameObject.SetActive(true);
                //warning has passed so make sure that we see the swinger one
                state_Controller.GetComponent<StateControl>().activateTutorial(StateControl.Tutorial.Swinger);
            } else { 
                selector.gameObject.SetActive(true); 
                warning_Fill.gameObject.SetActive(false);
            }
        }
    }

    //resets physics of controller to start only when no swinger is selected
    public void Reset() { 
        Destroy(player.gameObject);
        player = Instantiate(player_Prefab, player_Start_Pos, Quaternion.identity);
        // The radius is recomputed from the new swinger; angle_Current stays at 0 while
        // angle_Start is recomputed, so both must agree with the start position.
        angle_Start = 0f;
        angle_Current = 0f;
        //reset physics timer
        time_Offset = Time.time;
        center_Vec = new Vector2(swinger_Current.transform.position.x, swinger_Current.transform.position.y);
        distance_Vec = new Vector2(center_Vec.x - player.transform.position.x, center_Vec.y - player.transform.position.y);
        distance = Mathf.Sqrt(Mathf.Pow(distance_Vec.x, 2f) + Mathf.Pow(distance_Vec.y, 2f));
        angle_Start = Mathf.Acos(distance_Vec.x / distance) * Mathf.Sign(distance_Vec.y);
        time_Offset = Time.time;
        //reset power ups
        GameObject.Find("PowerUps").GetComponent<SpawnPowerUp>().count_Current = 0;
        GameObject.Find("PowerUps").GetComponent<SpawnPowerUp>().count_Vortex_Cur = 0;
        // Caps return to their start values so a new run spawns power ups as the first one did.
        GameObject.Find("PowerUps").GetComponent<SpawnPowerUp>().count_Vortex_Max = GameObject.Find("PowerUps").GetComponent<SpawnPowerUp>().count_Vortex_Max_Start;
        GameObject.Find("PowerUps").GetComponent<SpawnPowerUp>().count_Flipper_Cur = 0;
        GameObject.Find("PowerUps").GetComponent<SpawnPowerUp>().count_Flipper_Max = GameObject.Find("PowerUps").GetComponent<SpawnPowerUp>().count_Flipper_Max_Start;
        //reset score, death, rotation velocity,
        score_Current = 0;
        score_Temp = 0;
        score_Temp_2 = 0;
        camera_Main.GetComponent<BackgroundControl>().ResetColor();
        camera_Main.GetComponent<VortexControl>().StopVortex();
        camera_Main.GetComponent<FlipControl>().StopFlip();
        rotation_Vel = rotation_Vel_Start;
        swinger_Death_Time = swinger_Death_Time_Start;
        // Obstacles are destroyed, then each remaining child has its score counter reset in the
        // same frame before destruction takes effect.
        obstacle_List.transform.GetComponent<SpawnObstacles>().DestroyAll();
        for (int i = 0; i < obstacle_List.transform.childCount; ++i) {
            obstacle_List.transform.GetChild(i).GetComponent<DestroyByScore>().death_Score_Cur = 0;
        }
        //reset bounce
        bounce_Complete = true;
    }

    //when no current swinger is left to swing on the player flies off, plays the death animation and a restart is initiated
    void CheckFlyOff() {
        // During pause the player cannot die by losing its swinger.
        if (Time.timeScale < 1.0f) { return; }
        if (swinger_Current.gameObject == null) {
            //get position and initiate death animation
            Vector3 pos = player.transform.position;
            Instantiate(anim_Death_FlyOff, pos, Quaternion.identity);
            warning_Fill.gameObject.SetActive(false);
            Destroy(player.gameObject);
            GetComponent<RestartGame>().InitiateRestart();
        }
    }

    /// <summary>
    /// Every ten points of score_Temp speeds rotation by rotation_Vel_Inc in its current direction,
    /// capped at rotation_Vel_Max, and shortens swinger life down to swinger_Death_Time_Min.
    /// </summary>
    void IncreaseDifficulty() {
        if (score_Temp >= 10) {
            score_Temp = 0;
            //change direction velocity
            if(rotation_Vel < 0) { rotation_Vel -= rotation_Vel_Inc; } else { rotation_Vel += rotation_Vel_Inc; }
            if (Mathf.Abs(rotation_Vel) > rotation_Vel_Max) { rotation_Vel = rotation_Vel_Max * Mathf.Sign(rotation_Vel); }
            //change death time of swingers
            swinger_Death_Time -= swinger_Death_Time_Dic;
            if(swinger_Death_Time < swinger_Death_Time_Min) { swinger_Death_Time = swinger_Death_Time_Min; }

            // Background colour only advances on a multiple-of-ten check, and only once
            // score_Temp_2 has reached twenty.
            if (score_Temp_2 >= 20) {
                score_Temp_2 = 0;
                camera_Main.GetComponent<BackgroundControl>().IncrementColor();
            }
        }
    }

    //continue playing after ad has been shown
    public void ContinuePlaying(int newScore) {
        //reinitiate physics
        score_Current = newScore;
        Destroy(player.gameObject);
        player = Instantiate(player_Prefab, player_Start_Pos, Quaternion.identity);
        angle_Start = 0f;
        angle_Current = 0f;
        time_Offset = Time.time;
        center_Vec = new Vector2(swinger_Current.transform.position.x, swinger_Current.transform.position.y);
        distance_Vec = new Vector2(center_Vec.x - player.transform.position.x, center_Vec.y - player.transform.position.y);
        distance = Mathf.Sqrt(Mathf.Pow(distance_Vec.x, 2f) + Mathf.Pow(distance_Vec.y, 2f));
        angle_Start = Mathf.Acos(distance_Vec.x / distance) * Mathf.Sign(distance_Vec.y);
        time_Offset = Time.time;
        obstacle_List.transform.GetComponent<SpawnObstacles>().ContinuePlaying();

        //stop background color change
        camera_Main.GetComponent<BackgroundControl>().ResetColor();
        camera_Main.GetComponent<VortexControl>().StopVortex();
        camera_Main.GetComponent<FlipControl>().StopFlip();
        bounce_Complete = true;
    }

    //does the bounce velocity calculation, speeding player up and returning it to previous speed
    public void DoBounceSpeedUp(bool arg) {
        if (arg) {
            //bounce path effects speed
            if (Time.time - time_Offset_Bounce > time_Bounce) {
                rotation_Vel *= bounce_Increase;
            }
            anim_Bounce_Vur.SetActive(true);
            //a second bounce before the first has completed triggers game over
            if (!bounce_Complete) {
                anim_Bounce_Vur.SetActive(false);
                Instantiate(anim_Death_FlyOff, player.transform.position, Quaternion.identity);
                Destroy(player);
                GameObject.Find("GameController").GetComponent<RestartGame>().InitiateRestart();
            }
            time_Offset_Bounce = Time.time;
            bounce_Complete = false;
        } else {
            //check if bounce should be dropped
            if (!bounce_Complete && Time.time - time_Offset_Bounce > time_Bounce) {
                // Dividing by the same factor undoes the multiply, for example 2 times 1.5 returns
                // to 2.
                rotation_Vel /= bounce_Increase;
                bounce_Complete = true;
                anim_Bounce_Vur.SetActive(false);
            }
            //set position of visual flair of bounce mechanic
            anim_Bounce_Vur.transform.position = player.transform.position;
        }
    }

}
