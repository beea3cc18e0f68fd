/*
 * Drives the dungeon HUD for three fang slots, each showing a monster (or, for a PvP party, an
 * icon), a burst gauge, a burst effect and a skill cooldown label. Start wires hover and click
 * triggers: hovering a slot selects it, clicking uses the skill of the selected slot, and leaving
 * unselects it. The shared Index links SelectFang to ActivateFangSkill. UpdateStatus,
 * UpdateBurstPoint and MakeCutinBurst refresh the slots from PlayerManager's equipped fang data.
 * Draw fills enemyManagers asynchronously, so every reader checks its entries for null.
 */
using RogueLib;
using SLua;
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Constant;

//----------------------------
// 1体の討魔録に関するクラス
//----------------------------
public class FangMedalSprite : MonoBehaviour {

	// バーストゲージ
	public UIProgressBar gauge;

	// バースト発動中
	public UISprite burstEffect;
	// スキル撃てます
	public UISprite spriteSkillReady;

	// 再使用クールタイム
	public GameObject restSkillTurnObject;
	// 再使用クールタイム
	public UILabel labelRestSkillTurn;

	// アシストスキルのボーナス説明
	public GameObject objAssistSkillPower;

}
//-------------------------------
// 討魔録のマネージャークラス
//-------------------------------
[CustomLuaClass]
public class FangMedalManager : MonoSingleton<FangMedalManager> {

	// ------ サイズ ------
	// 討魔録モンスターのサイズ
	private const float monster_scale = 0.8f;

	// ------ 画像 ------
	// バーストに必要なポイントを表示するゲージＢＧ
	public GameObject BurstGaugeBG;

	// ダンジョン中の討魔録モンスター(最大3体)
	public FangMedalSprite[] spriteFangs;

	// ------ 内部 ------
	private GameObject cutinBurst;
	/// <summary>
	/// Start sets this, like cutinBurst, only when pvpPartyNo is 0. ShowSkillButton and
	/// MakeCutinBurst read it.
	/// </summary>
	private PlayerDispManager playerManager;

	// 表示中の討魔録モンスター
	public EnemyManager[] enemyManagers;

	// 属性ごとのバースト発動ＢＧ
	private static Dictionary<string, string> spriteNameByProperty = new Dictionary<string, string>() {
		{ "NONE",	"burst_none"	},
		{ "FIRE",	"burst_red"		},
		{ "WATER",	"burst_blue"	},
		{ "TREE",	"burst_green"	},
		{ "LIGHT",	"burst_light"	},
		{ "DARK",	"burst_dark"	},
	};
	
	/// <summary>
	/// Zero means the player's own party, read from PlayerManager. Any other value makes Draw show
	/// that PvP party's characters as icons and makes Start skip the cutin and player-display
	/// lookups.
	/// </summary>
	public int pvpPartyNo = 0;

	// 次に打てる物理スキルのターン数
	int [] restSkill = new int[5];

	//--------------
	// MonoBehavior
	//--------------
	void Start () {
		// Slots stay null until Draw's asynchronous loads finish, which is why every loop over
		// this array checks for null.
		enemyManagers = new EnemyManager[3];
		if (pvpPartyNo == 0) {
			// Template that MakeCutinBurst clones for each burst.
			cutinBurst		= transform.FindChild("CutinBurst").gameObject;
			playerManager	= GameObject.Find("GameManager").GetComponent<GameManager>()._playerManager;
		}
		
		// Each of the three slots starts with an empty gauge and label and gets its own
		// UIEventTrigger.
		for (int index = 0; index < 3; index++) {
			// ゲージの表示をなくしておく
			spriteFangs[index].gauge.value				= 0.0f;
			spriteFangs[index].labelRestSkillTurn.text	= string.Empty;
			
			UIEventTrigger eventTrigger = spriteFangs[index].gameObject.AddComponent<UIEventTrigger>();
			// Copies the loop counter so each hover lambda captures its own slot. Capturing index
			// directly would make all three lambdas see its final value, 3.
			int i = index;
			EventDelegate.Set(eventTrigger.onHoverOver,	() => SelectFang(i));
			// Click passes no slot; it acts on whatever Index the last hover set.
			EventDelegate.Set(eventTrigger.onClick,		() => ActivateFangSkill());
			EventDelegate.Set(eventTrigger.onHoverOut,	() => UnselectFang());
		}
		// Buttons start hidden; Draw then fills in the slot visuals.
		HideSkillButton();
		Draw();
	}

	//------------------------------------------------------------------
	// 討魔録のバースト発動ボタン表示
	//------------------------------------------------------------------
	public GameObject skillButtonPanel;
	/// <summary>
	/// HideSkillButton closes this dialog along with the buttons.
	/// </summary>
	public ActiveSkillDialogManager skillManager;

	/// <summary>
	/// True while a selected slot holds a fang. SelectFang sets it, and UnselectFang and
	/// ActivateFangSkill clear it.
	/// </summary>
	public bool IsOpen {get; private set;}
	/// <summary>
	/// Last hovered slot, kept even when that slot is empty; ActivateFangSkill checks the fang
	/// before using it.
	/// </summary>
	public int	Index  {get; private set;}

	//------------------------------------------------------------------
	// 討魔録を選択
	//------------------------------------------------------------------
	public void SelectFang(int index) {
		// Gauges are hidden while a slot is selected and shown again on unselect or skill use.
		OnOffGauageBar(false);

		RogueLib.PLAYER.FANG[] equippedFangs = PlayerManager.Instance.playerClass.equippedFangs;
		if (equippedFangs[index] != null && equippedFangs[index].fang != null) {
			ShowSkillButton(index);
			GameManager.instance.OpenMonsterDetail(equippedFangs[index].fang, equippedFangs[index].bursted);
			IsOpen = false;
			// Pauses every loaded monster except the selected one, so only the hovered fang keeps
			// animating. IsOpen ends true only when index is within 0 to 2.
			for (int i = 0; i < 3; i++) {
				if (enemyManagers[i] != null) {
					enemyManagers[i].SetStop(i != index);
				}
				if (i == index) {
					IsOpen = true;
				}
			}
		}
		Index = index;
	}

	//------------------------------------------------------------------
	// 討魔録選択解除
	//------------------------------------------------------------------
	public void UnselectFang() {
		OnOffGauageBar(true);

		HideSkillButton();
		GameManager.instance._fangDetail.CloseWindow();

		// Restarts every loaded monster that SelectFang paused.
		for (int i = 0; i < 3; i++) {
			if (enemyManagers[i] != null) {
				enemyManagers[i].SetStop(false);
			}
		}
		IsOpen = false;
	}

	//------------------------------------------------------------------
	// 討魔録スキル発動
	//------------------------------------------------------------------
	public void ActivateFangSkill() {
		RogueLib.PLAYER.FANG[] equippedFangs = PlayerManager.Instance.playerClass.equippedFangs;
		// Acts only when the last hovered slot holds a fang with a skill; otherwise the selection
		// UI is left as it is.
		if (Index != -1 && equippedFangs[Index].fang != null && equippedFangs[Index].fang.Skill != null) {
			GameManager.instance._fangDetail.CloseWindow();
			// ClickSkillButton makes its own readiness and silence checks, so the UI below is
			// reset even when no skill is used.
			ClickSkillButton(Index);
			HideSkillButton();
			BurstGaugeBG.SetActive(true);
			OnOffGauageBar(true);
			for (int i = 0; i < 3; i++) {
				if (enemyManagers[i] != null) {
					enemyManagers[i].SetStop(false);
				}
			}
			IsOpen = false;
		}
	}

	//------------------------------------------------------------------
	// モンスタースキル使用ボタン表示
	//------------------------------------------------------------------
	public void ShowSkillButton(int fang_no) {
		RogueLib.PLAYER.FANG[] fangs = PlayerManager.Instance.playerClass.equippedFangs;
		MonsterFang fang = fangs[fang_no].fang;
		// Any positive silenceRateCount counts as silence, which greys the button just as a
		// cooldown does.
		bool is_silence = PlayerManager.Instance.playerClass.silenceRateCount > 0;

		skillButtonLabel[fang_no].gameObject.SetActive(true);
		skillButtonSpriteReady[fang_no].gameObject.SetActive(false);
		if (fang != null && fang.Skill != null) {
			// Green with the ready overlay only when the skill is ready and the player is not
			// silenced. Otherwise the button is grey and shows the remaining cooldown, so 3 turns
			// shows "3".
			if (fangs[fang_no].skillReady && !is_silence) {
				skillButtonSprite[fang_no].spriteName = "button_round_green";
				skillButtonLabel[fang_no].gameObject.SetActive(false);
				skillButtonSpriteReady[fang_no].gameObject.SetActive(true);
			} else {
				skillButtonSprite[fang_no].spriteName = "button_round_gray";
				skillButtonLabel[fang_no].text = fangs[fang_no].skillCooldown.ToString();
			}
			playerManager.OnActiveSkill(fang_no);
			skillButtonSprite[fang_no].gameObject.SetActive(true);
		} else {
			// A fang without a skill gets a grey button labelled "∞".
			skillButtonSprite[fang_no].spriteName = "button_round_gray";
			skillButtonLabel[fang_no].text = "∞";
			playerManager.OnActiveSkill(fang_no);
			skillButtonSprite[fang_no].gameObject.SetActive(true);
		}
	}

	//------------------------------------------------------------------
	// モンスタースキル使用ボタン非表示
	//------------------------------------------------------------------
	public void HideSkillButton() {
		// Hides every button, whichever slot was shown.
		foreach (UISprite button in skillButtonSprite) {
			button.gameObject.SetActive(false);
		}
		skillManager.OnClose();
	}


	/// <summary>
	/// Parallel arrays indexed by slot: the round button, its ready overlay and its cooldown label.
	/// </summary>
	public UISprite[] skillButtonSprite;
	public UISprite[] skillButtonSpriteReady;
	public UILabel[] skillButtonLabel;

	//------------------------------------------------------------------
	// モンスタースキル使用ボタン押した時
	//------------------------------------------------------------------
	public void ClickSkillButton(int fang_no) {
		RogueLib.PLAYER.FANG[] fangs = PlayerManager.Instance.playerClass.equippedFangs;
		MonsterFang fang = fangs[fang_no].fang;
		bool is_silence = PlayerManager.Instance.playerClass.silenceRateCount > 0;
		// Quietly ignores slots with no fang or skill, skills still cooling down, and silenced
		// players.
		if (fang == null || fang.Skill == null) {
			return;
		}
		if (fangs[fang_no].skillReady == false) {
			return;
		}
		if (is_silence) {
			return;
		}
		// The slot is stored on GameManager before UseMonsterSkill is called, so it is already in
		// place when that call runs.
		GameManager.Instance.useSkillFangNo = fang_no;
		GameManager.Instance.UseMonsterSkill();
	}

	//------------------------------------------------------------------
	// 討魔録の状態を更新
	//------------------------------------------------------------------
	public void UpdateStatus() {
		RogueLib.PLAYER.FANG[] fangs = PlayerManager.Instance.playerClass.equippedFangs;
		for (int index = 0; index < 3; index++) {
			// ゲージを非表示	
			spriteFangs[index].gauge.value = 0.0f;

			// Empty slots and fangs without a skill get an empty cooldown label.
			if (fangs[index] == null || fangs[index].fang == null) {
				spriteFangs[index].labelRestSkillTurn.text = string.Empty;
				continue;
			}
			if (fangs[index].fang == null || fangs[index].fang.Skill == null) {
				spriteFangs[index].labelRestSkillTurn.text = string.Empty;
				continue;
			}
			
			if(fangs[index].skillReady) {
				spriteFangs[index].labelRestSkillTurn.text = string.Empty;
			} else {
				spriteFangs[index].labelRestSkillTurn.text = string.Empty + fangs[index].skillCooldown;
			}
			
			spriteFangs[index].labelRestSkillTurn.text = string.Empty + fangs[index].skillCooldown;
			// Restarts the label's scale tween so each status update pulses the cooldown number.
			spriteFangs[index].labelRestSkillTurn.gameObject.GetComponent<TweenScale> ().ResetToBeginning ();
			spriteFangs[index].labelRestSkillTurn.gameObject.GetComponent<TweenScale> ().PlayForward ();
			// Caches the shown cooldown so UpdateBurstPoint can tell when it changes.
			restSkill[index] = fangs[index].skillCooldown;
		}
	}

	//------------------------------------------------------------------
	// 討魔録のバースト残り必要ポイントを更新
	//------------------------------------------------------------------
	public void UpdateBurstPoint(bool is_update_burst = false) {
		RogueLib.PLAYER.FANG[] fangs = PlayerManager.Instance.playerClass.equippedFangs;
		for (int index = 0; index < 3; index++) {
			if (fangs[index] == null || fangs[index].fang == null) {
				continue;
			}
			// 更新
			if (is_update_burst) {
				// The float cast keeps the ratio fractional: 30 of 120 points gives 0.25, where
				// integer division would give 0.
				spriteFangs[index].gauge.value = (float)fangs[index].burstPoint / fangs[index].burstCost;
				spriteFangs[index].burstEffect.gameObject.SetActive(fangs[index].bursted);
				// Picks the burst background by property. A property outside the six dictionary
				// keys throws KeyNotFoundException.
				spriteFangs[index].burstEffect.spriteName = spriteNameByProperty[fangs[index].fang.Property];
			}


			if( fangs[index].fang == null || fangs[index].fang.Skill == null ) {
				continue;
			}

			// The ready overlay follows skillReady on every call, even without is_update_burst.
			spriteFangs[index].spriteSkillReady.gameObject.SetActive(fangs[index].skillReady);
			if(!fangs[index].skillReady) {
				// Only a changed cooldown redraws the labels and replays the tween. With 3 cached
				// and 2 now, the label updates to 2 once, and later calls that still see 2 do
				// nothing.
				if (restSkill[index] != fangs[index].skillCooldown) {
					spriteFangs[index].restSkillTurnObject.gameObject.transform.FindChild("Label").gameObject.GetComponent<UILabel>().text 
					= StringManager.T("System:SKILL_TURN_REST", fangs[index].skillCooldown);
					restSkill[index] = fangs[index].skillCooldown;

					if (fangs[index].skillCooldown == 0) {
						spriteFangs[index].labelRestSkillTurn.text = string.Empty;
					} else {
						spriteFangs[index].labelRestSkillTurn.text = string.Empty + fangs[index].skillCooldown;
					}
					spriteFangs[index].labelRestSkillTurn.gameObject.GetComponent<TweenScale> ().ResetToBeginning ();
					spriteFangs[index].labelRestSkillTurn.gameObject.GetComponent<TweenScale> ().PlayForward ();
				}
			} else {
				// Resetting the cache to 0 makes the next nonzero cooldown count as a change and
				// get shown.
				restSkill[index] = 0;
				spriteFangs[index].labelRestSkillTurn.text = string.Empty;
			}
		}
	}

	//------------------------------
	// 所持している討魔録を表示
	//------------------------------
	public void Draw() {
		if( pvpPartyNo == 0 ) {
			RogueLib.PLAYER.FANG[] fangs = PlayerManager.Instance.playerClass.equippedFangs;

			for (int index = 0; index < 3; index++) {
				int i					= index;
				MonsterFang fang		= fangs[i].fang;
				UISprite fangSprite		= spriteFangs[i].GetComponent<UISprite>();
				// Clears the slot's own sprite atlas before the monster model is attached to it.
				fangSprite.atlas		= null;

				if (fang != null) {
					// The callback runs when the enemy finishes loading, so enemyManagers[i] is
					// set after Draw returns; i is a per-iteration copy for the lambda.
					EnemyManager.LoadAsync(fang.EnemyNo, (go) => {
						Vector3 zero = new Vector3(0.0f, 0.0f);
						GameObject nodeObject				= spriteFangs[i].gameObject;
						nodeObject.GetComponent<UIButton>().normalSprite	= fangSprite.spriteName;
						// Parents the model under the slot and zeroes its position and tween
						// endpoints, so it stays centred on the slot.
						go.transform.parent					= nodeObject.transform;
						go.transform.position				= zero;
						go.transform.localPosition			= zero;
						TweenPosition tweenPos				= go.GetComponent<TweenPosition>();
						tweenPos.from						= zero;
						tweenPos.to							= zero;
						
						var enemyManager					= go.GetComponent<EnemyManager>();
						// Scales the model to monster_scale (0.8) and shows it facing southwest in
						// home mode.
						enemyManager.ApplyAtlasScale(monster_scale);
						enemyManager.SetHomeMode();
						enemyManager.SetPriority(75);
						enemyManager.SetDirection(DIRECTION.SOUTHWEST, false);

						Transform spriteBack = spriteFangs[i].transform.FindChild("Sprite(Back)");

						// 背景
						if (spriteBack != null) {
							// The back sprite is chosen by the fang's property and rarity.
							spriteBack.gameObject.GetComponent<UISprite>().spriteName = FangIconManager.Instance.GetFangBackSpriteName(fang.Property, fang.Rarity);
						}



						spriteFangs[i].gameObject.SetActive(true);
						enemyManagers[i] = fangSprite.GetComponentInChildren<EnemyManager>();

					});
				} else {
					// Empty slots are hidden.
					spriteFangs[i].gameObject.SetActive(false);
				}
			}

		}else{

			// pvp の時は立ち絵がありません
			// 討魔録アイコン
			List<RoguePVP.Character> characters = RogueLib.PVPEngine.characters.FindInParty(pvpPartyNo);

			// PvP fills slots in party order, one slot per character.
			int index = 0;
			foreach( var character in characters ) {
				MonsterFang fang			= character.fang;
				UISprite fangSprite			= spriteFangs[index].GetComponent<UISprite>();

				if (fang != null) {

					// 討魔録カード 元 enemy No      -----> fang_icon_{1064}
					// fang icon  atlas             -----> atlas_fang_{063}
					string fang_icon_sprite_name = "fang_icon_" + fang.CardId;
					// If no atlas holds the icon, the slot keeps its previous atlas and sprite
					// name.
					var iconAtlas = FangIconManager.Instance.GetAtlas(fang_icon_sprite_name);

					if (iconAtlas != null) {
						fangSprite.atlas = iconAtlas;
						fangSprite.spriteName = fang_icon_sprite_name;
					}

					// The button's normal sprite is set to match, so the icon comes back after
					// hover or press.
					fangSprite.gameObject.GetComponent<UIButton>().normalSprite = fangSprite.spriteName;

					Transform spriteBack = spriteFangs[index].transform.FindChild("Sprite(Back)");

					// 背景
					if (spriteBack != null) {
					spriteBack.gameObject.GetComponent<UISprite>().spriteName = FangIconManager.Instance.GetFangBackSpriteName(fang.Property, fang.Rarity);
				}
				} else {
					spriteFangs[index].gameObject.SetActive(false);
				}

				index++;
			}
		}
	}

	//------------------------------------------------------------------
	// 討魔録発動 
	//------------------------------------------------------------------
	public void MakeCutinBurst(int fang_no, int burst_point) {
		// The gauge first shows the given burst_point; the burst effect then follows the stored
		// bursted flag.
		UpdateFangBurstPoint(fang_no, burst_point);

		// バースト中表示
		if (spriteFangs[fang_no] != null) {
			RogueLib.PLAYER.FANG[] fangs = PlayerManager.Instance.playerClass.equippedFangs;
			spriteFangs[fang_no].burstEffect.gameObject.SetActive(fangs[fang_no].bursted);
			spriteFangs[fang_no].burstEffect.spriteName = spriteNameByProperty[fangs[fang_no].fang.Property];
		}

		// カットイン生成
		Vector3 vec = new Vector3(0.0f, -60.0f, 0.0f);
		// Cloned from the cutinBurst template. The local position is set again after parenting, so
		// the 60-unit downward offset is relative to the slot.
		GameObject obj = (GameObject)Instantiate(cutinBurst, vec, Quaternion.identity);
		obj.transform.parent			= spriteFangs[fang_no].transform;
		obj.transform.localPosition		= vec;
		obj.transform.localScale		= Vector3.one;
		
		Animation anime = obj.GetComponent<Animation>();
		anime.Play();
		
		
		// バーストパネル
		string bustName = string.Empty;
		PlayerClass player = PlayerManager.Instance.playerClass;
		// Maps the property to a sprite suffix, matching spriteNameByProperty: FIRE gives
		// "burst_red", and any other property leaves just "burst_".
		switch(player.equippedFangs[fang_no].fang.Property) 
		{
		case "NONE":
			bustName = "none";
			break;
		case "FIRE":
			bustName = "red";
			break;
		case "WATER":
			bustName = "blue";
			break;
		case "TREE":
			bustName = "green";
			break;
		case "LIGHT":
			bustName = "light";
			break;
		case "DARK":
			bustName = "dark";
			break;
		}

		// バースト： 前面
		UISprite backGround			=	obj.transform.FindChild("Sprite(Back)").gameObject.GetComponent<UISprite>();
		backGround.spriteName		=	"burst_" + bustName;

		// バースト：モンスター
		UISprite spriteMonster		=	obj.transform.FindChild("Sprite(Monster)/Sprite(Fang)").gameObject.GetComponent<UISprite> ();
		// The front and back copies both take this slot's monster from the player display: its
		// atlas, attack sprite, height offset and atlas scale.
		spriteMonster.atlas			=	playerManager._enemyManager [fang_no]._spriteEnemy.atlas;
		spriteMonster.spriteName	=	playerManager._enemyManager [fang_no].GetAttackBottomLeftSpriteName (1);
		spriteMonster.MakePixelPerfect ();
		spriteMonster.gameObject.transform.localPosition = new Vector3 (0.0f, playerManager._enemyManager [fang_no].GetAdjustHeight (), 0.0f);
		float monsterScale = playerManager._enemyManager [fang_no].GetAtlasScale ();

		spriteMonster.transform.localScale = new Vector3 (monsterScale, monsterScale, monsterScale);

		// バースト：背面
		UISprite spriteBack				=	obj.transform.FindChild("Sprite(MonsterBase)/Sprite(Fang)").gameObject.GetComponent<UISprite> ();
		spriteBack.atlas				=	playerManager._enemyManager [fang_no]._spriteEnemy.atlas;
		spriteBack.spriteName = playerManager._enemyManager[fang_no].GetAttackBottomLeftSpriteName(1);
		spriteBack.MakePixelPerfect ();
		spriteBack.gameObject.transform.localPosition = new Vector3 (0.0f, playerManager._enemyManager [fang_no].GetAdjustHeight (), 0.0f);
		spriteBack.transform.localScale = new Vector3 (monsterScale, monsterScale, monsterScale);


		obj.gameObject.SetActive(true);
		// The cutin destroys itself after 5 seconds.
		Destroy(obj, 5.0f);
	}

	//------------------------------------------------------------------
	// 討魔録のバースト残り必要ポイントを更新
	//------------------------------------------------------------------
	public void UpdateFangBurstPoint(int fang_no, int burst_point) {
		RogueLib.PLAYER.FANG[] fangs = PlayerManager.Instance.playerClass.equippedFangs;
		for (int index = 0; index < 3; index++) {
			if (fangs[index] == null || fangs[index].fang == null) {
				continue;
			}
			// Only the named slot changes. It shows burst_point over that fang's burstCost, not
			// the stored burstPoint, and empty slots are skipped.
			if (index == fang_no) {
				// 更新
				spriteFangs[index].gauge.value = (float)burst_point / fangs[index].burstCost;
			}
		}
	}

	/// <summary>
	/// Shows or hides the gauge background and every slot's gauge together.
	/// </summary>
	private void OnOffGauageBar(bool onOff) {
		BurstGaugeBG.SetActive(onOff);
		foreach (FangMedalSprite fang in spriteFangs) {
			fang.gauge.gameObject.SetActive(onOff);
		}
	}
}
