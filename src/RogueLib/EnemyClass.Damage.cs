/*
 * Resolves what happens to this enemy when the player hits it with a fang-launched or thrown item,
 * an explosion, a generic damage packet or a collision. The two item handlers follow the same
 * sequence. First the enemy turns toward the player if it can, the TRAPGOLD reveal runs, the
 * player-attack flag is set and whether a sleep was broken is recorded. Then the item's Type
 * chooses the branch: SLING deals scaled damage, and WAND and ITEM apply protection checks before
 * either JSON-defined throw damage or a status change through ExecuteStatusDamage. Hit displays
 * and notices are queued as COMMAND.DATA through COMMAND.Helper.Add, and a killing hit adds to the
 * player's overkill counter. Steps that touch PlayerManager run only in the 03_Game scene.
 */
using System;
using System.Collections.Generic;
using RenriRia.CS;
using Newtonsoft.Json.Linq;
using ActionModeType=RogueLib.ENEMY.ACTION_MODE;
using ELEMENT_TYPE = RogueLib.ELEMENT.TYPE;

namespace RogueLib
{
    /// <summary>
    /// アタリ、敵のクラス
    /// </summary>
    public partial class EnemyClass : ENEMY.DATA
    {
#region プレイヤーがこの敵にアタックした時の事を行う
#region プレイヤーがこの敵にFANGで攻撃した時の事を行う

        /// <summary>
        /// プレイヤーがこの敵にFANGで攻撃した時の事を行う
        /// </summary>
        /// <param name="itemDatas">飛んだアイテムの配列</param>
        /// <param name="parentItemData">プレイヤーがFANGで使用したアイテム</param>
        public void WasAttackedEatItem( ItemData[] itemDatas, ItemData parentItemData, bool isBag, int count = 1 )
		{
            // A zero or negative count becomes 1, so the SLING damage below is multiplied by at
            // least one.
            count = Math.Max(1, count);

            // プレイヤーの方向を向く
            if (
				!IsDriverParam( "NotDIRECTION" ) &&
				!IsSleep &&
				!IsDeepSleep &&
				!IsDormant &&
				!IsParalysis &&
				!IsStun &&
				!IsPetrification
			) {
				// Only the saved direction changes here. An enemy that is asleep, deeply asleep,
				// dormant, paralysed, stunned, petrified or has the NotDIRECTION driver param
				// keeps its current facing.
				saveNewDirection = DirectionHelper.CalcHeadToward(position, PlayerData.position);
            }
            
            // いろいろ事だけ
            IsBeforeWasAttacked();
            
            // 戦闘で眠気を解除（解除しない）
			ClearSleepParalysis( false );
            
            // プレイヤーからの攻撃を受けた
            IsAttackedPlayer = true;
			
			// 攻撃されていて眠りなら、眠りゲージをMAXに
            bool IsSleeping_State = IsBeforeWasAttackedSleep();
            //アイテム投擲時に発生する特殊処理命令生成
            if ((parentItemData.ExcelData.ParamJson["action"] != null) && (parentItemData.ExcelData.ParamJson["action"]["throw_hit"] != null)){
                // Reached only when the parent item's JSON has action.throw_hit. ActionCommand
                // returns the token that SpecialItemUtil turns into a special action, and a null
                // token or null special falls through to the normal type branches.
                JToken temp_token = parentItemData.ExcelData.ActionCommand("throw_hit");
                if (temp_token != null){
                    SpecialItem specialItem = SpecialItemUtil.CreateSpecial( temp_token);
                    if (specialItem != null){
                        // Collects the itemNo of every item that flew, so a folder throw hands its
                        // whole contents to the special action.
                        List<int> _itemNo = new List<int>();
                        foreach (ItemData data in itemDatas){
                            _itemNo.Add(data.itemNo);
                        }
                        // A folder parent passes its own itemNo; any other parent passes 0.
                        specialItem.FolderItemNo = (parentItemData.ExcelData.IsFolder) ? parentItemData.itemNo : 0;
                        specialItem.ItemNo = _itemNo.ToArray();
                        // isBag decides whether the special action works on the bag or on the
                        // player.
                        specialItem.ItemTarget = (isBag) ? SpecialItem.ITEM_TARGET.BAG : SpecialItem.ITEM_TARGET.PLAYER;
                        specialItem.Position = position;
                        // Returning here skips all damage, status and invincibility handling
                        // below, so a throw_hit special fully replaces the normal hit.
                        specialItem.ExecuteStart();
                        return;
                    }
                }
            }

            //持って投げた事によるパラメーター処理
            if (parentItemData.ExcelData.Type == "SLING"){
                //ORIGINALタイプの処理
				if (IsInvincible) {
					// An invincible enemy shows the protected effect with the P170 message naming
					// it and takes no damage or sleep change from this branch.
					SpecialUtil.ShowEffect( position, null, "protected", -1, StringManager.Format( "P170", Name ) );
					return ;
				}

                // Base damage before the sling scaling; it is later reduced to a percentage by
                // power and multiplied by count.
                int damage = CalculationBattle.CalcTotalDamageToEnemy( this, false );
                // Default power in percent. Equipped BOW fangs and on_bow passive skills can only
                // raise it, because each candidate replaces it only when larger.
                float power = 60f;

                // 投げ計算
                if (DfangUtil.GetSceneName() == "03_Game") {
					
					// アイテム投擲ダメージ減算効果
					damage = PlayerManager.Instance.FangSlingAttackCorrection( damage, this, IsSleeping_State );
                    // 投げ強化値を取得
                    foreach (var equippedFang in PlayerManager.Instance.playerClass.equippedFangs){
                        // Skips empty slots and slots without a fang, and counts only fangs whose
                        // passive skill Param contains BOW.
                        if (equippedFang != null && equippedFang.fang != null && equippedFang.fang.PSkill.Param.Contains("BOW")){
                            // A bursted fang contributes BurstPow instead of Pow. Example: fangs
                            // offering 80 and a bursted 120 leave power at 120.
                            var tmp_power = (equippedFang.bursted) ? equippedFang.fang.PSkill.BurstPow :equippedFang.fang.PSkill.Pow; 
                            if (tmp_power > power){
                                power = tmp_power;
                            }
                        }
                    }

                    // 炎で眠っている敵を起こす
                    if (IsSleeping_State) {
                        // Runs when IsBeforeWasAttackedSleep reported a broken sleep, setting the
                        // sleep counter to Calculation.ContinuousState.
                        UpdateSleep( Calculation.ContinuousState );
                    }
                    //fangのパッシブスキルを取得して加算値を計算しとく
                    var passiveSkills = PlayerManager.Instance.CollectPassiveSkills("on_bow",-1);
                    foreach (var passiveSkill in passiveSkills){
                        // Each on_bow passive skill is asked for an amplification against this
                        // enemy; the skill list comes from PlayerManager, so an empty list leaves
                        // power unchanged.
                        var result = passiveSkill.Special.AmplifyDamage(this);
                        //エフェクトの処理
                        if (result.ShowFlash && !passiveSkill.Special.param.GetOrDefault<bool>("no_effect", true)){
                            PlayerManager.Instance.SoulInvoke(passiveSkill.Fang.Name,passiveSkill.PSkill.Name,null);
                        }
                        // The amplifier is turned into a truncated percentage. Example: 1.25
                        // becomes 125 and lifts power from 60 to 125, while 0.5 becomes 50 and
                        // leaves 60 in place.
                        power = Math.Max(power, (int)(result.Amplifier * 100));
                    }
                    //眠っている場合は起こす
                    if (IsSleep){
                        // Checked again after UpdateSleep above, so an enemy still marked asleep
                        // at this point is woken before the HP change.
                        WakedUp();
                    }
                }
                // 威力算出
                damage = Calculation.CalcPercent(damage, power) * count;
                // HP減算
                int lastHitPoint = hitPoint;
				// lastHitPoint, saved just above, keeps the HP before this hit for the overkill
				// count.
				AddHitPoint( -damage );

                //一撃死をするとOverkillsシナジー発動、追加回数:Overkill回数*倒した敵/母数分
                if (IsDead)
                {
                    // Integer arithmetic. Example: HP 10, damage 70, max 100 gives |10-70|*5/100 =
                    // 3. A result under 1 adds nothing, and the counter is changed only in
                    // 03_Game.
                    int overkillCount = Math.Abs(lastHitPoint - damage) * 5 / maxHitPoint;
                    if (overkillCount > 0 && DfangUtil.GetSceneName() == "03_Game")
                        PlayerManager.Instance.playerClass.overkillCount += overkillCount;

                }
                // Only positive damage shows the P16 hit line and triggers AfterDamaged. Zero or
                // less shows P17 with a damage field of 0.
                if (damage > 0) {
                    // あたり表示
					var cmd = new COMMAND.DATA( COMMAND.ACTION.ATTACK, "P16", "{\"0\":\"" + PlayerData.Name + "\",\"1\":\"" + Name + "\",\"2\":\"" + damage + "\"}", string.Empty );
					// dataYml is filled with JSON text holding both sides' HP after the
					// subtraction and the damage dealt.
					cmd.dataYml = "{\"playerHitPoint\":" + PlayerData.hitPoint + ",\"playerMaxHitPoint\":" + PlayerData.maxHitPoint + ",\"enemyHitPoint\":" + hitPoint + ",\"damage\":" + damage + "}";
					cmd.targetNo = enemyNo;
					// The display is oriented from the player's position, with the player's facing
					// inverted.
					cmd.FromDirection( PlayerData.position, DirectionHelper.InvertDirection( PlayerData.direction ) );
					COMMAND.Helper.Add( cmd );

                    //ダメージエフェクトや殺せた場合等ApplyEnemyのあとに起きるべきでない処理
                    AfterDamaged(true, true);
                }
                // ダメージ０
                else {
					// P17 carries only the player's name as its argument.
					var cmd = new COMMAND.DATA( COMMAND.ACTION.ATTACK, "P17", "{\"0\":\"" + PlayerData.Name + "\"}", string.Empty );
					cmd.dataYml = "{\"playerHitPoint\":" + PlayerData.hitPoint + ",\"playerMaxHitPoint\":" + PlayerData.maxHitPoint + ",\"enemyHitPoint\":" + hitPoint + ",\"damage\":" + 0 + "}";
					cmd.targetNo = enemyNo;
					cmd.FromDirection( PlayerData.position, DirectionHelper.InvertDirection( PlayerData.direction ) );
					COMMAND.Helper.Add( cmd );
                }
			
			}
			// WANDのステータス異常を与える処理
			else if (parentItemData.ExcelData.Type == "WAND") {
                // These locals feed the protection check, ExecuteStatusDamage and the elemental
                // call below.
                ELEMENT_TYPE elementType = ELEMENT_TYPE.NONE;
                int turn = 0;

                // A protected enemy returns silently, while an invincible one below also shows the
                // protected effect.
                if (IsProtectedForElementType(elementType, null)) {
					return ;
                }
				
				if (IsInvincible) {
					SpecialUtil.ShowEffect( position, null, "protected", -1, StringManager.Format( "P170", Name ) );
					return ;
				}
			
            	// 状態異常は実行されなかったら何も無し,実行されていても~~
				if (ExecuteStatusDamage(elementType, turn)) {
					// When ExecuteStatusDamage handled a status type, the hit ends there; only an
					// unhandled type reaches the elemental damage call.
					return;
				} else if (DfangUtil.GetSceneName() == "03_Game"){
                    // ONCE部分を実行
                    if (elementType == ELEMENT_TYPE.FIRE) {
                        // The elemental hit is passed to PlayerManager with zero numeric arguments
                        // and the item's AttackAdjust. Element types outside these five get no
                        // call.
                        PlayerManager.Instance.EnemyDamage( enemyNo, ELEMENT_TYPE.FIRE, 0, 0, parentItemData.ExcelData.AttackAdjust, turn, false );
                    } else if (elementType == ELEMENT_TYPE.WATER) {
                        PlayerManager.Instance.EnemyDamage( enemyNo, ELEMENT_TYPE.WATER, 0, 0, parentItemData.ExcelData.AttackAdjust, turn, false );
                    } else if (elementType == ELEMENT_TYPE.TREE) {
                        PlayerManager.Instance.EnemyDamage( enemyNo, ELEMENT_TYPE.TREE, 0, 0, parentItemData.ExcelData.AttackAdjust, turn, false );
                    } else if (elementType == ELEMENT_TYPE.LIGHT) {
                        PlayerManager.Instance.EnemyDamage( enemyNo, ELEMENT_TYPE.LIGHT, 0, 0, parentItemData.ExcelData.AttackAdjust, turn, false );
                    } else if (elementType == ELEMENT_TYPE.DARK) {
                        PlayerManager.Instance.EnemyDamage( enemyNo, ELEMENT_TYPE.DARK, 0, 0, parentItemData.ExcelData.AttackAdjust, turn, false );
                    }
                }
			}
			// ITMEのステータス異常を与える処理
			else if (parentItemData.ExcelData.Type == "ITEM") {
                // Same locals as in the WAND branch, used for protection and for the status
                // fallback at the end.
                ELEMENT_TYPE elementType = ELEMENT_TYPE.NONE;
                int turn = 0;
                // **** BOMB対応 ****
                if (IsDriverParam("BOMB")) {
                    // HPが半分以下で休眠状態へ
                    if ((float)hitPoint / (float)maxHitPoint <= 0.5f) {
                        // Reached at half HP or less. The ratio is computed in float, so 50/100
                        // gives 0.5 instead of integer 0. A BOMB enemy becomes dormant once, and
                        // E47 is queued only on that change.
                        if (!IsDormant) {
                            UpdateDormant(Calculation.ContinuousState);
                            var cmd = new COMMAND.DATA(COMMAND.ACTION.NOTIFICATION, "E47");
                            cmd.targetNo = enemyNo;
                            cmd.FromDirection(position, direction);
                            COMMAND.Helper.Add(cmd);
                        }
                    // 王道
                    } else if (IsDormant) {
                        // A BOMB enemy above half HP that is dormant gets UpdateDormant(0) and the
                        // same E47 notice. This BOMB handling runs before the protection and
                        // invincibility returns, so it happens even when the hit is then blocked.
                        UpdateDormant(0);
                        var cmd = new COMMAND.DATA(COMMAND.ACTION.NOTIFICATION, "E47");
                        cmd.targetNo = enemyNo;
                        cmd.FromDirection(position, direction);
                        COMMAND.Helper.Add(cmd);
                    }
                }
                

                if (IsProtectedForElementType(elementType, null)) {
					return ;
				}

				if (IsInvincible) {
					SpecialUtil.ShowEffect( position, null, "protected", -1, StringManager.Format( "P170", Name ) );
					return ;
				}

                // 投げアイテムダメージ
                int throwDamage = 0;
                // Base throw damage comes from action.throw_hit.damage.val and stays 0 when the
                // item defines none.
                if ((parentItemData.ExcelData.ParamJson["action"] != null) && (parentItemData.ExcelData.ParamJson["action"]["throw_hit"] != null)) {
                    // The empty catch means a missing intermediate key leaves throwDamage at 0
                    // instead of aborting the hit.
                    try {
                        throwDamage = (parentItemData.ExcelData.ParamJson["action"]["throw_hit"]["damage"]).GetOrDefault<int>("val", 0);
                    }
                    catch {
                    }

                    // フォルダごと投げた場合は中身のダメージも加算
                    if (itemDatas.Length > 1) {
                        // Folder settings are read only for a folder parent. Otherwise folderTag
                        // stays empty, childDamage 0 and childEnable false, so the children add
                        // nothing.
                        string folderTag = string.Empty;
                        int childDamage = 0;
                        bool childEnable = false;
                        if (parentItemData.ExcelData.IsFolder) {
                            try {
                                folderTag = (parentItemData.ExcelData.ParamJson["property"]).GetOrDefault<string>("tag", string.Empty);
                            }
                            catch {
                            }
                            try {
                                childDamage = (parentItemData.ExcelData.ParamJson["action"]["throw_hit"]).GetOrDefault<int>("child_damage_val", 0);
                            }
                            catch {
                            }
                            try {
                                childEnable = (parentItemData.ExcelData.ParamJson["action"]["throw_hit"]).GetOrDefault<bool>("child_enable", false);
                            }
                            catch {
                            }
                        }

                        // Example: base 10 and two children, one whose folder tag matches with
                        // folder val 30 and one with plain damage val 5, give 10+30+5 = 45.
                        if (childEnable) {
                            string childTag = string.Empty;
                            foreach (ItemData childItem in itemDatas) {
                                // Folder entries inside the thrown set add nothing themselves;
                                // only ordinary items contribute.
                                if (childItem.ExcelData.IsFolder) {
                                    continue;
                                }
                                // Reset for each child so that one child's tag cannot carry over
                                // to the next after a failed lookup.
                                childTag = string.Empty;
                                try {
                                    childTag = (childItem.ExcelData.ParamJson["action"]["throw_hit"]["damage"]["folder"]).GetOrDefault<string>("tag", string.Empty);
                                }
                                catch {
                                }
                                // フォルダのタグと一致すればフォルダ用のダメージ
                                if (childTag != string.Empty && childTag == folderTag) {
                                    // When the tags match, the child's folder-specific val is
                                    // used, falling back to the folder's child_damage_val when
                                    // that key is absent.
                                    try {
                                        throwDamage += (childItem.ExcelData.ParamJson["action"]["throw_hit"]["damage"]["folder"]).GetOrDefault<int>("val", childDamage);
                                    }
                                    catch {
                                        // If the folder path throws, this branch uses the child's
                                        // plain damage.val. A throw here is not caught and leaves
                                        // the method.
                                        throwDamage += (childItem.ExcelData.ParamJson["action"]["throw_hit"]["damage"]).GetOrDefault<int>("val", childDamage);
                                    }
                                } else {
                                    try {
                                        // A child with no matching tag adds its plain damage.val,
                                        // or childDamage when val is absent. A failed lookup adds
                                        // nothing.
                                        throwDamage += (childItem.ExcelData.ParamJson["action"]["throw_hit"]["damage"]).GetOrDefault<int>("val", childDamage);
                                    }
                                    catch {
                                    }
                                }
                            }
                        }
                    }
                }
                
				// ウィッチのキャンディーなどjsonにオプションドロップ系イベントが書いてある場合はダメージになる
				if ( throwDamage != 0) {
					// HP減算
                    int lastHitPoint = hitPoint;
					// Any non-zero throwDamage changes HP. A negative value passes a positive
					// amount to AddHitPoint and, because of the check below, shows no hit message.
					AddHitPoint( -throwDamage );
                    //一撃死をするとOverkillsシナジー発動、追加回数:Overkill回数*倒した敵/母数分
                    if (IsDead)
                    {
                        // Same overkill count as the SLING branch, based on the HP before this
                        // throw.
                        int overkillCount = Math.Abs(lastHitPoint - throwDamage) * 5 / maxHitPoint;
                        if (overkillCount > 0 && DfangUtil.GetSceneName() == "03_Game")
                            PlayerManager.Instance.playerClass.overkillCount += overkillCount;

                    }
                    // Only a positive throw shows P16 and runs AfterDamaged. The zero case never
                    // reaches here because it takes the status fallback.
                    if (throwDamage > 0) {
						// あたり表示
						var cmd = new COMMAND.DATA( COMMAND.ACTION.ATTACK, "P16", "{\"0\":\"" + PlayerData.Name + "\",\"1\":\"" + Name + "\",\"2\":\"" + throwDamage + "\"}", string.Empty );
						cmd.dataYml = "{\"playerHitPoint\":" + PlayerData.hitPoint + ",\"playerMaxHitPoint\":" + PlayerData.maxHitPoint + ",\"enemyHitPoint\":" + hitPoint + ",\"damage\":" + throwDamage + "}";
						cmd.targetNo = enemyNo;
						cmd.FromDirection( PlayerData.position, DirectionHelper.InvertDirection( PlayerData.direction ) );
						COMMAND.Helper.Add( cmd );
						
						// ダメージエフェクトや殺せた場合等ApplyEnemyのあとに起きるべきでない処理
						AfterDamaged(true, true);
					}
				} else {
                    //ダメージを追加する処理が無ければ、
                    ExecuteStatusDamage(elementType, turn);
                }
			}
		}
		
        /// <summary>
        /// プレイヤーがこの敵にFANGで攻撃した時の事を行う
        /// </summary>
        /// <param name="itemId">プレイヤーがFANGで使用したアイテムのID</param>
        public void WasAttackedEatItem(int itemId, int count) {
            // Both int overloads route into WasAttackedForItem, which looks the item up by id
            // instead of receiving ItemData.
            WasAttackedForItem(itemId, count);
        }
        public void WasAttackedSlingItem(int itemId, int count) {
            // Sling hits by id share the same handler. The item's Type, not the entry point,
            // decides the branch.
            WasAttackedForItem(itemId, count);
        }

        /// <summary>
        /// FANGで飛んだアイテムが当たった時
        /// </summary>
        /// <param name="itemId">アイテムID</param>
        void WasAttackedForItem(int itemId, int count) {
            // Item master data is fetched by id further down.
            ExcelDataManager xlsDataMGR = ExcelDataManager.Instance;
            // The count is clamped, so the SLING damage below is multiplied by at least one and
            // never zeroed or negated by count.
            count = Math.Max(1, count);
            
            // プレイヤーの方向を向く
            if (
				!IsDriverParam( "NotDIRECTION" ) &&
				!IsSleep &&
				!IsDeepSleep &&
				!IsDormant &&
				!IsParalysis &&
				!IsStun &&
				!IsPetrification
			) {
				// Same facing rule as in the array overload: only the saved direction is updated,
				// and only for an enemy free of the listed states.
				saveNewDirection = DirectionHelper.CalcHeadToward(position, PlayerData.position);
            }
             
            // いろいろ事だけ
            IsBeforeWasAttacked();
            
            // 戦闘で眠気解除（しない）
			ClearSleepParalysis( false );
           
            // プレイヤーからの攻撃を受けた
            IsAttackedPlayer = true;
			
			// 攻撃されていて眠りなら、眠りゲージをMAXに
            bool IsSleeping_State = IsBeforeWasAttackedSleep();

            // The master record's Type picks the branch. A type other than SLING, WAND or ITEM
            // does nothing after the shared preamble.
            Master.Item xlsItemData = xlsDataMGR.GetItemData( itemId );
            
            //ORIGINALタイプの処理
            if (xlsItemData.Type == "SLING")
            {
				// Invincibility ends a sling hit before any damage or sleep change.
				if (IsInvincible) {
					SpecialUtil.ShowEffect( position, null, "protected", -1, StringManager.Format( "P170", Name ) );
					return ;
				}

				// From here the sling math matches the array overload: base damage, a power of at
				// least 60, then a percentage times count.
				int damage = CalculationBattle.CalcTotalDamageToEnemy( this, false );
				float power = 60f;

                // 投げ計算
                if (DfangUtil.GetSceneName() == "03_Game") {
					
					// アイテム投擲ダメージ減算効果
					damage = PlayerManager.Instance.FangSlingAttackCorrection( damage, this, IsSleeping_State );
					
                    // 投げ強化値を取得
                    foreach (var equippedFang in PlayerManager.Instance.playerClass.equippedFangs){
                        // Only BOW passive fangs compete, with BurstPow used for bursted fangs;
                        // the highest value wins.
                        if (equippedFang != null && equippedFang.fang != null && equippedFang.fang.PSkill.Param.Contains("BOW")){
                            var tmp_power = (equippedFang.bursted) ? equippedFang.fang.PSkill.BurstPow :equippedFang.fang.PSkill.Pow; 
                            if (tmp_power > power){
                                power = tmp_power;
                            }
                        }
                    }

                    // 炎で眠っている敵を起こす
                    if (IsSleeping_State) {
                        // Runs when a broken sleep was recorded by IsBeforeWasAttackedSleep.
                        UpdateSleep( Calculation.ContinuousState );
                    }
                    //fangのパッシブスキルを取得して加算値を計算しとく
                    var passiveSkills = PlayerManager.Instance.CollectPassiveSkills("on_bow", -1);
                    foreach (var passiveSkill in passiveSkills){
                        var result = passiveSkill.Special.AmplifyDamage(this);
                        //エフェクトの処理
                        if (result.ShowFlash && !passiveSkill.Special.param.GetOrDefault<bool>("no_effect", true)){
                            PlayerManager.Instance.SoulInvoke(passiveSkill.Fang.Name,passiveSkill.PSkill.Name,null);
                        }
                        // The amplifier as a truncated percent can only raise power; for example,
                        // 1.5 gives 150.
                        power = Math.Max(power, (int)(result.Amplifier * 100));
                    }
                    //眠っている場合は起こす
                    if (IsSleep){
                        // An enemy still marked asleep is woken before the HP change.
                        WakedUp();
                    }
                }
                // 威力算出
				damage = Calculation.CalcPercent( damage, power ) * count;
                
                // HP減算
                int lastHitPoint = hitPoint;
				// The HP before the hit is kept for the overkill count.
				AddHitPoint( -damage );

                //一撃死をするとOverkillsシナジー発動、追加回数:Overkill回数*倒した敵/母数分
                if (IsDead)
                {
                    // Integer overkill count; for example, HP 20, damage 120, max 200 gives
                    // 100*5/200 = 2.
                    int overkillCount = Math.Abs(lastHitPoint - damage) * 5 / maxHitPoint;
                    if (overkillCount > 0 && DfangUtil.GetSceneName() == "03_Game")
                        PlayerManager.Instance.playerClass.overkillCount += overkillCount;

                }

                // A positive result shows P16 and runs AfterDamaged; otherwise P17 is queued with
                // damage 0.
                if (damage > 0) {
                    // あたり表示
					var cmd = new COMMAND.DATA( COMMAND.ACTION.ATTACK, "P16", "{\"0\":\"" + PlayerData.Name + "\",\"1\":\"" + Name + "\",\"2\":\"" + damage + "\"}", string.Empty );
					cmd.dataYml = "{\"playerHitPoint\":" + PlayerData.hitPoint + ",\"playerMaxHitPoint\":" + PlayerData.maxHitPoint + ",\"enemyHitPoint\":" + hitPoint + ",\"damage\":" + damage + "}";
					cmd.targetNo = enemyNo;
					cmd.FromDirection( PlayerData.position, DirectionHelper.InvertDirection( PlayerData.direction ) );
					COMMAND.Helper.Add( cmd );

                    //ダメージエフェクトや殺せた場合等ApplyEnemyのあとに起きるべきでない処理
                    AfterDamaged(true, true);
                }
                // ダメージ０
                else {
					// The zero-damage display names only the player.
					var cmd = new COMMAND.DATA( COMMAND.ACTION.ATTACK, "P17", "{\"0\":\"" + PlayerData.Name + "\"}", string.Empty );
					cmd.dataYml = "{\"playerHitPoint\":" + PlayerData.hitPoint + ",\"playerMaxHitPoint\":" + PlayerData.maxHitPoint + ",\"enemyHitPoint\":" + hitPoint + ",\"damage\":" + 0 + "}";
					cmd.targetNo = enemyNo;
					cmd.FromDirection( PlayerData.position, DirectionHelper.InvertDirection( PlayerData.direction ) );
					COMMAND.Helper.Add( cmd );
                }
			
			}
			
			// WANDのステータス異常を与える処理
			else if (xlsItemData.Type == "WAND") {
                ELEMENT_TYPE elementType = ELEMENT_TYPE.NONE;
                int turn = 0;

				// A protected enemy ends the wand hit without an effect or a message.
				if (IsProtectedForElementType(elementType, null)) {
					return ;
				}
				
				if (IsInvincible) {
					SpecialUtil.ShowEffect( position, null, "protected", -1, StringManager.Format( "P170", Name ) );
					return ;
				}
				
            	// 状態異常は実行されなかったら何も無し,実行されていても~~
				if (ExecuteStatusDamage(elementType, turn)) {
					// A handled status ends the wand hit.
					return ;
				}
                // Written as a separate if rather than an else, but it is reached only when no
                // status was handled, since the line above returns.
                if (DfangUtil.GetSceneName() == "03_Game"){
                    // ONCE部分を実行
                    if (elementType == ELEMENT_TYPE.FIRE) {
                        // Elemental damage is delegated with this item's AttackAdjust; other
                        // element types fall through with no call.
                        PlayerManager.Instance.EnemyDamage( enemyNo, ELEMENT_TYPE.FIRE, 0, 0, xlsItemData.AttackAdjust, turn, false );
                    } else if (elementType == ELEMENT_TYPE.WATER) {
                        PlayerManager.Instance.EnemyDamage( enemyNo, ELEMENT_TYPE.WATER, 0, 0, xlsItemData.AttackAdjust, turn, false );
                    } else if (elementType == ELEMENT_TYPE.TREE) {
                        PlayerManager.Instance.EnemyDamage( enemyNo, ELEMENT_TYPE.TREE, 0, 0, xlsItemData.AttackAdjust, turn, false );
                    } else if (elementType == ELEMENT_TYPE.LIGHT) {
                        PlayerManager.Instance.EnemyDamage( enemyNo, ELEMENT_TYPE.LIGHT, 0, 0, xlsItemData.AttackAdjust, turn, false );
                    } else if (elementType == ELEMENT_TYPE.DARK) {
                        PlayerManager.Instance.EnemyDamage( enemyNo, ELEMENT_TYPE.DARK, 0, 0, xlsItemData.AttackAdjust, turn, false );
                    }
                }
			}
			
			// ITMEのステータス異常を与える処理
			else if (xlsItemData.Type == "ITEM")
            {
                ELEMENT_TYPE elementType = ELEMENT_TYPE.NONE;
                int turn = 0;

                // **** BOMB対応 ****
                if (IsDriverParam("BOMB")) {
                    // HPが半分以下で休眠状態へ
                    if ((float)hitPoint / (float)maxHitPoint <= 0.5f) {
                        // Below or at half HP a BOMB enemy turns dormant once, with E47 queued on
                        // that change.
                        if (!IsDormant) {
                            UpdateDormant(Calculation.ContinuousState);
                            var cmd = new COMMAND.DATA(COMMAND.ACTION.NOTIFICATION, "E47");
                            cmd.targetNo = enemyNo;
                            cmd.FromDirection(position, direction);
                            COMMAND.Helper.Add(cmd);
                        }
                    // 王道
                    } else if (IsDormant) {
                        // Above half HP a dormant BOMB enemy gets UpdateDormant(0) and the E47
                        // notice; this runs before the protection checks.
                        UpdateDormant(0);
                        var cmd = new COMMAND.DATA(COMMAND.ACTION.NOTIFICATION, "E47");
                        cmd.targetNo = enemyNo;
                        cmd.FromDirection(position, direction);
                        COMMAND.Helper.Add(cmd);
                    }
                }

                // A protected enemy returns silently after the BOMB handling.
                if (IsProtectedForElementType(elementType, null)) {
					return ;
				}
				
				if (IsInvincible) {
					SpecialUtil.ShowEffect( position, null, "protected", -1, StringManager.Format( "P170", Name ) );
					return ;
				}
				
				// 投げアイテムダメージ
                int throwDamage = 0;
                // Unlike the array overload, there is no check for the action key first and no
                // folder children. Any missing part of the path is swallowed by the catch and
                // leaves 0.
                try {
                    throwDamage = (xlsItemData.ParamJson["action"]["throw_hit"]["damage"]).GetOrDefault<int>("val", 0);
                }
                catch {
                }
				
				// ウィッチの鈴蘭のポーションなどjsonにオプションドロップ系イベントが書いてある場合はダメージになる
				if ( throwDamage != 0) {
					// HP減算
                    int lastHitPoint = hitPoint;
					// A non-zero throw changes HP; only a positive one shows a hit below.
					AddHitPoint( -throwDamage );

                    //一撃死をするとOverkillsシナジー発動、追加回数:Overkill回数*倒した敵/母数分
                    if (IsDead)
                    {
                        // Overkill counted as in the other branches, from the HP before this
                        // throw.
                        int overkillCount = Math.Abs(lastHitPoint - throwDamage) * 5 / maxHitPoint;
                        if (overkillCount > 0 && DfangUtil.GetSceneName() == "03_Game")
                            PlayerManager.Instance.playerClass.overkillCount+= overkillCount;
                    }

                    // A positive throw shows P16 and runs AfterDamaged.
                    if (throwDamage > 0) {
						// あたり表示
						var cmd = new COMMAND.DATA( COMMAND.ACTION.ATTACK, "P16", "{\"0\":\"" + PlayerData.Name + "\",\"1\":\"" + Name + "\",\"2\":\"" + throwDamage + "\"}", string.Empty );
						cmd.dataYml = "{\"playerHitPoint\":" + PlayerData.hitPoint + ",\"playerMaxHitPoint\":" + PlayerData.maxHitPoint + ",\"enemyHitPoint\":" + hitPoint + ",\"damage\":" + throwDamage + "}";
						cmd.targetNo = enemyNo;
						cmd.FromDirection( PlayerData.position, DirectionHelper.InvertDirection( PlayerData.direction ) );
						COMMAND.Helper.Add( cmd );
						
						// ダメージエフェクトや殺せた場合等ApplyEnemyのあとに起きるべきでない処理
						AfterDamaged(true, true);
					}
				} else {
                    //ダメージを追加する処理が無ければ、
					ExecuteStatusDamage( elementType, turn );
				}
            }
		}
#endregion

        /// <summary>
        /// 攻撃された前に実行する
        /// </summary>
        /// <returns>攻撃せずにターン消費したい時はTrue</returns>
		public bool IsBeforeWasAttacked()
		{
			// 攻略中、攻撃された表示なら
			bool result = false;
            // Only enemies with the TRAPGOLD driver param are handled; any other enemy returns
            // false with no side effects.
            if (IsDriverParam("TRAPGOLD"))
            {
                // The reveal happens only once. After RevelationFlag is set, later calls skip
                // straight to hiding the enemy from the minimap.
                if (!IsRevelation) {
					// E43 announces the reveal with this enemy's name.
					var cmd = new COMMAND.DATA("E43", "{\"0\":\"" + Name + "\"}" );
					cmd.targetNo = enemyNo;
					cmd.direction = direction;
					COMMAND.Helper.Add( cmd );
					RevelationFlag = true;
					WakedUp();
					// Item traps and this enemy's status icon are refreshed so the display matches
					// the revealed state.
					MonoSingleton<GameManager>.instance.updateItemTrap();
					MonoSingleton<GameManager>.instance.UpdateEnemyStatusIcon( enemyNo );
                    // The revealed enemy switches to the active action mode at once.
                    actionMode = ActionModeType.ACTIVE;

                    // True only on the call that performed the reveal, which callers such as
                    // Ramming use to know the reveal consumed the interaction.
                    result = true;
                }
                // Runs on every call for a TRAPGOLD enemy, revealed or not.
                IsMinimap = false;
            }
            return result;
		}

		/// <summary>
		/// Wakes an enemy that is asleep or paralysed and reports whether it did. Unlike
		/// IsBeforeWasAttackedSleep, it queues no message.
		/// </summary>
		public bool IsBeforeWasAttackedSleepParalysis()
		{
			// 眠りまたは麻痺なら起こす
			if (IsSleepParalysis) {
				// The false argument is the same one the item handlers pass to
				// ClearSleepParalysis.
				ClearSleepParalysis( false );
				return true;
			}
			return false;
		}

        /// <summary>
        /// 眠りなら起こす
        /// </summary>
        /// <returns></returns>
		public bool IsBeforeWasAttackedSleep()
		{
		// チュートリアル用に眠らない場合を設ける

		if ( IsDriverParam( "TUTORIAL_SLEEP" ) ) {
			// An enemy with the TUTORIAL_SLEEP driver param never has its sleep broken here and
			// always reports false.
			return false;
		}

			// 眠りなら起こす
			if (sleepRateCount == Calculation.ContinuousState || deepSleepRateCount == Calculation.ContinuousState) {
                // Reached only when the sleep or deep sleep counter equals
                // Calculation.ContinuousState exactly. Any other count is left alone here, and S06
                // is queued before waking.
                var cmd = new COMMAND.DATA( COMMAND.ACTION.SYSTEM, "S06" );
				cmd.targetNo = enemyNo;
				COMMAND.Helper.Add( cmd );
				WakedUp();
                // True tells the item handlers that this hit broke a sleep, which feeds
                // FangSlingAttackCorrection and the UpdateSleep call.
                return true;
			}
            return false;
		}
#endregion
#region 状態異常のON・OFF

		/// <summary>
		/// 攻撃したこの敵に状態異常を追加する
		/// </summary>
		/// <param name="elementType">状態異常の種類</param>
		/// <param name="turn">状態異常になるターン数</param>
        private bool ExecuteStatusDamage(ELEMENT_TYPE elementType, int turn)
		{
            // Applies the status named by elementType for turn turns and returns true when the
            // type is one of those listed here. Any other type, including NONE and the five
            // elemental types, changes nothing and returns false, which lets callers fall back to
            // damage.
            if (elementType == ELEMENT_TYPE.TELEPORT) {
                Teleport();
                return true;
            } 
            else if (elementType == ELEMENT_TYPE.SWAP) {
                SwapPlayer();
                return true;
            }
            //分裂処理
            else if (elementType == ELEMENT_TYPE.SPLIT)
            {
                Split();
                return true;
            } else if (elementType == ELEMENT_TYPE.REBIRTH) {
				// The rebirth call needs PlayerManager, so it runs only in 03_Game, yet REBIRTH
				// still reports handled in any scene.
				if (DfangUtil.GetSceneName() == "03_Game"){
		            PlayerManager.Instance.enemyRebirth(this.enemyNo);
		        }
                return true;
            } else if (elementType == ELEMENT_TYPE.SLEEP) {
                UpdateSleep(turn);
                return true;
            } else if (elementType == ELEMENT_TYPE.DEEPSLEEP) {
                UpdateDeepSleep(turn);
                return true;
            } else if (elementType == ELEMENT_TYPE.BIND) {
                UpdateBind(turn);
                return true;
            } else if (elementType == ELEMENT_TYPE.STUN) {
                UpdateStun(turn);
                return true;
            } else if (elementType == ELEMENT_TYPE.POISON) {
                UpdatePoison(turn);
                return true;
            } else if (elementType == ELEMENT_TYPE.PARALYSIS) {
                UpdateParalysis(turn);
                return true;
            } else if (elementType == ELEMENT_TYPE.BLIND) {
                UpdateBlind(turn);
                return true;
            } else if (elementType == ELEMENT_TYPE.HALLUCINATORY) {
                UpdateHallucinatory(turn);
                return true;
            } else if (elementType == ELEMENT_TYPE.CONFUSE) {
                UpdateConfuse(turn);
                return true;
            } else if (elementType == ELEMENT_TYPE.PETRIFICATION) {
                UpdatePetrification(turn);
                return true;
            } else if (elementType == ELEMENT_TYPE.WEAKENDED) {
                UpdateWeakened(turn);
                return true;
            } else if (elementType == ELEMENT_TYPE.BERSERK) {
                UpdateBerserk(turn);
                return true;
            } else if (elementType == ELEMENT_TYPE.PROTECT) {
                UpdateProtect(turn);
                return true;
            } else if (elementType == ELEMENT_TYPE.SILENCE) {
                UpdateSilence(turn);
                return true;
            } else if (elementType == ELEMENT_TYPE.INVISIBLE) {
                UpdateInvisible(turn);
                return true;
            } else if (elementType == ELEMENT_TYPE.REGEN) {
                UpdateRegen(turn);
                return true;
            } else if (elementType == ELEMENT_TYPE.HASTE) {
                // Haste and slow first adjust the turn with RetryTurn (true for haste, false for
                // slow), then set their own counters.
                RetryTurn(true);
                UpdateHaste(turn);
                return true;
            } else if (elementType == ELEMENT_TYPE.SLOW) {
                RetryTurn(false);
                UpdateSlow(turn);
                return true;
            } else {
                // False is the only result that lets AddDamaged and the WAND branch go on to HP or
                // elemental damage.
                return false;
            }
        }
        #endregion
        #region ダメージ計算
        /// <summary>
        /// Applies a DamageInfo hit with an optional status. It returns false when the enemy is
        /// protected, invincible or the status was handled, and true once HP has been reduced and
        /// the E04 display queued.
        /// </summary>
        public bool AddDamaged(ELEMENT_TYPE elementType, DamageInfo damage, int turn = 0)
        {
            // 状態異常と割り込みで起こす場合の何も変化のない画面から開放する為に
            if (DfangUtil.GetSceneName() == "03_Game" && PlayerManager.Instance.playerClass.lastTargetEnemyNo == 0)
            {
                // Sets the player's last target to this enemy only when none is set; in 03_Game an
                // existing target is never overwritten.
                PlayerManager.Instance.playerClass.lastTargetEnemyNo = this.enemyNo;
            }

            // ダメージを食らう前
			IsBeforeWasAttacked();
			
			// 攻撃されていて眠りなら、眠りゲージをMAXに
            IsBeforeWasAttackedSleep();

            // Protection ends the hit after the reveal and sleep checks have already run.
            if (IsProtectedForElementType(elementType, null)) {
	            return false;
            }
            
			if (IsInvincible) {
				SpecialUtil.ShowEffect( position, null, "protected", -1, StringManager.Format( "P170", Name ) );
				// Invincibility shows the protected effect and reports no damage.
				return false;
			}
            
            // ダメージを食らった時の声
            if (damage.Num != 0) {
                // The damage reaction runs for any non-zero amount, before the status check, so it
                // plays even when a status then replaces the HP loss.
                AfterDamaged(true, false);
            }
			
			// ダメージ属性を実行、ダメージは関係なし
			if (ExecuteStatusDamage(elementType, turn)) {
				// A handled status returns false, and damage.Num is never subtracted.
				return false;
			}
            
			// ダメージを与える
			int lastHitPoint = hitPoint;
			// The HP before the hit is kept for the overkill count further down.
			AddHitPoint( -damage.Num );

            //一撃死をたのしむでＨＰ０をもらったものにＨＰ1を叩き返す
            if (!damage.InstantDeathFlag && IsDead)
            {
                // A killing hit without InstantDeathFlag leaves the enemy at 1 HP instead of dead.
                hitPoint = 1;
            }
			// ダメージ表示
			var cmd = new COMMAND.DATA(COMMAND.ACTION.ATTACK, "E04", "{\"0\":\"" + Name + "\",\"1\":\"" + damage.Num + "\"}" );
			cmd.dataYml = "{\"playerHitPoint\":" + PlayerData.hitPoint + ",\"playerMaxHitPoint\":" + PlayerData.maxHitPoint + ",\"enemyHitPoint\":" + hitPoint + "}";
			// The DamageInfo itself rides along on the command for the display side.
			cmd.obj = damage;
			cmd.targetNo = enemyNo;
			cmd.FromDirection( PlayerData.position, DirectionHelper.InvertDirection( PlayerData.direction ) );
			COMMAND.Helper.Add( cmd );
            // Checked after the 1-HP reset above, so only a hit that keeps the enemy dead counts
            // toward overkill.
            if (IsDead)
            {

                //一撃死をするとOverkillsシナジー発動、追加回数:Overkill回数*倒した敵/母数分
                int overkillCount = Math.Abs(lastHitPoint - damage.Num) * 5 / maxHitPoint;
                if (overkillCount > 0 && DfangUtil.GetSceneName() == "03_Game")
                    PlayerManager.Instance.playerClass.overkillCount += overkillCount;

            }

            return true;
        }

        /// <summary>
        /// 爆風ダメージを食らった
        /// </summary>
        /// <param name="elementType">状態異常の種類</param>
        /// <param name="turn">状態異常になるターン数</param>
        public void AddExplosionDamage(ELEMENT_TYPE elementType, int turn) {
            // A dead enemy ignores explosions entirely, including the TRAPGOLD reveal.
            if (IsDead) {
                return;
            }
            
			// ダメージを食らう前
			IsBeforeWasAttacked();

			if (IsProtectedForElementType(elementType, null)) {
	            return ;
            }
			
			if (IsInvincible) {
				SpecialUtil.ShowEffect( position, null, "protected", -1, StringManager.Format( "P170", Name ) );
				return ;
			}
            // An explosion applies only a status change; there is no HP change in this method.
            ExecuteStatusDamage(elementType, turn);
        }

        /// <summary>
        /// プレイヤーと衝突した時
        /// </summary>
        /// <returns>衝突後プレイヤーに干渉されないならTrue。衝突したがプレイヤーに干渉されたら</returns>
        public bool Ramming()
		{
            // A collision runs only the pre-attack step, so it matters only for TRAPGOLD enemies
            // and returns true only on the collision that reveals one.
            return IsBeforeWasAttacked();
        }

        /// <summary>
        /// 近づかれるなどで離れる処理
        /// </summary>
		public void TeleportFromLua()
		{
			// A parameterless entry point that teleports with the message shown and without the
			// special case.
			Teleport();
		}
        #endregion
        #region CommandDataを入れる処理

        /// <summary>
        /// 離れる
        /// </summary>
        public void Teleport(bool showMessage = true, bool specialCase = false)
		{
			// 条件を満たすポイント検索
			var point = FindTeleportPoint(false, specialCase);
			// A zero point from FindTeleportPoint means no spot met the conditions, and the enemy
			// stays where it is.
			if ( !point.IsZero ) {
				AfterTeleport( point );
			} else {
				if ( showMessage ) {
					var cmd = new COMMAND.DATA( "P174", "{\"0\":\"" + Name + "\"}" );
					// ダンジョン情報を入れる
					cmd.FromToDirection( position, position, direction );
					// When no spot is found and showMessage is set, P174 naming this enemy is
					// queued with the from and to positions both at its current position.
					COMMAND.Helper.Add( cmd );
				}
			}
        }
        #endregion
    }
}
