/*
 * Runs a vortex image effect and a music pitch sweep for a limited time after InitiateVortex, then
 * resets both to rest when time runs out.
 */
using UnityEngine;

public class VortexControl : MonoBehaviour
{
    public float amplitude;
    public float frequency;
    public float duration;
    public GameObject music;

    private float time_Offset;
    private float duration_Actual;
    private bool vortex_Active;

    // Start is called before the first frame update
    void Start()
    {
        // The run lasts duration full sine periods. With duration 2 and frequency π, 2/π·2π gives
        // 4 seconds.
        duration_Actual = (duration / frequency) * Mathf.PI * 2;
        // Places the start far enough in the past that the effect is idle from the first frame;
        // StopVortex resets to the same value.
        time_Offset = -1 * (duration_Actual + 1);
    }

    // Update is called once per frame
    void Update()
    {
        DoVortex();
    }

    public void InitiateVortex()
    {
        time_Offset = Time.time;
    }

    private void DoVortex()
    {
        if((Time.time - time_Offset) >= duration_Actual)
        {
            GetComponent<UnityStandardAssets.ImageEffects.Vortex>().angle = 0f;
            music.GetComponent<AudioSource>().pitch = 1;
            vortex_Active = false;
        }
        else
        {
            vortex_Active = true;
            float vortex_Angle = amplitude * Mathf.Sin((Time.time - time_Offset) * frequency);
            // The centre swings between 0.25 and 0.75 in step with the angle.
            float vortex_X_Pos = 0.5f + (0.25f * Mathf.Sin((Time.time - time_Offset) * frequency));

            GetComponent<UnityStandardAssets.ImageEffects.Vortex>().angle = vortex_Angle;
            GetComponent<UnityStandardAssets.ImageEffects.Vortex>().center.x = vortex_X_Pos;

            music.GetComponent<AudioSource>().pitch = 1 - (1.5f * Mathf.Sin((Time.time - time_Offset) * frequency * duration * .5f));
        }
    }

    public void StopVortex()
    {
        GetComponent<UnityStandardAssets.ImageEffects.Vortex>().angle = 0f;
        music.GetComponent<AudioSource>().pitch = 1;
        vortex_Active = false;
        time_Offset = -1 * (duration_Actual + 1);
    }
}
