using UnityEngine;
public class Rotate : MonoBehaviour {
	public float speed;
	private float yRotataion;

	void FixedUpdate(){
		//using the speed to determine the changement of rotation over y axis
		yRotataion = yRotataion+speed;
		// Speed is degrees per physics step; any X or Z tilt is overwritten.
		gameObject.transform.rotation = Quaternion.Euler(0,yRotataion,0);
	}

}
