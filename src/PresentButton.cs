/*
 * Fills one row of a present list with a message, a date and up to four reward icons cloned from a
 * template. A click plays a sound and asks the PresentListManager passed to SetData to open the
 * present at this row's Index. SetOpenIcon switches the box sprite and button text between the
 * opened and unopened states.
 */
using Master;
using System.Collections.Generic;
using UnityEngine;

public class PresentButton : MonoBehaviour
{
    public UISprite spriteIcon;
    public UILabel labelMessage;
    public UILabel labelDate;
    public UILabel labelRecieve;
    public GameObject baseRewardItem;
    public int Index;
    public GameObject iconContainer;
    public GameObject baseReward;

    public UIGrid rewardGrid;

    public UISprite backGround;

    /// <summary>
    /// Assigned in SetData, so OnClickButton needs SetData to have run first.
    /// </summary>
    PresentListManager listManager;

    public void SetOpenIcon(bool opened)
    {
        if (opened)
        {
            spriteIcon.spriteName = "icon_presentbox_empty";
            labelRecieve.text = StringManager.T("System:PRESENT_BOX_SHOW");
        }
        else
        {
            spriteIcon.spriteName = "icon_presentbox";
            labelRecieve.text = StringManager.T("System:PRESENT_BOX_OPEN");
        }
    }

    public void SetData(string message, string str_date, int no, List<PresentAction.DisplayInfo> list, PresentListManager manager)
    {
        labelMessage.text = message;
        labelDate.text = str_date;
        listManager = manager;
        Index = no;

        // Only the first four rewards are shown. A list of six gives four clones, and an empty
        // list gives none.
        for (int i = 0; i < Mathf.Min(4, list.Count); i++)
        {
            var item = list[i];
            var r = Instantiate(baseReward, iconContainer.transform, false);
            r.transform.FindChild("Sprite(Icon)").GetComponent<UISprite>().atlas = item.atlas;
            r.transform.FindChild("Sprite(Icon)").GetComponent<UISprite>().spriteName = item.spriteName;
            r.transform.FindChild("Sprite(Icon)/BackGround").GetComponent<UISprite>().spriteName = item.backSpriteName;
            // A quantity of 1 shows no text, and 5 shows "x5".
            r.transform.FindChild("CountTxt").GetComponent<UILabel>().text = item.num == 1 ? string.Empty : "x" + item.num;
        }
        // The template is hidden after cloning so it does not appear as an extra icon. Clones made
        // while it was active stay active, and Reposition then lays them out.
        baseReward.SetActive(false);
        rewardGrid.Reposition();
    }

    public void OnClickButton()
    {
        SoundManager.PlaySE("button_on");
        listManager.OpenPresent(Index);
    }
}
