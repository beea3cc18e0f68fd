/*
 * Fills the reward and limit placeholders in the invite labels once. Every frame it then polls the
 * invite info to choose the visible button or label and to refresh the remaining-count text.
 */
using UnityEngine;
using CS = RenriRia.CS;

public class GetEmeraldDialogManager : MonoBehaviour
{
    public UILabel labelEnterGet, labelReviewGet;
    public GameObject buttonEnterCode;
    public UILabel labelDoneEnterCode, labelDoneAllEnterCode, labelCodeRest;

    /// <summary>
    /// The value −1 makes the first Update write the count label; after that the label is rewritten
    /// only when InviteCount changes.
    /// </summary>
    private int restCount = -1;

    void Start()
    {
        var i = CS.Singleton<UserData>.Instance.InviteInfo;
        labelEnterGet.text = labelEnterGet.text.Replace("%%reward%%", "" + i.RewardEmerald);
        labelReviewGet.text = labelReviewGet.text.Replace("%%reward%%", "" + i.RewardEmerald);
        labelDoneAllEnterCode.text = labelDoneAllEnterCode.text.Replace("%%limit%%", "" + i.Limit);
    }

    void Update()
    {
        var i = CS.Singleton<UserData>.Instance.InviteInfo;        
        // The limit is checked first, so reaching it takes priority over having used a code today.
        if (i.InvitedCount >= i.Limit)
        {
            buttonEnterCode.SetActive(false);
            labelDoneAllEnterCode.gameObject.SetActive(true);
        }
        else if (i.UsedInToday)
        {
            buttonEnterCode.SetActive(false);
            labelDoneEnterCode.gameObject.SetActive(true);
        }
        else
        {
            buttonEnterCode.SetActive(true);
            labelDoneEnterCode.gameObject.SetActive(false);
        }

        if (restCount != i.InviteCount)
        {
            restCount = i.InviteCount;
            labelCodeRest.text = StringManager.T("System:GET_EMERALD_NUM", restCount);
        }
    }

    public void OnClose()
    {
        SoundManager.PlaySE("button_on");
        gameObject.SetActive(false);
    }

    public void OnOpen()
    {
        SoundManager.PlaySE("button_on");
        gameObject.SetActive(true);
    }
}
