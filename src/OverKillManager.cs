/*
 * Shows the combo count and fever points during over-kill mode, counting the fever label up to
 * each new value over one second. SetFeverPoint records the start value, the target and the start
 * time, and Update interpolates the label from these until the time runs out, then commits the
 * target.
 */
using UnityEngine;

public class OverKillManager : MonoBehaviour
{
    public UILabel labelComboNum;
    public UILabel labelFeverPoint;
    public Animation animationCombo;
    private int combo_num = 0;
    private int fever_point = 0;
    private int src_fever_point = 0;
    private int dst_fever_point = 0;
    private float upStartTime;
    private float upDurationTime = 1.0f;

    void Start ()
    {
    }

    void Update ()
    {
        if (fever_point != dst_fever_point) {
            if (upStartTime + upDurationTime < Time.time) {
                fever_point = dst_fever_point;
                labelFeverPoint.text = "" + fever_point;
            } else {
                // Linear count with truncation: going from 10 to 30, half a second in, sub is 20 *
                // 0.5 = 10 and the label shows 20.
                int sub = (int)((dst_fever_point - src_fever_point) * (Time.time - upStartTime) / upDurationTime);
                int tmp = src_fever_point + sub;
                labelFeverPoint.text = "" + tmp;
            }
        }
    }

    public void StartOverKillMode()
    {
        gameObject.SetActive(true);
    }

    public void EndOverKillMode()
    {
        gameObject.SetActive(false);
    }

    public void SetComboNumber(int combo)
    {
        // The label is redrawn and the combo animation replayed only when the number changes.
        if (combo_num != combo) {
            combo_num = combo;
            labelComboNum.text = "" + combo_num;
            animationCombo.Play();
        }
    }

    public void SetFeverPoint(int fever)
    {
        // fever_point keeps the old value until a count ends, so a new target arriving mid-count
        // restarts from that value, not from the one on screen.
        if (fever_point != fever) {
            src_fever_point = fever_point;
            dst_fever_point = fever;
            labelFeverPoint.text = "" + fever_point;
            upStartTime = Time.time;

            labelFeverPoint.gameObject.GetComponent<TweenScale>().ResetToBeginning();
            labelFeverPoint.gameObject.GetComponent<TweenScale>().PlayForward();
        }
    }

   
}
