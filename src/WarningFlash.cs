/*
 * Pulses the sprite's alpha every frame between 0 and amp at rate freq and leaves its colour
 * channels unchanged.
 */
using UnityEngine;

public class WarningFlash : MonoBehaviour
{
    public float freq;
    public float amp;
    public bool active = true;

    // Start is called before the first frame update
    void Start()
    {

    }
    void Update()
    {
        Vibrate();   
    }

    void Vibrate()
    {
        Color temp_Color = GetComponent<SpriteRenderer>().color;
        temp_Color.a = amp * .5f * (1 + Mathf.Sin(freq * Time.time));
        GetComponent<SpriteRenderer>().color = temp_Color;
    }

}
