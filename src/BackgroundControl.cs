using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Steps the camera's background through color_List; after the last colour the first comes again.
/// </summary>
public class BackgroundControl : MonoBehaviour
{
    public List<Color> color_List;

    private int color_Index;

    // Start is called before the first frame update
    void Start()
    {
        ResetColor();
    }

    public void IncrementColor()
    {
        color_Index = (color_Index + 1) % color_List.Count;
        GetComponent<Camera>().backgroundColor = color_List[color_Index];
    }

    public void ResetColor()
    {
        color_Index = 0;
        GetComponent<Camera>().backgroundColor = color_List[0];
    }
}
