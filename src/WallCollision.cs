using UnityEngine;

/// <summary>
/// Spawns a bounce animation and bounces the player's speed up when the player enters this wall's
/// trigger.
/// </summary>
public class WallCollision : MonoBehaviour
{
    public GameObject anim_Bounce;
    public AudioSource sound_Bounce;

    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        
    }

    private void OnTriggerEnter2D(Collider2D other)
    {
        if(other.CompareTag("Player"))
        {
            Instantiate(anim_Bounce);
            GameObject.Find("GameController").GetComponent<PlayerController>().DoBounceSpeedUp(true);
            
        }
    }
}
