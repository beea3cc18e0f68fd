/*
 * Plays trap effects, opens and fires fang skills, changes burst points and skill cooldowns on the
 * equipped fangs, and builds the end-of-dungeon result request. Using a skill takes two calls in
 * order: OpenActiveSkillWindow stores the chosen slot in useSkillFangNo and draws the range guide,
 * then UseMonsterSkill reads that slot back, sets its cooldown and plays the cut-in. The result
 * path gathers items, gold, experience, cleared mission indices and stat counters from the
 * player's PlayerClass into one JSON object, posts it to "game/result" and passes the response to
 * ReadClearResult. The burst helpers change the fangs, then recompute equipment, refresh the
 * status display and update the fang medal UI.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using RogueLib;
using RogueLib.ELEMENT;
using RogueLib.MAP;
using RogueLib.PLAYER;
using System.Linq;
using DG.Tweening;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using RenriRia.CS;

public partial class GameManager : MonoSingleton<GameManager> {

	/// <summary> 罠の演出. </summary>
	private IEnumerator makeTrapEffect( RogueLib.MAP.TRAP.TYPE trap_type )
	{
		// Coroutine that chooses a motion, the shared "39_EffectTrap" effect and its pauses by
		// trap type; a trap type with no case shows nothing and the coroutine ends at once.
		switch ( trap_type )
		{
		// ワープ系
		case RogueLib.MAP.TRAP.TYPE.TELEPORTATION:
		// The three teleport types share one sequence: a 0.4 s pause, then the damage motion and
		// trap effect, then the teleport effect 0.6 s later, about 1.0 s in all.
		case RogueLib.MAP.TRAP.TYPE.TELEPORTATIONENSURE:
		case RogueLib.MAP.TRAP.TYPE.DIRECTTELEPORTATION:
			yield return new WaitForSeconds( 0.4f );
			this._playerManager.SetDamegeMotion( 0 );
			MonoSingleton<GameEffectCreator>.instance.CreateEffectOnEffectRoot( "39_EffectTrap", Vector3.one, null );
			yield return new WaitForSeconds( 0.6f );
			MonoSingleton<GameEffectCreator>.instance.CreateEffectOnEffectRoot( "69_EffectTrapTeleport", Vector3.one, null );
			break;

		// Nothing is yielded here, so the motion and effect start in the same frame the coroutine
		// begins.
		case RogueLib.MAP.TRAP.TYPE.LANDMINE:
			this._playerManager.SetDamegeMotion( 0 );
			MonoSingleton<GameEffectCreator>.instance.CreateEffectOnEffectRoot( "39_EffectTrap", Vector3.one, null );
			MessageWait( 0.6f );
			break;

		// The cleaning effect is added only when m_effectCreator is set; otherwise only the shared
		// trap effect plays.
		case RogueLib.MAP.TRAP.TYPE.RUST:
			this._playerManager.SetDamegeMotion( 0 );
			MonoSingleton<GameEffectCreator>.instance.CreateEffectOnEffectRoot( "39_EffectTrap", Vector3.one, null );
			yield return new WaitForSeconds( 0.6f );
			if ( this.m_effectCreator != null )
			{
				this.m_effectCreator.CreateEffectOnEffectRoot( "Effect198_NewTrapCleaning", null );
			}
			MessageWait( 0.6f );
			break;

		// The sleep state is applied 1.0 s after the effect, so the damage motion plays before the
		// player sleeps.
		case RogueLib.MAP.TRAP.TYPE.SLEEPINGGAS:
			this._playerManager.SetDamegeMotion( 0 );
			MonoSingleton<GameEffectCreator>.instance.CreateEffectOnEffectRoot( "39_EffectTrap", Vector3.one, null );
			yield return new WaitForSeconds( 1.0f );
			this._playerManager.SetSleep( 0.15f );
			break;

		case RogueLib.MAP.TRAP.TYPE.POISON:
			this._playerManager.SetDamegeMotion( 0 );
			MonoSingleton<GameEffectCreator>.instance.CreateEffectOnEffectRoot( "39_EffectTrap", Vector3.one, null );
			yield return new WaitForSeconds( 0.6f );
			MessageWait( 0.6f );
			break;

		// The pit shows the trap effect with no damage motion.
		case RogueLib.MAP.TRAP.TYPE.PIT:
			MonoSingleton<GameEffectCreator>.instance.CreateEffectOnEffectRoot( "39_EffectTrap", Vector3.one, null );
			MessageWait( 0.6f );
			break;

		case RogueLib.MAP.TRAP.TYPE.BEARTRAP:
			this._playerManager.SetDamegeMotion( 0 );
			MonoSingleton<GameEffectCreator>.instance.CreateEffectOnEffectRoot( "39_EffectTrap", Vector3.one, null );
			yield return new WaitForSeconds( 0.6f );
			MessageWait( 0.6f );
			break;

		// The explosion uses the slip motion instead of the damage motion and holds for 1.6 s, the
		// longest pause in this switch.
		case RogueLib.MAP.TRAP.TYPE.EXPLOSION:
			this._playerManager.SetSlip( 0 );
			MonoSingleton<GameEffectCreator>.instance.CreateEffectOnEffectRoot( "39_EffectTrap", Vector3.one, null );
			yield return new WaitForSeconds( 1.6f );
			break;
		}
	}

	/// <summary>
	/// Reads activeSelf, which is the dialog's own active flag and ignores whether its parents are
	/// active.
	/// </summary>
	public bool isSkillDiaLogOpen
	{
		get {
			return dialogActiveSKill.activeSelf;
		}
	}

	public bool isInventoryOpen
	{
		get {
			return MonoSingleton<ItemMenuManager>.instance.isOpen;
		}
	}

	/// <summary>
	/// fang_no is 1-based. The dialog is activated before the checks below, so an early return
	/// leaves it visible without a skill or scope guide set.
	/// </summary>
	public void OpenActiveSkillWindow( int fang_no )
	{
		this.dialogActiveSKill.SetActive( true );

		FANG[]			fangs = PlayerManager.Instance.playerClass.equippedFangs;
		// Stops when the slot, its fang or the fang's skill is missing.
		if ( fangs[fang_no-1] == null || fangs[fang_no-1].fang == null || fangs[fang_no-1].fang.Skill == null )
		{
			return;
		}

		// メッセージ再生中は禁止
		if ( this.is_message_wait || this.viewCommandList.Count > 0 )
		{
			// Same condition as IsCheckDemo: a message is still waiting or view commands are still
			// queued.
			return;
		}

		// 状態異常中はメニューを開かない
		PlayerClass pc = PlayerManager.Instance.playerClass;
		// Any one of the four ailment counters above zero blocks the menu.
		if ( pc.sleepRateCount > 0 || pc.deepSleepRateCount > 0
			|| pc.stunRateCount > 0 || pc.sleepParalysisRateCount > 0 )
		{
			return;
		}

		SoundManager.PlaySE("button_on");

		// Stored 0-based. UseMonsterSkill reads this value later, so this method must run before
		// it.
		this.useSkillFangNo = fang_no - 1;
		// SetMonsterSkill returns the grid points in the skill's scope, and those points are
		// passed to the guide below.
		List<POINT>		point = this.dialogActiveSKill.GetComponent<ActiveSkillDialogManager>().SetMonsterSkill(fang_no);

		// マップ上にガイドを表示する
		Color		color = new Color();
		// The guide colour comes from useSkillElement. For example, "FIRE" gives (128/255 ≈ 0.50,
		// 0, 0, 1). A value not listed keeps new Color(), which is (0, 0, 0, 0) and fully
		// transparent.
		switch ( this.useSkillElement )
		{
		case "FIRE":	color = new Color( 128.0f/255.0f, 0.0f, 0.0f, 1.0f );	break;
		case "WATER":	color = new Color( 0.0f, 90.0f/255.0f, 200.0f/255.0f, 1.0f );	break;
		case "TREE" :	color = new Color( 0.0f, 128.0f/255.0f, 0.0f, 1.0f );	break;
		case "NONE" :	color = new Color( 90.0f/255.0f, 90.0f/255.0f, 90.0f/255.0f, 1.0f );	break;
		case "LIGHT":	color = new Color( 140.0f/255.0f, 128.0f/255.0f, 0.0f, 1.0f );	break;
		case "DARK" :	color = new Color( 90.0f/255.0f, 0.0f, 200.0f/255.0f, 1.0f );	break;
		}
		MonoSingleton<GuideGridManager>.Instance.SetSkillScopeGrid( point, color );
	}
	
	public bool IsCheckDemo()
	{
		// True while a message wait or queued view commands are in progress; this is the same
		// guard used in OpenActiveSkillWindow.
		return this.is_message_wait || this.viewCommandList.Count > 0;
	}

	public void UseMonsterSkill()
	{
		// Does nothing unless the engine accepts a player command; a sleeping or deep-sleeping
		// player is refused next.
		if ( ! RogueEngine.Instance.IsPlayerCommandReady() )
		{
			return;
		}

		// 眠っている場合は使えない
		if ( PlayerManager.Instance.playerClass.IsDeepSleep
			|| PlayerManager.Instance.playerClass.IsSleep )
		{
			return;
		}

		// スキルインベントリを閉じる
		this.dialogActiveSKill.GetComponent<ActiveSkillDialogManager>().OnDeactive();
		this._itemManager.CloseItemMenu();

		// UIのアクティブを切る
		this._uiController.SetActiveUI( false );


		// The slot index comes from useSkillFangNo, which OpenActiveSkillWindow sets from its
		// 1-based argument.
		int 		index = this.useSkillFangNo;
		MonsterFang	fang = PlayerManager.Instance.playerClass.equippedFangs[index].fang;
		if ( fang != null )
		{
			int			skill_id = fang.Skill.Id;
			// setSkill is called only for a positive skill id.
			if ( skill_id > 0 )
			{
				PlayerManager.Instance.setSkill( index );
			}
		}

		FANG	game_fang = PlayerManager.Instance.playerClass.equippedFangs[index];
		// The cooldown in turns comes from the skill's GetTurn at this fang's SkillLevel, and it
		// is set whether or not setSkill ran.
		game_fang.skillCooldown = game_fang.fang.Skill.GetTurn(fang.SkillLevel);

		Configure.Condition("devuser.FastSkill", delegate() {
			// 開発者機能はレリーフ無し
			game_fang.skillCooldown = 0;
		});

		// Specific card ids add an extra sound on top of the common cut-in sound.
		int card_id = game_fang.fang.CardId;
		if ( card_id == 15061 || card_id == 15060 )
		{
			SoundManager.Play("unity_cutin", 0.4f);
		}
        if (card_id == 16059 || card_id == 16060 || card_id == 16061 || card_id == 16064 || card_id == 16065 || card_id == 16142)
        {
            SoundManager.Play("dragon_roar", 0.1f);
        }

        // The script hook runs after the cooldown is set and before the cut-in effect.
        ScriptMachine.Instance.ExecuteSafe("Hooks.UseFangSkill");

        // スキル演出発生
        if ( this.m_effectCreator != null )
		{
			this.m_effectCreator.MakeSkillCutin(index);
		}
		SoundManager.PlaySE("skillCutin");

		// Refreshes the medal display so it shows the new cooldown.
		MonoSingleton<FangMedalManager>.instance.UpdateBurstPoint(false);
	}
	
	private void startResultRequest()
	{
		// The first call sums the prices of bag items that are not of the scale type. The second
		// sums a random RangeInt(10, 20) for each scale item. Because of that randomness, scale is
		// computed once and that single value is reused.
		int		item_gold = this.calcItemGoldAndScale();
		int		scale = this.calcItemGoldAndScale(false);

		// get items
		List<int> item_list = new List<int>();
		// excelIds of the bag items; the list stays empty when FindItemAll returns null.
		BAG[]	items = PlayerManager.Instance.FindItemAll();
		if ( items != null )
		{
			item_list = items.Select( i => { return i.excelId; } ).ToList();
		}

		JToken			json_param = new JObject();

		PlayerClass		pc = PlayerManager.Instance.playerClass;
		
		// 追加袋から
		if ( pc.exbag.Count > 0 )
		{
			// Item ids from the extra bag are appended after the main bag ids.
			foreach( EXBAG e in pc.exbag )
			{
				item_list.Add(e.itemId);
			}
		}

		int exp = StageDataManager.Instance.dungeonDataDict[this.currentDungeonId].Exp;
		int gold = pc.gold;

        // In Helheim every reward field, and the local item_gold later passed to ReadClearResult,
        // becomes 0. A separate "event/helheim/update" request sends pc.fang as "soul" and stores
        // the returned data in the user's trophy record; it does not wait on the result request.
        if (this.IsHelHeim)
        {
            json_param["gold"] = 0;
            json_param["item_gold"] = 0;
            json_param["scale"] = 0;
            json_param["exp"] = 0;
            item_gold = 0;

            JObject helheim_param = new JObject();
            helheim_param["soul"] = pc.fang;
            MonoAutoSingleton<WebApiManager>.Instance.Request("event/helheim/update", helheim_param, delegate (JToken result) {
                RenriRia.CS.Singleton<UserData>.Instance.Trophy.Helheim = RenriRia.CS.JsonUtil.Deserialize<UserData.HelheimData>(result);
            });
        }
        else
        {
            json_param["gold"] = gold;
            json_param["item_gold"] = item_gold;
            json_param["scale"] = scale;
            // The cast truncates. For example, experience 100, dungeon Exp 200, satiety 500 and
            // expRate 1.0 give 100 + (int)(200 × 1.5 × 1.0) = 400.
            json_param["exp"] = pc.experience + (int)(exp * (1 + pc.satiety/1000.0f) * pc.expRate);
        }

		// Holds the indices into mission_jobject whose condition holds at the end of the run;
		// these indices are sent as "missions".
		List<int>		missions = new List<int>();
		List<JObject> 	missionJObject = StageDataManager.Instance.dungeonDataDict[this.currentDungeonId].mission_jobject;
		if ( missionJObject != null )
		{
			for( int i = 0; i < missionJObject.Count; ++i )
			{
				// 条件付きで継続が0回の場合はたまねぎ不可
				bool is_no_continue = missionJObject[i].GetOrDefault<bool>("no_continue", false);
				// A mission marked no_continue is skipped entirely once the run has used any
				// continue.
				if ( is_no_continue == true )
				{
					if ( RogueEngine.Instance.SystemData.continueCount > 0 )
					{
						continue;
					}
				}

				// A type not listed below falls to default and is not reported.
				string		type = (string)missionJObject[i]["type"];
				switch(type)
				{
				// 所持金以下になった
				case "cost":
					int		cost = (int)missionJObject[i]["val"];
					// Passes when the player's cost is at or below val.
					if ( pc.cost <= cost )
					{
						missions.Add(i);
					}
					break;

				// 道具を使用した
				case "item":
					if ( ! pc.IsUsedItem )
					{
						missions.Add(i);
					}
					break;

				// 獲得アイテムにアイテムがあり、さらに取り出さずに終了した
				case "bag":
					if ( pc.IsInBagItem(missionJObject[i]) )
					{
						missions.Add(i);
					}
					break;

				// スキルを一回も使わなかった
				case "skill":
					if ( ! pc.IsUsedSkill )
					{
						missions.Add(i);
					}
					break;

				// 骨の武器
				case "sword":
					// Compares the player's current elementType with the element parsed from
					// "property".
					string				text0 = (string)missionJObject[i]["property"];
					RogueLib.ELEMENT.TYPE element_type0 = RogueLib.ELEMENT.Element.GetType(text0);
					if ( pc.elementType == element_type0 )
					{
						missions.Add(i);
					}
					break;

				case "fang_element":
					// UpdateElement recomputes pc.elementType only for this comparison. The old
					// value is put back on both exits, so the player's stored element is unchanged
					// afterwards. With fewer than two fangs equipped, the mission can never pass.
					RogueLib.ELEMENT.TYPE	old_player_element_type = pc.elementType;
					pc.UpdateElement();

					string				text1 = (string)missionJObject[i]["property"];
					
					if ( PlayerManager.Instance.equipFangCount < 2 )
					{
						//　2枚未満で属性一致は無し
						pc.elementType = old_player_element_type;
						break;
					}

					RogueLib.ELEMENT.TYPE element_type1 = RogueLib.ELEMENT.Element.GetType(text1);
					if ( pc.elementType == element_type1 )
					{
						missions.Add(i);
					}

					pc.elementType = old_player_element_type;
					break;

				// 装備武器が指定カード
				case "fang":
					// Each id in card_id is checked against the first three slots. The inner break
					// only leaves the slot loop, so every listed id that matches adds i again.
					for(int j = 0; j < missionJObject[i]["card_id"].Count(); ++j)
					{
						int			card_id = (int)missionJObject[i]["card_id"][j];
						FANG[]	fangs = PlayerManager.Instance.playerClass.equippedFangs;
						for( int k = 0; k < 3; ++k )
						{
							if ( fangs[k] == null )
							{
								continue;
							}
							if ( fangs[k].fang == null )
							{
								continue;
							}
							int c = fangs[k].fang.CardId;
							if ( card_id == c )
							{
								missions.Add(i);
								break;
							}
						}
					}
					break;

				// 常に有効
				case "continue":
					// Always reported once the no_continue check above has let it through.
					missions.Add(i);
					break;

				// 指定レアリティ以下
				case "under_rarity":
					// Passes only if every equipped fang has Rarity at or below val; empty slots
					// are ignored, so having no fangs also passes. For example, with val 3,
					// rarities 2 and 3 pass, but adding a 4 fails.
					int			rare = (int)missionJObject[i]["val"];
					bool		isSatisfy = true;
					foreach( FANG f in pc.equippedFangs )
					{
						if ( f == null )
						{
							continue;
						}
						if ( f.fang == null )
						{
							continue;
						}
						if ( rare < f.fang.Rarity )
						{
							isSatisfy = false;
							break;
						}
					}
					if ( isSatisfy == true )
					{
						missions.Add(i);
					}
					break;

				// ブレイブゲージ合計が指定以上
				case "over_brave":
					// The variable rare is reused to hold the threshold. For example, BraveGuage
					// values 30 and 40 with val 60 sum to 70 ≥ 60, so the mission passes.
					rare = (int)missionJObject[i]["val"];
					int		brave = 0;
					FANG[]	fangs2 = PlayerManager.Instance.playerClass.equippedFangs;
					for( int j = 0; j < 3; ++j )
					{
						if ( fangs2[j] == null )
						{
							continue;
						}
						if ( fangs2[j].fang == null )
						{
							continue;
						}
						brave += fangs2[j].fang.BraveGuage;
					}
					if ( rare <= brave )
					{
						missions.Add(i);
					}
					break;

				// ブレイブゲージ合計が指定以下
				case "under_brave":
					// The mirror of over_brave: passes when the summed BraveGuage of the first
					// three slots is at or below val.
					rare = (int)missionJObject[i]["val"];
					int		brave2 = 0;
					FANG[]	fangs3 = PlayerManager.Instance.playerClass.equippedFangs;
					for( int j = 0; j < 3; ++j )
					{
						if ( fangs3[j] == null )
						{
							continue;
						}
						if ( fangs3[j].fang == null )
						{
							continue;
						}
						brave2 += fangs3[j].fang.BraveGuage;
					}
					if ( brave2 <= rare )
					{
						missions.Add(i);
					}
					break;

				// 武器が指定属性
				case "arms_weapon":
					string				weapon_type = (string)missionJObject[i]["property"];
					// The weapon's element comes from GetArmamentSwordElement and is compared with
					// the parsed "property".
					if ( RogueLib.ELEMENT.Element.GetType(weapon_type) == Master.PlayerElementInfo.GetArmamentSwordElement() )
					{
						missions.Add(i);
					}
					break;

				case "arms_shield":
					string				shield_type = (string)missionJObject[i]["property"];
					if ( RogueLib.ELEMENT.Element.GetType(shield_type) == Master.PlayerElementInfo.GetArmamentShieldElement() )
					{
						missions.Add(i);
					}
					break;

				// 武器と盾が同じ属性
				case "arms_equip":
					string				equip_type = (string)missionJObject[i]["property"];
					// Passes only if the sword and shield elements match each other and also match
					// "property".
					if ( Master.PlayerElementInfo.GetArmamentSwordElement() == Master.PlayerElementInfo.GetArmamentShieldElement() 
						&& Master.PlayerElementInfo.GetArmamentSwordElement() == RogueLib.ELEMENT.Element.GetType(equip_type) )
					{
						missions.Add(i);
					}
					break;
					
				// 武器にarms_idsから選択した装備がある
				case "arms":
					// FindArmamentId receives the whole arms_ids array and decides whether any of
					// those ids is equipped.
					JArray				list = (JArray)missionJObject[i]["arms_ids"];
					if ( Master.PlayerElementInfo.FindArmamentId(list) == true )
					{
						missions.Add(i);
					}
					break;

				// 装備武器に指定レア武器がある
				case "weapon_rarity":
					// Needs a MagicStaff armament whose Rarity equals val exactly; a higher rarity
					// does not count.
					int			w_rare = (int)missionJObject[i]["val"];
					bool		equip_weapon_flg = false;
					foreach( ARMAMENT f in pc.equippedArmament )
					{
						if ( f == null )
						{
							continue;
						}
						if ( f.armament == null )
						{
							continue;
						}
						if ( f.armament.ArmKind != ArmKind.MagicStaff )
						{
							continue;
						}
						if ( w_rare != f.armament.Rarity )
						{
							continue;
						}
						equip_weapon_flg = true;
						break;
					}
					if ( equip_weapon_flg == true )
					{
						missions.Add(i);
					}
					break;
					
				// 装備盾に指定レア武器がある
				case "shield_rarity":
					int			s_rare = (int)missionJObject[i]["val"];
					bool		equip_shield_flg = false;
					foreach( ARMAMENT f in pc.equippedArmament )
					{
						if ( f == null )
						{
							continue;
						}
						if ( f.armament == null )
						{
							continue;
						}
						if ( f.armament.ArmKind != ArmKind.Shield )
						{
							continue;
						}
						if ( s_rare != f.armament.Rarity )
						{
							continue;
						}
						equip_shield_flg = true;
						break;
					}
					if ( equip_shield_flg == true )
					{
						missions.Add(i);
					}
					break;

				// 武器と盾に指定レア武器がある
				case "equip_rarity":
					// Needs both a MagicStaff and a Shield of exactly rarity val. The two flags
					// are set by different pieces, so the loop does not stop early.
					int			e_rare = (int)missionJObject[i]["val"];
					bool		equip_weapon_flg2 = false;
					bool		equip_shield_flg2 = false;
					foreach( ARMAMENT f in pc.equippedArmament )
					{
						if ( f == null )
						{
							continue;
						}
						if ( f.armament == null )
						{
							continue;
						}
						if ( f.armament.Rarity != e_rare )
						{
							continue;
						}
						if ( f.armament.ArmKind == ArmKind.MagicStaff )
						{
							equip_weapon_flg2 = true;
						}
						if ( f.armament.ArmKind == ArmKind.Shield )
						{
							equip_shield_flg2 = true;
						}
					}
					if ( equip_weapon_flg2 == true && equip_shield_flg2 == true )
					{
						missions.Add(i);
					}
					break;

				default:
					break;
				}
			}
		}
		json_param["missions"] = new JArray(missions);

		PlayerClass		p = PlayerManager.Instance.playerClass;
		// The fangs collected during the run are sent as "drop_fangs", along with the run's
		// identity, time and items.
		json_param["drop_fangs"] = JsonUtil.ToJToken(p.getFangs);
		json_param["dungeon_id"] = this.dungeonNo;
		json_param["items"] = new JArray(item_list);
		json_param["time"] = RogueEngine.Instance.SystemData.playTime;
		json_param["dungeon_start_uuid"] = RogueEngine.Instance.SystemData.playGuid;
		json_param["used_fang_ids"] = new JArray(p.usedFangIds);

		// 記録用ステータス
		JArray				stats = new JArray();
		PlayerClass			pp = PlayerManager.Instance.playerClass;
		// Each entry is a two-element array holding the key string, with its "+" or "=" prefix
		// kept as written, and the counter value.
		stats.Add( new JArray( "+kill",			pp.countKilledEnemy ) );
		stats.Add( new JArray( "+use_wand",		pp.countSwingStaff ) );
		stats.Add( new JArray( "+use_arrow",	pp.countShotArrow ) );
		stats.Add( new JArray( "+use_scroll",	pp.countReadScrool ) );
		stats.Add( new JArray( "+use_potion",	pp.countDrinkPotion ) );
		stats.Add( new JArray( "+use_skill",	pp.countUseSkill ) );
		stats.Add( new JArray( "+trap",			pp.countBootedTrap ) );
		stats.Add( new JArray( "=max_combo",	pp.countMaxCombo ) );
		stats.Add( new JArray( "=max_hitpoint",	pp.maxHitPoint ) );
		json_param["stats"] = stats;

		// ダンジョン結果リクエスト
		this.isRequest = true;
		// isRequest is set before the call. The callback passes the item_gold captured above,
		// which is 0 in Helheim, to ReadClearResult.
		MonoAutoSingleton<WebApiManager>.Instance.Request( "game/result", json_param, delegate(JToken result) {
			ReadClearResult(result, item_gold);
		} );
	}

	public void OpenFangMenu()
	{
		// ブレイブゲージの更新を必ずこの場所に
		UpdateStatusParam( 0 );

		// The status update above must run before the fang menu opens; the skill dialog is then
		// closed so the two are not shown together.
		this._itemManager.OpenItemMenuFang();

		if ( this.dialogActiveSKill.activeSelf )
		{
			this.dialogActiveSKill.SetActive( false );
		}
	}

	// ログバッファを表示
	public virtual void AddMessage( string message )
	{
		// Adds the message to logBuffer and does nothing else.
		logBuffer.add(message);
	}
	
	private int calcItemGoldAndScale( bool is_gold = true )
	{
		int		price = 0;
		
		// get items
		BAG[]	items = PlayerManager.Instance.FindItemAll();
		// Each master row is found through pc.bag[itemNo - 1], so itemNo is 1-based. A null or
		// empty result returns 0.
		int		count = 0;
		if ( items != null )
		{
			foreach( BAG i in items )
			{
				PlayerClass		pc = PlayerManager.Instance.playerClass;
				ExcelDataManager	manager = ExcelDataManager.Instance;
				Master.Item			item_row = manager.GetItemData(pc.bag[i.itemNo-1].excelId);

				if ( is_gold )
				{
					if ( item_row.FittingType != "scale" )
					{
						price += item_row.Price;
					}
				}
				else
				{
					if ( item_row.FittingType == "scale" )
					{
						int		scale = RogueDataManager.Random.RangeInt(10, 20);
						price += scale;
					}
				}
				count++;
			}
		}
		return price;
	}

	public	void	ChargeSkill()
	{
		// Resets the cooldown of every non-null slot, even a slot with no fang in it.
		foreach( FANG fang in PlayerManager.Instance.playerClass.equippedFangs )
		{
			if ( fang != null )
			{
				fang.skillCooldown = 0;
			}
		}
		MonoSingleton<FangMedalManager>.instance.UpdateBurstPoint(false);
	}
	
	public	void	ChargeSkillTwoMinus()
	{
		// count rises only on non-null slots. For example, slots [A, null, B, C] give A 0, B 0 and
		// C 2.
		int				count = 0;
		foreach( FANG fang in PlayerManager.Instance.playerClass.equippedFangs )
		{
			if ( fang != null )
			{
				if ( count < 2 )
				{
					fang.skillCooldown = 0;
				}
				else
				{
					fang.skillCooldown = 2;
				}
				count++;
			}
		}
		MonoSingleton<FangMedalManager>.instance.UpdateBurstPoint(false);
	}
	
	// すべて0にする
	public	void	ClearBurstPoint()
	{
		// Only the first three slots are reset, and only where a fang is present. Equipment is
		// then recomputed before the status refresh so the display shows the new values.
		FANG[]		fangs = PlayerManager.Instance.playerClass.equippedFangs;
		for( int i = 0; i < 3; ++i )
		{
			if ( fangs[i] == null )
			{
				continue;
			}
			if ( fangs[i].fang == null )
			{
				continue;
			}
			fangs[i].burstPoint = 0;
			fangs[i].bursted = false;
		}
		
		PlayerManager.Instance.calcEquipPlayer();
		
		// ブレイブゲージの更新を必ずこの場所に
		updateStatusNow();
		updateStatus( 0 );
		MonoSingleton<FangMedalManager>.instance.UpdateBurstPoint(true);
	}
	
	// すべて最大にする
	public	void	MaxChargeBurstPoint()
	{
		// Adds the sum of burstCost over the first three equipped fangs through AddBurstPoint. For
		// example, costs 100, 150 and 200 add 450.
		FANG[]		fangs = PlayerManager.Instance.playerClass.equippedFangs;
		int			max_burp = 0;
		for( int i = 0; i < 3; ++i )
		{
			if ( fangs[i] == null )
			{
				continue;
			}
			if ( fangs[i].fang == null )
			{
				continue;
			}
			max_burp += fangs[i].burstCost;
		}
		
		PlayerManager.Instance.AddBurstPoint( max_burp );
		
		// ブレイブゲージの更新を必ずこの場所に
		updateStatusNow();
		updateStatus( 0 );
	}
	
	
	public	void	PrepareTutorial()
	{
		// オーベストロにクリティカル減少
		PlayerManager.Instance.playerClass.adjust.critical = -5;
		
		// スペルリヴェンジの性能を最大化
		foreach( FANG fang in PlayerManager.Instance.playerClass.equippedFangs )
		{
			if ( fang == null || fang.fang == null )
			{
				continue;
			}
			
			if ( fang.fang.PSkill.Type == "PROTECT" && fang.fang.PSkill.Param == "TRAP" )
			{
				fang.fang.PSkill.SetPow(100);
				fang.fang.PSkill.SetBurstPow(100);
			}
		}
	}

	
	private void ReUpdateGoal()
	{
		// Scans the 42 × 68 grid. Cells with a goal command have their event object placed again;
		// empty cells have their tracked goal object destroyed. The key is y × 42 + x, so x 5, y 2
		// gives key 89.
		for ( int y = 0; y < 68; y++ )
		{
			for ( int x = 0; x < 42; x++ )
			{				
				if ( RogueLib.MapManager.Instance.mapArray[x, y].goalCommand != string.Empty )
				{
					// 再敷設
					this.makeEventObject( RogueLib.MapManager.Instance.mapArray[x, y].goalCommand, x, y );
				}
				else
				{
					int		index = y * 42 + x;
					if ( this.goalObjectArray.ContainsKey(index) )
					{
						GameObject.Destroy(this.goalObjectArray[index]);
						this.goalObjectArray.Remove(index);
					}
				}
			}
		}
		// The light map and minimap are refreshed once, after the whole grid has been scanned.
		this.SetLightMapMove();
		this.miniMapManager.draw();
	}

	private void makeWipeOut( string kind_name )
	{
		// Builds the wipe panel from a prefab under the effect UI root's parent, resets its local
		// position and scale, and shows the sprite named kind_name in its mask.
		GameObject prefab = Resources.Load("Game/Panel(Wipeout)") as GameObject;
		GameObject _panelObject = GameObject.Instantiate(prefab);
		_panelObject.transform.parent = this._effectUIRoot.transform.parent;
		_panelObject.transform.localPosition = Vector3.zero;
		_panelObject.transform.localScale = Vector3.one;
		_panelObject.transform.FindChild("Container/Sprite(Mask)").gameObject.GetComponent<UISprite>().spriteName = kind_name;
		_panelObject.SetActive(true);
	}

	/// <summary>
	/// バースト済みの牙の魂を捧げ、バーストポイントをすべて0にする
	/// </summary>
	public	void	DevoteBurstSoul()
	{
		// Every present fang in the first three slots loses its burst. Each bursted fang is
		// offered as a soul: pc.fang goes up by one, and its effects are scheduled 0.8 s after the
		// previous one. For example, two bursted fangs play at 0 s and 0.8 s, with the second
		// sound at 0.4 s and 1.2 s, and the message follows at 1.6 s.
		GameEffectCreator	effect = MonoSingleton<GameEffectCreator>.instance;
		int			devote_soul_count = 0;
		float		total_delay = 0.0f;
		FANG[]		fangs = PlayerManager.Instance.playerClass.equippedFangs;
		for( int i = 0; i < 3; ++i )
		{
			if ( fangs[i] == null )
			{
				continue;
			}
			if ( fangs[i].fang == null )
			{
				continue;
			}

			if ( fangs[i].bursted )
			{
				if ( effect != null )
				{
					// delay is declared inside the loop, so each delegate keeps its own value.
					float	delay = 0.8f * devote_soul_count;
					effect.Delay( delay, delegate() {
						effect.CreateEffectOnUIRoot( "63_EffectSacrifice", Vector3.one, null );
					} );
					effect.Delay( delay, delegate() {
						SoundManager.PlaySE( "magicGate" );
					} );
					effect.Delay( delay + 0.4f, delegate() {
						SoundManager.PlaySE( "combo5" );
					} );
					total_delay += 0.8f;
				}
				devote_soul_count++;
				PlayerManager.Instance.playerClass.fang++;
			}
			fangs[i].burstPoint = 0;
			fangs[i].bursted = false;
		}

		PlayerManager.Instance.calcEquipPlayer();

		// ブレイブゲージの更新を必ずこの場所に
		updateStatusNow();
		updateStatus( 0 );
		MonoSingleton<FangMedalManager>.instance.UpdateBurstPoint(true);

		effect.Delay( total_delay, delegate() {
			this.addDevoteBurstSoulMessage( devote_soul_count );
		} );
		MessageWait( total_delay );
	}

	private	void	addDevoteBurstSoulMessage( int souls )
	{
		// Runs after the last devotion effect is due and waits 0.6 s for messages.
		MessageWait( 0.6f );
	}

	/// <summary>
	/// 全てのエネミーの状態を確認し、おかしなものを検出する(デバック用)
	/// </summary>
	private	void	validateEnemyPosition()
	{
		// ３秒に一度しか実行しない
		if ( (validateEnemyTime + 3) > Time.time )
		{
			// Runs at most once every 3 seconds of Time.time. For each acting enemy, it compares
			// the drawn position with the grid position and checks that the map cell records the
			// enemy. Any mismatch deactivates the "AutoPilotManager" object.
			return;
		}
		validateEnemyTime = Time.time;

		// 魔物の位置チェック
		foreach( int enemy_no in RogueLib.EnemyManager.Instance.actionList )
		{
			EnemyClass e = RogueLib.EnemyManager.Instance.enemyClasses[enemy_no];
			int x = e.position.x;
			int y = e.position.y;

			// 魔物配置されていなければ無視する
			// 一覧に居るから、必ずこのルートに来ることはない
			if ( this.enemyObjectArray[enemy_no] == null )
			{
				continue;
			}

            // Skipped while the enemy is tweening, because its drawn position is between cells.
            if (enemyObjectArray[enemy_no].GetComponent<TweenPosition>().enabled) continue;

            GameObject mc = this.enemyObjectArray[enemy_no];

			// 位置情報異常の時
			bool		is_wrong = false;

			Vector3		view_pos = mc.transform.localPosition;
			// Grid rows map to negative y. A gap of more than 5 units on either axis counts as a
			// position error.
			Vector3		data_pos = new Vector3( MC_WIDTH * x, -MC_HEIGHT * y, 0 );
			// 一応アバウトに調査
            if (System.Math.Abs(view_pos.x - data_pos.x) > 5 || System.Math.Abs(view_pos.y - data_pos.y) > 5)
			{
				Debug.Log( "Bad Position!: EnemyNo." + enemy_no + ", view(" + view_pos.x + "," + view_pos.y + "), data(" + data_pos.x + "," + data_pos.y + ")" );
				logBuffer.add( "場所ズレ(" + e.ExcelData.Name + ")を検出" );
				is_wrong = true;
			}

			// MapNoチェック
			if ( RogueLib.MapManager.Instance.mapArray[x, y].enemyNo != enemy_no )
			{
				// A mismatched map cell is reported only for living enemies.
				if ( ! e.IsDead )
				{
					Debug.Log( "Not found on Map!: EnemyNo." + enemy_no + ", pos(" + x + "," + y + ")" );
					logBuffer.add( "地図不在(" + e.ExcelData.Name + ")を検出" );
					is_wrong = true;
				}
			}

			// おかしな事が起きた
			if ( is_wrong )
			{
				// オートパイロットを停止する
				GameObject auto_pilot = GameObject.Find( "AutoPilotManager" );
				if ( auto_pilot != null )
				{
					auto_pilot.SetActive(false);
				}
			}
		}
	}
	
	
	public	void	NextUpload()
	{
	}
	
	
	public	void	OpenLogWindow()
	{
	}
	
	
	/// <summary>
	/// json実行
	/// </summary>
	public void ExecuteSkill(string json, POINT pos, DIRECTION dir = DIRECTION.NONE, SpecialScope.TargetType targetType = SpecialScope.TargetType.ENEMY, CharacterData fromCharacter = null)
	{
		// Parses the JSON string into a JObject and passes it, with the same arguments, to the
		// JObject overload.
		this.ExecuteSkill(JsonConvert.DeserializeObject<JObject>(json), pos, dir, targetType, fromCharacter);
	}
}
