/*
 * Draws a row of twelve gauge segments cloned from a template child and lights the first N of them
 * to show an assist point count. Start builds the row and then clears is_ready, and until that
 * happens SetGauge returns without doing anything. Each SetGauge call stores the new point, can
 * play charge sounds, and redraws every segment from scratch.
 */
using UnityEngine;

public class AssistGaugeManager : MonoBehaviour
{
    /// <summary>
    /// Fixed number of segments; a point above this still lights all of them.
    /// </summary>
    private const int gagugeNum = 12;
    private GameObject objGaugeBase;
    private GameObject[] objGauge = new GameObject[gagugeNum];
    /// <summary>
    /// Starts at -1, so any first call with zero or more counts as a rise.
    /// </summary>
    private int gauge_point = -1;
    private bool is_ready = true;
 
    void Start ()
    {
        is_ready = true;

        objGaugeBase = transform.FindChild("SpriteGaugeBase").gameObject;
        for (int i = 0; i < gagugeNum; ++i) {
            GameObject gg = GameObject.Instantiate(objGaugeBase) as GameObject;
            gg.transform.parent = transform;
            gg.transform.localScale = Vector3.one;
            // Clones are laid out left to right 40 local units apart, so segment 11 sits at x =
            // 440.
            gg.transform.localPosition = new Vector3(40*i, 0, 0);
            objGauge[i] = gg;
        }

        // The template is hidden after cloning so only the twelve copies show.
        objGaugeBase.SetActive(false);
        SetGauge(0);
        is_ready = false;
    }

    void Update ()
    {
    }

    public void SetGauge(int point, bool silent = true)
    {
        if (is_ready)
            return;

        // Sounds play only when silent is false and the point rises; reaching exactly 3, 5 or 8
        // adds a second cue on top of the base one.
        if (!silent) {
            if (point != gauge_point) {
                if (point > gauge_point) {
                    // Charged
                    SoundManager.PlaySE("dropFang");

                    switch (point) {
                    case 3:
                        SoundManager.PlaySE("combo1");
                        break;
                    case 5:
                        SoundManager.PlaySE("combo3");
                        break;
                    case 8:
                        SoundManager.PlaySE("combo5");
                        break;
                    }
                }
            }
        }

        bool isAdd = false;
        if (point > gauge_point) {
            isAdd = true;
        }
        gauge_point = point;

        // All four colour variants are cleared before one is chosen, so each segment shows at most
        // one.
        for (int i = 0; i < gagugeNum; ++i) {
            objGauge[i].transform.FindChild("Sprite(On):2").gameObject.SetActive(false);
            objGauge[i].transform.FindChild("Sprite(On):3").gameObject.SetActive(false);
            objGauge[i].transform.FindChild("Sprite(On):4").gameObject.SetActive(false);
            objGauge[i].transform.FindChild("Sprite(On):5").gameObject.SetActive(false);
            if (i < gauge_point) {
                // The tier depends on the total, not on the segment, so every lit segment shares
                // one colour: with point 6, segments 0 to 5 all use the :4 sprite.
                if (gauge_point <= 2) {
                    objGauge[i].transform.FindChild("Sprite(On):2").gameObject.SetActive(true);
                }
                else if (gauge_point <= 4) {
                    objGauge[i].transform.FindChild("Sprite(On):3").gameObject.SetActive(true);
                }
                else if (gauge_point <= 7) {
                    objGauge[i].transform.FindChild("Sprite(On):4").gameObject.SetActive(true);
                }
                else if (gauge_point >= 8) {
                    objGauge[i].transform.FindChild("Sprite(On):5").gameObject.SetActive(true);
                }

                // Only the newest lit segment pulses, and only on a rise; a point above twelve
                // lights every segment without a pulse, since index point-1 is then out of range.
                if (i == gauge_point-1 && isAdd) {
                    TweenScale ts = objGauge[i].GetComponent<TweenScale>();
                    ts.ResetToBeginning();
                    ts.PlayForward();
                }
            }
        }
    }
}
