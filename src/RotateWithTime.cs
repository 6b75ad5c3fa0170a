using UnityEngine;

/// <summary>
/// Sets the z angle from total time; a frequency of 90 turns a quarter circle per second.
/// </summary>
public class RotateWithTime : MonoBehaviour {

    public float frequency;

	// Use this for initialization
	void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
        Vector3 rot = transform.localEulerAngles;
        // Based on scaled time, so rotation stops during pause.
        rot.z = Time.time * frequency;
        transform.localEulerAngles = rot;
	}
}
