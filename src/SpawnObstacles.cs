using UnityEngine;

/// <summary>
/// Places an obstacle from the prefab as a child every count_Max pickups. The children are the
/// obstacles; each hides itself until its own score count lets it show (DestroyByScore).
/// </summary>
public class SpawnObstacles : MonoBehaviour
{
    public GameObject obstacle_Obj;
    public Vector2 width_Bounds;
    public Vector2 height_Bounds;
    public int count_Max;
    public GameObject stateController;

    private int count_Current;

    //called once per pickup of any power up kind
    public void IncrementScore()
    {
        count_Current++;
        if (count_Current >= count_Max)
        {
            Vector2 spawn_Loc = new Vector2(Random.Range(width_Bounds.x, width_Bounds.y), Random.Range(height_Bounds.x, height_Bounds.y));
            GameObject temp_Obj = Instantiate(obstacle_Obj, new Vector3(spawn_Loc.x, spawn_Loc.y, 0), Quaternion.identity);
            temp_Obj.transform.parent = transform;
            count_Current = 0;
            //the cross tutorial explains the obstacles, so the first one shows it
            stateController.GetComponent<StateControl>().activateTutorial(StateControl.Tutorial.Cross);
        }
    }

    //a new run starts without obstacles and counts from zero
    public void DestroyAll()
    {
        DestroyObstacles();
        count_Current = 0;
    }

    //a continued run must not start inside an obstacle, the count is kept
    public void ContinuePlaying()
    {
        DestroyObstacles();
    }

    void DestroyObstacles()
    {
        for (int i = 0; i < transform.childCount; i++)
        {
            Destroy(transform.GetChild(i).gameObject);
        }
    }
}
