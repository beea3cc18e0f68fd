/*
 * Handles the player's teleports, explosion and ranged damage, queued command codes, auto-movement
 * and several reveal effects for PlayerManager. Each of these works on the MapManager tile grid
 * and EnemyManager's enemy table. Effects change map and enemy state first, then report to the
 * view by adding COMMAND.DATA entries through COMMAND.Helper.Add. The set* command methods write a
 * command kind into commandParams[0] and its arguments into commandParams[1] and [2], and do so
 * only while commandParams[0] is zero. The auto-move methods load gridData with step costs, search
 * it through RoutePath, and turn each step of the route into an emulated input code on
 * InputManager.
 */
namespace RogueLib
{

    using System;
    using System.Collections.Generic;
    using UnityEngine;
    using Newtonsoft.Json.Linq;
    using Master;
    public partial class PlayerManager {

        // ディメジョンポジション(safe) //
        public void positionTeleport(bool showMessage = true){
            // Teleports the player to a random tile that passes a filter, and hands the move to
            // the coordinate overload. Dash mode is stopped and the bind is cleared first, so
            // neither carries over to the new tile.
            this.StopDashMode();

            // inRoomNo is refreshed from the tile under the player before any search. The boss
            // branch and the exclusion of the current room both read it.
            this.playerClass.inRoomNo = MapManager.Instance.mapArray[this.playerClass.position.x, this.playerClass.position.y].roomNo;

            this.playerClass.ClearBind();

            // Collects candidate tiles. Each branch applies the same base filter: the teleport bit
            // is set, the tile is not a door, no enemy stands there, it is not the player's own
            // tile, bit 1 of floorBit is set, and goalCommand is empty.
            List<POINT> allRooms = new List<POINT>(2856);
            bool unconditional_boss_stair = ( (MapManager.Instance.mapArray[this.playerClass.position.x, this.playerClass.position.y].isBossHouseBit != 0)? true : false );
            // On a boss-house tile inside a numbered room, candidates come only from that same
            // room, so the player cannot leave it this way.
            if( unconditional_boss_stair && (this.playerClass.inRoomNo != 0) ){
                List<POINT> bossRoomPositions = new List<POINT>(MapManager.Instance.roomDict[(int)this.playerClass.inRoomNo].position);
                for(int i = bossRoomPositions.Count, ii = 0; ii < i; ii++){
                    POINT pos = bossRoomPositions[ii];
                    if( MapManager.Instance.mapArray[pos.x, pos.y].isTeleportBit == 0 )
                        continue;
                    if( MapManager.Instance.mapArray[pos.x, pos.y].isDoorBit != 0 )
                        continue;
                    if( MapManager.Instance.mapArray[pos.x, pos.y].enemyNo != 0 )
                        continue;
                    if( pos.Equals(this.playerClass.position) )
                        continue;
                    if( (MapManager.Instance.mapArray[pos.x, pos.y].floorBit & 1) == 0 )
                        continue;
                    if( MapManager.Instance.mapArray[pos.x, pos.y].goalCommand != string.Empty )
                        continue;
                    allRooms.Add(new POINT(pos));
                }
            }else{
                // Otherwise every room except the current one is scanned. With inRoomNo 0 the skip
                // test never matches, so no room is excluded.
                foreach(int roomNo in MapManager.Instance.roomDict.Keys){
                    if( (this.playerClass.inRoomNo != 0) && (this.playerClass.inRoomNo == roomNo) )
                        continue;
                    List<POINT> roomPositions = new List<POINT>(MapManager.Instance.roomDict[roomNo].position);
                    for(int j = roomPositions.Count, jj = 0; jj < j; jj++){
                        POINT pos = roomPositions[jj];
                        // Tiles whose boss-house bit differs from that of the player's current
                        // tile are skipped.
                        if( unconditional_boss_stair ){
                            if( MapManager.Instance.mapArray[pos.x, pos.y].isBossHouseBit == 0 )
                                continue;
                        }else{
                            if( MapManager.Instance.mapArray[pos.x, pos.y].isBossHouseBit != 0 )
                                continue;
                        }
                        if( MapManager.Instance.mapArray[pos.x, pos.y].isTeleportBit == 0 )
                            continue;
                        if( MapManager.Instance.mapArray[pos.x, pos.y].isDoorBit != 0 )
                            continue;
                        if( MapManager.Instance.mapArray[pos.x, pos.y].enemyNo != 0 )
                            continue;
                        if( pos.Equals(this.playerClass.position) )
                            continue;
                        if( (MapManager.Instance.mapArray[pos.x, pos.y].floorBit & 1) == 0 )
                            continue;
                        if( MapManager.Instance.mapArray[pos.x, pos.y].goalCommand != string.Empty )
                            continue;
                        if( MapManager.Instance.mapArray[pos.x, pos.y].isBossHouseBit != 0 )
                            continue;
                        allRooms.Add(new POINT(pos));
                    }
                }
                // Fallback when no other room gave a tile. The player's own room is searched with
                // the same filter, so a jump inside the current room is still possible. This step
                // only runs when inRoomNo is not 0.
                if( (allRooms.Count == 0) && (this.playerClass.inRoomNo != 0) ){
                    List<POINT> currentRoomPositions = new List<POINT>(MapManager.Instance.roomDict[this.playerClass.inRoomNo].position);
                    for(int k = currentRoomPositions.Count, kk = 0; kk < k; kk++){
                        POINT pos = currentRoomPositions[kk];
                        if( unconditional_boss_stair ){
                            if( MapManager.Instance.mapArray[pos.x, pos.y].isBossHouseBit == 0 )
                                continue;
                        }else{
                            if( MapManager.Instance.mapArray[pos.x, pos.y].isBossHouseBit != 0 )
                                continue;
                        }
                        if( MapManager.Instance.mapArray[pos.x, pos.y].isTeleportBit == 0 )
                            continue;
                        if( MapManager.Instance.mapArray[pos.x, pos.y].isDoorBit != 0 )
                            continue;
                        if( MapManager.Instance.mapArray[pos.x, pos.y].enemyNo != 0 )
                            continue;
                        if( pos.Equals(this.playerClass.position) )
                            continue;
                        if( (MapManager.Instance.mapArray[pos.x, pos.y].floorBit & 1) == 0 )
                            continue;
                        if( MapManager.Instance.mapArray[pos.x, pos.y].goalCommand != string.Empty )
                            continue;
                        allRooms.Add(new POINT(pos));
                    }
                }
            }

            if( allRooms.Count != 0 ){
                // The index drawn by RangeInt(0, Count) goes straight into the list. The chosen
                // tile's coordinates then go to the overload, which moves the player and sends the
                // message.
                int index = RogueDataManager.Random.RangeInt(0, allRooms.Count);
                this.positionTeleport(allRooms[index].x, allRooms[index].y, showMessage);
            }else if( showMessage ){
                // No destination was found. With showMessage, P174 is queued with the player's
                // name under key "0", and both from and to are the player's unchanged tile.
                // Without showMessage, a failed teleport queues nothing.
                COMMAND.DATA data = new COMMAND.DATA("P174", ""+
                    StringBufferTemporary.Sbt.i + 
                "{\"0\":\""+ this.playerClass.name + "\"}");
                data.FromToDirection(this.playerClass.position, this.playerClass.position, this.playerClass.direction);
                COMMAND.Helper.Add(data);
            }
            // This flag is raised whether or not the player actually moved.
            this.isPassTillNextTurnFlag = true;
        }
        /// <summary>
        /// Moves the player to (targetX, targetY). The tile is not checked here, so the caller must
        /// pick a valid one. The method also refreshes the room number, updates the map's player
        /// state, queues a P41 command and runs the new-room check.
        /// </summary>
        public void positionTeleport(int targetX, int targetY, bool showMessage = true){
            this.StopDashMode();
            // Copies the old position before Set overwrites playerClass.position in place. The
            // copy becomes the from point of the queued command.
            POINT pos = new POINT(this.playerClass.position.x, this.playerClass.position.y);

            this.playerClass.position.Set(targetX, targetY);
            // The room number is read from the destination tile, after the move.
            this.playerClass.inRoomNo = MapManager.Instance.mapArray[this.playerClass.position.x, this.playerClass.position.y].roomNo;
            MapManager.Instance.UpdatePlayer();

            // Both branches queue P41 with the same from/to positions and direction. showMessage
            // true adds the player's name payload. False sends P41 as a NOTIFICATION action with
            // no text data.
            if( showMessage ){
                COMMAND.DATA data = new COMMAND.DATA("P41", ""+
                    StringBufferTemporary.Sbt.i + 
                "{\"0\":\""+ this.playerClass.name + "\"}");
                data.FromToDirection(pos, this.playerClass.position, this.playerClass.direction);
                COMMAND.Helper.Add(data);
            }else{
                COMMAND.DATA data = new COMMAND.DATA(COMMAND.ACTION.NOTIFICATION, "P41");
                data.FromToDirection(pos, this.playerClass.position, this.playerClass.direction);
                COMMAND.Helper.Add(data);
            }
            // The monster-house bit of the destination tile is passed, together with the new room
            // number, so CheckNewRoom can react to entering that kind of room.
            bool isMonsHouse = ( (MapManager.Instance.mapArray[this.playerClass.position.x, this.playerClass.position.y].isMonsterHouseBit == 0)? false : true);
            this.CheckNewRoom((int)this.playerClass.inRoomNo, isMonsHouse);

            // Every coordinate teleport sets both flags, including the teleports made from the
            // random overload.
            this.isOnStartRoomFlag = true;
            this.isPassTillNextTurnFlag = true;
        }
        /// <summary>
        /// Applies explosion damage to every enemy within range of the player and destroys
        /// non-exclusive items lying in that area. The range comes from a distance map built around
        /// the player's tile.
        /// </summary>
        private void explosionDamage(int damage, int range) {
            MapDistanceDistribution distribution = new MapDistanceDistribution();
            // After GenerateDistanceFloor, a cell whose valueArray entry is greater than 0 counts
            // as inside the blast. Cells at 0 are ignored.
            distribution.GenerateDistanceFloor(this.playerClass.position.x, this.playerClass.position.y, range);
            // Only the fixed window x 2..38, y 4..62 is scanned. Cells outside it are never hit,
            // even if the distance map marks them.
            for (int y = 4; y <= 62; y++) {
                for (int x = 2; x <= 38; x++) {
                    if (distribution.valueArray[x, y] > 0) {
                        if (MapManager.Instance.mapArray[x, y].enemyNo != 0) {
                            int enemyNo = MapManager.Instance.mapArray[x, y].enemyNo;
                            EnemyClass enemy = EnemyManager.Instance.enemyClasses[enemyNo];
                            // The damage value is the caller's number, wrapped in a DamageInfo
                            // with fixed flags and the EXPLOSION element. AfterDamaged runs only
                            // when AddDamaged returns true.
                            if (enemy.AddDamaged(ELEMENT.TYPE.EXPLOSION, new DamageInfo(damage, 1f, ELEMENT.TYPE.NONE, true, false, false, string.Empty, false, false, 0, false), 0)) {
                                enemy.AfterDamaged(false, true);
                            }
                            // Death is checked whatever AddDamaged returned, so an enemy already
                            // dead is still passed to KilledEnemy.
                            if (enemy.IsDead) {
                                this.KilledEnemy(enemyNo, true, true);
                            }
                        }
                        if (MapManager.Instance.mapArray[x, y].itemNo != 0) {
                            int itemNo = MapManager.Instance.mapArray[x, y].itemNo;
                            MAP.ITEM.DATA itemData = MapManager.Instance.itemDict[itemNo];
                            Master.Item excelItem = ExcelDataManager.Instance.GetItemData( itemData.excelId );
                            // Exclusive items survive the blast. Any other item is removed from
                            // itemDict and cleared from the tile, and an A12 notification carries
                            // its excel id and tile as the from position.
                            if (!excelItem.IsExclusive) {
                                MapManager.Instance.itemDict.Remove(itemNo);
                                MapManager.Instance.clearItem(x, y);
                                COMMAND.Helper.Add(new COMMAND.DATA(COMMAND.ACTION.NOTIFICATION, "A12") {
                                    itemNo = itemData.excelId,
                                    fromPosition = new POINT(x, y)
                                });
                            }
                        }
                    }
                }
            }
        }
        /// <summary>
        /// Revives enemyNo through EnemyManager.Rebirth. The P49 message with the enemy's name is
        /// queued only when Rebirth reports success, and it points from the player toward the
        /// revived enemy.
        /// </summary>
        public void enemyRebirth(int enemyNo) {
            if (EnemyManager.Instance.Rebirth(enemyNo)) {
                EnemyClass enemy = EnemyManager.Instance.enemyClasses[enemyNo];
                COMMAND.DATA data = new COMMAND.DATA("P49", "" + 
                    StringBufferTemporary.Sbt.i + 
                "{\"0\":\"" + enemy.ExcelData.Name + "\"}");
                data.targetNo = enemy.enemyNo;
                data.FromToDirection(this.playerClass.position, enemy.position, this.playerClass.direction);
                COMMAND.Helper.Add(data);
            }
        }
        ////Enemyミニダメージ//
        public void EnemyDamage(int enemyNo, ELEMENT.TYPE elementType, int damageBase, int damageCount, int damageAdjust, int turn, bool isCheckDead) {
            // Rolls damage with Calculation.RollDice from damageBase, damageCount and
            // damageAdjust, then applies it with the given element and turn value. The same
            // AddDamaged and AfterDamaged pairing as the explosion is used.
            EnemyClass enemy = EnemyManager.Instance.enemyClasses[enemyNo];
            int damage = Calculation.RollDice(damageBase, damageCount, damageAdjust);
            if (enemy.AddDamaged(elementType, new DamageInfo(damage, 1f, ELEMENT.TYPE.NONE, true, false, false, string.Empty, false, false, 0, false), turn)) {
                enemy.AfterDamaged(false, true);
            }
            // With isCheckDead false, a kill is not processed here even if the enemy's health
            // reaches zero. The caller must then call KilledEnemy itself.
            if (isCheckDead && enemy.IsDead) {
                this.KilledEnemy(enemyNo, true, true);
            }
        }
        // 武器実行スキル設定 //
        private Special executeSpecialItem(Master.Item excelItemData, EnemyClass target = null) {
            // Builds a Special from the item's parameter JSON, finds its targets and executes it.
            // Without a target, the effect is aimed from the player. With a target, the scope is
            // switched to that enemy, as for a thrown item.
            JObject paramJson = excelItemData.ParamJson;
            if (target != null) {
                // Deep-cloned before editing, so the shared ParamJson of the master item stays
                // unchanged for later uses.
                paramJson = (paramJson.DeepClone() as JObject);
                paramJson["scope"] = "self";
                paramJson["is_arrow"] = false;
                if (paramJson["special_throw"] != null) {
                    // When a special_throw entry exists, it replaces special in the clone only.
                    paramJson["special"] = paramJson["special_throw"];
               }
            }
            List<POINT> targets;
            Special special = SpecialUtil.CreateSpecialFromSkillJson(paramJson, MapManager.Instance, SpecialScope.TargetType.ENEMY, null, AttackType.SKILL);
            if (target != null) {
                // Targets are searched from the given enemy's position and facing, using a reach
                // of 255 for both origins.
                targets = special.Scope.FindTargets(target.position, target.direction, 255);
            } else {
                targets = special.Scope.FindTargets(this.playerClass.position, this.playerClass.direction, 255);
            }
            // For a STRAIGHT scope, the player's facing is locked as soon as any found target lies
            // on a tile other than the player's own.
            if (special.Scope.Scope == SpecialScope.ScopeType.STRAIGHT) {
                for (int i = 0; i < targets.Count; i++) {
                    if (!playerClass.position.Equals(targets[i])) {
                        this.playerClass.isLockDirectionFlag = true;
                        break;
                    }
                }
            }
            // The path is shown only when both configuration keys are true. Both default to false.
            if(Configure.GetBool("DF-1973", false)){
            if (Configure.GetBool("FloorFlash.PlayerSkill", false)) {
                special.ShowPath();
            }
            }
            // Execution always starts from the player's position and direction, even when targets
            // were found around another enemy.
            special.Execute(this.playerClass.position, targets, this.playerClass.direction);
            return special;
        }

        //sling(throw)//
        private POINT checkSlingEffectItem(int itemNo, Master.Item excelItemData) {
            // Walks tile by tile from the player in the facing direction and returns the tile of
            // the first enemy reached. Nothing is damaged. The result (0,0) means no enemy was
            // reached before a wall or the end of the range.
            bool isPierce = false;
            bool isThrow = false;
            int radius = 255;   //全て

            int indexX = this.playerClass.position.x;
            int indexY = this.playerClass.position.y;
            int dirIndex = DirectionHelper.ConvDirectionToIndex(this.playerClass.direction);
            // (0,0) stays the result unless an enemy tile overwrites it.
            POINT hitPosition = new POINT(0, 0);
            int num = 0;
            bool isShot = false;
            // Each pass advances one tile and then checks, in order: wall bit 16, enemy, and step
            // count. Example: an enemy on the third tile ends the loop with hitPosition set to
            // that tile. With radius 255, num exceeds it on the 256th tile, so at most 256 tiles
            // are examined.
            while(true){
                indexX += DirectionHelper.vec8[dirIndex, 0];
                indexY += DirectionHelper.vec8[dirIndex, 1];

                //壁で止まる //
                if((MapManager.Instance.mapArray[indexX, indexY].floorBit & 16) != 0)
                    break;

                //敵がいたら止まる //
                if( MapManager.Instance.mapArray[indexX, indexY].enemyNo != 0 ){
                    isShot = true;
                    if( !isPierce ){
                        hitPosition.Set(indexX, indexY);
                        break;
                    }
                }
                //射程が尽きたら止まる
                {
                    num++;
                    if(num > radius)
                        break;
                }
            } //while
            if( !isShot && isThrow ){
                indexX -= DirectionHelper.vec8[dirIndex, 0];
                indexY -= DirectionHelper.vec8[dirIndex, 1];
                hitPosition.Set(indexX, indexY);
            }
            return hitPosition;
        }

        /// <summary>
        /// Follows the same walk as checkSlingEffectItem, but hits the first enemy met with the
        /// item's sling effect and handles a resulting kill.
        /// </summary>
        private void slingEffectItem(int itemNo, Master.Item excelItemData) {
            bool isPierce = false;
            bool isThrow = false;
            int radius = 255;   //全て

            int indexX = this.playerClass.position.x;
            int indexY = this.playerClass.position.y;
            int dirIndex = DirectionHelper.ConvDirectionToIndex(this.playerClass.direction);
            int num = 0;
            bool isShot = false;
            while(true){
                indexX += DirectionHelper.vec8[dirIndex, 0];
                indexY += DirectionHelper.vec8[dirIndex, 1];

                //壁で止まる //
                if((MapManager.Instance.mapArray[indexX, indexY].floorBit & 16) != 0)
                    break;

                //敵がいたら止まる //
                if( MapManager.Instance.mapArray[indexX, indexY].enemyNo != 0 ){
                    isShot = true;
                    int enemyNo = MapManager.Instance.mapArray[indexX, indexY].enemyNo;
                    EnemyClass enemy = EnemyManager.Instance.enemyClasses[enemyNo];
                    // The enemy is marked as last attacked by the player before
                    // WasAttackedSlingItem runs, so the flag is already set while the hit is
                    // processed.
                    enemy.IsLastAttackedPlayer = true;
                    enemy.WasAttackedSlingItem(excelItemData.Id, 1);
                    
                    // The kill is processed right after the hit, before the loop decides whether
                    // to continue.
                    if( enemy.IsDead ) {
                        this.KilledEnemy(enemyNo, true, true);
                    }
                    
                    // With isPierce false, the walk stops at the first enemy, so one shot hits at
                    // most one enemy.
                    if( !isPierce )
                        break;
                }
                //射程が尽きたら止まる
                {
                    num++;
                    if(num > radius)
                        break;
                }
            } //while
            if( !isShot && isThrow ){
                //自身が居る位置に戻り、そこに配置する
                indexX -= DirectionHelper.vec8[dirIndex, 0];
                indexY -= DirectionHelper.vec8[dirIndex, 1];

                POINTINT dummy_;
                POINTINT outpos;
                MapManager.Instance.throwPlayer(
                    this.playerClass.position.x, this.playerClass.position.y,
                    this.playerClass.direction, 0, out dummy_, out outpos
                );
                if( dummy_.Value==0 && dummy_.x!=0 && dummy_.y!=0 ){
                    this.throwSlingItemToFloor(itemNo, dummy_);
                }
            }
        }

#region Command
        // コマンド //
        //itemSwing 装備No //
        public void setItemSwing(int itemNo) {
            // Command kind 1 with the equipment number. Each setter here writes only while
            // commandParams[0] is 0, so once a kind is stored, later setter calls leave the
            // pending command unchanged. Kinds used here: 1 swing, 2 shot, 3 pick up, 4 under
            // foot, 5 drop, 6 throw, 7 use, 8 skill, 9 floor throw, 10 floor use, 11 floor
            // pick-up-and-put-down, 12 floor folder, 13 folder.
            if (this.commandParams[0] == 0) {
                this.commandParams[0] = 1;
                this.commandParams[1] = itemNo;
            }
        }
        //itemShot 使用道具No　(レーザーポインタ、リモコンなど)//
        public void setItemShot(int itemNo = 0) {
            if (this.commandParams[0] == 0) {
                // The default itemNo 0 is stored as the argument when the caller gives none.
                this.commandParams[0] = 2;
                this.commandParams[1] = itemNo;
            }
        }
        //itemPickUp //
        public void setItemPickUp() {
            if (this.commandParams[0] == 0) {
                // Kinds 3 and 4 carry no argument, so commandParams[1] keeps whatever value it
                // held before.
                this.commandParams[0] = 3;
            }
        }
        public void setUnderFoot(){
            if(this.commandParams[0] == 0){
                this.commandParams[0] = 4;
            }
        }
        //itemDrop 所持袋のNo //
        public void setItemDrop(int itemBagNo) {
            if (this.commandParams[0] == 0) {
                this.commandParams[0] = 5;
                this.commandParams[1] = itemBagNo;
            }
        }
        //itemThrow 所持袋のNo //
        public void setItemThrow(int itemBagNo) {
            if (this.commandParams[0] == 0) {
                this.commandParams[0] = 6;
                this.commandParams[1] = itemBagNo;
            }
        }
        //itemUse 所持袋のNo //
        public void setItemUse(int itemBagNo) {
            if (this.commandParams[0] == 0) {
                this.commandParams[0] = 7;
                this.commandParams[1] = itemBagNo;
            }
        }
        //GroundItem投げる->Group追加 //
        public void setFloorItemThrow() {
            if (this.commandParams[0] == 0) {
                this.commandParams[0] = 9;
                // The item number is read from the tile under the player at the time of the call.
                // When the tile holds no item, 0 is stored, which other code here treats as no
                // item.
                this.commandParams[1] = MapManager.Instance.mapArray[this.playerClass.position.x, this.playerClass.position.y].itemNo;
            }
        }
        //GroundItem拾う->Group追加 //
        public void setFloorItemUse() {
            if (this.commandParams[0] == 0) {
                this.commandParams[0] = 10;
                this.commandParams[1] = MapManager.Instance.mapArray[this.playerClass.position.x, this.playerClass.position.y].itemNo;
            }
        }

        //GroundItemの上で何か //
        public void setFloorItemPickupAndPutDownBagItem(int itemNo) {
            // Rejects bag numbers outside 1..64 before the pending check. For example, 0 or 65
            // returns with commandParams untouched.
            if (itemNo <= 0 || itemNo > 64) {
                return;
            }
            if (this.commandParams[0] == 0) {
                this.commandParams[0] = 11;
                this.commandParams[1] = itemNo;
            }
        }
        //Skill //
        public void setSkill(int skillNo) {
            if (this.commandParams[0] == 0) {
                this.commandParams[0] = 8;
                this.commandParams[1] = skillNo;
            }
        }
        //FolderItem //
        public void setPlayerFolderItem(int targetItemNo, int folderItemNo) {
            if (this.commandParams[0] == 0) {
                // The only kind that uses three slots: [1] holds the target item and [2] the
                // folder item.
                this.commandParams[0] = 13;
                this.commandParams[1] = targetItemNo;
                this.commandParams[2] = folderItemNo;
            }
        }
        public void setFloorItemPlayerFolderItem(int folderItemNo) {
            if (this.commandParams[0] == 0) {
                this.commandParams[0] = 12;
                this.commandParams[1] = folderItemNo;
            }
        }
        //追加 //
        public void setItemAdd(string itemCode) {
            // Adds one item by item code. An empty code, or a code GetItemFromItemCode does not
            // resolve, returns without any change or message.
            if (itemCode == string.Empty) {
                return;
            }
            Master.Item item = ExcelDataManager.Instance.GetItemFromItemCode(itemCode);
            if (item == null) {
                return;
            }
            int count = 1;
            // Arrow items add count to the arrow stock, capped at 99. For example, 99 + 1 stays
            // 99, and P26 is still queued.
            if (item.FittingType.Contains("arrow")) {
                this.playerClass.arrow += count;
                if (this.playerClass.arrow > 99) {
                    this.playerClass.arrow = 99;
                }
                COMMAND.Helper.Add(COMMAND.ACTION.NOTIFICATION, "P26");
           } else if (!item.FittingType.Contains("money")) {
                int newItemNo = this.FindNewItemNoForBag();
                // -1 from FindNewItemNoForBag means no free number. In that case no bag entry is
                // created and no P26 is queued.
                if (newItemNo != -1) {
                    PLAYER.BAG bag = new PLAYER.BAG();
                    bag.itemNo = newItemNo;
                    bag.parentNo = 0;
                    bag.excelId = item.Id;
                    bag.durability = item.Durability;
                    bag.attackPercent = 100;
                    bag.defensePercent = 100;
                    bag.stackCount = item.MergeCount;
                    bag.IsGetNotification = false;
                    // An item code with no lowercase letters is added as judged. For example,
                    // "ABC" is judged and "Abc" is not. A code ending in "@" is added cursed.
                    bag.IsJudge = (itemCode == itemCode.ToUpper()) ? true : false;
                    bag.IsCurse = (itemCode.EndsWith("@"))? true : false;
                    // An unjudged item still becomes judged when nameDictCache already holds a
                    // judged entry for its item code.
                    if(!bag.IsJudge) if( ExcelDataManager.Instance.nameDictCache.ContainsKey(bag.ExcelData.ItemCode) ){
                    if( ExcelDataManager.Instance.nameDictCache[bag.ExcelData.ItemCode].isJudge )
                        bag.IsJudge = true;
                    }
                    // Mergeable items start with a stack of count (1); other items start with 0,
                    // which overwrites the earlier copy of MergeCount.
                    if (item.MergeCount > 0) {
                        bag.stackCount = count;
                    } else {
                        bag.stackCount = 0;
                    }
                    this.addInventory(bag);
                    COMMAND.Helper.Add(COMMAND.ACTION.NOTIFICATION, "P26");
               }
            }
        }

#endregion
        public void setPlayerFolderItemForSilent(int targetItemNo, int folderItemNo) {
            // Uses commandParams[1] and [2] rather than its own parameters, so it expects the
            // target and folder numbers to be stored there already, as setPlayerFolderItem does.
            // It acts only when exactly one bag entry matches and that entry passes both ready
            // checks.
            PLAYER.BAG[] bags = this.FindItemInBag(this.commandParams[1]);
            if (bags.Length == 1 && bags[0].IsInReadyItem && bags[0].IsIntoReadyItem) {
                this.IntoItem(this.commandParams[1], this.commandParams[2], false);
            }
        }
        // コマンド //
        // 方向取得 //
        public DIRECTION setPlayerDirection(DIRECTION direction, bool turnFlag) {
            // Returns the direction unchanged when turnFlag is false, and the opposite direction
            // when it is true.
            if (!turnFlag) {
                return direction;
            }
            return DirectionHelper.InvertDirection(direction);
        }
        /// <summary>
        /// Finds a route across the whole map from the player to (_x, _y) and queues one emulated
        /// move input per step. It returns the step tiles without the start tile, or null when no
        /// move is possible.
        /// </summary>
        public List<POINT> setAutoFarMove(int _x, int _y) {
            InputManager input = InputManager.Instance;
            // A confused player gets input 1024 queued instead of a route, and null is returned.
            if (this.playerClass.IsConfuse) {
                input.AddEmurate(1024);
                return null;
            }
            if (this.playerClass.position.Equals(_x, _y)) {
                return null;
            }
            // A target tile with walkMoveBit 0 allows no movement and is rejected before any
            // search.
            if (MapManager.Instance.mapArray[_x, _y].walkMoveBit == 0) {
                return null;
            }
            // Rebuilds the whole 42-by-68 gridData from the map, indexed [x, y].
            for (int i = 0; i < 68; i++) {
                for (int ii = 0; ii < 42; ii++) {
                    // Only tiles whose floorBit equals exactly 1 become usable. Every other tile
                    // is reset.
                    if (MapManager.Instance.mapArray[ii, i].floorBit != 1) {
                        this.gridData[ii, i].Reset();
                    } else {
                        if (MapManager.Instance.mapArray[ii, i].enemyNo != 0) {
                            EnemyClass enemy = EnemyManager.Instance.enemyClasses[(int)MapManager.Instance.mapArray[ii, i].enemyNo];
                            // A tile holding a ROCK enemy gets cost 20, but the continue skips
                            // setting its direction, unlike other floor tiles.
                            if (enemy.IsContainsDriverParam("ROCK")) {
                                this.gridData[ii, i].cost = 20;
                                continue;
                            }
                        }
                        this.gridData[ii, i].direction = MapManager.Instance.mapArray[ii, i].walkMoveBit;
                        // A visible trap or a non-empty damageCommand makes the tile cost 20, and
                        // plain floor costs 1. For example, a route of four plain tiles costs 4,
                        // and the same route over one seen trap costs 23.
                        if (MapManager.Instance.mapArray[ii, i].trapExcelId != 0 && MapManager.Instance.mapArray[ii, i].isViewTrapBit != 0) {
                            this.gridData[ii, i].cost = 20;
                        } else if(MapManager.Instance.mapArray[ii, i].damageCommand != string.Empty){
                            this.gridData[ii, i].cost = 20;
                        }else{
                            this.gridData[ii, i].cost = 1;
                        }
                    }
                }
            }
            List<RogueLib.Algorithm.AStar.PathFinderNode> path = this.RoutePath.FindPathForStraightlineDistance(ref this.gridData, this.playerClass.position, new POINT(_x, _y), false, 1000);
            // The returned path starts with the player's tile, so a count of 1 or less means no
            // step can be taken.
            if (path == null || path.Count <= 1) {
                return null;
            }
            DIRECTION direction = DIRECTION.NONE;
            POINT current = new POINT(this.playerClass.position);
            List<POINT> result = new List<POINT>();
            for (int i = path.Count, ii = 1; ii < i; ii++) {
                POINT point = new POINT(path[ii].X, path[ii].Y);
                result.Add(point);
                direction = DirectionHelper.CalcAdjoinDirection(current, point);
                // Cardinal steps map to 1, 2, 4 and 8. Each diagonal is the sum of its two
                // cardinals, e.g. NORTHWEST 5 = NORTH 1 + WEST 4, and SOUTHEAST 10 = SOUTH 2 +
                // EAST 8.
                if (direction == DIRECTION.NORTH) {
                    input.AddEmurate(1);
                } else if (direction == DIRECTION.SOUTH) {
                    input.AddEmurate(2);
                } else if (direction == DIRECTION.WEST) {
                    input.AddEmurate(4);
                } else if (direction == DIRECTION.EAST) {
                    input.AddEmurate(8);
                } else if (direction == DIRECTION.NORTHWEST) {
                    input.AddEmurate(5);
                } else if (direction == DIRECTION.SOUTHWEST) {
                    input.AddEmurate(6);
                } else if (direction == DIRECTION.SOUTHEAST) {
                    input.AddEmurate(10);
                } else if (direction == DIRECTION.NORTHEAST) {
                    input.AddEmurate(9);
                }
                current = point;
            }
            return result;
        }
        /// <summary>
        /// Like setAutoFarMove, but it searches only a window around the player. Visible enemies
        /// are first treated as costly tiles, and the search is retried with enemies ignored if
        /// that fails.
        /// </summary>
        public List<POINT> setAutoNearMove(int _x, int _y) {
            InputManager input = InputManager.Instance;
            if (this.playerClass.IsConfuse) {
                input.AddEmurate(1024);
                return null;
            }
            if (this.playerClass.position.Equals(_x, _y)) {
                return null;
            }
            if (MapManager.Instance.mapArray[_x, _y].walkMoveBit == 0) {
                return null;
            }
            // The whole grid is reset first, so only tiles inside the window can appear in the
            // route.
            for (int i = 0; i < 68; i++) {
                for (int ii = 0; ii < 42; ii++) {
                    this.gridData[ii, i].Reset();
                }
            }
            // The window spans x ±7 and y ±5 around the player, 15 by 11 tiles. Coordinates
            // outside the map are skipped.
            for (int i = this.playerClass.position.y - 5; i <= this.playerClass.position.y + 5; i++) {
                for (int ii = this.playerClass.position.x - 7; ii <= this.playerClass.position.x + 7; ii++) {
                    if (!POINTHelper.InMapArray(ii, i)) {
                        continue;
                    }
                    if (MapManager.Instance.mapArray[ii, i].floorBit == 1) {
                        if (MapManager.Instance.mapArray[ii, i].enemyNo != 0) {
                            EnemyClass enemy = EnemyManager.Instance.enemyClasses[(int)MapManager.Instance.mapArray[ii, i].enemyNo];
                            // An enemy with the TRAPGOLD driver param that is not yet revealed, or
                            // any enemy in HIDE mode, is handled as plain floor. Any other enemy
                            // tile gets cost 20 and no direction.
                            bool isHiddenMimic = enemy.IsDriverParam("TRAPGOLD") && !enemy.IsRevelation;
                            if (!isHiddenMimic && enemy.actionMode != RogueLib.ENEMY.ACTION_MODE.HIDE) {
                                this.gridData[ii, i].cost = 20;
                                continue;
                            }
                        }
                        this.gridData[ii, i].direction = MapManager.Instance.mapArray[ii, i].walkMoveBit;
                        if (MapManager.Instance.mapArray[ii, i].trapExcelId != 0 && MapManager.Instance.mapArray[ii, i].isViewTrapBit != 0) {
                            this.gridData[ii, i].cost = 20;
                        } else if(MapManager.Instance.mapArray[ii, i].damageCommand != string.Empty){
                            this.gridData[ii, i].cost = 20;
                        }else{
                            this.gridData[ii, i].cost = 1;
                        }
                    }
                }
            }
            POINT goal = new POINT(_x, _y);
            List<RogueLib.Algorithm.AStar.PathFinderNode> path = this.RoutePath.FindPathForStraightlineDistance(ref this.gridData, this.playerClass.position, goal, false, 1000);
            // Second attempt: the window is filled again without the enemy test. This sets
            // direction and cost on enemy tiles too, so the route may pass through them.
            if (path == null || path.Count <= 1) {
                for (int i = this.playerClass.position.y - 5; i <= this.playerClass.position.y + 5; i++) {
                    for (int ii = this.playerClass.position.x - 7; ii <= this.playerClass.position.x + 7; ii++) {
                        if (!POINTHelper.InMapArray(ii, i)) {
                            continue;
                        }
                        if (MapManager.Instance.mapArray[ii, i].floorBit == 1) {
                            this.gridData[ii, i].direction = MapManager.Instance.mapArray[ii, i].walkMoveBit;
                            if (MapManager.Instance.mapArray[ii, i].trapExcelId != 0 && MapManager.Instance.mapArray[ii, i].isViewTrapBit != 0) {
                                this.gridData[ii, i].cost = 20;
                            } else if(MapManager.Instance.mapArray[ii, i].damageCommand != string.Empty){
                                this.gridData[ii, i].cost = 20;
                            }else{
                                this.gridData[ii, i].cost = 1;
                            }
                        }
                    }
                }
                path = this.RoutePath.FindPathForStraightlineDistance(ref this.gridData, this.playerClass.position, goal, false, 1000);
                if (path == null || path.Count <= 1) {
                    return null;
                }
            }
            DIRECTION direction = DIRECTION.NONE;
            POINT current = new POINT(this.playerClass.position);
            List<POINT> result = new List<POINT>();
            // Same step-to-input conversion as setAutoFarMove. current is updated with Set, so the
            // copy made from the player's position is reused.
            for (int i = path.Count, ii = 1; ii < i; ii++) {
                POINT point = new POINT(path[ii].X, path[ii].Y);
                result.Add(point);
                direction = DirectionHelper.CalcAdjoinDirection(current, point);
                if (direction == DIRECTION.NORTH) {
                    input.AddEmurate(1);
                } else if (direction == DIRECTION.SOUTH) {
                    input.AddEmurate(2);
                } else if (direction == DIRECTION.WEST) {
                    input.AddEmurate(4);
                } else if (direction == DIRECTION.EAST) {
                    input.AddEmurate(8);
                } else if (direction == DIRECTION.NORTHWEST) {
                    input.AddEmurate(5);
                } else if (direction == DIRECTION.SOUTHWEST) {
                    input.AddEmurate(6);
                } else if (direction == DIRECTION.SOUTHEAST) {
                    input.AddEmurate(10);
                } else if (direction == DIRECTION.NORTHEAST) {
                    input.AddEmurate(9);
                }
                current.Set(point);
            }
            return result;
        }
        /// <summary>
        /// Queues inputs for a route supplied by the caller. Unlike the search methods, every entry
        /// is taken as a step, so the list must not begin with the player's own tile. Each point
        /// should be adjacent to the one before it, otherwise that step queues no input.
        /// </summary>
        public List<POINT> setAutoMove(List<POINT> path) {
            InputManager input = InputManager.Instance;
            DIRECTION direction = DIRECTION.NONE;
            POINT current = new POINT(this.playerClass.position);
            List<POINT> result = new List<POINT>();
            for (int i = path.Count, ii = 0; ii < i; ii++) {
                // Each point is copied, so the returned list does not share objects with the
                // caller's path.
                POINT point = new POINT(path[ii]);
                result.Add(point);
                direction = DirectionHelper.CalcAdjoinDirection(current, point);
                if (direction == DIRECTION.NORTH) {
                    input.AddEmurate(1);
                } else if (direction == DIRECTION.SOUTH) {
                    input.AddEmurate(2);
                } else if (direction == DIRECTION.WEST) {
                    input.AddEmurate(4);
                } else if (direction == DIRECTION.EAST) {
                    input.AddEmurate(8);
                } else if (direction == DIRECTION.NORTHWEST) {
                    input.AddEmurate(5);
                } else if (direction == DIRECTION.SOUTHWEST) {
                    input.AddEmurate(6);
                } else if (direction == DIRECTION.SOUTHEAST) {
                    input.AddEmurate(10);
                } else if (direction == DIRECTION.NORTHEAST) {
                    input.AddEmurate(9);
                }
                current.Set(point);
            }
            return result;
        }
        /// <summary>
        /// Queues an attack input whose code is 2048 plus the move code for the direction. For
        /// example, NORTHEAST is 2048 + 9 = 2057. Input 16 follows in every case, and a direction
        /// outside the eight queues only 16.
        /// </summary>
        public void setAutoAttack(DIRECTION direction) {
            InputManager input = InputManager.Instance;
            if (direction == DIRECTION.NORTH) {
                input.AddEmurate(2049);
            } else if (direction == DIRECTION.SOUTH) {
                input.AddEmurate(2050);
            } else if (direction == DIRECTION.WEST) {
                input.AddEmurate(2052);
            } else if (direction == DIRECTION.EAST) {
                input.AddEmurate(2056);
            } else if (direction == DIRECTION.NORTHWEST) {
                input.AddEmurate(2053);
            } else if (direction == DIRECTION.SOUTHWEST) {
                input.AddEmurate(2054);
            } else if (direction == DIRECTION.SOUTHEAST) {
                input.AddEmurate(2058);
            } else if (direction == DIRECTION.NORTHEAST) {
                input.AddEmurate(2057);
            }
            input.AddEmurate(16);
        }
        public bool checkReadyAutoMove(POINT point, int dx, int dy) {
            // Only single diagonal steps are checked further. For example, (1, 0) and (2, 1) both
            // return true at once.
            if (dx < -1 || dx > 1 || dy < -1 || dy > 1 || dx == 0 || dy == 0) {
                return true;
            }
            DIRECTION direction = DirectionHelper.CalcAdjoinDirection(dx, dy);
            // A delta that CalcAdjoinDirection maps to 0 is treated as allowed.
            if (direction == 0) {
                return true;
            }
            // If the start tile's walkMoveBit has the bit for this direction, the diagonal is open
            // and the method returns true.
            if ((MapManager.Instance.mapArray[point.x, point.y].walkMoveBit & (byte)direction) != 0) {
                return true;
            }
            // When the diagonal is closed, the destination tile decides: no enemy returns true, an
            // unrevealed TRAPGOLD enemy returns true, and any other enemy returns false.
            int enemyNo = MapManager.Instance.mapArray[point.x + dx, point.y + dy].enemyNo;
            if (enemyNo != 0) {
                EnemyClass enemy = EnemyManager.Instance.enemyClasses[enemyNo];
                if (enemy.IsDriverParam("TRAPGOLD") && !enemy.IsRevelation) {
                    return true;
                }
                if (enemy.IsInvisible) {
                    return false;
                }
                return false;
            }
            return true;
        }

        //FloorStart//
        private void fangMapCheck() {
            // Runs once per call. Start-only passive skills and the two soul checks fire only
            // while stageStepCount is 0. The on_floor skills run on every call.
            if (RogueEngine.Instance.SystemData.stageStepCount == 0) {
                this.CollectInvokePskills("on_start", -1, null, null, null);
                if (CheckFloorStartSoulInvoke("on_awake")) {
                    SpecialUtil.ShowMessage("P169");
                }
                if (CheckFloorStartSoulInvoke("on_critical_check")) {
                    SpecialUtil.ShowMessage("P215");
                }
            }
            this.CollectInvokePskills("on_floor", -1, null, null, null);
        }
        
        //MARK:Item:Invoke
        public void ActuateNIGHTEYE() {
            // Queues P88 and sets the trap-eye counter to Calculation.ContinuousState.
            COMMAND.Helper.Add("P88");
            playerClass.trapEyeRateCount = Calculation.ContinuousState;
        }
        /// <summary>
        /// Clears invisibility on every live enemy slot (excelId &gt; 0). P112 is queued only when
        /// at least one enemy was invisible.
        /// </summary>
        public void ActuateVIEWINVISIBLE() {
            bool flagNoticed = false;
            foreach (EnemyClass enemy in EnemyManager.Instance.enemyClasses) {
                if (enemy != null && enemy.excelId > 0 && enemy.IsInvisible) {
                    flagNoticed = true;
                    enemy.ClearInvisible();
                }
            }
            if(flagNoticed)
                COMMAND.Helper.Add("P112");
        }
        /// <summary>
        /// Reveals each enemy with the TRAPGOLD driver param that is not yet revealed. If none is
        /// found, nothing is queued and no soul skill is invoked.
        /// </summary>
        public void ActuateVIEWMIMIC(string monster_name="",string skill_name="") {
            bool notFirstVM = true;
            foreach (EnemyClass enemy in EnemyManager.Instance.enemyClasses) {
                if ((enemy != null) && (enemy.excelId > 0) && (enemy.IsDriverParam("TRAPGOLD") && !enemy.IsRevelation)) {
                    
                    // soulInvoke runs once, for the first enemy found, and only when both
                    // monster_name and skill_name are non-empty. notFirstVM then turns false, so
                    // later enemies skip it.
                    if(notFirstVM){
                        if(monster_name!=string.Empty && skill_name!=string.Empty) this.soulInvoke(monster_name,skill_name, null);
                        notFirstVM = false;
                    }
                    // The visibility result is written into dataYml as lowercase true or false, so
                    // the text forms a valid JSON boolean.
                    bool visible_data = DirectionHelper.CheckVisibility(playerClass, enemy);
                    COMMAND.Helper.Add(
                        new COMMAND.DATA("E48", ""+
                            StringBufferTemporary.Sbt.i +
                        "{\"0\":\"" + enemy.Name + "\"}") {
                            targetNo = enemy.enemyNo,
                            direction = enemy.direction,
                            dataYml = ""+
                            StringBufferTemporary.Sbt.i +
                            "{\"viewFlag\":" + visible_data.ToString().ToLower() + "}"
                        }
                    );
                    
                    // After the E48 message is queued, the enemy is woken, set ACTIVE, marked
                    // revealed and dropped from the minimap. Marking it revealed means a second
                    // call no longer matches it.
                    enemy.WakedUp();
                    enemy.actionMode = ENEMY.ACTION_MODE.ACTIVE;
                    enemy.RevelationFlag = true;
                    enemy.IsMinimap = false;
                }
            }
        }
    }
}
