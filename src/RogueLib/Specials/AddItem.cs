/*
 * Creates one item near the player: a fixed item when the "code" parameter is set, otherwise a
 * random pick from the floor's available items. It first gathers candidate tiles from the player's
 * own tile and its eight neighbours. Only when none of those qualify does it fall back to every
 * free floor tile of the player's room. One candidate is drawn at random, the item is dropped
 * there and a smoke effect with message P137 follows. With no candidate, or when the item lookup
 * throws, only message P208 is shown.
 */
using Master;
using RogueLib;
using RogueLib.UTIL.Json;
using RenriRia.CS;
using System.Collections.Generic;

namespace RogueLib.Specials
{
    [RogueLib.SpecialID("add_item")]
    class AddItem : Special
    {
        public AddItem(){}

        // codeで指定されたアイテム（指定がなければランダムなアイテム）を、
        // プレーヤーの足元か周囲、または同じ部屋の空いている場所に出す
        public override void EffectToCharacter(CharacterData target)
        {
            Item addItem;
            // An absent "code" gives an empty string, which selects the random branch below.
            string code = param.GetOrDefault("code", string.Empty);
            try
            {
                if (code != string.Empty)
                {
                    addItem = ExcelDataManager.Instance.GetItemFromItemCode(code);
                }
                else
                {
                    addItem = MapManager.Instance.floorAvailableItems[RogueDataManager.Random.RangeInt(0, MapManager.Instance.floorAvailableItems.Count)];
                }
            }
            catch(System.ArgumentOutOfRangeException)
            {
                SpecialUtil.ShowMessage("P208");
                return;
            }
            List<POINT> emptyList = new List<POINT>();
            // プレーヤーの周囲8方向をチェック
            PlayerClass player = PlayerManager.Instance.playerClass;
            int x, y;
            x = player.position.x;
            y = player.position.y;
            // A tile qualifies only if an item can be put down there, it lies inside a room
            // (roomNo not 0) and it is not a door tile; the player's own tile is tried before the
            // neighbours.
            if (MapManager.Instance.IsItemPutDownReady(x, y) == true && MapManager.Instance.mapArray[x, y].roomNo != 0 && MapManager.Instance.mapArray[x, y].isDoorBit == 0)
            {
                emptyList.Add(new POINT(x, y));
            }
            for (int i = 0; i < 8; i ++)
            {
                x = player.position.x + DirectionHelper.vec8[i, 0];
                y = player.position.y + DirectionHelper.vec8[i, 1];
                if (MapManager.Instance.IsItemPutDownReady(x, y) == true && MapManager.Instance.mapArray[x, y].roomNo != 0 && MapManager.Instance.mapArray[x, y].isDoorBit == 0)
                {
                    emptyList.Add(new POINT(x, y));
                }
            }
            // プレーヤーがいる部屋の中の空きをチェック（プレーヤー周囲8方向の空きがない場合）
            if (emptyList.Count == 0 && player.inRoomNo != 0 && MapManager.Instance.roomDict[player.inRoomNo].position.Count > 0)
            {
                foreach (POINT p in MapManager.Instance.roomDict[player.inRoomNo].position)
                {
                    if ((MapManager.Instance.mapArray[p.x, p.y].floorBit & 1) == 0) continue;
                    if (MapManager.Instance.mapArray[p.x, p.y].itemNo != 0) continue;
                    if (MapManager.Instance.mapArray[p.x, p.y].enemyNo != 0) continue;
                    emptyList.Add(new POINT(p));
                }
            }
            // 空きがあったらその場所にアイテムを出現させる
            if (emptyList.Count > 0)
            {
                // Lots draws one candidate at random, so the player's own tile is only one
                // possible spot among those found.
                POINT dropPosition = RogueDataManager.Random.Lots(ref emptyList);
                RogueEngine.Instance.DropItem(addItem.ItemCode, dropPosition, true);
                SpecialUtil.ShowEffect(dropPosition, GetEffectName("56_EffectSmoke"), GetSoundName("trapBane"), 0.5f, StringManager.Format("P137", addItem.Name));
            } else
            {   // 空きがない場合、メッセージを表示して何もしない
                SpecialUtil.ShowMessage("P208");
            }
            
        }
    }
}
