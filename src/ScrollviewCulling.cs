/*
 * Hides children of a scrolled list that lie far outside the panel's visible area. Start records
 * which children were inactive, and LateUpdate leaves those alone. Every other child is toggled by
 * comparing the absolute value of its local y against a padded band.
 */
using UnityEngine;
using System.Collections.Generic;

public class ScrollviewCulling : MonoBehaviour
{

    public UIPanel Scrollview;
    public int Padding = 350;
    /// <summary>
    /// Filled once in Start; children disabled later are still culled.
    /// </summary>
    List<Transform> ignoredChild = new List<Transform>();

    // Use this for initialization
    void Start()
    {
        for (int i = 0; i < this.transform.childCount; i++)
        {
            if (!this.transform.GetChild(i).gameObject.activeSelf)
            {
                ignoredChild.Add(this.transform.GetChild(i));
            }
        }
    }

    // Update is called once per frame
    void LateUpdate()
    {
        Vector2 clip_offset = Scrollview.clipOffset;
        Vector2 viewsize = Scrollview.GetViewSize();
        float top_pos = (clip_offset.y - transform.localPosition.y) + (viewsize.y / 2.0f);
        float bottom_pos = (clip_offset.y - transform.localPosition.y) - (viewsize.y / 2.0f);
        // Example: clip y -500, own y 0 and view height 400 give -300 and -700, so the band runs
        // from 300-350 to 700+350, i.e. -50 to 1050.
        float from = Mathf.Min(Mathf.Abs(top_pos), Mathf.Abs(bottom_pos)) - Padding;
        float to = Mathf.Max(Mathf.Abs(top_pos), Mathf.Abs(bottom_pos)) + Padding;
        int visible_count = 0;
        for (int i = 0; i < this.transform.childCount; i++)
        {
            Transform tm = this.transform.GetChild(i).transform;
            if (ignoredChild.Contains(tm))
            {
                // ノータッチ
                continue;
            }
            visible_count++;
            // visible_count counts only non-ignored children, whereas the last-child test goes by
            // index.
            if (visible_count == 1 || i >= this.transform.childCount - 1)
            {
                // 一番最初と一番最後の子要素はアクティブにすることを考慮しない
                // 複数選択枝でUIButtonPlayAnimationを利用できなくなる
                tm.gameObject.SetActive(true);
            } else
            {
                float pos_y = Mathf.Abs(tm.localPosition.y);
                if ((pos_y >= from) && (pos_y <= to))
                {
                    if (!tm.gameObject.activeSelf)
                    {
                        tm.gameObject.SetActive(true);
                    }
                }
                else
                {
                    if (tm.gameObject.activeSelf)
                    {
                        tm.gameObject.SetActive(false);
                    }
                }
            }
        }

    }
}
