using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Reads both panels' sliders each physics step and spawns a wave per left click with the active
/// panel's values.
/// </summary>
public class CreateNC_OnClick : MonoBehaviour {
	//the slides of control set 1
	public Slider MaxRadiusSlider_CS1;
	public Text MaxRadiusText_CS1;
	//the default MR for control set 1
	private float MaxRadius1 = 0.5f;
	
	public Slider DelaySlider_CS1;
	public Text DelayText_CS1;
	
	//the default value for Delay
	private float Delay = 1f;
	
	public Slider Speed1Slider_CS1;
	public Text Speed1Text_CS1;
	
	//the default value for Speed1
	private float Speed1 = 1f;
	
	public Slider Speed2Slider_CS1;
	public Text Speed2Text_CS1;
	
	//the default value for Speed2
	private float Speed2 = 1f;
	
	
	public Toggle ReverseNSE_CS1;
	
	//whether to Reverse the in Control Set 1
	private bool RevNSE1;
	
	//the slides of control set 2
	public Slider MaxRadiusSlider_CS2;
	public Text MaxRadiusText_CS2;
	//the default MR for control set 2
	private float MaxRadius2 = 0.5f;
	
	public Slider WaveSizeSlider_CS2;
	public Text WaveSizeText_CS2;
	
	//the default value for WaveSize
	private float WaveSize = 1f;
	
	public Slider SpeedSlider_CS2;
	public Text SpeedText_CS2;
	
	//the default value for Speed
	private float Speed = 1f;
	
	
	public Toggle ReverseNSE_CS2;
	
	//whether to Reverse the in Control Set 2
	private bool RevNSE2;

	//switch between the two control sets
	public SwitchControls switchControls;

	/// <summary>
	/// Both sets are polled whichever panel is shown, so every slider, toggle and text must be
	/// assigned; the defaults above last only until the first step.
	/// </summary>
	void FixedUpdate(){
		//Monitor MaxRadiusSlider_CS1
		MaxRadius1 = MaxRadiusSlider_CS1.value;
		//Monitor DelaySlider_CS1
		Delay = DelaySlider_CS1.value;
		//Monitor Speed1Slider_CS1
		Speed1 = Speed1Slider_CS1.value;
		//Monitor Speed2Slider_CS1
		Speed2 = Speed2Slider_CS1.value;
		//Monitor ReverseNSE_CS1
		RevNSE1 = ReverseNSE_CS1.isOn;
		//Display the numbers in control set 1
		MaxRadiusText_CS1.text="MaxRadius: "+ (Mathf.Round(MaxRadius1*1000f)/1000f);
		// Rounds to three decimals for display, e.g. 0.12345 shows as 0.123; the stored value
		// stays unrounded.
		DelayText_CS1.text="Delay: "+ (Mathf.Round(Delay*1000f)/1000f);
		Speed1Text_CS1.text="Speed1: "+ (Mathf.Round(Speed1*1000f)/1000f);
		Speed2Text_CS1.text="Speed2: "+ (Mathf.Round(Speed2*1000f)/1000f);
		
		//Monitor MaxRadiusSlider_CS2
		MaxRadius2 = MaxRadiusSlider_CS2.value;
		//Monitor WaveSizeSlider_CS2
		WaveSize = WaveSizeSlider_CS2.value;
		//Monitor SpeedSlider_CS2
		Speed = SpeedSlider_CS2.value;
		//Monitor ReverseNSE_CS2
		RevNSE2 = ReverseNSE_CS2.isOn;
		//Display the numbers in control set 2
		MaxRadiusText_CS2.text="MaxRadius: "+ (Mathf.Round(MaxRadius2*1000f)/1000f);
		WaveSizeText_CS2.text="WaveSize: "+ (Mathf.Round(WaveSize*1000f)/1000f);
		SpeedText_CS2.text="Speed: "+ (Mathf.Round(Speed*1000f)/1000f);
	}
	
	/// <summary>
	/// Clicks are read here, not in FixedUpdate, because GetMouseButtonDown holds only for the
	/// frame of the press; it uses the values from the last physics step.
	/// </summary>
	void Update () {
		//Create a Negative Circle when the mouse left button is down
		if (Input.GetMouseButtonDown(0)) {
			//if we're using control set 1 or control set 2
			if(switchControls.IsControlSet1On){
				//if the reverse checkbox is checked
				if(RevNSE1)
					//Reverse the shockwave using the input param from control set 1
					NegativeCircle.Get().ReverseIt(Input.mousePosition,true,MaxRadius1,Delay,Speed1,Speed2);
				else
					//Start the shockwave using the input param from control set 1
					NegativeCircle.Get().StartIt(Input.mousePosition,true,MaxRadius1,Delay,Speed1,Speed2);
			}else{
				//if the reverse checkbox is checked
				if(RevNSE2)
					//Reverse the shockwave using the input param from control set 2
					NegativeCircle.Get().ReverseIt(Input.mousePosition,true,MaxRadius2,WaveSize,Speed);
				else
					//Start the shockwave using the input param from control set 2
					NegativeCircle.Get().StartIt(Input.mousePosition,true,MaxRadius2,WaveSize,Speed);
			}


		}
	}
	//Puase all the shockwaves are running
	public void PauseShockWaves(){
		NegativeCircle.AllPause();
	}

	//Unpuase all the shockwaves are paused
	public void UnPauseShockWaves(){
		NegativeCircle.AllUnPause();
	}
	//Remove all the shockwaves are running or paused
	public void DestoryAll(){
		NegativeCircle.DestoryAll();
	}

}
