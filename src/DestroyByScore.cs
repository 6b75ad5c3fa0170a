/*
 * Hides an obstacle until death_Score_Cur, which power-up pickups raise, reaches score_Warning. It
 * then shows and arms the obstacle, and removes it once the count has risen death_Score further.
 */
using UnityEngine;

public class DestroyByScore : MonoBehaviour {
    public int death_Score;
    public int death_Score_Cur;
    public int score_Warning;

    public GameObject anim;

    private bool active;

    private float time_Offset;

	// Use this for initialization
	void Start () {
        time_Offset = Time.time;
        transform.GetChild(0).gameObject.SetActive(false);
        transform.GetChild(1).gameObject.SetActive(false);
        GetComponent<Collider2D>().enabled = false;
	}
	
	// Update is called once per frame
	void Update () {
		// E.g. with score_Warning 3 and death_Score 5, the obstacle is shown at 3 and removed at
		// 8.
		if(!active)
        {
            if (death_Score_Cur >= score_Warning)
            {
                active = true;
                transform.GetChild(0).gameObject.SetActive(true);
                transform.GetChild(1).gameObject.SetActive(true);
                GetComponent<Collider2D>().enabled = true;
                Instantiate(anim, transform.position, Quaternion.identity);
            }
            else
                return;
        }

        // This can be reached in the same frame as activation when the count is already past both
        // limits.
        if(death_Score_Cur >= death_Score + score_Warning)
        {
            Destroy(gameObject);
            Instantiate(anim, transform.position, Quaternion.identity);
        }
	}
}
