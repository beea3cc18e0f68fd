/*
 * Defines skill effects as Special subclasses, each registered under a string key by SpecialID.
 * Each class overrides EffectToCharacter to act on one target, and some also override ShowEffect
 * to play a cast animation and set Delay. They change game state through shared singletons such as
 * PlayerManager, EnemyManager and MapManager. They queue messages, system actions and timed
 * callbacks through COMMAND.Helper, which run in queue order. Inputs come from the inherited
 * param, fromCharacter, map, Scope, turn and option members. Several effects check the scene name
 * and behave differently, or do nothing, outside the main game scene or in PvP.
 */
namespace RogueLib.Specials {
	using System;
	using System.Collections.Generic;
	using System.Linq;
	using UnityEngine;
	using RenriRia.CS;

	/// <summary>
	/// Steal skill that works in both directions. When the player hits an enemy, the player gains
	/// an item. When an enemy hits the player, the enemy takes a bag item and teleports away.
	/// </summary>
	[SpecialID("steal_item")]
	class StealItem: Special
	{
		public StealItem(): base()
		{
		}

		/// <summary>
		/// Left empty so the generic cast animation is skipped; visuals are played per target
		/// inside EffectToCharacter.
		/// </summary>
		public override void ShowEffect()
		{
		}

		public override void EffectToCharacter(CharacterData target)
		{
			// Every branch below is inside the 03_Game check, so in any other scene this skill
			// does nothing.
			string sceneName = DfangUtil.GetSceneName();
			if(sceneName == "03_Game"){
				if(this.fromCharacter.Type == CharacterType.Player && target.Type == CharacterType.Enemy){
					// Both spellings of the protection key are checked, so either one blocks the
					// steal.
					if (target.IsProtected("STEALITEM", true) || target.IsProtected("STEAL_ITEM", true)) {
					    return;
				    }
					SpecialUtil.ShowEffect(
						position: target.position,
						effect: GetEffectName("56_EffectSmoke"),
						sound: GetSoundName("trapBane"),
						waitDelay: 0.5f
					);
					//	所持アイテムが、肩掛けされているお金は盗めなかったり
					//	所持アイテムが、矢じり・一部装備品などは盗めなかったり…
					
					// 盗んだ後の所持アイテムを決める
					PlayerClass player = this.fromCharacter as PlayerClass;
					// The item is not read from the enemy. It is drawn from the floor's available
					// item list, with item data 24 used when that list is empty.
					Master.Item stolenNewItem = ExcelDataManager.Instance.GetItemData(24);
					if(MapManager.Instance.floorAvailableItems.Count > 0){
						stolenNewItem = MapManager.Instance.floorAvailableItems[RogueDataManager.Random.RangeInt(0, MapManager.Instance.floorAvailableItems.Count)];
					}
					// Second fallback, used when the chosen entry is null: look up the item with
					// code I05.
					if (stolenNewItem == null){
						stolenNewItem = ExcelDataManager.Instance.excelItems.FirstOrDefault(i => i.ItemCode == "I05");
					}
					if(stolenNewItem != null){
						int newItemNoForBag = 0;
						// Item types whose FittingType contains money, arrow or scale are never
						// granted. They fall through to the P142 message, as does a full bag.
						if (!stolenNewItem.FittingType.Contains("money") &&
						    !stolenNewItem.FittingType.Contains("arrow") && 
						    !stolenNewItem.FittingType.Contains("scale")) {
							
							// A return value of -1 means there is no free bag slot, which also
							// ends in P142.
							newItemNoForBag = PlayerManager.Instance.FindNewItemNoForBag();
							if (newItemNoForBag != -1) {
								//	盗む
								PLAYER.BAG bag = new PLAYER.BAG();
								bag.Reset();
								bag.itemNo = newItemNoForBag;
								bag.excelId = stolenNewItem.Id;
								bag.durability = stolenNewItem.Durability;
								// Stack rules: folders start with their MergeCount, other
								// mergeable items with 1, and non-mergeable items with 0. For
								// example, MergeCount 5 gives 5 for a folder and 1 for anything
								// else.
								if (stolenNewItem.FittingType == "folder") {
									bag.stackCount = stolenNewItem.MergeCount;
								}
								else if (stolenNewItem.MergeCount > 0) {
									bag.stackCount = 1;
								}
								else {
									bag.stackCount = 0;
								}
								// The new item is marked as already identified.
								bag.IsJudge = true;
								//	それをまず追加
								PlayerManager.Instance.addInventory(bag);
								string itemName = ExcelDataManager.Instance.GetItemName(stolenNewItem.Id);
								//	取られました表示
								COMMAND.DATA c = new COMMAND.DATA("P79", "{\"0\":\""+ itemName + "\"}");
								c.itemNo = newItemNoForBag;
								c.FromDirection(player.position, player.direction);
								COMMAND.Helper.Add(c);
								// This return skips the P142 failure message at the end, which is
								// reached only when nothing was added.
								return;
							}
						}
					}
					
					SpecialUtil.ShowMessage("P142");
				}
				else if(target.Type == CharacterType.Player){
					if (target.IsProtected("STEAL_ITEM", true) || target.IsProtected("STEALITEM", true)) {
					    return;
				    }
					// With an empty bag, P206 is shown if a folder is held and P207 otherwise.
					// Both then end the skill.
					if(!PlayerManager.Instance.IsHaveItem()){
						if(IsPlayerHaveFolder()){
							//	"{this.name}のポケット・財布は空っぽだ！"
							SpecialUtil.ShowMessage("P206", new []{ target.Name });
						}else{
					//	"{this.name}は何も奪えなかった！"
					        SpecialUtil.ShowMessage("P207", new []{ target.Name, this.fromCharacter.Name });
						}
					    return;
				    }
					int itemNo = 0;
					// An optional "code" parameter targets a specific item. A result of 0, or no
					// code at all, falls back to a random bag item.
					string itemCode = param.GetOrDefault<string>("code", string.Empty);
					if(itemCode != string.Empty){
						itemNo = PlayerManager.Instance.GetStealItemNo(itemCode);
					}
					if(itemNo == 0){
						itemNo = PlayerManager.Instance.GetRandomStealItemNo();
					}
					EnemyClass enemy = this.fromCharacter as EnemyClass;
					//	既に敵が何かを盗んでいる場合は更に盗めなくなったり
					if(enemy.haveItemNo != 0){
						SpecialUtil.ShowMessage("P216", new []{enemy.Name});
						COMMAND.Helper.Do(() => 0.2f);
						SpecialUtil.ShowMessage("P213", new []{enemy.Name});
						return;
					}
					
					
					// itemNo must be positive before anything is moved. Other values skip the
					// steal with no message.
					if(itemNo > 0){
						POINT teleportPoint = enemy.FindTeleportPoint();
						// A zero point means no teleport destination was found. The steal is
						// abandoned before the bag is touched, so the player keeps the item.
						if(teleportPoint.IsZero){
							SpecialUtil.ShowMessage("P212", new []{enemy.Name});
							COMMAND.Helper.Do(() => 0.2f);
							SpecialUtil.ShowMessage("P213", new []{enemy.Name});
							return;
						}
						// ChangeBagToEnemyItem returns the item's new number, and 0 means the
						// transfer failed. The enemy records that number so the check above blocks
						// a second steal.
						int newItemNo = PlayerManager.Instance.ChangeBagToEnemyItem(itemNo);
						if(newItemNo != 0){
							enemy.haveItemNo = newItemNo;
							SpecialUtil.ShowEffect(
								position: target.position,
								effect: GetEffectName("56_EffectSmoke"),
								sound: GetSoundName("trapBane"),
								waitDelay: 0.5f
							);
							// The item name is resolved through map.itemDict using the new number,
							// because the item now lives there rather than in the bag.
							COMMAND.DATA c = new COMMAND.DATA("E42", "{\"0\":\""+ enemy.Name + "\",\"1\":\""+ ExcelDataManager.Instance.GetItemName(map.itemDict[newItemNo].excelId) +"\"}");
							c.targetNo = enemy.enemyNo;
							c.FromToDirection(enemy.position, enemy.position, DirectionHelper.InvertDirection(enemy.direction));
							COMMAND.Helper.Add(c);
							COMMAND.Helper.Add(COMMAND.ACTION.SYSTEM, "S12");
							// The teleport runs after the message and the S12 system command are
							// queued, and before DropHaveItem is called.
							enemy.AfterTeleport(teleportPoint);
							enemy.DropHaveItem();
						}
					}
				}
				return;
			}
		}
		
		/// <summary>
		/// Scans all 64 bag slots and treats a slot as empty when either itemNo or excelId is 0. It
		/// returns true at the first folder found.
		/// </summary>
		bool IsPlayerHaveFolder() {
		    PlayerClass playerClass = PlayerManager.Instance.playerClass;
		    for (int i = 0; i < 64; i++) {
		        if (playerClass.bag[i].itemNo != 0 && playerClass.bag[i].excelId != 0) {
		            if (playerClass.bag[i].ExcelData.IsFolder) {
		                return true;
		            }
		        }
	        }
	        return false;
	    }
	}
	
	/// <summary>
	/// Moves the target's status effects onto the attacker, then clears them from the target.
	/// </summary>
	[SpecialID("steal_status")]
	class StealStatus: Special
	{
		public StealStatus(): base()
		{
		}
		
		public override void EffectToCharacter(CharacterData target)
		{
			// Collects the target's current status elements; KEEPBRAVE and SEAL are passed to the
			// lookup.
			var statusElements = target.GetStatusElements(new[] { ELEMENT.TYPE.KEEPBRAVE, ELEMENT.TYPE.SEAL });
			SpecialUtil.ShowEffect(
				position: target.position,
				effect: GetEffectName("83_EffectStatusDown"),
				sound: GetSoundName("trapPitfall"),
				waitDelay: 0.5f
			);
			SpecialUtil.ShowEffect(
				position: fromCharacter.position,
				effect: GetEffectName("40_EffectPowerup"),
				sound: GetSoundName("charge"),
				waitDelay: 1f,
				message: StringManager.Format("P230", target.Name)
			);
			// Each element becomes a self-scoped special that is run from the attacker's position.
			// The result is that the attacker receives the same status with the target's remaining
			// turn count.
			foreach(var element in statusElements){
				string json = CreateJson(element, target);
				var special = CreateSpecial(json);
				List<POINT> targets = special.Scope.FindTargets(fromCharacter.position, fromCharacter.direction, 255);
				special.Execute(fromCharacter.position, targets, fromCharacter.direction);
			}
			// The reset comes after the loop because CreateJson reads the target's turn counts,
			// and resetting first would lose them.
			target.ResetStatusAilment(true);
			target.ResetHasteSlowTurnCounter();
			target.UpdateStatusIcon();
		}
		
		
		/// <summary>
		/// Builds a one-skill JSON definition. For a special ID "x" with 3 turns left, the result
		/// is {"scope":"self","special":{"type":"x","turn":3}}.
		/// </summary>
		private string CreateJson(ELEMENT.TYPE element, CharacterData target)
		{
			string specialId = SpecialUtil.GetSpecialID(element);
			int turn = target.GetRateCount(element);
			string json = "{\"scope\":\"self\",\"special\":{\"type\":\"" + specialId + "\",\"turn\":" + turn + "}}";
			return json;
		}
		
		private Special CreateSpecial(string json)
		{
			Newtonsoft.Json.Linq.JObject jsonObject = Newtonsoft.Json.JsonConvert.DeserializeObject<Newtonsoft.Json.Linq.JObject>(json);
			// The created special targets the player side when a player cast this skill, and the
			// enemy side otherwise. It has no parent and uses AttackType.OTHER.
			SpecialScope.TargetType targetType = (fromCharacter.Type == CharacterType.Player)
				? SpecialScope.TargetType.PLAYER
				: SpecialScope.TargetType.ENEMY;
			return SpecialUtil.CreateSpecialFromSkillJson(
				jsonObject,
				MapManager.Instance,
				targetType,
				null,
				AttackType.OTHER
			);
		}
	}
	
	/// <summary>
	/// Pushes the target up to "len" tiles, default 3, in the direction four rotation steps from
	/// the attacker's facing.
	/// </summary>
	[SpecialID("step_back")]
	class StepBack: Special
	{
		public StepBack(): base()
		{
		}
		
		public override void EffectToCharacter(CharacterData target)
		{
			int len = param.GetOrDefault<int>("len", 3);
			DIRECTION backDir = fromCharacter.direction.Rotate(4);
			// FindStraight returns the reachable tiles along the line, and the target moves to the
			// last one. If the list is empty, the target stays where it is.
			List<POINT> points = map.PathFinder.FindStraight(target.position, backDir, len, false, map.StepThrowableNow());
			if(points.Count > 0){
				target.MoveTo(points[points.Count - 1], false);
			}
			// Binding is cleared even when the target did not move.
			target.ClearBind();
			if(target.Type == CharacterType.Player){
				// The floor event check runs only when no trap fired under the player, so a trap
				// and an event never both trigger from one step.
				if (!PlayerManager.Instance.CheckUnderfootForTrap()){
					PlayerManager.Instance.CheckExecuteEvent(false);
				}
			}
		}
	}
	
	[SpecialID("step_move")]
	class StepMove: Special
	{
		public StepMove(): base()
		{
		}
		
		/// <summary>
		/// Moves the target along a direction taken from the "dir" parameter. Relative names
		/// (FRONT, BACK, RIGHT, LEFT) turn the caster's facing, while compass names are used as
		/// given.
		/// </summary>
		public override void EffectToCharacter(CharacterData target)
		{
			DIRECTION direction = DIRECTION.NONE;
			bool isAbsolute = false;
			
			// The parameter is matched in any letter case. An unknown or missing value returns
			// before any movement or ClearBind.
			switch(param.GetOrDefault<string>("dir", "NONE").ToUpper()){
				case "FRONT":
					direction = DIRECTION.NORTH;
					break;
				case "BACK":
					direction = DIRECTION.SOUTH;
					break;
				case "RIGHT":
					direction = DIRECTION.EAST;
					break;
				case "LEFT":
					direction = DIRECTION.WEST;
					break;
				case "NORTH":
					direction = DIRECTION.NORTH;
					isAbsolute = true;
					break;
				case "SOUTH":
					direction = DIRECTION.SOUTH;
					isAbsolute = true;
					break;
				case "EAST":	
					direction = DIRECTION.EAST;
					isAbsolute = true;
					break;
				case "WEST":
					direction = DIRECTION.WEST;
					isAbsolute = true;
					break;
				default:
					return;
			}
			
			// For relative directions, the compass value's ToNumber() is used as a rotation
			// offset. FRONT rotates by NORTH's number and BACK by SOUTH's.
			DIRECTION dir = isAbsolute ? direction : fromCharacter.direction.Rotate(direction.ToNumber());
			if(DfangUtil.GetSceneName() != "05_Pvp" && this.fromCharacter.Type == CharacterType.Player && !isAbsolute) {
				// プレイヤーの場合はゲーム中のキャラクタ向きに依存するため、ゲーム向きで補正を行う
				// ※プレイヤー・敵が向いてる向きの方向に移動するスキル以外は、向きを補正する必要なし
				dir = ((PlayerClass)fromCharacter).saveNewDirection.Rotate(direction.ToNumber());
			}
			
			int len = param.GetOrDefault<int>("len", 3);
			List<POINT> points = map.PathFinder.FindStraight(target.position, dir, len, false, map.StepThrowableNow());
			if(points.Count > 0){
				// Facing is changed only when look_at is true and at least one tile was found.
				if(param.GetOrDefault<bool>("look_at", false)) {
					target.SetDirection(dir);
				}
				target.MoveTo(points[points.Count - 1], false);
			}
			target.ClearBind();
			if(target.Type == CharacterType.Player){
				// Outside PvP, if the caster's live facing differs from saveNewDirection, the
				// facing is restored and an S04 system command is queued so the display follows.
				if(DfangUtil.GetSceneName() != "05_Pvp" && this.fromCharacter.direction != ((PlayerClass)this.fromCharacter).saveNewDirection){
					// 補正
					((PlayerClass)this.fromCharacter).direction =  ((PlayerClass)this.fromCharacter).saveNewDirection;
					COMMAND.DATA c = new COMMAND.DATA(COMMAND.ACTION.SYSTEM, "S04");
					c.FromDirection(fromCharacter.position, fromCharacter.direction);
					COMMAND.Helper.Add(c);
				}
		        if (!PlayerManager.Instance.CheckUnderfootForTrap()){
			        PlayerManager.Instance.CheckExecuteEvent(false);
		        }
	        }
        }
	}
	
	/// <summary>
	/// Plain damage skill that queues the P144 message at the target before applying basic damage.
	/// </summary>
	[SpecialID("strong_attack")]
	class StrongAttack: Special
	{
		
		public StrongAttack(): base()
		{
		}
		
		public override void ShowEffect(){
		}
		
		public override void EffectToCharacter(CharacterData target)
		{
			COMMAND.Helper.Add(new COMMAND.DATA("P144"){
				fromPosition = new POINT(target.position)
			});
			// Damage is computed per target from the caster by CalcBasicDamage.
			target.AddDamage(fromCharacter, CalcBasicDamage(target));
		}
		
		/// <summary>
		/// Uses the shared damage-skill element setup.
		/// </summary>
		public override void SetElement()
		{
			SetElementForDamageSkill();
		}
	}
	
	/// <summary>
	/// Makes an enemy target die and has no effect on the player.
	/// </summary>
	[SpecialID("suicide")]
	class Suicide: Special
	{

		public Suicide(): base()
		{
		}

		public override void EffectToCharacter(CharacterData target)
		{
			//	プレイヤーには効かない
			if(target.Type == CharacterType.Enemy){
                // By default the enemy is killed through KilledEnemy, but only in the 03_Game
                // scene. In other scenes this branch does nothing.
                if (param.GetOrDefault<bool>("not_drop", false) == false){
					var enemy = target as EnemyClass;
					if(DfangUtil.GetSceneName() == "03_Game"){
						target.hitPoint = 0;
						PlayerManager.Instance.KilledEnemy(enemy.enemyNo, true, true);
					}
				}else{
					//	倒してしまうと持ち物が出現する仕様なので、
					//	ころせんせーいのように持ち物を出現させずに倒す場合は
					//	アイテム出現させない死亡処理を実施している
					var enemy = target as EnemyClass;
					enemy.DieMessage();
					enemy.Die();
				}
			}
		}
	}
	
	/// <summary>
	/// Pulls living enemies whose excelId is in "target_id" to random walkable tiles around the
	/// target. The "num" and "range" parameters are read directly, so all three must be present.
	/// </summary>
	[SpecialID("summon_enemy")]
	class SummonEnemy: Special
	{
		public SummonEnemy(): base()
		{
		}
		
		public override void EffectToCharacter(CharacterData target)
		{
			List<int> targetIds = param["target_id"]
				.ToJArray()
				.Select(e => (int)e)
				.ToList();
			int num = (int)param["num"];
			int range = (int)param["range"];
			
			// Sorting by negative distance puts the farthest enemies first. For example, with num
			// 2 and matches at distances 1, 5 and 3, the enemies at 5 and 3 are taken.
			List<EnemyClass> enemies = EnemyManager.Instance.enemyClasses.ToList()
				.Where(e => {
					if(e == null){ return false; }
					if(e.excelId == 0){ return false; }
					if(e.hitPoint <= 0){ return false; }
					
					return targetIds.Exists(id => id == e.excelId);
				})
				.OrderBy(e => -(e.position - target.position).Length())
				.Take(num)
				.ToList();
			
			if(enemies.Count == 0){
				SpecialUtil.ShowMessage("P164");
				return;
			}
			
			foreach(var enemy in enemies){
				// The search runs again for each enemy. If any search finds no tile, P164 is shown
				// and the loop stops, and enemies already moved stay where they are.
				List<POINT> points = map.PathFinder.FindAround(target.position, range, false, map.FloorIsWalkableNow);
				if(points.Count == 0){
					SpecialUtil.ShowMessage("P164");
					return;
				}
				POINT point = points[RogueDataManager.Random.RangeInt(0, points.Count)];
				string effect = param.GetOrDefault<string>("effect", "44_EffectSwap");
				string sound = param.GetOrDefault<string>("sound", "effectTeleport");
				SpecialUtil.ShowEffect(point, GetEffectName(effect), GetSoundName(sound));
				enemy.MoveTo(point);
				// Each summoned enemy loses its next turn.
				enemy.SkipTurn();
			}
		}
		

	}
	
	[SpecialID("swap")]
	class Swap: Special
	{
		public Swap(): base()
		{
		}
		
		/// <summary>
		/// Delay comes from the effect test on the skill's scope.
		/// </summary>
		public override void ShowEffect()
		{
			Delay = SpecialUtil.TestEffect(Scope, "54_EffectLight", -1f, "23_EffectFloorFlashWater");
		}
		
		public override void EffectToCharacter(CharacterData target)
		{
			// Swaps positions between the caster and the target, unless the target is protected
			// against SWAP.
			if(target.IsProtected("SWAP")){
				return;
			}
			// P116 is queued before the swap in every case, including a player targeting itself,
			// where no swap happens.
			COMMAND.DATA d = new COMMAND.DATA("P116");
			d.FromTo(target.position, fromCharacter.position);
			COMMAND.Helper.Add(d);
			
			//	プレイヤーが絡んで無ければ、EnemyClass->EnemyClass
			if(target.Type == CharacterType.Enemy){
				if(this.fromCharacter.Type == CharacterType.Player){
					var enemy = target as EnemyClass;
					// Only the player side runs the trap check and then the event check after a
					// swap. An enemy-to-enemy swap does neither.
					PlayerManager.Instance.SwapPlayerEnemy(enemy.enemyNo);
					if (!PlayerManager.Instance.CheckUnderfootForTrap()){
						PlayerManager.Instance.CheckExecuteEvent(false);
					}
				}else{
					var playerEnemy = this.fromCharacter as EnemyClass;
					var enemy = target as EnemyClass;
					playerEnemy.SwapEnemyEnemy(enemy.enemyNo);
				}
			}else{
				//	target==Player && fromC!=Player
				if(this.fromCharacter.Type != CharacterType.Player){
					var enemy = this.fromCharacter as EnemyClass;
					PlayerManager.Instance.SwapPlayerEnemy(enemy.enemyNo);
					if (!PlayerManager.Instance.CheckUnderfootForTrap()){
						PlayerManager.Instance.CheckExecuteEvent(false);
					}
				}
			}
		}
	}
	
	[SpecialID("teleport")]
	class Teleport: Special
	{
		public Teleport(): base()
		{
		}
		
		/// <summary>
		/// Reports TELEPORT as the element, for use by code that reads elementType.
		/// </summary>
		public override ELEMENT.TYPE elementType {
			get {
				return ELEMENT.TYPE.TELEPORT;
			}
		}
		
		public override void ShowEffect()
		{
			Delay = SpecialUtil.TestEffect(Scope, "54_EffectLight", -1f, "23_EffectFloorFlash");
		}
		
		public override void EffectToCharacter(CharacterData target)
		{
			if(target.IsProtected("TELEPORT", true)){
				return;
			}
			SpecialUtil.ShowEffect(
				position: target.position,
				effect: GetEffectName("69_EffectTrapTeleport"),
				sound: GetSoundName("trapPitfall"),
				waitDelay: 0.1f
			);
			
			// テレポート準備状態を取得
			bool isTeleportReady = false;
			// The ready flag is read from the main game engine in 03_Game and from the PvP engine
			// in any other scene.
			if(DfangUtil.GetSceneName() == "03_Game") {
				isTeleportReady = RogueEngine.Instance.Stage.isTeleportReadyFlag;
			}
			else {
				isTeleportReady = PVPEngine.Instance.Stage.isTeleportReadyFlag;
			}

			// テレポートの杖を振った後、THROW_POINTの攻撃は動いてしまうと、
			// テレポート準備状態を判定していた場合、
			// 準備状態を判定できない為、テレポートして貰えない。
			// こちらでスキル実行時点のテレポート準備状態を使用する。
			if(!isTeleportReady) {
				// When not ready, only the P138 message is queued and the target stays in place.
				COMMAND.DATA td = new COMMAND.DATA("P138");
				td.FromDirection(target.position, target.direction);
				COMMAND.Helper.Add(td);
			}
			else if(target is PlayerClass) {
				PlayerManager.Instance.positionTeleport(true);
			}else if (target is EnemyClass) {
				var enemy = target as EnemyClass;
				enemy.Teleport(true);
				// Teleporting an enemy clears the player's target only when option contains
				// "unlocktarget", matched in any case.
				if (option != null && option.ToLower().Contains("unlocktarget")){
					PlayerManager.Instance.playerClass.ResetTarget();
				}
			}
		}
	}

	/// <summary>
	/// Teleports the target without the protection or ready checks that Teleport uses.
	/// </summary>
	[SpecialID("forced_teleport")]
	class ForcedTeleport: Special
	{
		public ForcedTeleport(): base()
		{
		}
		
		public override void ShowEffect()
		{
			Delay = SpecialUtil.TestEffect(Scope, "54_EffectLight", -1f, "23_EffectFloorFlash");
		}
		
		public override void EffectToCharacter(CharacterData target)
		{
			SpecialUtil.ShowEffect(
				position: target.position,
				effect: GetEffectName("69_EffectTrapTeleport"),
				sound: GetSoundName("trapPitfall"),
				waitDelay: 0.1f
			);
			if(target is PlayerClass) {
				PlayerManager.Instance.positionTeleport(true);
			}else if (target is EnemyClass) {
				var enemy = target as EnemyClass;
				enemy.Teleport(true);
			}
		}
	}
	

	/// <summary>
	/// Same as ForcedTeleport, except enemies are teleported with a second true argument.
	/// </summary>
	[SpecialID("forced_event_teleport")]
	class ForcedEventTeleport: Special
	{
		public ForcedEventTeleport(): base()
		{
		}
		
		public override void ShowEffect()
		{
			Delay = SpecialUtil.TestEffect(Scope, "54_EffectLight", -1f, "23_EffectFloorFlash");
		}
		
		public override void EffectToCharacter(CharacterData target)
		{
			SpecialUtil.ShowEffect(
				position: target.position,
				effect: GetEffectName("69_EffectTrapTeleport"),
				sound: GetSoundName("trapPitfall"),
				waitDelay: 0.1f
			);
			if(target is PlayerClass) {
				PlayerManager.Instance.positionTeleport(true);
			}else if (target is EnemyClass) {
				var enemy = target as EnemyClass;
				enemy.Teleport(true, true);
			}
		}
	}
	
	/// <summary>
	/// Moves the player to the fixed tile given by the "x" and "y" parameters. Enemy targets only
	/// get the visual effect.
	/// </summary>
	[SpecialID("direct_teleport")]
	class DirectTeleport: Special
	{
		public DirectTeleport(): base()
		{
		}
		
		public override void ShowEffect()
		{
			Delay = SpecialUtil.TestEffect(Scope, "54_EffectLight", -1f, "23_EffectFloorFlash");
		}
		
		public override void EffectToCharacter(CharacterData target)
		{
			SpecialUtil.ShowEffect(
				position: target.position,
				effect: GetEffectName("69_EffectTrapTeleport"),
				sound: GetSoundName("trapPitfall"),
				waitDelay: 0.1f
			);
			if(target is PlayerClass) {
				PlayerManager.Instance.positionTeleport((int)param["x"], (int)param["y"], true);
			}
		}
	}
	
	[SpecialID("thunder")]
	class Thunder: Special
	{
		
		public Thunder(): base()
		{
		}
		
		public override void ShowEffect()
		{
			// With ROOM scope, a single multi-bolt effect is played on the effect root with a
			// fixed 1 second delay. Other scopes use the per-tile effect test.
			if(this.Scope.Scope == SpecialScope.ScopeType.ROOM){
				//	敵に対する攻撃も、全体攻撃の場合は、わかりやすいように雷攻撃扱い
				effect.CreateEffectOnEffectRoot("51_EffectThunderMulti", Vector3.one);
				SoundManager.PlaySE("thunder");
				Delay = 1.0f;
			}else{
				Delay = SpecialUtil.TestEffect(Scope, "47_EffectThunder", -1f, "23_EffectFloorFlash");
				SoundManager.PlaySE("thunder");
			}
		}
		
		public override void EffectToCharacter(CharacterData target)
		{
			// Targets protected against THUNDER take no damage.
			if(target.IsProtected("THUNDER")){
				return;
			}
			target.AddDamage(fromCharacter, CalcBasicDamage(target));
		}
		
		public override void SetElement()
		{
			SetElementForDamageSkill();
		}
	}
	
	/// <summary>
	/// Reveals the map and traps for the player, with the effect lasting for the ContinuousState
	/// duration.
	/// </summary>
	[SpecialID("view_map")]
	class ViewMap : Special
	{
		public ViewMap() : base()
		{
		}

		public override void EffectToCharacter(CharacterData target)
		{
			if(target.Type == CharacterType.Player) {
				var player = target as PlayerClass;
				MapManager.Instance.SetDrawMapMode("VIEWMAPANDTRAP");
				// Setting the eye counter keeps the map mode active. UpdatePlayer then redraws the
				// map with the new mode.
				player.mapEyeRateCount = Calculation.ContinuousState;
				MapManager.Instance.UpdatePlayer();
				COMMAND.Helper.Add(new COMMAND.DATA(COMMAND.ACTION.SYSTEM, "S20"));
				COMMAND.Helper.Add("P87");
				// Queued as a callback with zero wait, so enemies are shown after the earlier
				// queued messages.
				COMMAND.Helper.Do(() => {
					MonoSingleton<GameManager>.instance.ShowAllEnemys();
					return 0f;
				});
			}
		}
	}
	
	/// <summary>
	/// Same pattern as ViewMap, for enemies: it sets the VIEWENEMY mode and counter, then shows all
	/// enemies.
	/// </summary>
	[SpecialID("view_enemy")]
	class ViewEnemy : Special {
		
		public ViewEnemy() : base()
		{
		}

		public override void EffectToCharacter(CharacterData target)
		{
			if(target.Type == CharacterType.Player) {
				var player = target as PlayerClass;
				MapManager.Instance.SetDrawMapMode("VIEWENEMY");
				player.enemyEyeRateCount = Calculation.ContinuousState;
				MapManager.Instance.UpdatePlayer();
				COMMAND.Helper.Add("P86");
				COMMAND.Helper.Do(() => {
					MonoSingleton<GameManager>.instance.ShowAllEnemys();
					return 0f;
				});
			}
		}
	}
	
	/// <summary>
	/// Same pattern as ViewMap, for items: it sets the VIEWITEM mode and its own counter.
	/// </summary>
	[SpecialID("view_item")]
	class ViewItem: Special
	{
		
		public ViewItem() : base()
		{
		}

		public override void EffectToCharacter(CharacterData target)
		{
			if(target.Type == CharacterType.Player) {
				var player = target as PlayerClass;
				MapManager.Instance.SetDrawMapMode("VIEWITEM");
				player.itemEyeRateCount = Calculation.ContinuousState;
				MapManager.Instance.UpdatePlayer();
				COMMAND.Helper.Add("P89");
				COMMAND.Helper.Do(() => {
					MonoSingleton<GameManager>.instance.ShowAllEnemys();
					return 0f;
				});
			}
		}
		
		
		/// <summary>
		/// Trap reveal, declared inside ViewItem. Unlike the other view skills, it shows its
		/// message first and does not call ShowAllEnemys.
		/// </summary>
		[SpecialID("view_trap")]
		class ViewTrap: Special
		{
			
			public ViewTrap() : base()
			{
			}

			public override void EffectToCharacter(CharacterData target)
			{
				if(target.Type == CharacterType.Player) {
					SpecialUtil.ShowMessage("P88");
					var player = target as PlayerClass;
					player.trapEyeRateCount = Calculation.ContinuousState;
					MapManager.Instance.SetDrawMapMode("VIEWTRAP");
					MapManager.Instance.UpdatePlayer();
				}
			}
		}
	}
	
	[SpecialID("view_mimic")]
	class ViewMimic: Special
	{
		
		public ViewMimic() : base()
		{
		}

		public override void EffectToCharacter(CharacterData target)
		{
			if(target.Type == CharacterType.Player) {
				// Delegates the whole effect to PlayerManager with two empty strings.
				PlayerManager.Instance.ActuateVIEWMIMIC(string.Empty, string.Empty);
			}
		}
	}
	
	/// <summary>
	/// Moves the target to a random walkable tile within "range" of its own position.
	/// </summary>
	[SpecialID("warp")]
	class Warp: Special
	{
		
		public Warp(): base()
		{
		}
		
		public override void ShowEffect()
		{
			// A light effect is played at the cast origin, with a fixed 0.2 second delay.
			effect.CreateEffectOnMapRoot(GetEffectName("54_EffectLight"), from.x, from.y, Vector3.one);
			Delay = 0.2f;
		}
		
		public override void EffectToCharacter(CharacterData target)
		{
			List<POINT> points = map.PathFinder.FindAround(target.position, (int)param["range"], false, map.FloorIsWalkableNow);
			// If no tile is found, neither effect plays and the target stays in place.
			if (points.Count == 0)
			{
				return;
			}
			POINT point = points[RogueDataManager.Random.RangeInt(0, points.Count)];
			SpecialUtil.ShowEffect(target.position, GetEffectName("44_EffectSwap"), GetSoundName("effectTeleport"));
			SpecialUtil.ShowEffect(point, GetEffectName("44_EffectSwap"), GetSoundName("effectTeleport"));
			target.MoveTo(point);
		}
	}
	
	/// <summary>
	/// Moves the target to a random tile within "range" of the player, not of the target.
	/// </summary>
	[SpecialID("warp_by")]
	class WarpBy: Special
	{
		
		public WarpBy(): base()
		{
		}
		
		public override void EffectToCharacter(CharacterData target)
		{
			PlayerClass player = PlayerManager.Instance.playerClass;
			// Destination tiles must be movable for the target's walk/fly type and share the
			// boss-house bit of its current tile. For example, a target standing on a tile with
			// bit 1 can only land on other bit-1 tiles.
			byte isBossHouseBit = map.mapArray[target.position.x, target.position.y].isBossHouseBit;
			List<POINT> points = map.PathFinder.FindAround(player.position, (int)param["range"], false, delegate(PathFinder.P p)
			{
				return map.FloorIsMovableNow(target.WalkFlyType).Invoke(p) && map.mapArray[p.x, p.y].isBossHouseBit == isBossHouseBit;
			});
			if (points.Count == 0)
			{
				return;
			}
			POINT value = points[RogueDataManager.Random.RangeInt(0, points.Count)];
			SpecialUtil.ShowEffect(target.position, GetEffectName("44_EffectSwap"), GetSoundName("effectTeleport"));
			SpecialUtil.ShowEffect(value, GetEffectName("44_EffectSwap"), GetSoundName("effectTeleport"));
			target.MoveTo(value);

		}
	}
	
	/// <summary>
	/// Charge step for the water laser. It shows the P155 message and, for enemy targets, stores
	/// the skill's turn in intParam2.
	/// </summary>
	[SpecialID("water_laser_ready")]
	class WaterLaserReady: Special
	{
		public WaterLaserReady(): base()
		{
		}
		
		public override void EffectToCharacter(CharacterData target)
		{
			var enemy = target as EnemyClass;
			SpecialUtil.ShowEffect(from, "54_EffectLight", "charge", waitDelay: 1f, message: string.Format(StringManager.T("P155"), target.Name));
			if(target is EnemyClass){
				enemy.intParam2 = turn;
				// S10 is queued for the charging enemy by its enemyNo.
				COMMAND.Helper.Add(new COMMAND.DATA(COMMAND.ACTION.SYSTEM, "S10", "{\"0\":\"S:F27800\"}", string.Empty){
				        targetNo = enemy.enemyNo
				});
			}
		}
	}
	
	[SpecialID("water_laser")]
	class WaterLaser: Special
	{
		public WaterLaser(): base()
		{
		}
		
		public override void ShowEffect()
		{
			// The laser sound is delayed by 1.2 seconds, close to the 1.3 second Delay set once
			// the effect object exists.
			SoundManager.PlaySE("charge");
			SoundManager.PlaySEdeley("laser", 1.2f);
			MonoSingleton<GameEffectCreator>.instance.CreateEffectOnMapRoot("59_EffectLaser", from.x, from.y, delegate(GameObject effect)
			{
				POINT pos = Scope.Dir.ToPos();
				// The effect is shifted half a cell toward the scope direction, with y negated to
				// convert map rows to screen space.
				effect.transform.localPosition += new Vector3(pos.x * MonoSingleton<GameManager>.instance.MC_WIDTH / 2f, (0f - pos.y) * MonoSingleton<GameManager>.instance.MC_WIDTH / 2f);
				// The rotation is -180 minus 45 degrees per direction step. For example, direction
				// number 2 gives -270 degrees.
				effect.transform.Rotate(0f, 0f, -180f - Scope.Dir.ToNumber() * 45f);
				Delay = 1.3f;
			});
		}
		
		public override void EffectToCharacter(CharacterData target)
		{
			target.AddDamage(fromCharacter, CalcBasicDamage(target));
		}
		
		public override void SetElement()
		{
			SetElementForDamageSkill();
		}
	}
	
	/// <summary>
	/// Melee damage skill that plays the whip effect and slash sound on each target before applying
	/// basic damage.
	/// </summary>
	[SpecialID("whip_attack")]
	class WhipAttack: Special
	{
	    public WhipAttack() : base()
	    {
		}
		
		/// <summary>
		/// Left empty because the visual is played per target in EffectToCharacter.
		/// </summary>
		public override void ShowEffect(){
		}
	    
	    public override void EffectToCharacter(CharacterData target)
		{
			SpecialUtil.ShowEffect(
				position: target.position,
				effect: GetEffectName("76_EffectWhipAttack"),
				sound: GetSoundName("slash")
			);
			target.AddDamage(fromCharacter, CalcBasicDamage(target));
		}

		/// <summary>
		/// Uses the shared damage-skill element setup, as the other damage skills here do.
		/// </summary>
		public override void SetElement()
		{
			SetElementForDamageSkill();
		}
	}
}
