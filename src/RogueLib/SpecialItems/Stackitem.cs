/*
 * Adds a configured amount to the stack count of bag items, capped at each item's MergeCount, and
 * queues a notification for each item changed. It acts only when ItemTarget is PLAYERBAG.
 */
using System;
using System.Linq;
using RogueLib.COMMAND;
using DATA = RogueLib.COMMAND.DATA;
using RogueLib.PLAYER;
using static Util;

namespace RogueLib.SpecialItems
{
    /// <summary>
    /// スタック数操作
    /// </summary>
    [SpecialItemID("stackitem")]
    class Stackitem : SpecialItem
    {
        public Stackitem()
        {
        }

        public override void Execute()
        {
            if (itemTarget != ITEM_TARGET.PLAYERBAG) {
                return;
            }
            var type = ParamString("type");
            var fittingType = ParamString("fitting_type");
            var ignoreItemIDStr = ParamString("ignore_item_id");
            // Item codes listed in ignore_item_id, separated by commas, are skipped.
            var ignoreItemIDArray = ignoreItemIDStr.Split(",".ToCharArray()[0]);

            BAG[] findItems;
            // Candidates come from folder FolderItemNo when it is set. Otherwise they are every
            // non-folder bag item when ItemNo is empty, or else the listed item numbers.
            if (FolderItemNo != 0) {
                findItems = RogueEngine.Instance.playerManager.FindItemInBag(FolderItemNo);
            } else {
                if (ItemNo.Length == 0) {
                    findItems = RogueEngine.Instance.playerManager.EnumerationBagItemExclusionFolder();
                } else {
                    findItems = RogueEngine.Instance.playerManager.EnumerationBagItemAll(ItemNo);
                }
            }

            foreach (var baseTargetItem in findItems)
            {
                var targetItem = baseTargetItem;
                if (targetItem.ExcelData.IsFolder) {
                    continue;
                }
                // Each candidate is looked up again by itemNo in the player's bag, and a candidate
                // not found there is skipped.
                var bagItem = RogueEngine.Instance.playerManager.playerClass.bag.FirstOrDefault(d => d.itemNo == targetItem.itemNo);
                if (bagItem == null) {
                    continue;
                }
                if (ignoreItemIDArray.Contains(bagItem.ExcelData.ItemCode)) {
                    continue;
                }
                // A matching type or fitting_type excludes the item instead of selecting it.
                if (type != string.Empty && type == bagItem.ExcelData.Type) {
                    continue;
                }
                if (fittingType != string.Empty && fittingType == bagItem.ExcelData.FittingType) {
                    continue;
                }
                // The rate roll and val are evaluated for each item, so a range in val can give
                // each item a different amount. A result of 0 leaves the item alone.
                if (!RogueDataManager.Random.Probability(ParamInt("rate"))) {
                    continue;
                }
                var param = ParamIntParse(ParamString("val"));
                if (param == 0) {
                    continue;
                }
                bagItem.stackCount += param;
                // Only the upper bound is enforced here, and it comes from the MergeCount of the
                // item's master row.
                if (bagItem.stackCount > bagItem.ExcelData.MergeCount) {
                    param = bagItem.stackCount - bagItem.ExcelData.MergeCount;
                    bagItem.stackCount = bagItem.ExcelData.MergeCount;
                }
                // The notification carries the item code, with param as itemCount.
                var data = new DATA(ACTION.NOTIFICATION, "A09");
                data.dataYml = "{\"itemCode\":\"" + bagItem.ExcelData.ItemCode + "\""
                             + ",\"itemCount\":" + param + "}";
                Helper.Add(data);
            }
        }
    }
}
