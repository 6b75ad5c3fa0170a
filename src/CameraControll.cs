using UnityEngine;

/// <summary>
/// Fits the camera viewport to target_ratio (width over height) by shrinking it in one direction
/// and centring it.
/// </summary>
public class CameraControll : MonoBehaviour {
    public float desired_Height;
    public float desired_Width;
	// Use this for initialization
	void Start () {
        float width = Screen.width;
        float height = Screen.height;

        Camera cam = GetComponent<Camera>();

        float target_ratio = 0.5882353f;
        float window_ratio = width / height;
        float scale_height = window_ratio / target_ratio;

        // Below 1 the screen is narrower than the target, so the height shrinks: e.g. scale_height
        // 0.5 gives height 0.5 at y 0.25.
        if(scale_height < 1.0f)
        {
            //add letterbox, and be sure to keep x at 0
            Rect rect = cam.rect;

            rect.width = 1.0f;
            rect.height = scale_height;
            rect.x = 0;
            rect.y = (1.0f - scale_height) / 2.0f;

            cam.rect = rect;

        }
        else//add pillarbox and be sure to keep at 0 on y
        {
            // Screen wider than the target: e.g. scale_height 2 gives width 0.5 at x 0.25.
            float scale_width = 1.0f / scale_height;

            Rect rect = cam.rect;
            rect.width = scale_width;
            rect.height = 1.0f;
            rect.x = (1.0f - scale_width) / 2.0f;
            rect.y = 0.0f;

            cam.rect = rect;
        }
	}
}
