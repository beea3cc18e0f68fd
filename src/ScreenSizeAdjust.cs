/*
 * On start, enlarges this object, and may move it, when the screen is wider than the threshold
 * ratio.
 */
using UnityEngine;

public class ScreenSizeAdjust : MonoBehaviour
{
    public bool is_adjust_scale = false;
    public bool is_adjust_pos = false;
    public float adjust_pos_x = 0.0f;
    public float adjust_pos_y = 0.0f;

    public float adjust_scale_x = 1.06f;
    public float adjust_scale_y = 1.06f;
    public float threshold_x = 3.0f;
    public float threshold_y = 4.0f;
    
    // Use this for initialization
    void Start()
    {
        // Overwrites the inspector value; with 3 and 4, 1024x768 gives 1.33 > 0.75 and scales,
        // while 768x1024 gives exactly 0.75 and does not.
        is_adjust_scale = (float)Screen.width / Screen.height > threshold_x / threshold_y;
        if (is_adjust_scale)
        {
            transform.localScale = new Vector3(adjust_scale_x, adjust_scale_y, 1f);
            if (is_adjust_pos)
            {
                // Applied only together with the scale change.
                transform.localPosition = new Vector3(adjust_pos_x, adjust_pos_y, 0f);
            }
        } 
        else
        {
            transform.localScale = Vector3.one;
        }
    }
}
