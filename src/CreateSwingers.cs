/*
 * Keeps a set of swinger objects as children of this object and runs the opening tutorial. Start
 * records the tutorial spawn points from marker objects, hides every child after the first and
 * blocks free spawning. CollectPowerUp calls DoTutorial with the score: step 0 places eight
 * immortal swingers and the first power-up, steps 1 to 3 place one power-up each, and step 4 lifts
 * immortality and turns on swinger and power-up spawning. From then on, each Update tops the child
 * count back up to amount_Max at random points spaced at least distance_Min apart.
 */
using System.Collections.Generic;
using UnityEngine;

public class CreateSwingers : MonoBehaviour {
    public int amount_Max;
    public float distance_Min;
    public Vector2 width_Vec;
    public Vector2 height_Vec;
    public GameObject swinger_New;
    public GameObject anim_Spawn_Swinger;
    public GameObject game_Controller;
    /// <summary>
    /// False during the tutorial; CollectPowerUp reads it to decide whether pickups still advance
    /// the tutorial.
    /// </summary>
    public bool create_Allowed;

    public List<Vector3> swinger_Start_List;
    public List<Vector3> powerUp_Start_List;

    public GameObject swinger_Start_1;
    public GameObject swinger_Start_2;
    public GameObject swinger_Start_3;
    public GameObject swinger_Start_4;
    public GameObject swinger_Start_5;
    public GameObject swinger_Start_6;
    public GameObject swinger_Start_7;
    public GameObject swinger_Start_8;

    public GameObject powerUp_Start_1;
    public GameObject powerUp_Start_2;
    public GameObject powerUp_Start_3;
    public GameObject powerUp_Start_4;

    public GameObject powerUp_List;

    public GameObject powerUp_Prefab;

    private int amount_Cur;
    private float swinger_Death_Time;

	// Use this for initialization
	void Start () {
        swinger_Start_List = new List<Vector3>();
        powerUp_Start_List = new List<Vector3>();
        // Only positions are kept. DoTutorial indexes eight swinger entries and four power-up
        // entries, so Start must run before it.
        swinger_Start_List.Add(swinger_Start_1.transform.position);
        swinger_Start_List.Add(swinger_Start_2.transform.position);
        swinger_Start_List.Add(swinger_Start_3.transform.position);
        swinger_Start_List.Add(swinger_Start_4.transform.position);
        swinger_Start_List.Add(swinger_Start_5.transform.position);
        swinger_Start_List.Add(swinger_Start_6.transform.position);
        swinger_Start_List.Add(swinger_Start_7.transform.position);
        swinger_Start_List.Add(swinger_Start_8.transform.position);

        powerUp_Start_List.Add(powerUp_Start_1.transform.position);
        powerUp_Start_List.Add(powerUp_Start_2.transform.position);
        powerUp_Start_List.Add(powerUp_Start_3.transform.position);
        powerUp_Start_List.Add(powerUp_Start_4.transform.position);

        // The power-up markers are removed once their positions are stored; the swinger markers
        // stay in place.
        Destroy(powerUp_Start_1);
        Destroy(powerUp_Start_2);
        Destroy(powerUp_Start_3);
        Destroy(powerUp_Start_4);

        // The loop starts at 1, so the first child stays active. Deactivated children still count
        // in childCount, so they fill slots toward amount_Max and also block nearby spawn points.
        for(int i=1; i<transform.childCount; i++)
        {
            transform.GetChild(i).gameObject.SetActive(false);
        }
        create_Allowed = false;
	}
	
	// Update is called once per frame
	void Update () {
        CreateSwinger();
	}

    void CreateSwinger()
    {
        if (!create_Allowed)
            return;

        // The child count is read once, and new spawns are then counted by hand; e.g. with
        // amount_Max 6 and 4 children, two swingers are made this frame.
        amount_Cur = this.transform.childCount;
        while (amount_Cur < amount_Max)
        {
            float dist = 0;
            Vector2 spawnPoint = new Vector2(1.0f, 1.0f);
            bool too_Close = true;

            // A point too close to a child is drawn again. There is no retry limit, so the area
            // from width_Vec and height_Vec must leave room for points distance_Min apart from
            // every child.
            while (too_Close)
            {
                // width_Vec holds the min and max for x, and height_Vec does the same for y.
                spawnPoint = new Vector2(Random.Range(width_Vec.x, width_Vec.y), Random.Range(height_Vec.x, height_Vec.y));
                too_Close = false;
                
                for(int j=0; j<transform.childCount; j++)
                {
                    Vector3 pos = transform.GetChild(j).transform.position;
                    // Plain 2D distance; z is ignored.
                    dist = Mathf.Sqrt(Mathf.Pow(spawnPoint.x - pos.x, 2f) + Mathf.Pow(spawnPoint.y - pos.y, 2f));
                    if(dist < distance_Min)
                    {
                        too_Close = true;
                        break;
                    }
                }
                
            }
            
            GameObject obj = Instantiate(swinger_New, new Vector3(spawnPoint.x, spawnPoint.y, 0), Quaternion.identity);
            // Parenting takes effect at once, so later spawns in the same frame are also kept
            // apart from this one.
            obj.transform.parent = this.transform;
            // The death time is copied at spawn, so a later change on PlayerController affects
            // only swingers made after it.
            swinger_Death_Time = game_Controller.GetComponent<PlayerController>().swinger_Death_Time;
            obj.GetComponent<DestroyAfterClick>().death_Time = swinger_Death_Time;
            
            Instantiate(anim_Spawn_Swinger,obj.transform.position, Quaternion.identity);

            amount_Cur += 1;
        }
        
    }

    public void DoTutorial(int num)
    {
        // Step 0 places swingers at all eight recorded points; being immortal, they cannot start
        // dying before step 4.
        if (num == 0)
        {
            for (int i = 0; i < 8; i++)
            {
                GameObject obj = Instantiate(swinger_New,swinger_Start_List[i], Quaternion.identity);
                obj.transform.parent = this.transform;

                Instantiate(anim_Spawn_Swinger, swinger_Start_List[i], Quaternion.identity);
                obj.GetComponent<DestroyAfterClick>().SetImmortal(true);
            }

            GameObject power_Up = Instantiate(powerUp_Prefab, powerUp_Start_List[0], Quaternion.identity);
            power_Up.transform.parent = powerUp_List.transform;
        }
        else if(num == 1)
        {
            GameObject power_Up = Instantiate(powerUp_Prefab, powerUp_Start_List[1], Quaternion.identity);
            power_Up.transform.parent = powerUp_List.transform;
        }
        else if(num == 2)
        {
            GameObject power_Up = Instantiate(powerUp_Prefab, powerUp_Start_List[2], Quaternion.identity);
            power_Up.transform.parent = powerUp_List.transform;
        }
        else if(num == 3)
        {
            GameObject power_Up = Instantiate(powerUp_Prefab, powerUp_Start_List[3], Quaternion.identity);
            power_Up.transform.parent = powerUp_List.transform;
        }
        else if(num == 4)
        {
            // Every child, active or not, must carry DestroyAfterClick here.
            for(int i=0; i<transform.childCount; i++)
            {
                transform.GetChild(i).gameObject.GetComponent<DestroyAfterClick>().SetImmortal(false);
            }
            create_Allowed = true;
            powerUp_List.GetComponent<SpawnPowerUp>().spawn_Allowed = true;
        }
        else
        {
            create_Allowed = true;
            powerUp_List.GetComponent<SpawnPowerUp>().spawn_Allowed = true;
        }
    }

    public void ResetTutorial()
    {
        // Clearing create_Allowed first makes CollectPowerUp send pickups to the tutorial again;
        // spawn_Allowed on SpawnPowerUp is not touched here.
        create_Allowed = false;
        DoTutorial(0);
    }
}
