using UnityEngine;

public class DestroyByTime : MonoBehaviour {
    public float time_Life;

    private float time_Offset;

	// Use this for initialization
	void Start () {
        time_Offset = Time.time;
	}
	
	// Update is called once per frame
	void Update () {
        // Scaled Time.time, so the lifetime stops while timeScale is 0.
        if (Time.time - time_Offset > time_Life)
            Destroy(gameObject);
	}
}
