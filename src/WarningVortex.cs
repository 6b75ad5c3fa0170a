using UnityEngine;

/// <summary>
/// A vortex pickup shows as a warning first and can be collected after time_Warning seconds.
/// </summary>
public class WarningVortex : MonoBehaviour
{
    public float time_Warning;
    private float time_Offset;

    // Start is called before the first frame update
    void Start()
    {
        // Children 0 and 1 stay hidden, and the collider stays solid, until the warning time has
        // passed.
        transform.GetChild(0).gameObject.SetActive(false);
        transform.GetChild(1).gameObject.SetActive(false);
        GetComponent<CircleCollider2D>().isTrigger = false;
        time_Offset = Time.time;
    }

    // Update is called once per frame
    void Update()
    {
        if(Time.time - time_Offset >= time_Warning)
        {
            transform.GetChild(0).gameObject.SetActive(true);
            transform.GetChild(1).gameObject.SetActive(true);
            GetComponent<CircleCollider2D>().isTrigger = true;
        }
    }
}
