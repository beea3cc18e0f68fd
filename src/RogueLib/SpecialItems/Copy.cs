/*
 * Handles the "copy" special item. When used from the player's bag, it makes up to count attempts,
 * each gated by a rate roll, to duplicate a randomly picked eligible item into the folder given by
 * FolderItemNo. The candidate list is built once, so new copies never become candidates and the
 * same item can be copied more than once. Each success queues message P79 with the new item's
 * name; a slot lookup that returns -1 queues P142.
 */
using System;
using System.Linq;

namespace RogueLib.SpecialItems
{
    [SpecialItemID("copy")]
    internal class Copy : SpecialItem
    {
        public override void Execute()
        {
            // アイテム所持中の使用以外では不発
            if (itemTarget != ITEM_TARGET.PLAYERBAG)
                return;

            bool isRare = ParamBool("is_rare");
            string typeName = ParamString("type");
            string fittingTypeName = ParamString("fitting_type");

            // A folder takes precedence. With no folder, an empty ItemNo means every non-folder
            // bag item; otherwise only the listed items are used.
            PLAYER.BAG[] bags;
            if (FolderItemNo != 0)
            {
                bags = RogueEngine.Instance.playerManager.FindItemInBag(FolderItemNo);
            }
            else if (ItemNo.Length == 0)
            {
                bags = RogueEngine.Instance.playerManager.EnumerationBagItemExclusionFolder();
            }
            else
            {
                bags = RogueEngine.Instance.playerManager.EnumerationBagItemAll(ItemNo);
            }

            int cnt = ParamIntParse(ParamString("count"));
            for (int ii = 0; ii < cnt; ++ii)
            {
                if (!RogueDataManager.Random.Probability(ParamInt("rate")))
                    continue;
                
                // The attempt is skipped when FindItemInBagFolder returns null for FolderItemNo.
                var findBag = RogueEngine.Instance.playerManager.FindItemInBagFolder(FolderItemNo);
                if (findBag == null)
                    continue;

                var finds = bags.Where(pp =>
                {
                    // Folders are never copied. When is_rare is set, exclusive items are left out,
                    // and an empty type or fitting_type matches everything.
                    if (pp.ExcelData.IsFolder) return false;
                    if (isRare && pp.ExcelData.IsExclusive) return false;
                    if (typeName != string.Empty && typeName != pp.ExcelData.Type) return false;
                    if (fittingTypeName != string.Empty && fittingTypeName != pp.ExcelData.FittingType) return false;
                    return true;
                });

                if (finds.Count() == 0)
                    continue;

                // どのアイテムを複製するか
                int fidx = RogueDataManager.Random.RangeInt(0, finds.Count());
                PLAYER.BAG target = finds.ToArray()[fidx];
                int itemNo = RogueEngine.Instance.playerManager.FindNewItemNoForBag();
                if (itemNo != -1)
                {
                    // 所持品に追加する
                    PLAYER.BAG newItem = new PLAYER.BAG();
                    newItem.Copy(target);
                    newItem.itemNo = itemNo;
                    newItem.parentNo = FolderItemNo;
                    RogueEngine.Instance.playerManager.addInventory(newItem);

                    COMMAND.DATA newCommand = new COMMAND.DATA("P79", "{\"0\":\"" + newItem.JudgedName + "\"}");
                    newCommand.itemNo = itemNo;
                    newCommand.FromDirection(RogueEngine.Instance.playerManager.playerClass.position, RogueEngine.Instance.playerManager.playerClass.direction);
                    COMMAND.Helper.Add(newCommand);
                }
                else
                {
                    // 所持品の追加失敗
                    COMMAND.Helper.Add("P142");
                }
            }
        }
    }
}
