/*
 * Spawns pickups into the play area each frame while spawn_Allowed is set, but only when this
 * object has no child tagged "PowerUp", so at most one such pickup waits at a time. Each pickup
 * lands in the vertical half away from player_Pos_Current. Each spawn also advances three
 * counters. When a counter reaches its limit, it fires a tutorial on the StateControl of
 * stateController and spawns power-downs, a vortex pickup or a flipper pickup on the far
 * horizontal side. All spawned objects are parented to this transform, which is what the child
 * scan inspects.
 */
using UnityEngine;

public class SpawnPowerUp : MonoBehaviour
{
    public float spawn_Time;
    public GameObject power_Up_Obj;
    public GameObject power_Down_Obj;
    public GameObject power_Up_Vortex_Obj;
    public GameObject power_Up_Flipper_Obj;
    public Vector2 width_Bounds;
    public Vector2 height_Bounds;
    /// <summary>
    /// Chooses the spawn sides: a positive y or x puts the player in the upper or right half, and
    /// spawns go to the opposite half.
    /// </summary>
    public Vector2 player_Pos_Current = Vector2.zero;
    public float time_Offset;
    public int count_Max;
    public int count_Current;
    public int count_Vortex_Cur;
    public int count_Vortex_Max;
    public int count_Vortex_Max_Start;
    public int count_Flipper_Cur;
    public int count_Flipper_Max;
    public int count_Flipper_Max_Start;
    public int total_Power_Down_Count;
    public bool spawn_Allowed;
    public GameObject stateController;
    public GameObject swinger_List;

    private int score_Cur;

    // Start is called before the first frame update
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {
        if (spawn_Allowed)
        {
            // Leaving early while a tagged pickup is still a child also stops the counters below
            // from advancing until it is gone.
            for (int i = 0; i < transform.childCount; i++)
            {
                if (transform.GetChild(i).CompareTag("PowerUp"))
                {
                    return;
                }
            }

            time_Offset = Time.time;
            Vector2 spawn_Loc;
            // With height_Bounds (-5, 5) and the player at y 2, y is drawn from -5 to 0; at y -2
            // or exactly 0 it is drawn from 0 to 5.
            if (player_Pos_Current.y > 0)
            {
                spawn_Loc = new Vector2(Random.Range(width_Bounds.x, width_Bounds.y), Random.Range(height_Bounds.x, height_Bounds.x * 0));
            }
            else
            {
                spawn_Loc = new Vector2(Random.Range(width_Bounds.x, width_Bounds.y), Random.Range(height_Bounds.y * 0, height_Bounds.y));
            }
            
            GameObject temp_Obj = Instantiate(power_Up_Obj, new Vector3(spawn_Loc.x, spawn_Loc.y, 0), Quaternion.identity);
            // Parenting matters here because the child scan above only sees objects under this
            // transform.
            temp_Obj.transform.parent = transform;

            count_Current++;
            // Counts pickup spawns. With count_Max 4, the fourth spawn also releases the
            // power-down wave and resets the count to 0.
            if (count_Current >= count_Max)
            {
                stateController.GetComponent<StateControl>().activateTutorial(StateControl.Tutorial.PowerDown);
                for (int i = 0; i < total_Power_Down_Count; i++)
                {
                    // The band stops at a fifth of the bound. With height_Bounds (-5, 5) and the
                    // player above 0, y falls between -5 and -1, which keeps power-downs off the
                    // centre line.
                    if (player_Pos_Current.y > 0)
                    {
                        spawn_Loc = new Vector2(Random.Range(width_Bounds.x, width_Bounds.y), Random.Range(height_Bounds.x, height_Bounds.x * .2f));
                    }
                    else
                    {
                        spawn_Loc = new Vector2(Random.Range(width_Bounds.x, width_Bounds.y), Random.Range(height_Bounds.y * .2f, height_Bounds.y));
                    }
                    

                    // x is redrawn on the side away from the player, so the wave lands in the
                    // diagonally opposite quarter.
                    if(player_Pos_Current.x > 0)
                    {
                        spawn_Loc.x = Random.Range(width_Bounds.x, 0);
                    }
                    else
                    {
                        spawn_Loc.x = Random.Range(0, width_Bounds.y);
                    }
                        
                    temp_Obj = Instantiate(power_Down_Obj, new Vector3(spawn_Loc.x, spawn_Loc.y, 0), Quaternion.identity);
                    temp_Obj.transform.parent = transform;
                }
                count_Current = 0;
            }

            count_Vortex_Cur++;
            if (count_Vortex_Cur >= count_Vortex_Max)
            {
                stateController.GetComponent<StateControl>().activateTutorial(StateControl.Tutorial.PowerUpVortex);
                if (player_Pos_Current.y > 0)
                {
                    spawn_Loc = new Vector2(Random.Range(width_Bounds.x, width_Bounds.y), Random.Range(height_Bounds.x, height_Bounds.x * .2f));
                }
                else
                {
                    spawn_Loc = new Vector2(Random.Range(width_Bounds.x, width_Bounds.y), Random.Range(height_Bounds.y * .2f, height_Bounds.y));
                }


                if (player_Pos_Current.x > 0)
                {
                    spawn_Loc.x = Random.Range(width_Bounds.x, 0);
                }
                else
                {
                    spawn_Loc.x = Random.Range(0, width_Bounds.y);
                }
                temp_Obj = Instantiate(power_Up_Vortex_Obj, new Vector3(spawn_Loc.x, spawn_Loc.y, 0), Quaternion.identity);
                temp_Obj.transform.parent = transform;
                count_Vortex_Cur = 0;
                // After the first vortex the limit becomes 30 whatever its configured value, so
                // only the first interval uses the inspector setting.
                count_Vortex_Max = 30;
            }

            count_Flipper_Cur++;
            if (count_Flipper_Cur >= count_Flipper_Max)
            {
                stateController.GetComponent<StateControl>().activateTutorial(StateControl.Tutorial.PowerUpFlipper);
                if (player_Pos_Current.y > 0)
                {
                    spawn_Loc = new Vector2(Random.Range(width_Bounds.x, width_Bounds.y), Random.Range(height_Bounds.x, height_Bounds.x * .2f));
                }
                else
                {
                    spawn_Loc = new Vector2(Random.Range(width_Bounds.x, width_Bounds.y), Random.Range(height_Bounds.y * .2f, height_Bounds.y));
                }


                if (player_Pos_Current.x > 0)
                {
                    spawn_Loc.x = Random.Range(width_Bounds.x, 0);
                }
                else
                {
                    spawn_Loc.x = Random.Range(0, width_Bounds.y);
                }
                temp_Obj = Instantiate(power_Up_Flipper_Obj, new Vector3(spawn_Loc.x, spawn_Loc.y, 0), Quaternion.identity);
                temp_Obj.transform.parent = transform;
                count_Flipper_Cur = 0;
                // The same fixed interval of 30 spawns applies to flippers after the first one.
                count_Flipper_Max = 30;
            }
        }
    }
}
