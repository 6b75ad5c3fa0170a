using UnityEngine;

/// <summary>
/// A hazard starts as a harmless warning and becomes live after time_Warning seconds.
/// </summary>
public class WarningPowerDown : MonoBehaviour
{
    public float time_Warning;
    private float time_Offset;

    // Start is called before the first frame update
    void Start()
    {
        time_Offset = Time.time;
        // The collider stays solid (not a trigger) while the warning lasts.
        transform.GetComponent<CircleCollider2D>().isTrigger = false;
        // Children 1 and 3 are the live parts, hidden until the warning ends.
        transform.GetChild(1).gameObject.SetActive(false);
        transform.GetChild(3).gameObject.SetActive(false);
    }

    // Update is called once per frame
    void Update()
    {
        if(Time.time >= (time_Offset + time_Warning))
        {
            transform.GetComponent<CircleCollider2D>().isTrigger = true;
            transform.GetChild(1).gameObject.SetActive(true);
            transform.GetChild(3).gameObject.SetActive(true);
        }
    }
}
