using UnityEngine;

public class SwitchControls : MonoBehaviour {
	//Activate ControlSet 1 to set the param
	public GameObject ControlSet1;
	//Activate ControlSet 2 to set the param
	public GameObject ControlSet2;

	//Whether using ControlSet 1
	public bool IsControlSet1On=true;
	// Switch the two control sets
	public void Switch(){
		// The flag flips first, so after each call the shown panel matches the flag read on click.
		IsControlSet1On = !IsControlSet1On;
		if (IsControlSet1On) {
			ControlSet1.SetActive(true);
			ControlSet2.SetActive(false);
		}else{
			ControlSet1.SetActive(false);
			ControlSet2.SetActive(true);
		}

	}

}
