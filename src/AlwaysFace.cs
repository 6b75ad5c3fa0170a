/*
 * Turns this object to face Target: it snaps once in Start, then, unless JustOnStart is set, eases
 * toward it each physics step.
 */
using UnityEngine;

public class AlwaysFace:MonoBehaviour {
	public GameObject Target;
	public float Speed;
	public bool JustOnStart;
	// Use this for initialization
	void Start () {
		Vector3 vectorToX = Target.transform.position - transform.position;
		Quaternion rotationToX = Quaternion.LookRotation(vectorToX);
		gameObject.transform.rotation = rotationToX;
	}
	void FixedUpdate(){
		if (!JustOnStart)
			if (Target != null){
				Vector3 vectorToX =Target.transform.position - transform.position;
				Quaternion rotationToX =Quaternion.LookRotation(vectorToX);
				// Each step closes a Speed*deltaTime fraction of the remaining angle; for example,
				// Speed 5 with a 0.02 s step closes 10%.
				gameObject.transform.rotation =Quaternion.Lerp(gameObject.transform.rotation,rotationToX,Speed*Time.deltaTime);
			}
		
	}
}
