/*
 * Sets up a gacha purchase button: the cost label, the draw count, an optional popup and the
 * currency icon. Normal gachas always show a scale cost in the brown label. Other gachas use the
 * green label, with scales for tickets and emeralds otherwise.
 */
using UnityEngine;
using System.Collections.Generic;

public class GachaButton : MonoBehaviour
{
    public UISprite sprite;

    public UILabel GreenLabelText;
    public UILabel BlownLabelTxt;
    public GameObject PopUP;
    public UILabel GachaCountTxt;

    /// <summary>
    /// Only these three button types have an icon. Any other type makes the indexer in SetData
    /// throw KeyNotFoundException.
    /// </summary>
    private Dictionary<GachaButtonType, string> spriteMap = new Dictionary<GachaButtonType, string>()
    {
        {GachaButtonType.Ticket, "Premium_ticket"},
        {GachaButtonType.Scale,  "nail_ico"},
        {GachaButtonType.Emerald,"emerald_btn_ico"},
    };

    public void SetData(GachaType type, GachaButtonType buttonType, int CostAmount, int GachaAmount, bool showPopUp = false)
    {
        bool isNormal = type == GachaType.Normal;
        BlownLabelTxt.gameObject.SetActive(isNormal);
        GreenLabelText.gameObject.SetActive(!isNormal);
        if (isNormal)
        {
            BlownLabelTxt.text = StringManager.T("System:UNIT_SCALE", CostAmount);
        }
        else
        {
            // In the green label, only Ticket shows the scale unit. Scale and Emerald buttons both
            // show the emerald unit.
            if (buttonType == GachaButtonType.Ticket)
            {
                GreenLabelText.text = StringManager.T("System:UNIT_SCALE", CostAmount);
            }
            else
            {
                GreenLabelText.text = StringManager.T("System:UNIT_EMERALD", CostAmount);
            }
        }

        GachaCountTxt.text = StringManager.T("System:GACHA_AMOUNT", GachaAmount);
        PopUP.SetActive(showPopUp);
        sprite.spriteName = spriteMap[buttonType];
    }
}
