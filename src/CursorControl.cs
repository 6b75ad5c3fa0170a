/*
 * Replaces the system cursor with a sprite that follows the mouse. Each Fire1 press spawns a click
 * effect parented to the cursor and restarts a pulse of the finger's scale.
 */
using UnityEngine;

public class CursorControl : MonoBehaviour {
    public GameObject cursor;
    public GameObject camera_Main;
    public GameObject click;
    public GameObject finger;

    public float anim_time;
    public float anim_Size;

    private float time_Offset;

    private float size_Mod = 1.0f;
    
	// Use this for initialization
	void Start () {
        Cursor.visible = false;
        Cursor.lockState = CursorLockMode.Confined;
	}

    // Update is called once per frame
    void Update () {
        Vector3 mp = Input.mousePosition;
        // The z value is the distance in front of the camera at which the screen point is placed.
        mp.z = 10.0f;
        mp = camera_Main.GetComponent<Camera>().ScreenToWorldPoint(mp);
        cursor.transform.localPosition = mp;

        if (Input.GetButtonDown("Fire1"))
        {
            GameObject obj = Instantiate(click, transform.position, Quaternion.identity);
            obj.transform.parent = cursor.transform;
            doAnim(true);
        }
        else
        {
            doAnim(false);
        }

    }

    void doAnim(bool arg)
    {
        if(arg)
        {
            time_Offset = Time.time;
        }
        else
        {
            // size_Mod starts at 1, dips to 1 - anim_Size halfway through anim_time and returns to
            // 1; e.g. anim_Size 0.2 gives 0.8 at the midpoint.
            size_Mod = 1.0f - anim_Size + anim_Size * 0.5f * (1.0f + Mathf.Sin(2.0f * Mathf.PI / anim_time * (Time.time - time_Offset) + (0.5f * Mathf.PI)));
            // After the pulse ends, the scale stays at 1 until the next press.
            if (Time.time - time_Offset >= anim_time)
            {
                size_Mod = 1.0f;
            }
            finger.transform.localScale = new Vector3(0.3f, 0.3f, 1f) * size_Mod;
        }
    }
}
