/*
 * Pulses this object's scale and tints its first child's Text until anim_Time has passed, then
 * restores both.
 */
using UnityEngine;
using UnityEngine.UI;

public class ScoreAnim : MonoBehaviour {

    public float anim_Time;
    public float anim_Size;
    public Color color_Inc;
    public Color color_Norm;
    public Color color_Dic;

    private float time_Offset;
    private Color color_Cur;
    private bool animation_Now = false;
    private float mod = 1.0f;

	// Use this for initialization
	void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
        ContinueAnim();
	}

    public void DoAnimInc() {
        time_Offset = Time.time;
        animation_Now = true;
        mod = 1f;
        transform.GetChild(0).GetComponent<Text>().color = color_Inc;
    }

    public void DoAnimDic() {
        time_Offset = Time.time;
        animation_Now = true;
        // Negative mod shrinks instead of grows, at half the size.
        mod = -0.5f;
        transform.GetChild(0).GetComponent<Text>().color = color_Dic;
    }

    void ContinueAnim() {
        if (animation_Now && Time.time - time_Offset < anim_Time) {
            // The sine term runs from -1 at the start to +1 at half of anim_Time and back. With
            // anim_Size 0.4, mod 1 peaks at scale 1.4 and mod -0.5 dips to 0.8.
            transform.localScale = Vector3.one * (1.0f + mod * anim_Size * 0.5f * (1.0f + Mathf.Sin(2f * Mathf.PI / anim_Time * (Time.time - time_Offset) - Mathf.PI / 2f)));
        } else {
            animation_Now = false;
            transform.localScale = Vector3.one;
            transform.GetChild(0).GetComponent<Text>().color = color_Norm;
        }
    }
}
