/*
 * Ends the run when this object touches a boundary or an obstacle. It spawns its death effect,
 * destroys itself and asks the GameController's RestartGame to restart.
 */
using UnityEngine;

public class DestroyByCollisionBoundary : MonoBehaviour {
    public GameObject anim_Death_Boundary;
    public GameObject anim_Bounce;

	// Use this for initialization
	void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
		
	}

    void OnTriggerExit2D(Collider2D other)
    {
        // Contacts are ignored while the game is paused or slowed.
        if (Time.timeScale < 1)
            return;

        // Leaving an obstacle's trigger counts the same as entering one.
        if (other.CompareTag("Obstacle"))
        {
            Vector3 pos = transform.position;
            Instantiate(anim_Death_Boundary, pos, Quaternion.identity);
            Destroy(gameObject);

            GameObject.Find("GameController").GetComponent<RestartGame>().InitiateRestart();
        }

    }

    void OnTriggerEnter2D(Collider2D other)
    {
        if (Time.timeScale < 1)
            return;

        if (other.CompareTag("Boundary"))
        {
            Instantiate(anim_Death_Boundary, transform.position, Quaternion.identity);
            Destroy(gameObject);

            GameObject.Find("GameController").GetComponent<RestartGame>().InitiateRestart();
        }

        if (other.CompareTag("Obstacle"))
        {
            Vector3 pos = transform.position;
            Instantiate(anim_Death_Boundary, pos, Quaternion.identity);
            Destroy(gameObject);

            GameObject.Find("GameController").GetComponent<RestartGame>().InitiateRestart();
        }
    }
}
