/*
 * Judges the items listed in ItemNo, either in the player's bag or on the map, depending on
 * ItemTarget; any other target does nothing.
 */
using System.Linq;
using RogueLib.COMMAND;
using DATA = RogueLib.COMMAND.DATA;
using RogueLib.PLAYER;

namespace RogueLib.SpecialItems
{
    /// <summary>
    /// 鑑定
    /// </summary>
    [SpecialItemID("appraisal")]
    class Appraisal : SpecialItem
    {
        public Appraisal()
        {
        }

        public override void Execute()
        {
            // Each unjudged bag item is judged, flagged under overwriteCheckName when that name is
            // set, and reported in a system message carrying its item code. If the item has not
            // been notified yet, it is marked notified and a notification with its stack count is
            // also queued.
            if (itemTarget == ITEM_TARGET.PLAYERBAG) {
                for (int i = 0; i < itemNo.Length; i++) {
                    var targetItem = RogueEngine.Instance.playerManager.playerClass.bag.FirstOrDefault(d => d.itemNo == itemNo[i]);
                    if (targetItem == null) {
                        continue;
                    }
                    // The IsJudge setter marks the shared cache for the item code. A later entry
                    // with the same code, or a repeated itemNo, therefore already reads as judged
                    // and is skipped.
                    if (!targetItem.IsJudge) {
                        targetItem.IsJudge = true;
                        if (overwriteCheckName != string.Empty) {
                            targetItem.SetBool(overwriteCheckName, true);
                        }
                        var data = new DATA(ACTION.SYSTEM, "S21");
                        data.dataYml = "{\"itemCode\":\"" + targetItem.ExcelData.ItemCode + "\"}";
                        Helper.Add(data);
                        if (!targetItem.IsGetNotification) {
                            targetItem.IsGetNotification = true;
                            data = new DATA(ACTION.NOTIFICATION, "A09");
                            data.dataYml = "{\"itemCode\":\"" + targetItem.ExcelData.ItemCode + "\""
                                         + ",\"itemCount\":" + targetItem.stackCount + "}";
                            Helper.Add(data);
                        }
                    }
                }
            } else if (itemTarget == ITEM_TARGET.MAPITEM) {
                // Map items go through the same steps without the notification. Item numbers that
                // are not in the map dictionary are skipped.
                for (int i = 0; i < itemNo.Length; i++) {
                    if (!RogueEngine.Instance.mapManager.itemDict.ContainsKey(itemNo[i])) {
                        continue;
                    }
                    if (!RogueEngine.Instance.mapManager.itemDict[itemNo[i]].IsJudge) {
                        RogueEngine.Instance.mapManager.itemDict[itemNo[i]].IsJudge = true;
                        if (overwriteCheckName != string.Empty) {
                            RogueEngine.Instance.mapManager.itemDict[itemNo[i]].SetBool(overwriteCheckName, true);
                        }
                        var data = new DATA(ACTION.SYSTEM, "S21");
                        data.dataYml = "{\"itemCode\":\"" + RogueEngine.Instance.mapManager.itemDict[itemNo[i]].ExcelData.ItemCode + "\"}";
                        Helper.Add(data);
                    }
                }
            }
        }
    }
}
