/*
 * Once at Start, shifts this object right by adjust_x when the screen is exactly 960 pixels wide.
 */
using RenriRia.CS;
using UnityEngine;

public class MenuLeftAdjust : MonoBehaviour
{
    public float adjust_x = 88f;

    private void Start()
    {
        if (Screen.width == 960)
        {
            Vector3 pos = base.gameObject.transform.localPosition;
            base.gameObject.transform.localPosition = new Vector3(pos.x + adjust_x, pos.y, pos.z);
        }
    }
}
