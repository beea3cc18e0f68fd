/*
 * Handles the "skill" special item, which needs a folder. It looks up the folder's items in the
 * player's bag or on the map, depending on itemTarget, and on a rate roll casts the skill named by
 * the json parameter. A second lost_rate roll, made only after the first succeeds, removes all
 * those items and queues notification A12 with the first item's excelId.
 */
using System;

namespace RogueLib.SpecialItems
{
    [SpecialItemID("skill")]
    internal class Skill : SpecialItem
    {
        public override void Execute()
        {
            if (FolderItemNo == 0)
                return;

            ItemData firstItem = null;

            ItemData[] items = null;
            if (itemTarget == ITEM_TARGET.PLAYERBAG)
            {
                items = RogueEngine.Instance.playerManager.FindItemInBag(FolderItemNo);
                firstItem = RogueEngine.Instance.playerManager.ItemFirst((PLAYER.BAG[])items);
            }
            else if (itemTarget == ITEM_TARGET.MAPITEM)
            {
                items = RogueEngine.Instance.mapManager.FindItem(FolderItemNo);
                firstItem = RogueEngine.Instance.mapManager.ItemFirst((MAP.ITEM.DATA[])items);
            }
            // Any other itemTarget leaves items null, so nothing happens.
            if (items == null || firstItem == null)
                return;

            if (RogueDataManager.Random.Probability(ParamInt("rate")))
            {
                string skillName = ParamString("json");
                if (skillName != string.Empty)
                {
                    // A zero Position means unset, so the skill is aimed at the player's own
                    // square.
                    if (Position.IsZero)
                        RogueEngine.Instance.playerManager.UseSkill(skillName, RogueEngine.Instance.playerManager.playerClass.position);
                    else
                        RogueEngine.Instance.playerManager.UseSkill(skillName, Position);
                }

                if (RogueDataManager.Random.Probability(ParamInt("lost_rate")))
                {
                    if (itemTarget == ITEM_TARGET.PLAYERBAG)
                        RogueEngine.Instance.playerManager.RemoveItemInBag((PLAYER.BAG[])items);
                    else if (itemTarget == ITEM_TARGET.MAPITEM)
                        RogueEngine.Instance.mapManager.RemoveItem((MAP.ITEM.DATA[])items);

                    COMMAND.Helper.Add(new COMMAND.DATA(COMMAND.ACTION.NOTIFICATION, "A12")
                    {
                        fromPosition = new POINT(),
                        itemNo = firstItem.excelId
                    });
                }
            }
        }
    }
}
