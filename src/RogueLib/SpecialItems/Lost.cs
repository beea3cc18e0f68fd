/*
 * Handles the "lost" special item. When used from the player's bag, it makes up to count attempts,
 * each gated by a rate roll, to remove a randomly picked item chosen by the same is_rare, type and
 * fitting_type filter that copying uses. Each removal queues notification A12 carrying the item's
 * excelId.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace RogueLib.SpecialItems
{
    [SpecialItemID("lost")]
    internal class Lost : SpecialItem
    {
        public override void Execute()
        {
            // アイテム所持中の使用以外では不発
            if (itemTarget != ITEM_TARGET.PLAYERBAG)
                return;

            bool isRare = ParamBool("is_rare");
            string typeName = ParamString("type");
            string fittingTypeName = ParamString("fitting_type");

            PLAYER.BAG[] bags;
            if (FolderItemNo != 0)  // パラメータにフォルダ指定がある
            {
                bags = RogueEngine.Instance.playerManager.FindItemInBag(FolderItemNo);
            }
            else if (ItemNo.Length == 0)    // パラメータにアイテム指定がない
            {
                bags = RogueEngine.Instance.playerManager.EnumerationBagItemExclusionFolder();
            }
            else    // パラメータにアイテム指定がある
            {
                bags = RogueEngine.Instance.playerManager.EnumerationBagItemAll(ItemNo);
            }

            int cnt = ParamIntParse(ParamString("count"));
            for (int ii = 0; ii < cnt; ++ii)
            {
                if (!RogueDataManager.Random.Probability(ParamInt("rate")))
                    continue;

                // Folders are never removed. is_rare excludes exclusive items, and an empty type
                // or fitting_type matches everything.
                var finds = bags.Where(pp =>
                {
                    if (pp.ExcelData.IsFolder) return false;
                    if (isRare && pp.ExcelData.IsExclusive) return false;
                    if (typeName != string.Empty && typeName != pp.ExcelData.Type) return false;
                    if (fittingTypeName != string.Empty && fittingTypeName != pp.ExcelData.FittingType) return false;
                    return true;
                });

                // Once every candidate has been removed, the remaining attempts end here.
                if (finds.Count() == 0)
                    continue;

                // どのアイテムを破損させるか
                int fidx = RogueDataManager.Random.RangeInt(0, finds.Count());
                PLAYER.BAG target = finds.ToArray()[fidx];
                RogueEngine.Instance.playerManager.RemoveItemInBag(target);

                // 破損したことをメッセージで出しておこう
                COMMAND.Helper.Add(new COMMAND.DATA(COMMAND.ACTION.NOTIFICATION, "A12")
                {
                    fromPosition = new POINT(),
                    itemNo = target.excelId
                });

                // 二回消しを防ぐ為にコピーを作ってから削除する
                var clist = bags.ToList();
                // Later attempts draw only from the items that are left.
                clist.Remove(target);
                bags = clist.ToArray();
            }
        }
    }
}
