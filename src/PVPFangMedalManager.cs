/*
 * Drives the on-screen medal slots for one PVP party, keeping each slot in step with the battle
 * engine's character list. setFang binds slots to characters once the battle is ready. Update then
 * redraws tint, scale, skill-ready icons and charge gauges every frame, while UpdateSkillText
 * refreshes turn counters on demand. A shared assist gauge, kept in hundreds in the duel history,
 * is spent by OnSwitchAssistSkill and refunded by SetBackUseAssistSkill. Other entry points play
 * burst cut-ins, a timed sword cut-in, HP recovery animation and stat-gain popups.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using RogueLib;
using RoguePVP;
using Master;
using RenriRia.CS;
using System.Linq;
using UniRx;
using SLua;

[CustomLuaClass]
public partial class PVPFangMedalManager : MonoBehaviour
{
    // Constants
    private const int assist_gauge_max = 1200;
	
	
	/// <summary>
	/// Slot widgets in party order; every loop indexes them by character position, so there must be
	/// at least as many slots as the party has characters.
	/// </summary>
	public FangMedalSprite[] spriteFangs;
	
	/// <summary>
	/// Party number passed to the engine's party lookups; party 1 also picks the lower cut-in
	/// layout and the label path used in makeCutinBurst.
	/// </summary>
	public int pvpPartyNo;
	public bool IsFang;
	public bool IsSupport;
	public bool IsSword;
	public bool IsIntermission;
	
	/// <summary>
	/// Cleared while setFang waits for the battle and set once slots are bound; the non-fang branch
	/// of Update draws nothing until then.
	/// </summary>
	private bool is_ready;

	/// <summary>
	/// Engine enemy number bound to each slot, used to look characters up again from button presses
	/// and to match the current turn's actor.
	/// </summary>
	int[] enemyNo = new int[5];
	/// <summary>
	/// Last turn count shown per slot; -1 means none shown yet, so the first value appears without
	/// the pulse tween and later changes pulse it.
	/// </summary>
	int[] skillTurn = new int[5];
	//斬撃開始時間
	bool is_disp_sword;
	/// <summary>
	/// Real-time timestamp taken by CutInSword; Update counts down from it.
	/// </summary>
	float startDispTime;
	//斬撃持続時間
	float durationDispTime = 3.0f;
	//斬撃毎秒表示UILabel
	UILabel labelSecond;

	string[] enemyProp = new string[5];
	GameObject cutinSoulOn;
	List<GameObject> cutins = new List<GameObject>();
	/// <summary>
	/// Stat values last reported by UpdateStatusDisp; each call shows only the gain since these and
	/// then overwrites them.
	/// </summary>
	int[] base_hitpoint = new int[5];
	int[] base_attack = new int[5];
	int[] base_defense = new int[5];

	public UILabel labelSouls;

	//モンスター詳細参照
	public MonsterDetailManager _detailManager;

	//スキルゲージ
	public AssistGaugeManager assistSkillGauge;
	//殺りモード
	public bool OverKillMode;
	/// <summary>
	/// Per-slot selection flags read only while OverKillMode is on, where unselected slots are
	/// dimmed.
	/// </summary>
	public bool[] is_selected = new bool[5];

	
	// Use this for initialization
	IEnumerator Start () {
		// Intermission screens look the detail window up by name because OpenFangStatus depends on
		// it.
		if(IsIntermission) {
			_detailManager = Util.UIFindName("MonsterDetail").GetComponent<MonsterDetailManager>();
		}

		//スキルゲージ
		if(assistSkillGauge!=null) {
			// The assist gauge starts empty on screen whatever the stored value, until the next
			// Update or gauge call redraws it.
			assistSkillGauge.SetGauge(0);
		}

		yield return 0;
	}

	/// <summary>
	/// Refreshes each slot's ready icon and remaining-turn label from the engine's per-character
	/// skill state; OverKillMode suppresses it because Update hides these widgets in that mode.
	/// </summary>
	public void UpdateSkillText() {
		if(OverKillMode) return;
		
		// Support slots are rebound below to the cover party; the main party list is only used by
		// the else branch.
		List<RoguePVP.Character> characters = PVPEngine.characters.FindInParty(pvpPartyNo);

		if(IsSupport) {
			characters = PVPEngine.characters.FindInCoverParty(pvpPartyNo);

			int qq = 0;
			foreach(RoguePVP.Character character in characters) {
				if(!character.enemyClass.IsDead) {
					if(character.fang.PvpSkill!=null) {
						if(character.enemyClass.pvpData.IsUsePvpSkill) {
							if(character.enemyClass.pvpData.skillTurn > 0) {
								spriteFangs[qq].spriteSkillReady.gameObject.SetActive(false);
								spriteFangs[qq].labelRestSkillTurn.gameObject.SetActive(true);
								spriteFangs[qq].labelRestSkillTurn.text = string.Empty + character.enemyClass.pvpData.skillTurn;
								// Only a change in the count triggers the pulse tween, so repeated
								// calls with the same value leave the label still.
								if(skillTurn[qq] != character.enemyClass.pvpData.skillTurn) {
									// Skips the pulse when the slot still holds -1 from setFang or
									// ClearEnchantBurst, so the first count after binding appears
									// without animation.
									if(skillTurn[qq] >= 0) {
										spriteFangs[qq].labelRestSkillTurn.gameObject.GetComponent<TweenScale>().ResetToBeginning();
										spriteFangs[qq].labelRestSkillTurn.gameObject.GetComponent<TweenScale>().PlayForward();
									}
									skillTurn[qq] = character.enemyClass.pvpData.skillTurn;
								}
							} else {
								spriteFangs[qq].spriteSkillReady.gameObject.SetActive(false);
								spriteFangs[qq].labelRestSkillTurn.gameObject.SetActive(false);
							}
							if(spriteFangs[qq].objAssistSkillPower!=null) {
								spriteFangs[qq].objAssistSkillPower.SetActive(false);
							}
						} else {
							// The cost badge is built once, while it is hidden; after it is shown
							// it is not redrawn until it is hidden again.
							if(spriteFangs[qq].objAssistSkillPower!=null && !spriteFangs[qq].objAssistSkillPower.activeInHierarchy) {
								// Cost in gauge units: a charge turn of 3 gives 300 / 100 = 3,
								// which lights the third badge sprite below.
								int skill_pow =  GetAssistSkillPower(character.fang.PvpSkill.ChargeTurn) / 100;
								spriteFangs[qq].objAssistSkillPower.transform.FindChild("Label(Gauge)").gameObject.GetComponent<UILabel>().text = string.Empty + skill_pow;
								// Bands map units to badge sprites 2 to 5: 0 to 2, 3 to 4, 5 to 7,
								// and 8 or more.
								if(skill_pow <= 2) {
									spriteFangs[qq].objAssistSkillPower.transform.FindChild("Sprite(On):2").gameObject.SetActive(true);
								} else if(skill_pow <= 4) {
									spriteFangs[qq].objAssistSkillPower.transform.FindChild("Sprite(On):3").gameObject.SetActive(true);
								} else if(skill_pow <= 7) {
									spriteFangs[qq].objAssistSkillPower.transform.FindChild("Sprite(On):4").gameObject.SetActive(true);
								} else if(skill_pow >= 8) {
									spriteFangs[qq].objAssistSkillPower.transform.FindChild("Sprite(On):5").gameObject.SetActive(true);
								}
								spriteFangs[qq].objAssistSkillPower.SetActive(true);
							}

							// Ready when the stored gauge, in hundreds, covers the skill cost;
							// e.g. a gauge of 500 readies a 3-turn skill costing 300 but not an
							// 8-turn one costing 800.
							if(GetAssistSkillPower(character.fang.PvpSkill.ChargeTurn) <= PVPManagerParam.Instance.SoloDuelHistory.AssistGauge) {
								spriteFangs[qq].spriteSkillReady.gameObject.SetActive(true);
								spriteFangs[qq].labelRestSkillTurn.gameObject.SetActive(false);
							} else if(!character.enemyClass.pvpData.IsUsePvpSkill) {
								spriteFangs[qq].spriteSkillReady.gameObject.SetActive(false);
								spriteFangs[qq].labelRestSkillTurn.gameObject.SetActive(false);
							} else {
								spriteFangs[qq].spriteSkillReady.gameObject.SetActive(false);
								spriteFangs[qq].labelRestSkillTurn.gameObject.SetActive(false);
							}
						}
					}
				} else {
					spriteFangs[qq].spriteSkillReady.gameObject.SetActive(false);
					spriteFangs[qq].labelRestSkillTurn.gameObject.SetActive(false);
				}
				qq++;
			}
		} else {
			int qq = 0;
			foreach(RoguePVP.Character character in characters) {
				if(!character.enemyClass.IsDead) {
					// Main party: a positive count shows the label, exactly zero shows the ready
					// icon, and a negative count hides both.
					if(character.enemyClass.pvpData.skillTurn > 0) {
						spriteFangs[qq].spriteSkillReady.gameObject.SetActive(false);
						spriteFangs[qq].labelRestSkillTurn.gameObject.SetActive(true);
						spriteFangs[qq].labelRestSkillTurn.text = string.Empty + character.enemyClass.pvpData.skillTurn;
						if(skillTurn[qq] != character.enemyClass.pvpData.skillTurn) {
							if(skillTurn[qq] >= 0) {
								spriteFangs[qq].labelRestSkillTurn.gameObject.GetComponent<TweenScale>().ResetToBeginning();
								spriteFangs[qq].labelRestSkillTurn.gameObject.GetComponent<TweenScale>().PlayForward();
							}
							skillTurn[qq] = character.enemyClass.pvpData.skillTurn;
						}
					} else if(character.enemyClass.pvpData.skillTurn == 0) {
						spriteFangs[qq].spriteSkillReady.gameObject.SetActive(true);
						spriteFangs[qq].labelRestSkillTurn.gameObject.SetActive(false);
					} else {
						spriteFangs[qq].spriteSkillReady.gameObject.SetActive(false);
						spriteFangs[qq].labelRestSkillTurn.gameObject.SetActive(false);
					}
				} else {
					spriteFangs[qq].spriteSkillReady.gameObject.SetActive(false);
					spriteFangs[qq].labelRestSkillTurn.gameObject.SetActive(false);
				}
				qq++;
			}
		}
	}

	void Update () {
		if(OverKillMode) {
			// OverKillMode replaces the normal drawing: selected slots stay bright, others are
			// dimmed, and all skill widgets are hidden every frame.
			List<RoguePVP.Character> characters = PVPEngine.characters.FindInParty(pvpPartyNo);
			int qq = 0;
			foreach(RoguePVP.Character character in characters) {
				if(!is_selected[qq]) {
					spriteFangs[qq].gameObject.GetComponent<UISprite>().color = new Color(0.4f,0.4f,0.4f);
				} else {
					spriteFangs[qq].gameObject.GetComponent<UISprite>().color = new Color(1.0f,1.0f,1.0f);
				}
				spriteFangs[qq].gameObject.transform.localScale = Vector3.one;

				spriteFangs[qq].spriteSkillReady.gameObject.SetActive(false);
				spriteFangs[qq].labelRestSkillTurn.gameObject.SetActive(false);
				if(spriteFangs[qq].objAssistSkillPower!=null) {
					spriteFangs[qq].objAssistSkillPower.gameObject.SetActive(false);
				}

				qq++;
			}
			return;
		}

		// Fang screens only draw gauge or alive/dead tint and return, so the sword countdown at
		// the end of Update never runs for them.
		if(IsFang) {
			if(IsSupport) {
				if(assistSkillGauge!=null) {
					// The stored gauge is in hundreds while the widget takes whole units, e.g. 750
					// shows as 7.
					assistSkillGauge.SetGauge(PVPManagerParam.Instance.SoloDuelHistory.AssistGauge / 100);
				}
			} else {
				// This tint pass always reads party 1, not pvpPartyNo.
				List<RoguePVP.Character> characters = PVPEngine.characters.FindInParty(1);
				int qq = 0;
				foreach(RoguePVP.Character character in characters) {
					if(character.enemyClass.IsDead) {
						spriteFangs[qq].gameObject.GetComponent<UISprite>().color = new Color(0.4f,0.4f,0.4f);
					} else {
						spriteFangs[qq].gameObject.GetComponent<UISprite>().color = new Color(1.0f,1.0f,1.0f);
					}
					qq++;
				}
			}
			return;
		} else {
			// Battle views wait for both slot binding and the game's demo-ready flag before
			// touching slot widgets.
			if(!is_ready) return;
			if(!GameManager.Instance.IsPVPDemoReady) return;

			if(IsSupport) {
				List<RoguePVP.Character> characters = PVPEngine.characters.FindInCoverParty(pvpPartyNo);
				int qq = 0;
				foreach(RoguePVP.Character character in characters) {
					// Support slot states: no skill stays bright with no icons; skill already used
					// is dimmed with its gauge emptied and any remaining turns shown; otherwise
					// the slot is bright and shows ready when the shared gauge covers the cost.
					if(character.fang.PvpSkill == null) {
						spriteFangs[qq].gameObject.GetComponent<UISprite>().color = new Color(1.0f,1.0f,1.0f);
						spriteFangs[qq].spriteSkillReady.gameObject.SetActive(false);
						spriteFangs[qq].labelRestSkillTurn.gameObject.SetActive(false);
					} else if(character.enemyClass.pvpData.IsUsePvpSkill) {
						spriteFangs[qq].spriteSkillReady.gameObject.SetActive(false);
						if(character.enemyClass.pvpData.skillTurn > 0) {
							spriteFangs[qq].labelRestSkillTurn.gameObject.SetActive(true);
							spriteFangs[qq].labelRestSkillTurn.text = string.Empty + character.enemyClass.pvpData.skillTurn;
							spriteFangs[qq].labelRestSkillTurn.gameObject.SetActive(true);
						}
						spriteFangs[qq].gauge.value = 0;
						spriteFangs[qq].gameObject.GetComponent<UISprite>().color = new Color(0.4f,0.4f,0.4f);

						// A queued assist that has now been used is cleared here, which also hides
						// its GO label.
						if(character.enemyClass.pvpData.IsAssistPvpSkill) {
							character.enemyClass.pvpData.IsAssistPvpSkill = false;
							var ass = spriteFangs[qq].transform.FindChild("Label(GO)").gameObject;
							ass.SetActive(false);
						}
					} else {
						spriteFangs[qq].gameObject.GetComponent<UISprite>().color = new Color(1.0f,1.0f,1.0f);
						spriteFangs[qq].labelRestSkillTurn.gameObject.SetActive(false);

						if(GetAssistSkillPower(character.fang.PvpSkill.ChargeTurn) <= PVPManagerParam.Instance.SoloDuelHistory.AssistGauge) {
							spriteFangs[qq].spriteSkillReady.gameObject.SetActive(true);
						} else {
							spriteFangs[qq].spriteSkillReady.gameObject.SetActive(false);
						}
					}

					// Enlarges the slot whose bound enemy number matches the engine's current
					// actor, so the acting character stands out.
					if(PVPEnemyManager.Instance.nowTurnEnemyNo == enemyNo[qq]) {
						spriteFangs[qq].gameObject.transform.localScale = new Vector3(1.1f, 1.1f, 1.1f);
					} else {
						spriteFangs[qq].gameObject.transform.localScale = Vector3.one;
					}
					qq++;
				}
			} else {
				List<RoguePVP.Character> characters = PVPEngine.characters.FindInParty(pvpPartyNo);
				int qq = 0;
				foreach(RoguePVP.Character character in characters) {
					if(character.enemyClass.IsDead) {
						// Dead slots are reset only once their battle object is inactive, so
						// widgets stay as they were while that object is still active.
						if(!GameManager.Instance.enemyObjectArray[character.enemyNo].activeInHierarchy) {
							spriteFangs[qq].spriteSkillReady.gameObject.SetActive(false);
							spriteFangs[qq].labelRestSkillTurn.gameObject.SetActive(false);
							spriteFangs[qq].gauge.value = 0f;
							spriteFangs[qq].gameObject.GetComponent<UISprite>().color = new Color(0.4f,0.4f,0.4f);
							spriteFangs[qq].gameObject.transform.localScale = Vector3.one;
							spriteFangs[qq].GetComponent<UIButton>().isEnabled = false;
						}
					} else {
						spriteFangs[qq].GetComponent<UIButton>().isEnabled = true;
						spriteFangs[qq].gameObject.GetComponent<UISprite>().color = new Color(1.0f,1.0f,1.0f);

						// Two charge rules are read from configuration; in GAUGE mode an unused
						// skill shows a fill bar and becomes ready at full charge.
						if(Configure.Get("PVP.Rule.ChargeSkillMode") == "GAUGE" && character.fang.PvpSkill != null) {
							if(character.enemyClass.pvpData.IsUsePvpSkill) {
								spriteFangs[qq].spriteSkillReady.gameObject.SetActive(false);
								spriteFangs[qq].gauge.gameObject.SetActive(false);
								spriteFangs[qq].labelRestSkillTurn.text = string.Empty;
							} else {
								spriteFangs[qq].gauge.gameObject.SetActive(true);
								// Fill is charged power over required charge, e.g. 30 of 60 gives
								// 0.5; the ready icon lights at 60 or more.
								spriteFangs[qq].gauge.value = (float)character.enemyClass.pvpData.chargedSkillPower / (float)character.fang.PvpSkill.Charge;
								if(character.enemyClass.pvpData.chargedSkillPower >= character.fang.PvpSkill.Charge) {
									spriteFangs[qq].spriteSkillReady.gameObject.SetActive(true);
								} else {
									spriteFangs[qq].spriteSkillReady.gameObject.SetActive(false);
								}
							}
						}
						// In TURN mode only the used-skill state is cleared here; turn counts come
						// from UpdateSkillText.
						if(Configure.Get("PVP.Rule.ChargeSkillMode") == "TURN" && character.fang.PvpSkill != null) {
							if(character.enemyClass.pvpData.IsUsePvpSkill) {
								spriteFangs[qq].spriteSkillReady.gameObject.SetActive(false);
								spriteFangs[qq].gauge.gameObject.SetActive(false);
								spriteFangs[qq].labelRestSkillTurn.text = string.Empty;
							}
						}

						if(PVPEnemyManager.Instance.nowTurnEnemyNo == enemyNo[qq]) {
							spriteFangs[qq].gameObject.transform.localScale = new Vector3(1.1f, 1.1f, 1.1f);
						} else {
							spriteFangs[qq].gameObject.transform.localScale = Vector3.one;
						}
					}
					qq++;
				}
			}
		}


		// Countdown for CutInSword, shown in whole seconds truncated toward zero; e.g. start 10.0,
		// duration 5 and now 12.3 shows 2.
		if(IsSword && is_disp_sword) {
			labelSecond.text = string.Empty + (int)(startDispTime + durationDispTime - Time.realtimeSinceStartup);
			// Once time passes start plus duration the cut-in is withdrawn and the flag cleared,
			// so CutOutSword runs once per CutInSword.
			if(startDispTime + durationDispTime < Time.realtimeSinceStartup) {
				CutOutSword();
				is_disp_sword = false;
			}
		}
	}

	void OnEnable() {
		// Each enable restarts binding, so slots follow party changes made while the object was
		// disabled.
		StartCoroutine(setFang());
	}
	public void ResetFang() {
		StartCoroutine(setFang());
	}

	/// <summary>
	/// Binds the slots to the party's characters once the battle's parties are set: each slot
	/// keeps its character's enemy number and element, and slots without a character are hidden.
	/// </summary>
	IEnumerator setFang() {
		is_ready = false;
		while(!GameManager.Instance.IsPVPReady) {
			yield return 0;
		}
		List<RoguePVP.Character> characters = IsSupport ? PVPEngine.characters.FindInCoverParty(pvpPartyNo) : PVPEngine.characters.FindInParty(pvpPartyNo);
		for(int i = 0; i < spriteFangs.Length; i++) {
			// Extra slots beyond the party size, or beyond the five tracked entries, are hidden
			// and left unbound.
			bool has_fang = i < characters.Count && i < enemyNo.Length;
			spriteFangs[i].gameObject.SetActive(has_fang);
			if(!has_fang) continue;
			enemyNo[i] = characters[i].enemyNo;
			enemyProp[i] = characters[i].fang.Property;
			// Resets the shown turn so UpdateSkillText, called after binding, fills labels without
			// pulsing.
			skillTurn[i] = -1;
		}
		is_ready = true;
		UpdateSkillText();
	}

	public void SetEnchantBurst(int no, string prop, string msg) {
		makeCutinBurst(no, msg);
	}

	public void ClearEnchantBurst() {
		// Always walks five slots, so spriteFangs must hold at least five entries here.
		for(int i=0;i<5;i++) {
			spriteFangs[i].burstEffect.gameObject.SetActive(false);
			skillTurn[i] = -1;
		}
		foreach(GameObject cutin in cutins) {
			Destroy(cutin);
		}
		cutins.Clear();
		// Restarts the stacking of burst labels created by makeCutinBurst.
		offset_no = 0;
	}
	
	/// <summary>
	/// Count of burst labels made since the last clear; each new label's tween target moves 40
	/// units further along y.
	/// </summary>
	int offset_no;
	void makeCutinBurst(int fang_no, string msg) {
		// Clones the cut-in template for one slot and parents it beside the slot widgets; the
		// clone is kept in cutins for ClearEnchantBurst.
		GameObject cutin = Instantiate(cutinSoulOn) as GameObject;
		cutin.transform.parent = spriteFangs[fang_no].transform.parent;
		if(IsSupport) {
			// Slots sit 120 units apart; support cut-ins start at x -140, e.g. slot 2 lands at x
			// 100.
			Vector3 pos = new Vector3(-140+fang_no*120, 0, 0);
			cutin.transform.localPosition = pos;
			cutin.transform.localScale = Vector3.one;

		} else if(pvpPartyNo == 1) {
			Vector3 pos = new Vector3(-240+fang_no*120, -60, 0);
			cutin.transform.localPosition = pos;
			cutin.transform.localScale = Vector3.one;
		} else {
			// Other parties sit above the line and are flipped vertically by the negative y scale.
			Vector3 pos = new Vector3(-240+fang_no*120, 60, 0);
			cutin.transform.localPosition = pos;
			cutin.transform.localScale = new Vector3(1,-1,1);
		}

		cutin.GetComponent<Animation>().Play();

		//スプライトひも付け
		string prop = string.Empty;
		// Maps the slot's stored property to the sprite suffix; an unmatched property leaves it
		// empty, giving the sprite name burst_.
		switch(enemyProp[fang_no]) {
		case "NONE":	prop = "none";break;
		case "FIRE":	prop = "red";break;
		case "WATER":	prop = "blue";break;
		case "TREE":	prop = "green";break;
		case "LIGHT":	prop = "light";break;
		case "DARK":	prop = "dark";break;
		}

		if(pvpPartyNo == 1) {
			UILabel label = cutin.transform.FindChild("Label(Burst)").gameObject.GetComponent<UILabel>();
			label.text = string.Empty;
			
			UILabel label2 = cutin.transform.FindChild("Sprite(MonsterBase)/Label(Burst)").gameObject.GetComponent<UILabel>();
			label2.text = msg;
			
			label2.transform.localPosition = new Vector3(0, 100, 0);
			TweenPosition tween = label2.gameObject.GetComponent<TweenPosition>();
			tween.from = label2.transform.localPosition;
			// Label flies from y 100 to a stack point: x is the grandparent's x divided by -1.5,
			// e.g. 120 gives -80, and y is -200 plus 40 per earlier label.
			tween.to = new Vector3(-label2.transform.parent.parent.localPosition.x / 1.5f, -200 + offset_no * 40, 0);
			tween.PlayForward();

			TweenScale tween2 = label2.gameObject.GetComponent<TweenScale>();
			tween2.PlayForward();

			// Party 1 and other parties use different label paths, since the flipped layout nests
			// the label one level deeper.
			offset_no++;
		} else {
			UILabel label = cutin.transform.FindChild("Label(Burst)/Label(Burst)").gameObject.GetComponent<UILabel>();
			label.text = string.Empty;

			UILabel label2 = cutin.transform.FindChild("Sprite(MonsterBase)/Label(Burst)/Label(Burst)").gameObject.GetComponent<UILabel>();
			label2.text = msg;

			var label3 = label2.transform.parent.gameObject;
			label3.transform.localPosition = new Vector3(0, 100, 0);
			TweenPosition tween = label3.GetComponent<TweenPosition>();
			tween.from = label3.transform.localPosition;
			tween.to = new Vector3(-label3.transform.parent.parent.localPosition.x / 1.5f, -200 + offset_no * 40, 0);
			tween.PlayForward();
			
			TweenScale tween2 = label3.GetComponent<TweenScale>();
			tween2.PlayForward();
			
			offset_no++;
		}


		UISprite base_image = cutin.transform.FindChild("Sprite(Back)").gameObject.GetComponent<UISprite>();
		// Background sprite chosen by element, e.g. FIRE gives burst_red.
		base_image.spriteName = "burst_"+prop;
		
		// The character's battle object supplies the atlas and attack sprite for both fang images.
		EnemyManager em = GameManager.Instance.enemyObjectArray[enemyNo[fang_no]].GetComponent<EnemyManager>();
		UISprite image_fang = cutin.transform.FindChild("Sprite(Monster)/Sprite(Fang)").gameObject.GetComponent<UISprite>();
		image_fang.atlas = em._spriteEnemy.atlas;
		image_fang.spriteName = em.GetAttackBottomLeftSpriteName(1);
		// Raising depth by slot index draws later slots' cut-ins over earlier ones.
		image_fang.depth = image_fang.depth + fang_no;
		image_fang.gameObject.transform.localPosition = Vector3.zero;
		
		UISprite image_fang2 = cutin.transform.FindChild("Sprite(MonsterBase)/Sprite(Fang)").gameObject.GetComponent<UISprite>();
		image_fang2.atlas = em._spriteEnemy.atlas;
		image_fang2.spriteName = em.GetAttackBottomLeftSpriteName(1);
		image_fang2.depth = image_fang2.depth + fang_no;
		image_fang2.gameObject.transform.localPosition = Vector3.zero;

		cutin.gameObject.SetActive(true);
		cutins.Add(cutin);
	}

	//ソウルの数表示
	public void SetDuelSoulText(string text) {
		labelSouls.text = text;
	}
	//ソウル見出し表示
	public void DispSoulText(bool is_disp = true) {
		labelSouls.gameObject.SetActive(is_disp);

		//パーティー上限10人対応
		if(PVPManager.GetPVPInstance().IsCoverParty) {
			labelSouls.gameObject.transform.localPosition = new Vector3(-300f, 480f, 0);
		}
	}

	//アシストスキル
	public void OnSwitchAssistSkill() {
		if(PVPManager.GetPVPInstance().IsGameOverFlag) return;
		if(!PVPManager.GetPVPInstance().is_play_game) return;

		// Slot index comes from the pressed button's name after the colon, one-based, e.g. a name
		// ending in :2 selects slot 1.
		int mno = int.Parse(UIButton.current.name.Split(':')[1]) - 1;

		RoguePVP.Character character = PVPEngine.characters.Get(enemyNo[mno]);
		if(character == null) return;

		if(character.fang.PvpSkill == null) return;
		// A skill already queued or already used cannot be queued again, and the gauge must cover
		// the cost, so it is never spent twice for one skill.
		if(character.enemyClass.pvpData.IsAssistPvpSkill) return;
		if(character.enemyClass.pvpData.IsUsePvpSkill) return;

		if(PVPManagerParam.Instance.SoloDuelHistory.AssistGauge < GetAssistSkillPower(character.fang.PvpSkill.ChargeTurn)) return;

		SoundManager.PlaySE("button_on");


		// Queues the assist, shows the slot's GO label and deducts the cost; SetBackUseAssistSkill
		// undoes all three.
		character.enemyClass.pvpData.IsAssistPvpSkill = true;
		var ass = spriteFangs[mno].transform.FindChild("Label(GO)").gameObject;
		ass.SetActive(character.enemyClass.pvpData.IsAssistPvpSkill);
		if(character.enemyClass.pvpData.IsAssistPvpSkill) {
			PVPManagerParam.Instance.SoloDuelHistory.AssistGauge -= GetAssistSkillPower(character.fang.PvpSkill.ChargeTurn);
			if(assistSkillGauge!=null) {
				assistSkillGauge.SetGauge(PVPManagerParam.Instance.SoloDuelHistory.AssistGauge / 100, false);
			}
		}
	}

	//斬撃カットイン
	public void CutInSword(float duration = 1.3f) {
		// 表示
		TweenPosition tp = gameObject.GetComponent<TweenPosition>();
		// Restarting from the beginning replays the slide-in even if a previous cut-in was
		// mid-tween.
		tp.ResetToBeginning();
		tp.PlayForward();

		//秒ごと表示スタート
		is_disp_sword = true;
		// Real time keeps the countdown running while scaled game time is paused or slowed.
		startDispTime = Time.realtimeSinceStartup;
		durationDispTime = duration;
		// The seconds label appears only for cut-ins longer than three seconds.
		if(duration > 3f) {
			labelSecond.gameObject.SetActive(true);
		}
	}

	//斬撃カットアウト
	public void CutOutSword() {
		//表示カットアウト
		TweenPosition tp = gameObject.GetComponent<TweenPosition>();
		// Sliding out also unlocks the PVP manager, so a cut-in that never expires or is never cut
		// out leaves it locked.
		tp.PlayReverse();
		PVPManager.GetPVPInstance().OnUnlock(true);
		labelSecond.gameObject.SetActive(false);
	}
	
	//残りのモンスターのスキル確認
	public bool CheckAssistSkillAvailable() {
		// True when any of the first three cover-party characters has an unused skill at zero
		// turns; the loop stops after the third.
		List<RoguePVP.Character> characters = PVPEngine.characters.FindInCoverParty(pvpPartyNo);
		int count = 0;
		foreach(RoguePVP.Character chara in characters) {
			if(!chara.enemyClass.pvpData.IsUsePvpSkill && chara.enemyClass.pvpData.skillTurn == 0) {
				return true;
			}
			count++;
			if(count > 2) break;
		}
		return false;
	}

	//レベル種族値の更新
	public void UpdateText() {
		int i = 0;
		List<RoguePVP.Character> characters = PVPEngine.characters.FindInParty(pvpPartyNo);
		foreach (var chara in characters) {
			var fang = chara.fang;

			if(fang != null) {
				UILabel label_level = spriteFangs[i].transform.FindChild("Label(Level)").GetComponent<UILabel>();
				if(label_level != null) {
					// Max-level characters get their level wrapped in colour tags; others show
					// plain Lv. text.
					if (fang.Level == fang.MaxLevel) {
						label_level.text = "[FFE600]Lv."+fang.Level+"[FFFFFF]";
					} else {
						label_level.text = "Lv."+fang.Level;
					}
				}
			} else {
				Debug.Log("chara not found:"+chara.enemyNo);
				// A character without fang data hides its slot.
				spriteFangs[i].gameObject.SetActive(false);
			}
			
			i++;
		}
	}

	public void OpenFangStatus() {
		// Same button-name slot lookup as OnSwitchAssistSkill.
		int mno = int.Parse(UIButton.current.name.Split(':')[1]) - 1;

		RoguePVP.Character chara = PVPEngine.characters.Get(enemyNo[mno]);
		if(chara == null) return;

		if(_detailManager.gameObject.activeInHierarchy) {
			_detailManager.CloseWindow();
		}
		
		// The item box and start button are hidden while the detail window is open, and the close
		// callback shows them again.
		_detailManager.Open(chara.enemyClass.pvpData.fang, 2, true, ()=>{
			var item_box = transform.parent.parent.FindChild("ItemBoxManager");
			item_box.gameObject.SetActive(true);
			var start_button = transform.parent.parent.FindChild("Button(Start)");
			start_button.gameObject.SetActive(true);
		});

		SoundManager.PlaySE("button_on");

		var it = transform.parent.parent.FindChild("ItemBoxManager");
		it.gameObject.SetActive(false);
		var st = transform.parent.parent.FindChild("Button(Start)");
		st.gameObject.SetActive(false);
	}
	

	//HP自動回復
	float startRecoveryTime;
	float durationRecoveryTime = 0.5f;
	int[] srcHP = new int[5];
	int[] dstHP = new int[5];
	int[] maxHP = new int[5];
	/// <summary>
	/// Heals each living, damaged character at once and returns true if any was healed; the bars
	/// are animated afterwards by recoveryHitpoint.
	/// </summary>
	public bool StartRecoveryHitpoint() {
		bool running = false;
		
		int i = 0;
		List<RoguePVP.Character> characters = PVPEngine.characters.FindInParty(pvpPartyNo);
		foreach(RoguePVP.Character chara in characters) {
			if(!chara.enemyClass.IsDead) {
				if(chara.enemyClass.hitPoint < chara.enemyClass.maxHitPoint) {
					// Heal amount is the configured fraction of max HP, default 0.2, truncated,
					// e.g. max 1000 gives 200.
					float rate = Configure.GetFloat("Tower.AutoRecoveryRate", 0.2f);
					int recovery = (int)(chara.enemyClass.maxHitPoint * rate);

					srcHP[i] = chara.enemyClass.hitPoint;
					// Clamped to max, e.g. 900 of 1000 plus 200 ends at 1000.
					dstHP[i] = Mathf.Min(chara.enemyClass.hitPoint + recovery, chara.enemyClass.maxHitPoint);
					maxHP[i] = chara.enemyClass.maxHitPoint;

					chara.enemyClass.hitPoint = dstHP[i];
					// The new HP goes to both the engine and the duel history's matching slot, so
					// both agree before the animation starts.
					PVPManagerParam.Instance.SoloDuelHistory.FangStatuses[i].Hp = dstHP[i];

					Debug.Log(""+srcHP[i]+"->"+dstHP[i]+"/"+maxHP[i]);

					running = true;
				} else {
					srcHP[i] = chara.enemyClass.hitPoint;
					dstHP[i] = chara.enemyClass.maxHitPoint;
					maxHP[i] = chara.enemyClass.maxHitPoint;
				}
			} else {
				srcHP[i] = 0;
				dstHP[i] = 0;
				maxHP[i] = chara.enemyClass.maxHitPoint;
			}
			i++;
		}

		if(running) {
			// The animation starts only when something changed; untouched slots keep start equal
			// to end and their bars stay still.
			StartCoroutine(recoveryHitpoint());
		}
		
		return running;
	}

	IEnumerator recoveryHitpoint() {
		// Waits half a second, then moves each bar from its start to its end HP over
		// durationRecoveryTime using game time.
		yield return new WaitForSeconds(0.5f);

		startRecoveryTime = Time.time;
		while(startRecoveryTime + durationRecoveryTime > Time.time) {
			// Progress rises from 0 toward 1, e.g. 0.25 seconds into a 0.5 second run gives 0.5.
			float _rate = 1 - (startRecoveryTime + durationRecoveryTime - Time.time) / durationRecoveryTime;

			for(int i=0; i<5; i++) {
				// Always drives five bars, reading the HP arrays filled by StartRecoveryHitpoint.
				spriteFangs[i].transform.FindChild("Sprite(HP Gauge)").GetComponent<UIProgressBar>().value = (srcHP[i]+(dstHP[i]-srcHP[i])*_rate) / maxHP[i];
			}


			yield return 0;
		}
	}

	//アシストスキル取得値
	public int GetAssistSkillPower(int skill_turn) {
		// Gauge cost of an assist skill in hundreds; the listed cases match the default, so every
		// turn count costs turns times 100, e.g. 4 costs 400.
		switch(skill_turn) {
			case 3: return 300;
			case 5: return 500;
			case 8: return 800;
		}

		return skill_turn * 100;
	}

	public void SetAssistSkillPower(int pow) {
		// Only the upper bound is clamped, so values up to 1200, twelve whole gauge units, are
		// stored.
		PVPManagerParam.Instance.SoloDuelHistory.AssistGauge = pow;
		if(PVPManagerParam.Instance.SoloDuelHistory.AssistGauge > assist_gauge_max) PVPManagerParam.Instance.SoloDuelHistory.AssistGauge = assist_gauge_max;
		if(assistSkillGauge!=null) {
			assistSkillGauge.SetGauge(PVPManagerParam.Instance.SoloDuelHistory.AssistGauge / 100, false);
		}
		// Redraws skill icons because readiness depends on the new gauge value.
		UpdateSkillText();
	}

	public void ChargeAssistSkillPower(int pow) {
		// Adds to the stored gauge through SetAssistSkillPower, so the 1200 cap applies, e.g. 1100
		// plus 300 stores 1200.
		SetAssistSkillPower(PVPManagerParam.Instance.SoloDuelHistory.AssistGauge + pow);
	}

	public void UpdateStatusDisp(string kind) {
		// The assist kind only redraws the shared gauge and skill icons; other kinds show per-slot
		// stat gains.
		if(kind == "assist") {
			Debug.Log("gauge"+PVPManagerParam.Instance.SoloDuelHistory.AssistGauge);
			if(assistSkillGauge!=null) {
				assistSkillGauge.SetGauge(PVPManagerParam.Instance.SoloDuelHistory.AssistGauge / 100, false);
			}
			UpdateSkillText();
			return;
		}

		// Template label cloned for each gain popup.
		var label_base = transform.FindChild("Label(PlusValueBase)").gameObject;


		int i = 0;
		List<RoguePVP.Character> characters = PVPEngine.characters.FindInParty(pvpPartyNo);
		foreach (var chara in characters) {
			var fang = chara.fang;
			// Characters marked as split children have their slot hidden and show no gain.
			if(chara.enemyClass.GetDriverParamParam("SPLIT") == "CHILD") {
				spriteFangs[i].gameObject.SetActive(false);
			} else if(fang != null) {
				int p = 0;
				string str = string.Empty;
				switch(kind) {
				case "hp":
					str = StringManager.T("System:FANG_HP_PLUS");
					// Gain is the change since the last call; the baselines start at zero, so the
					// first call for a kind reports the whole stat, e.g. HP 500 shows +500.
					p = chara.enemyClass.hitPoint - base_hitpoint[i];
					base_hitpoint[i] = chara.enemyClass.hitPoint;
					break;
				case "attack":
					str = StringManager.T("System:FANG_ATTACK_PLUS");
					p = chara.enemyClass.attack - base_attack[i];
					base_attack[i] = chara.enemyClass.attack;
					break;
				case "defense":
					str = StringManager.T("System:FANG_DEFENSE_PLUS");
					p = chara.enemyClass.defense - base_defense[i];
					base_defense[i] = chara.enemyClass.defense;
					break;
				}
				
				// Only positive gains get a popup; losses and unknown kinds, which leave p at
				// zero, show nothing.
				if(p > 0) {
					var lobj = Instantiate(label_base) as GameObject;
					lobj.transform.parent = spriteFangs[i].gameObject.transform;
					lobj.transform.localPosition = Vector3.zero;
					lobj.transform.localScale = Vector3.one;
					
					var lo = lobj.GetComponent<UILabel>();
					lo.text = str + p;
					lobj.SetActive(true);
				}
			}
			i++;
		}
	}

	public void UpdateHPGauge() {
		int i = 0;
		List<RoguePVP.Character> characters = PVPEngine.characters.FindInParty(pvpPartyNo);
		foreach (var chara in characters) {
			if(!chara.enemyClass.IsDead) {
				// Dead characters keep whatever value their bar last showed.
				spriteFangs[i].transform.FindChild("Sprite(HP Gauge)").GetComponent<UIProgressBar>().value = (float)chara.enemyClass.hitPoint / (float)chara.enemyClass.maxHitPoint ;
			}
			i++;
		}
	}


	public int GetEnemyNo(int mno) {
		return enemyNo[mno];
	}

	public void SetAura(int mno, bool stat = true) {
		// The aura effect is created only when turning the aura on while it is hidden, so repeated
		// calls do not spawn duplicates.
		if(stat && !spriteFangs[mno].transform.FindChild("AuraObject").gameObject.activeInHierarchy) {
			var fxobj = ResourceCache.Create<GameObject>("Effect209_KizunaCutInA");
			
			fxobj.Subscribe(delegate(GameObject instance) {
				instance.transform.parent = spriteFangs[mno].transform;
				instance.transform.localPosition = Vector3.zero;
				instance.transform.localScale = new Vector3(0.4f, 0.4f, 0.4f);
				
				// Placed under the slot first to take its position, then moved under the effect
				// root; Unity keeps world position when the parent changes, so it stays over the
				// slot.
				instance.transform.parent = GameManager.Instance._UIEffectRoot.transform;
				instance.SetActive(true);
			});
		}
		spriteFangs[mno].transform.FindChild("AuraObject").gameObject.SetActive(stat);
	}

	public void SetSelected(int no, bool select) {
		// Read by Update only while OverKillMode is on.
		is_selected[no] = select;
	}

	public void SetOverKillMode(bool mode) {
		OverKillMode = mode;
	}

	public void SetBackUseAssistSkill(int eno) {
		RoguePVP.Character character = PVPEngine.characters.Get(eno);
		if(character == null) return;
		
		if(character.fang.PvpSkill == null) return;
		
		SoundManager.PlaySE("button_on");
		
		// Clears the queued assist skill, and the loop then hides the GO label in any of
		// the first three slots that hold eno.
		character.enemyClass.pvpData.IsAssistPvpSkill = false;

		for(int i=0; i<3; i++) {
			if(enemyNo[i] == eno) {
				var ass = spriteFangs[i].transform.FindChild("Label(GO)").gameObject;
				ass.SetActive(false);
			}
		}

		// Refunds the full skill cost, subject to the 1200 cap in SetAssistSkillPower.
		ChargeAssistSkillPower(GetAssistSkillPower(character.fang.PvpSkill.ChargeTurn));
		if(assistSkillGauge!=null) {
			assistSkillGauge.SetGauge(PVPManagerParam.Instance.SoloDuelHistory.AssistGauge / 100, false);
		}
	}
}
