/*
 * Handles the player touching pickups: the contact is matched by tag, the pickup is swapped for
 * its pickup effect and removed, and scores and counters change. Three power-up tags raise
 * PlayerController.score_Current by 1, 10 or 30, and each of them also tells SpawnObstacles to
 * count the score and moves every obstacle's DestroyByScore counter on by one. Every power-up
 * plays the pickup sound, runs the score animation and starts the bloom flash. The vortex and
 * flipper kinds also start the camera's vortex or flip effect. The power-down tag only lowers
 * score_Current by 5.
 */
using UnityEngine;

public class CollectPowerUp : MonoBehaviour {
    public GameObject anim_Pick_Up;
    public GameObject obst_List;
    public AudioSource audio_Power_Up;
    public AudioSource audio_Power_Down;
    public GameObject score_Text;
    public GameObject camera_Main;
    public GameObject swinger_List;

    private Transform anim_Trans;

	// Use this for initialization
	void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
		
	}

    void OnTriggerEnter2D(Collider2D other)
    {
        // An object has one tag, so at most one of these four blocks runs for a contact, even
        // though they are separate if statements.
        if(other.CompareTag("PowerUp"))
        {
            anim_Trans = other.transform;
            Instantiate(anim_Pick_Up, other.transform.position, Quaternion.identity);
            Destroy(other.gameObject);

            // score_Temp and score_Temp_2 rise by one for every power-up whatever its score value,
            // and the power-down block leaves them alone.
            GameObject.Find("GameController").GetComponent<PlayerController>().score_Current += 1;
            GameObject.Find("GameController").GetComponent<PlayerController>().score_Temp += 1;
            GameObject.Find("GameController").GetComponent<PlayerController>().score_Temp_2 += 1;
            obst_List.transform.GetComponent<SpawnObstacles>().IncrementScore();
            // Every child of obst_List must carry a DestroyByScore; one step per power-up moves
            // each toward its warning and removal thresholds.
            for(int i=0; i<obst_List.transform.childCount; i++)
            {
                obst_List.transform.GetChild(i).GetComponent<DestroyByScore>().death_Score_Cur += 1;
            }

            // Random.Range with int arguments excludes the upper bound, so the volume is one of
            // 0.15 to 0.19 in steps of 0.01.
            audio_Power_Up.volume = Random.Range(15, 20) / 100.0f;
            audio_Power_Up.Play();

            score_Text.GetComponent<ScoreAnim>().DoAnimInc();

            camera_Main.GetComponent<BloomFlashControl>().InitiateFlash();

            // The step passed is score_Current after this pickup. Scores 1 to 3 place the next
            // tutorial power-up and 4 ends immortality and starts spawning. Only this tag advances
            // the tutorial, and only while it runs: once spawning is on, power-downs can bring the
            // score back under 4, and those steps must not run again.
            if(!swinger_List.GetComponent<CreateSwingers>().create_Allowed)
            {
                swinger_List.GetComponent<CreateSwingers>().DoTutorial(GameObject.Find("GameController").GetComponent<PlayerController>().score_Current);
            }
        }

        if(other.CompareTag("PowerUpVortex"))
        {
            anim_Trans = other.transform;
            Instantiate(anim_Pick_Up, other.transform.position, Quaternion.identity);
            Destroy(other.gameObject);

            // Worth 10 points, but the obstacle counters, score_Temp and score_Temp_2 still move
            // by only one.
            GameObject.Find("GameController").GetComponent<PlayerController>().score_Current += 10;
            GameObject.Find("GameController").GetComponent<PlayerController>().score_Temp += 1;
            GameObject.Find("GameController").GetComponent<PlayerController>().score_Temp_2 += 1;
            obst_List.transform.GetComponent<SpawnObstacles>().IncrementScore();
            for(int i=0; i<obst_List.transform.childCount; i++)
            {
                obst_List.transform.GetChild(i).GetComponent<DestroyByScore>().death_Score_Cur += 1;
            }

            audio_Power_Up.volume = Random.Range(15, 20) / 100.0f;
            audio_Power_Up.Play();

            score_Text.GetComponent<ScoreAnim>().DoAnimInc();

            camera_Main.GetComponent<BloomFlashControl>().InitiateFlash();
            camera_Main.GetComponent<VortexControl>().InitiateVortex();
        }

        if(other.CompareTag("PowerUpFlipper"))
        {
            anim_Trans = other.transform;
            Instantiate(anim_Pick_Up, other.transform.position, Quaternion.identity);
            Destroy(other.gameObject);

            // Worth 30 points; beyond the shared steps it starts the camera flip run by
            // FlipControl.
            GameObject.Find("GameController").GetComponent<PlayerController>().score_Current += 30;
            GameObject.Find("GameController").GetComponent<PlayerController>().score_Temp += 1;
            GameObject.Find("GameController").GetComponent<PlayerController>().score_Temp_2 += 1;
            obst_List.transform.GetComponent<SpawnObstacles>().IncrementScore();
            for(int i=0; i<obst_List.transform.childCount; i++)
            {
                obst_List.transform.GetChild(i).GetComponent<DestroyByScore>().death_Score_Cur += 1;
            }

            audio_Power_Up.volume = Random.Range(15, 20) / 100.0f;
            audio_Power_Up.Play();

            score_Text.GetComponent<ScoreAnim>().DoAnimInc();

            camera_Main.GetComponent<BloomFlashControl>().InitiateFlash();
            camera_Main.GetComponent<FlipControl>().InitiateFlip();
        }

        if(other.CompareTag("PowerDown"))
        {
            anim_Trans = other.transform;
            Instantiate(anim_Pick_Up, other.transform.position, Quaternion.identity);
            Destroy(other.gameObject);

            // The upper bound is excluded again, giving 0.15 to 0.24.
            audio_Power_Down.volume = Random.Range(15, 25) / 100.0f;
            audio_Power_Down.Play();

            // Only score_Current changes here, so a score under 5 ends up negative, e.g. 3 becomes
            // -2.
            GameObject.Find("GameController").GetComponent<PlayerController>().score_Current -= 5;

            score_Text.GetComponent<ScoreAnim>().DoAnimDic();
        }
    }
}
