/*
 * Flips the camera upside down and back for a limited time after InitiateFlip. A sine of elapsed
 * time sets the direction: while it is non-negative the z angle climbs toward 180 at flip_Speed
 * degrees per second, and otherwise it falls toward 0. Motion blur is on while turning, and color
 * correction turns on at 180 and off at 0. Outside the window both effects are off and the
 * rotation is zero.
 */
using UnityEngine;

public class FlipControl : MonoBehaviour {
    public float frequency;
    public float duration;
    public float flip_Speed;
    public GameObject music;

    private float time_Offset;
    private float duration_Actual;
    private bool vortex_Active;

    private float angle_Cur;
	// Use this for initialization
	void Start () {
        // duration counts sine periods. The period is 2π/frequency, so duration 2 with frequency π
        // gives 4 seconds.
        duration_Actual = duration / frequency * (Mathf.PI) * 2.0f;
        // Places the start far enough back that the window has already ended, so no flip runs
        // before InitiateFlip.
        time_Offset = -1.0f * (duration_Actual + 1.0f);
        angle_Cur = 0.0f;
    }
	
	// Update is called once per frame
	void Update () {
        DoFlip();
	}

    public void InitiateFlip()
    {
        time_Offset = Time.time;
    }

    private void DoFlip()
    {
        if(Time.time - time_Offset >= duration_Actual)
        {
            GetComponent<UnityStandardAssets.ImageEffects.ColorCorrectionCurves>().enabled = false;
            transform.localEulerAngles = Vector3.zero;
            GetComponent<UnityStandardAssets.ImageEffects.MotionBlur>().enabled = false;
            return;
        }

        float sin = Mathf.Sin((Time.time - time_Offset)*frequency);

        if(sin >= 0.0f)
        {
            if(angle_Cur < 180)
            {
                // One frame's step can pass 180 before the next frame clamps it; e.g. 179 plus 6
                // shows 185 for one frame.
                angle_Cur += (Time.deltaTime * flip_Speed);
                GetComponent<UnityStandardAssets.ImageEffects.MotionBlur>().enabled = true;
            }
            else
            {
                angle_Cur = 180.0f;
                GetComponent<UnityStandardAssets.ImageEffects.MotionBlur>().enabled = false;
                GetComponent<UnityStandardAssets.ImageEffects.ColorCorrectionCurves>().enabled = true;
            }
            transform.localEulerAngles = new Vector3(0, 0, angle_Cur);
        }
        else
        {
            if (angle_Cur > 0)
            {
                angle_Cur -= (Time.deltaTime * flip_Speed);
                GetComponent<UnityStandardAssets.ImageEffects.MotionBlur>().enabled = true;
            }
            else
            {
                angle_Cur = 0.0f;
                GetComponent<UnityStandardAssets.ImageEffects.MotionBlur>().enabled = false;
                GetComponent<UnityStandardAssets.ImageEffects.ColorCorrectionCurves>().enabled = false;
            }
            transform.localEulerAngles = new Vector3(0, 0, angle_Cur);
        }
    }

    public void StopFlip()
    {
        GetComponent<UnityStandardAssets.ImageEffects.MotionBlur>().enabled = false;
        GetComponent<UnityStandardAssets.ImageEffects.ColorCorrectionCurves>().enabled = false;
        transform.localEulerAngles = Vector3.zero;
        // Same reset as Start, which ends any running flip at once.
        time_Offset = -1.0f * (duration_Actual + 1.0f);
    }
}
