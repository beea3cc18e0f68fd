/*
 * Changes the durability of bag items by a configured amount and queues a notification for each
 * item changed. Nothing happens unless ItemTarget is PLAYERBAG.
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
    /// 耐久度操作
    /// </summary>
    [SpecialItemID("durability")]
    class Durability : SpecialItem
    {
        public Durability()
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
            // ignore_item_id is a comma-separated list of item codes to leave unchanged.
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
                // The rate roll and val are evaluated for each item, so a range such as 1~3 can
                // give each item a different amount. A result of 0 skips the item.
                if (!RogueDataManager.Random.Probability(ParamInt("rate"))) {
                    continue;
                }
                var param = ParamIntParse(ParamString("val"));
                if (param == 0) {
                    continue;
                }
                // Adds to durability directly, not through AddDurability, so only the upper
                // bound of the 0..99 clamp is applied here.
                bagItem.durability += param;
                if (bagItem.durability > 99) {
                    param = bagItem.durability - 99;
                    bagItem.durability = 99;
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
