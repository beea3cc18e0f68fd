/*
 * Calls ResetPosition on the attached UIScrollView each time the object is enabled, and does
 * nothing when there is none.
 */
using UnityEngine;

/// <summary>
/// スクロールビューの位置調整
/// </summary>
public class AlignScrollView : MonoBehaviour {

    void OnEnable()
    {
        UIScrollView w = gameObject.GetComponent<UIScrollView>();
        if (w != null)
        {
            w.ResetPosition();
        }
    }

}
