/*
 * Runs a swinger's death timer: StartDeath starts it once, UpdateDeath can shorten it, and
 * FixedUpdate shows a countdown in the final death_Time_Warn seconds and then replaces the object
 * with its death effect. Immortal objects ignore both calls.
 */
using UnityEngine;

public class DestroyAfterClick : MonoBehaviour {
    public float death_Time;
    public float death_Time_Dic;
    public float death_Time_Warn;
    public bool warning;

    public GameObject anim_Swinger_Death;

    private float time_Offset;
    private bool dying;
    private float time_Offset_Dic;
    private bool immortal;

	// Use this for initialization
	void Start () {
        time_Offset_Dic = Time.time;
	}
	

	void FixedUpdate () {
        // Removal also needs a timeScale of at least 1, so a slowed game delays it.
        if (dying && Time.time > time_Offset + death_Time && !(Time.timeScale < 1))
        {
            Instantiate(anim_Swinger_Death, transform.position, Quaternion.identity);
            Destroy(gameObject);
        }
        if (dying && Time.time > time_Offset + death_Time - death_Time_Warn)
        {
            warning = true;
            transform.GetChild(1).GetComponent<SpriteRenderer>().color = new Color(255, 0, 0, 255);
            transform.GetChild(0).gameObject.active = true;
            // Counts the half-seconds left: 1.2 s remaining gives floor(2.4) + 1 = 3, and 0.3 s
            // gives 1.
            int num = Mathf.FloorToInt((time_Offset + death_Time - Time.time) * 2.0f) + 1;
            transform.GetChild(0).GetComponent<MeshRenderer>().GetComponent<TextMesh>().text = num.ToString();
            transform.GetChild(0).gameObject.GetComponent<MeshRenderer>().sortingOrder = 20;
            transform.GetChild(0).gameObject.GetComponent<MeshRenderer>().sortingLayerName = "Warning Num";
        }
	}

    public void StartDeath()
    {
        if (dying)
            return;

        if (immortal)
            return;

        time_Offset = Time.time;
        time_Offset_Dic = Time.time;
        dying = true;
    }

    public void UpdateDeath()
    {
        if (immortal)
            return;

        // Each call within 0.55 s of the last reset takes death_Time_Dic off death_Time, and a
        // later call only restarts the window. The object does not need to be dying for this.
        if(Time.time - time_Offset_Dic < (0.55f))
        {
            death_Time -= death_Time_Dic;
        }
        else
        {
            time_Offset_Dic = Time.time;
        }
    }

    public void SetImmortal(bool im)
    {
        immortal = im;
    }
}
