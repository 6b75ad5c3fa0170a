using UnityEngine;

/// <summary>
/// Raises the bloom for flash_Time after InitiateFlash, fading the extra flash_Amount to nothing.
/// </summary>
public class BloomFlashControl : MonoBehaviour
{
    public float flash_Time;
    public float flash_Amount;

    private float time_Offset;
    private float bloom_Start;

    // Start is called before the first frame update
    void Start()
    {
        bloom_Start = GetComponent<UnityStandardAssets.ImageEffects.Bloom>().bloomIntensity;
        // Sets the offset more than a full flash in the past so no flash runs at startup.
        time_Offset = -1 * (flash_Time + 1);
    }

    // Update is called once per frame
    void Update()
    {
        DoFlash();
    }

    public void InitiateFlash()
    {
        time_Offset = Time.time;
    }

    private void DoFlash()
    {
        if ((Time.time - time_Offset) >= flash_Time)
        {
            GetComponent<UnityStandardAssets.ImageEffects.Bloom>().bloomIntensity = bloom_Start;
        }
        else
        {
            GetComponent<UnityStandardAssets.ImageEffects.Bloom>().bloomIntensity = bloom_Start + flash_Amount * (1 - (Time.time - time_Offset) / flash_Time);
        }
    }
}
