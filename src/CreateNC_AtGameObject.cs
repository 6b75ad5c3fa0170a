using UnityEngine;

public class CreateNC_AtGameObject : MonoBehaviour {
	// Use this for initialization
	void Start () {
		// First wave after 0.5s, then a new one every 1.5s.
		InvokeRepeating ("CreateNSE", 0.5f, 1.5f);
	}
	void CreateNSE() {
		//Reverse the shockwave,MaxRadius=0.0625,Delay=0.5,speed=1.0
		NegativeCircle.Get ().ReverseIt(gameObject,0.0625f,0.5f,1f);
	}
}
