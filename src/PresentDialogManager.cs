/*
 * Fills and shows a dialog with every reward of one present, rebuilding the icons from a template
 * on each open. Closing plays a sound and hides the dialog.
 */
using Master;
using System.Collections.Generic;
using UnityEngine;

public class PresentDialogManager : MonoBehaviour
{
    public UILabel labelMessage;
    public GameObject buttonGacha;
    public GameObject buttonDelete;

    //報酬欄をダイアログごとに１つずつ表示
    public GameObject baseReward;
    public GameObject rewardContainer;
    public UIGrid uiGrid;

    public void OpenDialog(PresentListManager mgr, List<PresentAction.DisplayInfo> info)
    {
        // Children are destroyed from the last index down so removal does not shift indices still
        // to be visited. DestroyImmediate removes them at once, so the grid sees only the new
        // icons.
        for (int i = rewardContainer.transform.childCount - 1; i >= 0; i--)
        {
            DestroyImmediate(rewardContainer.transform.GetChild(i).gameObject);
        }

        foreach (var item in info)
        {
            var obj = Instantiate(baseReward, rewardContainer.transform, false);
            obj.transform.GetComponent<UISprite>().atlas = item.atlas;
            obj.transform.GetComponent<UISprite>().spriteName = item.spriteName;
            obj.transform.FindChild("Text").GetComponent<UILabel>().text = item.num == 1 ? string.Empty : "x" + item.num;
            obj.transform.FindChild("BackGround").GetComponent<UISprite>().spriteName = item.backSpriteName;
            // Activation is needed because the template is left inactive after the first open.
            obj.SetActive(true);
        }
        baseReward.SetActive(false);
        this.gameObject.SetActive(true);
        // The dialog is activated before Reposition so the grid lays out the fresh icons.
        uiGrid.Reposition();
    }

    public void OnClose()
    {
        SoundManager.PlaySE("button_on");
        this.gameObject.SetActive(false);
    }
}
