/*
 * Drives the merge screen, where a base fang is combined with up to five feed fangs in normal,
 * limit-break or jewel-exchange mode, as reported by the shared MonsterManager.
 * DecideBaseMonsterByUID fills in the base stats and lays out the feed slots for the current mode.
 * OpenFeedsSelectPanel and OpenFeedsSelectPanelMulti hand control to the MonsterManager picker,
 * which returns each choice through DecideFeedMonsterByUID. The selection lives in
 * targetBaseMonster and the five-entry targetFeedsMonsters array, with -1 marking an empty slot,
 * and updateGoldExp rebuilds cost, experience, level preview and merge-button state from them
 * after every change. StartMonsterMerge sends the selection to the web API and, on success,
 * rewrites the local fang list and equipment sets before reopening the screen on the returned
 * fang.
 */
using UnityEngine;
using RenriRia.CS;
using System.Collections.Generic;
using System.Linq;
using Newtonsoft.Json.Linq;

/// <summary>
/// Keeps the merge selection and all of its labels in step; every change to the selection is
/// followed by updateGoldExp so the merge button reflects the current slots.
/// </summary>
public class MonsterMergeManager : MonoBehaviour
{
	public MonsterManager _monsterManager;
	public GameObject      panelMerge;
	public GameObject      dialogNoGold;
	public UIButton        mergeStart;
	public UISprite        spriteBaseMonster;
	/// <summary>
	/// Five feed-slot icons. Slot 0 holds the primary feed (the partner in limit-break mode, the
	/// jewel source in exchange mode). Each icon's parent carries a UIButton and a
	/// MonsterButtonSimple, and each icon has the children "Sprite(Back)" and
	/// "Sprite(PlusBase)/Label(Plus)".
	/// </summary>
	public UISprite[]      spriteFeedsMonsters = new UISprite[5];
	public UILabel         labelGold;
	public UILabel         labelExp;
	public UILabel         labelHP;
	public UILabel         labelAttack;
	public UILabel         labelDefense;
	public UILabel         labelPlusHP;
	public UILabel         labelPlusAttack;
	public UILabel         labelPlusDefense;
	public UILabel         labelLevel;
	public UILabel         labelNextExp;
	public UILabel         labelFangSkillName;
	public UILabel         labelFangSkillTurn;
	public UILabel         labelFangSkillLevel;
	public UILabel         labelFangSkillDscrpt;
	public UIProgressBar   barExpNext;
	public UITripleProgressBar barSkillExp;
	public UILabel		   labelMultiGold;
	public UILabel		   labelMultiExp;
	public UILabel		   labelMultiSelectNum;
	/// <summary>
	/// Copied from MergeInfo.Num in updateGoldExp and shown as "n/5".
	/// </summary>
	private int            selectNum    = 0;

	/// <summary>
	/// Index of the slot a single pick will fill. OpenFeedsSelectPanel sets it and
	/// DecideFeedMonsterByUID reads it when feedsAddMode is 0.
	/// </summary>
	public int             targetFeedsNo = -1;
	/// <summary>
	/// Id of the base fang, or -1 when none is chosen. updateGoldExp returns early on -1, and the
	/// getters test for a negative value.
	/// </summary>
	private long           targetBaseMonster = -1;
	/// <summary>
	/// Fang id per slot, -1 when empty. Every entry, empty or not, goes through FindFangById in
	/// updateGoldExp, and each entry other than -1 becomes a merge id in StartMonsterMerge.
	/// </summary>
	private long[]         targetFeedsMonsters = new long[5];
	/// <summary>
	/// 0 replaces the slot at targetFeedsNo with the pick; 1 toggles the picked fang into the first
	/// free slot or out of the slot that holds it.
	/// </summary>
	private int            feedsAddMode = 0;
	string message = string.Empty;
	

	/// <summary>
	/// Resolved once, when the component is created, and used for every fang lookup below.
	/// </summary>
	UserData user = Singleton<UserData>.Instance;

	/// <summary>
	/// When positive at Awake, the screen opens with this fang already set as the base.
	/// </summary>
	public long auto_base_uid = 0;

	public GameObject monsterFeeds;
	public GameObject limitBreakFeedCover;
	public GameObject buttonMultiAddFeeds;

	public GameObject labelNoToppabo;
	public GameObject labelNoSameCardId;
	public GameObject labelNoGold;
	public GameObject labelNeedPair;
	public GameObject labelNeedJuelbow;
	public GameObject labelNeedJuelbow2;
	public UISprite limitChangeJewelCover;

	/// <summary>
	/// Required CardId per slot for extreme limit break, where 0 means no fixed card. It is zeroed
	/// on every base decision and filled from index 1 onward. OpenFeedsSelectPanel uses it to
	/// restrict the picker, and updateGoldExp blocks the merge while a required slot is empty.
	/// </summary>
	public int []SozaiKyokuTotsuFang = new int[5];

	public GameObject plateSkill;
	public GameObject plateJewel;

	/// <summary>
	/// Last fang passed to DecideBaseMonsterByUID; the luck label and DecideChangeEquipedJewel read
	/// it.
	/// </summary>
	MonsterFang base_fang;

	public UILabel labelLuck;

	/// <summary>
	/// Empties the selection, puts the "enemy" placeholder back on every slot, zeroes the cost
	/// labels and leaves the merge button disabled until updateGoldExp enables it again. It then
	/// shows the cover, multi-add button and plates that fit the mode.
	/// </summary>
	public void Reset() {
		Debug.Log ("Reset");
		mergeStart.isEnabled = false;
		targetBaseMonster = -1L;
		targetFeedsNo = -1;
		for (int i = 0; i < 5; ++i) {
			targetFeedsMonsters [i] = -1L;
			spriteFeedsMonsters [i].spriteName = "enemy";
			spriteFeedsMonsters [i].transform.parent.gameObject.GetComponent<UIButton> ().normalSprite = spriteFeedsMonsters [i].spriteName;
			spriteFeedsMonsters [i].transform.FindChild ("Sprite(Back)").gameObject.GetComponent<UISprite> ().spriteName = "enemy";

			spriteFeedsMonsters [i].transform.parent.gameObject.GetComponent<UIButton> ().isEnabled = true;
			spriteFeedsMonsters[i].transform.parent.gameObject.GetComponent<UIButton> ().normalSprite = "enemy";
			spriteFeedsMonsters[i].transform.parent.gameObject.GetComponent<UIButton> ().disabledSprite = "enemy";

			// The lookup goes down to the plus label and back up to its parent, so the whole
			// plus-stat badge is hidden, not just its text.
			spriteFeedsMonsters [i].transform.FindChild ("Sprite(PlusBase)/Label(Plus)").parent.gameObject.SetActive (false);


			spriteFeedsMonsters [i].transform.parent.gameObject.GetComponent<MonsterButtonSimple> ().SetMonster (null);
		}
		labelGold.text = "0";
		labelMultiGold.text = "0G";
		labelMultiSelectNum.text = "0/5";
		labelExp.text = "0";
		labelMultiExp.text = "0";

		// Limit-break mode is tested first, so if both flags are set the limit-break layout wins.
		if (_monsterManager.IsLimitBreakMerge) {
			//限界突破
			Debug.Log("isLimit break are called");
			limitBreakFeedCover.SetActive(true);
			buttonMultiAddFeeds.SetActive(false);
			plateSkill.SetActive(true);
			plateJewel.SetActive(false);
		} else if (_monsterManager.IsChangeJewel) {
			//珠交換モード
			limitBreakFeedCover.SetActive(true);
			buttonMultiAddFeeds.SetActive(false);
			plateSkill.SetActive(false);
			plateJewel.SetActive(true);

		} else {
			limitBreakFeedCover.SetActive(false);
			buttonMultiAddFeeds.SetActive(true);			
			plateSkill.SetActive(true);
			plateJewel.SetActive(false);
		}
	}


	void Awake() {
		// DecideBaseMonsterByUID already calls Reset; this loop then restores the empty
		// placeholder feed slots once more, so the screen opens showing only the base.
		if(auto_base_uid > 0) {
			DecideBaseMonsterByUID(auto_base_uid);
			
			targetFeedsNo = -1;
			for(int i = 0; i < 5; ++i) {
				targetFeedsMonsters[i] = -1L;
				spriteFeedsMonsters[i].spriteName = "enemy";
				spriteFeedsMonsters[i].transform.parent.gameObject.GetComponent<UIButton>().normalSprite = "enemy";
				spriteFeedsMonsters[i].transform.parent.gameObject.GetComponent<UIButton>().disabledSprite = "enemy";
				spriteFeedsMonsters[i].transform.FindChild("Sprite(Back)").gameObject.GetComponent<UISprite>().spriteName = "enemy";
			
				spriteFeedsMonsters[i].transform.FindChild("Sprite(PlusBase)/Label(Plus)").parent.gameObject.SetActive(false);
				spriteFeedsMonsters[i].transform.parent.gameObject.GetComponent<MonsterButtonSimple>().SetMonster(null);
			}
			
		}
	}
	void Update() {

	}

	void OnEnable() {
		// Recomputes costs whenever the panel object is re-enabled. With no base chosen this does
		// nothing.
		updateGoldExp();
	}
	
	public void DecideBaseMonsterByUID(long uid) {
		Debug.Log ("DecideBaseMonsterBuy id" + uid);
		// Reset runs first so feed ids chosen for an earlier base cannot carry over.
		// IsKyokugenBreak is cleared here and set again below only when the limit-break count
		// reaches 5.
		Reset ();
		_monsterManager.IsKyokugenBreak = false;
		MonsterFang baseFang = user.FindFangById(uid);
		this.base_fang = baseFang;
		targetBaseMonster = uid;
		
		labelHP.text = string.Empty + baseFang.Hp;
		labelAttack.text = string.Empty + baseFang.Attack;
		labelDefense.text = string.Empty + baseFang.Defense;
		
		
		// The bonus is shown as "(+n)" only when it is positive; zero or less leaves the label
		// empty.
		labelPlusHP.text = baseFang.PlusHp > 0 ? "(+" + baseFang.PlusHp + ")" : string.Empty;
		labelPlusAttack.text = baseFang.PlusAttack > 0 ? "(+" + baseFang.PlusAttack + ")" : string.Empty;
		labelPlusDefense.text = baseFang.PlusDefense > 0 ? "(+" + baseFang.PlusDefense + ")" : string.Empty;

		if (labelLuck != null) {
			labelLuck.text = string.Empty + base_fang.Luck;
		}
		
		// At the level cap the label shows the max text, the next-exp label is cleared and the bar
		// is drawn full.
		if (baseFang.Level >= baseFang.MaxLevel) {
			labelLevel.text = StringManager.T("System:SKILL_LEVEL_MAX") + "/" + baseFang.MaxLevel;
			labelNextExp.text = string.Empty;
			barExpNext.value = 1.0f;
		}
		else {
			labelLevel.text = string.Empty + baseFang.Level + "/" + baseFang.MaxLevel;
			// Remaining experience is ExpNextLevel minus Exp, for example 1200 - 950 = 250.
			labelNextExp.text = string.Empty + (baseFang.ExpNextLevel - baseFang.Exp);
			barExpNext.value = baseFang.ExpRate;
		}
		
		
		if (baseFang.Skill != null) {
			labelFangSkillName.text = (base_fang.Skill != null) ? baseFang.Skill.Name : string.Empty;
			labelFangSkillTurn.text = string.Empty + baseFang.Skill.GetTurn(base_fang.SkillLevel);
			
			if(baseFang.SkillLevel >= baseFang.Skill.LevelMax) {
				labelFangSkillLevel.text = StringManager.T("System:FANG_LEVEL_MAX");
				barSkillExp.gameObject.SetActive(false);
			} 
			else {
				labelFangSkillLevel.text = string.Empty + baseFang.SkillLevel;
				// Multiplying by 1.0f forces float division, for example 30 / 120 = 0.25. Setting
				// value2 to the same value hides the preview segment until updateGoldExp adds the
				// skill experience the merge would give.
				barSkillExp.value = 1.0f * baseFang.SkillExp / baseFang.Skill.GetExpMax(baseFang.SkillLevel);
				barSkillExp.value2 = barSkillExp.value;
				barSkillExp.gameObject.SetActive(true);				
			}
			
			labelFangSkillDscrpt.text = baseFang.Skill.Desc;
		}
		else {
			labelFangSkillName.text = string.Empty;
			labelFangSkillLevel.text = string.Empty;
			labelFangSkillTurn.text = string.Empty;
			labelFangSkillDscrpt.text = string.Empty;
			barSkillExp.gameObject.SetActive(false);
		}
		// The icon name is built from the CardId. If no atlas holds it, the sprite keeps its
		// previous atlas and name.
		string baseImgName = "fang_icon_" + baseFang.CardId;
		var baseImgAtlas = FangIconManager.Instance.GetAtlas(baseImgName);
		if (baseImgAtlas != null) {
			spriteBaseMonster.atlas = baseImgAtlas;
			spriteBaseMonster.spriteName = baseImgName;
		}
		
		// The button's normal sprite is copied from the icon so the button state does not swap the
		// picture back.
		spriteBaseMonster.gameObject.GetComponent<UIButton> ().normalSprite = spriteBaseMonster.spriteName;
		spriteBaseMonster.gameObject.transform.FindChild ("Sprite(Back)").gameObject.GetComponent<UISprite> ().spriteName = FangIconManager.Instance.GetFangBackSpriteName (baseFang.Property, baseFang.Rarity);
		spriteBaseMonster.gameObject.GetComponent<MonsterButtonSimple> ().SetMonster (baseFang);
		
		limitChangeJewelCover.gameObject.SetActive (false);

		// Hides the five fixed-requirement frames inside monsterFeeds and clears every
		// requirement. Only the extreme limit-break branch below turns frames back on. Frame names
		// count from 1, so frame i + 1 belongs to slot i.
		for (int i=0; i<5; ++i) {
			GameObject g = monsterFeeds.transform.FindChild ("Container(FrameSingles)/Sprite(FrameFeedSingle):" + (i + 1) + "/Sprite(Monster)").gameObject;
			g.SetActive (false);
			g.transform.parent.FindChild ("Label(Level)").gameObject.SetActive (false);
			g.transform.parent.FindChild ("Label(NotFound)").gameObject.SetActive (false);
			SozaiKyokuTotsuFang [i] = 0;
		}


		if (_monsterManager.IsLimitBreakMerge) {
			//限界突破モード用条件再設定

			MonsterFang.LimitBreakInfo info = MonsterFang.ValidateLimitBreak(baseFang,user.Fangs);

			if (info != null && info.NecessaryFangs != null) {
				// Cover buttons "Button(Monster0" + 2..5 sit over slots 1 to 4. The first
				// CustomFangNum of them are hidden so those slots stay clickable. For example,
				// with CustomFangNum 1, cover 02 is hidden and 03 to 05 are shown.
				for(int i = 0;i < 4;i++) {
					GameObject g = limitBreakFeedCover.transform.FindChild("Button(Monster0" + (2 + i)).gameObject;
					if(i < info.CustomFangNum) {
						g.SetActive(false);
					} else {
						g.SetActive(true);
					}
				}
				Debug.Log ("LimitBreakCount:" + info.LimitBreakCount);
				// At five or more breaks the mode becomes extreme limit break, and the cover
				// layout is recomputed from the number of required fangs, replacing the layout
				// just set.
				if (info.LimitBreakCount >= 5) {
					//極限突破
					_monsterManager.IsKyokugenBreak = true;
					for(int i = 0;i < 4;i++) {
						GameObject g = limitBreakFeedCover.transform.FindChild("Button(Monster0" + (2 + i)).gameObject;
						if(i < info.NecessaryFangs.Count) {
							g.SetActive(false);
						} else {
							g.SetActive(true);
						}
					}
					// Requirements start at slot 1 because slot 0 keeps the base's partner. The
					// first required fang is stored in SozaiKyokuTotsuFang[1] and drawn in frame
					// ":2".
					int n = 1;
					foreach(var f in info.NecessaryFangs) {
						SozaiKyokuTotsuFang[n] = f.CardId;
						Debug.Log("limit break target:" + f.CardId);
						string imgName = "fang_icon_" + f.CardId;
						var imgAtlas = FangIconManager.Instance.GetAtlas(imgName);
						
						GameObject limitBreakFeed = monsterFeeds.transform.FindChild("Container(FrameSingles)/Sprite(FrameFeedSingle):" + (n + 1) + "/Sprite(Monster)").gameObject;
						
						if(imgAtlas != null) {
							limitBreakFeed.GetComponent<UISprite>().atlas = imgAtlas;
							limitBreakFeed.GetComponent<UISprite>().spriteName = imgName;
						}
						
						limitBreakFeed.transform.FindChild("Sprite(Back)").gameObject.GetComponent<UISprite>().spriteName = FangIconManager.Instance.GetFangBackSpriteName(f.Property,f.Rarity);

						// The NotFound mark appears when no owned fang with this CardId reaches
						// the required level (config LimitBreakMergeLevel, default 60). For
						// example, owned copies at levels 45 and 61 with a requirement of 60 pass
						// the check, so the mark stays hidden.
						bool ok_level_check = false;
						List<MonsterFang> providers = Singleton<UserData>.Instance.FindFangByCardIds(f.CardId);
						int require_level = Configure.GetInt("LimitBreakMergeLevel", 60);

						limitBreakFeed.transform.parent.FindChild("Label(Level)").gameObject.GetComponent<UILabel>().text = "要Lv" + require_level;
						limitBreakFeed.transform.parent.FindChild("Label(Level)").gameObject.SetActive(true);

						bool notFound = false;
						if(providers == null || providers.Count == 0) {
							//素材が見つからないマーク
							notFound = true;
						} else {
							foreach(MonsterFang p in providers) {
								if(p != null && p.Level >= require_level) {
									ok_level_check = true;
								}
							}
							if(!ok_level_check) {
								notFound = true;
							}
						}
						limitBreakFeed.transform.parent.FindChild("Label(NotFound)").gameObject.SetActive(notFound);
						limitBreakFeed.SetActive(true);

						++n;
					}
				} else {
					//限界突破仕様用の条件
					int n = 1 + info.CustomFangNum;
					foreach(var f in info.NecessaryFangs) {
						SozaiKyokuTotsuFang[n] = 0;
						monsterFeeds.transform.FindChild("Container(FrameSingles)/Sprite(FrameFeedSingle):" + (n + 1) + "/Sprite(Monster)").gameObject.SetActive(false);

						string imgName = "fang_icon_" + f.CardId;
						var imgAtlas = FangIconManager.Instance.GetAtlas(imgName);
						
						if(imgAtlas != null) {
							spriteFeedsMonsters[n].atlas = imgAtlas;
							spriteFeedsMonsters[n].spriteName = imgName;
						}
						
						spriteFeedsMonsters[n].transform.parent.gameObject.GetComponent<UIButton>().normalSprite = spriteFeedsMonsters[n].spriteName;
						spriteFeedsMonsters[n].transform.parent.gameObject.GetComponent<UIButton>().disabledSprite = spriteFeedsMonsters[n].spriteName;
						spriteFeedsMonsters[n].transform.FindChild("Sprite(Back)").gameObject.GetComponent<UISprite>().spriteName = FangIconManager.Instance.GetFangBackSpriteName(f.Property,f.Rarity);
						
						spriteFeedsMonsters[n].transform.parent.gameObject.GetComponent<MonsterButtonSimple>().SetMonster(f);

						// n - CustomFangNum - 1 maps the slot back to a 0-based index into
						// info.Fangs, so with CustomFangNum 1, slot 2 reads Fangs[0]. A found fang
						// pre-fills the slot; otherwise the slot's button is disabled.
						if (info.Fangs.Count+info.CustomFangNum>=n&&info.Fangs[n-info.CustomFangNum - 1] != null) {
							targetFeedsMonsters[n] = info.Fangs[n-info.CustomFangNum - 1].Id;
						}
						else {
							spriteFeedsMonsters[n].transform.parent.gameObject.GetComponent<UIButton>().isEnabled = false;
						}
						++n;
					}
				}
			}
		} else if(_monsterManager.IsChangeJewel) {
				//別働隊モード
				for(int i = 1;i < 5;i++) {
					// In jewel exchange only slot 0 is usable: slots 1 to 4 are disabled, given
					// placeholders and covered.
					spriteFeedsMonsters[i].transform.parent.gameObject.GetComponent<UIButton>().isEnabled = false;
					spriteFeedsMonsters[i].spriteName = "enemy";
					spriteFeedsMonsters[i].transform.parent.gameObject.GetComponent<UIButton>().normalSprite = "enemy";
					spriteFeedsMonsters[i].transform.parent.gameObject.GetComponent<UIButton>().disabledSprite = "enemy";
					spriteFeedsMonsters[i].transform.FindChild("Sprite(Back)").gameObject.GetComponent<UISprite>().spriteName = "enemy";
					limitBreakFeedCover.transform.FindChild("Button(Monster0" + (1 + i)).gameObject.SetActive(true);
				}

				//珠で表示する
				limitChangeJewelCover.spriteName = "mc_stack_item1012";
				limitChangeJewelCover.atlas = MapChipsIconManager.Instance.GetAtlas(limitChangeJewelCover.spriteName);
				limitChangeJewelCover.MakePixelPerfect();
				limitChangeJewelCover.gameObject.SetActive(true);


			} else {
				//通常モード
			GameObject[] partsObj = new GameObject[4];
			// Normal mode turns the four extra feed buttons and their colliders back on, in case a
			// limit-break or exchange layout had switched them off.
			for(int i = 0; i < 4; i++) {
				partsObj[i] = monsterFeeds.transform.FindChild("Button(Monster0" + (2 + i)).gameObject;
				partsObj[i].GetComponent<UIButton>().isEnabled = true;
				partsObj[i].GetComponent<BoxCollider>().enabled = true;
			}
		}
		

		// Costs and button state must be rebuilt for the new base before the panel is shown.
		updateGoldExp ();

		panelMerge.SetActive(true);
	}
	public void OpenPanel() {
		SoundManager.PlaySE("button_on");
		panelMerge.SetActive(true);
	}
	public void BackSelectBaseMonster() {
		// In jewel-exchange mode the base cannot be changed from here, so the panel stays open.
		if (_monsterManager.IsChangeJewel) {
						return;
				}
		panelMerge.SetActive(false);
		_monsterManager.SetMergeBaseMode();
	}
	

	/// <summary>
	/// Opens the picker in multi mode. The list is refreshed, and the base and every filled slot
	/// are marked with their slot index. Picks then come back through DecideFeedMonsterByUID as
	/// toggles.
	/// </summary>
	public void OpenFeedsSelectPanelMulti() {
		feedsAddMode = 1;
		_monsterManager.UpdateMonsterList(false);
		_monsterManager.SetMergeFeedsMultiMode();

		if(targetBaseMonster > -1) {
			_monsterManager.SetBaseMonster(targetBaseMonster);
		}
		for(int i = 0; i < 5; ++i) {
			if(targetFeedsMonsters[i] > -1) {
				_monsterManager.SetSelectedMonsterMark(i,targetFeedsMonsters[i],true);
			}
		}

		panelMerge.SetActive(false);
	}
	


	public void SetAddMode(int no) {
		feedsAddMode = no;
	}


	public void OpenFeedsSelectPanel() {

		// The slot index comes from the last two characters of the pressed button's name minus 1,
		// so a name ending in "03" edits slot 2. Button names must end in two digits or int.Parse
		// throws.
		string targetName = UIButton.current.name;
		targetFeedsNo = int.Parse(targetName.Substring(targetName.Length - 2,2)) - 1;
		// Chooses the picker: slot 0 in jewel exchange opens the jewel picker; slot 0, or any slot
		// outside limit break, opens the ordinary feed picker. Other limit-break slots are limited
		// to their required CardId when one is set, and otherwise open the custom-soul picker.
		if(targetFeedsNo == 0 && _monsterManager.IsChangeJewel) {
			//珠モード
			_monsterManager.SetMergeFeedChangeJewelMode();
		} else if(targetFeedsNo == 0 || ( ! _monsterManager.IsLimitBreakMerge) ) {//限界突破モード指定＊、限界突破用カスタム魂指定＊、通常魂、通常別働隊
			_monsterManager.SetMergeFeedsMode();
		} else {
			if(SozaiKyokuTotsuFang[targetFeedsNo] > 0) {
				_monsterManager.SetMergeFeedOnlyFang(SozaiKyokuTotsuFang[targetFeedsNo]);
			} else {
				_monsterManager.SetMergeFeedCustomSoulMode();//限界突破用カスタム特訓
			}
		}
		if(targetBaseMonster > -1) {
			_monsterManager.SetBaseMonster(targetBaseMonster);
		}
		// Forces single-slot mode, then empties the slot being edited and unmarks its old fang
		// before the picker opens, so closing the picker without a choice leaves that slot empty.
		feedsAddMode = 0;
		if(targetFeedsMonsters[targetFeedsNo] > -1) {
			_monsterManager.UnsetSelectedMonsterMark(targetFeedsMonsters[targetFeedsNo]);
		}
		
		spriteFeedsMonsters[targetFeedsNo].spriteName = string.Empty;
		targetFeedsMonsters[targetFeedsNo] = -1;
		spriteFeedsMonsters[targetFeedsNo].transform.parent.gameObject.GetComponent<UIButton>().normalSprite = spriteFeedsMonsters[targetFeedsNo].spriteName;
		spriteFeedsMonsters[targetFeedsNo].gameObject.transform.FindChild("Sprite(Back)").gameObject.GetComponent<UISprite>().spriteName = string.Empty;
		spriteFeedsMonsters[targetFeedsNo].transform.parent.gameObject.GetComponent<MonsterButtonSimple>().SetMonster(null);
		
		spriteFeedsMonsters[targetFeedsNo].transform.FindChild("Sprite(PlusBase)/Label(Plus)").parent.gameObject.SetActive(false);
		
		
		// The other filled slots are marked with false as the third argument, where the multi
		// picker passes true.
		for(int i = 0; i < 5; ++i) {
			if(targetFeedsMonsters[i] > -1) {
				_monsterManager.SetSelectedMonsterMark(i,targetFeedsMonsters[i],false);
			}
		}
		panelMerge.SetActive(false);
	}

	public void SetFeedsNo(int no) {
		targetFeedsNo = no;
	}

	/// <summary>
	/// Looks the id up in the owned list and places it according to feedsAddMode, then refreshes
	/// costs and, in exchange mode, restores the slot layout.
	/// </summary>
	public void DecideFeedMonsterByUID(long uid) {
		MonsterFang baseFeedsFang = user.FindFangById(uid);
		if(feedsAddMode == 0) {
			targetFeedsMonsters[targetFeedsNo] = baseFeedsFang.Id;
			
			string imgName = "fang_icon_" + baseFeedsFang.CardId;
			var imgAtlas = FangIconManager.Instance.GetAtlas(imgName);
			
			if(imgAtlas != null) {
				spriteFeedsMonsters[targetFeedsNo].atlas = imgAtlas;
				spriteFeedsMonsters[targetFeedsNo].spriteName = imgName;
			}
			
			spriteFeedsMonsters[targetFeedsNo].transform.parent.gameObject.GetComponent<UIButton>().normalSprite = spriteFeedsMonsters[targetFeedsNo].spriteName;
			spriteFeedsMonsters[targetFeedsNo].transform.FindChild("Sprite(Back)").gameObject.GetComponent<UISprite>().spriteName = FangIconManager.Instance.GetFangBackSpriteName(baseFeedsFang.Property,baseFeedsFang.Rarity);			
			spriteFeedsMonsters[targetFeedsNo].transform.parent.gameObject.GetComponent<MonsterButtonSimple>().SetMonster(baseFeedsFang);
			
			GameObject object_plus = spriteFeedsMonsters[targetFeedsNo].transform.FindChild("Sprite(PlusBase)/Label(Plus)"
			                                                                                ).gameObject;
			// The badge shows the sum of the three bonuses: PlusHp 2, PlusAttack 0 and PlusDefense
			// 3 give "+5". A sum of zero hides it.
			if(baseFeedsFang.PlusHp + baseFeedsFang.PlusAttack + baseFeedsFang.PlusDefense > 0) {
				object_plus.GetComponent<UILabel>().text = "+" + (baseFeedsFang.PlusHp + baseFeedsFang.PlusAttack + baseFeedsFang.PlusDefense);
				object_plus.transform.parent.gameObject.SetActive(true);
			} else {
				
				object_plus.transform.parent.gameObject.SetActive(false);
			}
		}
		else {
			
			// Multi mode toggles the fang. If it already sits in a slot, the first such slot is
			// emptied; otherwise it goes into the first empty slot. When all five slots are full,
			// nothing changes.
			bool isNoChange = true;
			for(int i = 0; i < 5; ++i) {
				if(targetFeedsMonsters[i] == baseFeedsFang.Id) {
					
					_monsterManager.UnsetSelectedMonsterMark(uid);
					
					targetFeedsMonsters[i] = -1;
					spriteFeedsMonsters[i].spriteName = string.Empty;
					spriteFeedsMonsters[i].transform.parent.gameObject.GetComponent<UIButton>().normalSprite = spriteFeedsMonsters[i].spriteName;
					spriteFeedsMonsters[i].gameObject.transform.FindChild("Sprite(Back)").gameObject.GetComponent<UISprite>().spriteName = string.Empty;
					
					
					spriteFeedsMonsters[i].transform.parent.gameObject.GetComponent<MonsterButtonSimple>().SetMonster(null);
					
					spriteFeedsMonsters[i].transform.FindChild("Sprite(PlusBase)/Label(Plus)").parent.gameObject.SetActive(false);
					
					isNoChange = false;
					break;
				}
			}
			if(isNoChange) {
				for(int i = 0; i < 5; ++i) {
					if(targetFeedsMonsters[i] == -1) {
						
						_monsterManager.SetSelectedMonsterMark(i,uid,true);
						
						targetFeedsMonsters[i] = uid;
						
						string imgName = "fang_icon_" + baseFeedsFang.CardId;
						UIAtlas imgAtlas = FangIconManager.Instance.GetAtlas (imgName);

						if(imgAtlas != null) {
							spriteFeedsMonsters[i].atlas = imgAtlas;
							spriteFeedsMonsters[i].spriteName = imgName;
						}
						
						spriteFeedsMonsters[i].transform.parent.gameObject.GetComponent<UIButton>().normalSprite = spriteFeedsMonsters[i].spriteName;
						spriteFeedsMonsters[i].transform.FindChild("Sprite(Back)").gameObject.GetComponent<UISprite>().spriteName = FangIconManager.Instance.GetFangBackSpriteName(baseFeedsFang.Property,baseFeedsFang.Rarity);
						
						GameObject object_plus = spriteFeedsMonsters[i].transform.FindChild("Sprite(PlusBase)/Label(Plus)").gameObject;

						if(baseFeedsFang.PlusHp + baseFeedsFang.PlusAttack + baseFeedsFang.PlusDefense > 0) {
							object_plus.GetComponent<UILabel>().text = "+" + (baseFeedsFang.PlusHp + baseFeedsFang.PlusAttack + baseFeedsFang.PlusDefense);
							object_plus.transform.parent.gameObject.SetActive(true);
						} else {
							
							object_plus.transform.parent.gameObject.SetActive(false);
						}
					
						spriteFeedsMonsters[i].transform.parent.gameObject.GetComponent<MonsterButtonSimple>().SetMonster(baseFeedsFang);
						
						break;
					}
				}
			}
		}
		// Only a single pick returns to the merge panel; in multi mode the picker stays open.
		if(feedsAddMode == 0) {
			panelMerge.SetActive(true);
		}
		updateGoldExp();


		// Re-applies the exchange layout from DecideBaseMonsterByUID so slots 1 to 4 show
		// placeholders again. The ids in targetFeedsMonsters are left as they are.
		if (_monsterManager.IsChangeJewel) {
			//珠モードの場合は改めて別働隊モードに
			limitBreakFeedCover.SetActive(true);
			buttonMultiAddFeeds.SetActive(false);
			for(int i = 1;i < 5;i++) {
				spriteFeedsMonsters[i].transform.parent.gameObject.GetComponent<UIButton>().isEnabled = false;
				spriteFeedsMonsters[i].spriteName = "enemy";
				spriteFeedsMonsters[i].transform.parent.gameObject.GetComponent<UIButton>().normalSprite = "enemy";
				spriteFeedsMonsters[i].transform.parent.gameObject.GetComponent<UIButton>().disabledSprite = "enemy";
				spriteFeedsMonsters[i].transform.FindChild("Sprite(Back)").gameObject.GetComponent<UISprite>().spriteName = "enemy";
				limitBreakFeedCover.transform.FindChild("Button(Monster0" + (1 + i)).gameObject.SetActive(true);
			}
			
			//珠で表示する
			limitChangeJewelCover.spriteName = "mc_stack_item1012";
			limitChangeJewelCover.atlas = MapChipsIconManager.Instance.GetAtlas(limitChangeJewelCover.spriteName);
			limitChangeJewelCover.MakePixelPerfect();
			limitChangeJewelCover.gameObject.SetActive(true);
		} else {
			limitChangeJewelCover.gameObject.SetActive(false);
		}
	}
	
	private void updateGoldExp() {
		if(targetBaseMonster == -1) {
			return;
		}		
		// Every slot id is looked up, including -1, and the resulting array is passed to
		// GetMergeInfo. The first non-null feed is kept for the partner check further down.
		MonsterFang baseFang = user.FindFangById(targetBaseMonster);
		
		MonsterFang []feedsFangs = targetFeedsMonsters.Select(id => user.FindFangById(id)).ToArray();
		
		MonsterFang.MergeInfo info = MonsterFang.GetMergeInfo(baseFang, feedsFangs);
		
		MonsterFang fang = feedsFangs.Where(f => f != null).FirstOrDefault();
		// Jewel exchange swaps in its own pricing: no experience, a base cost from config
		// ReplaceJewelCost (default 0), and zero luck and plus costs.
		if (_monsterManager.IsChangeJewel) {
			//珠交換の場合はコストを上書き
			info.Exp = 0;
			info.BaseCost = Configure.GetInt("ReplaceJewelCost",0);
			info.LuckCost = 0;
			info.PlusCost = 0;
		}
		
		
		// Limit break shows no experience preview, only the current level or the max-level text.
		if (_monsterManager.IsLimitBreakMerge) {
			//限界突破
			
			labelNextExp.text = string.Empty;
			if (baseFang.Level >= baseFang.MaxLevel) {
				labelLevel.text = StringManager.T("System:FANG_LEVEL_MAX_WITH_LEVEL",baseFang.MaxLevel);
			}
			else {
				labelLevel.text = baseFang.Level + "/ " + baseFang.MaxLevel;
			}
			
		}
		else {
			
			// Counts the level entries whose ExpTotal is at most the experience after the merge,
			// starting from -1. With totals 0, 100, 250 and 450 and 300 experience after the
			// merge, three entries qualify and prevLevelNumber becomes 2.
			int prevLevelNumber = -1;
			foreach(var level in Master.MonsterLevel.List) {
				if(level.ExpTotal <= baseFang.Exp + info.Exp) {
					++prevLevelNumber;
				}
			}
			
			// The predicted level is capped at MaxLevel. Experience beyond the cap is shown as the
			// rest: all of the gain if the base is already at the cap, otherwise the post-merge
			// total minus the cap's ExpTotal, for example 4800 + 400 - 5000 = 200.
			if (prevLevelNumber >= baseFang.MaxLevel) {
				prevLevelNumber = baseFang.MaxLevel;
				
				if (info.Exp > 0) {
					if (baseFang.Level == baseFang.MaxLevel) {
						labelNextExp.text = StringManager.T("System:FANG_REST_EXP", info.Exp);
					} else {
						labelNextExp.text = StringManager.T("System:FANG_REST_EXP", (baseFang.Exp + info.Exp) - Master.MonsterLevel.List[prevLevelNumber].ExpTotal);
					}
				} else {
					labelNextExp.text = string.Empty;
				}
			}
			else {
				// Below the cap the label shows the experience still needed from the current
				// level, not a post-merge value.
				labelNextExp.text = string.Empty + (baseFang.ExpNextLevel - baseFang.Exp);
			}
			
			// The level label uses the changing format only when the merge would raise the level.
			if (prevLevelNumber > baseFang.Level) {
				labelLevel.text = StringManager.T("System:FANG_LEVEL_CHANGING", 
				                                  baseFang.Level,
				                                  prevLevelNumber,
				                                  baseFang.MaxLevel);
			}
			else if (baseFang.Level >= baseFang.MaxLevel) {
				labelLevel.text = StringManager.T("System:FANG_LEVEL_MAX_WITH_LEVEL",baseFang.MaxLevel);
			}
			else {
				labelLevel.text = baseFang.Level + "/ " + baseFang.MaxLevel;
			}
			
		}
		
		selectNum = info.Num;
		
		
		labelGold.text = string.Empty + info.TotalCost;
		labelMultiGold.text = string.Empty + info.TotalCost + "G";
		labelMultiSelectNum.text = string.Empty + selectNum + "/5";
		labelExp.text = string.Empty + info.Exp;
		labelMultiExp.text = string.Empty + info.Exp;

		labelNoToppabo.SetActive(false);
		labelNoSameCardId.SetActive(false);
		labelNoGold.SetActive(false);
		labelNeedPair.SetActive(false);
		labelNeedJuelbow.SetActive(false);
		labelNeedJuelbow2.SetActive(false);

		// Merging is allowed only when the cost is positive and the user's gold covers it. A zero
		// cost disables the button without showing the no-gold label.
		if (info.TotalCost > 0 && Singleton<UserData>.Instance.Gold >= info.TotalCost) {
			mergeStart.isEnabled = true;
			mergeStart.transform.FindChild ("Label").GetComponent<UILabel> ().alpha = 1.0f;
		}else {
			mergeStart.isEnabled = false;
			mergeStart.transform.FindChild ("Label").GetComponent<UILabel> ().alpha = 0.4f;
			if(info.TotalCost > 0) {
				labelNoGold.SetActive(true);
			}
		}
		// Limit-break validation can only disable the button further; it never re-enables it.
		if (_monsterManager.IsLimitBreakMerge) {

			MonsterFang.LimitBreakInfo info2 = MonsterFang.ValidateLimitBreak(
				baseFang,
				user.Fangs);
			// In extreme mode the no-item label stays hidden, since each required slot carries its
			// own NotFound mark.
			if((info2.State & MonsterFang.LimitBreakState.NOT_ENOGH_ITEM) > 0) {
				mergeStart.isEnabled = false;
				if(_monsterManager.IsKyokugenBreak) {
					labelNoToppabo.SetActive(false);
				} else {
					labelNoToppabo.SetActive(true);
				}
				mergeStart.transform.FindChild ("Label").GetComponent<UILabel> ().alpha = 0.4f;
			}

			// A missing partner blocks the merge and shows its label; otherwise the need-pair hint
			// is shown.
			if((info2.State & MonsterFang.LimitBreakState.NO_PARTNER) > 0) {
				mergeStart.isEnabled = false;
				labelNoSameCardId.SetActive(true);
				mergeStart.transform.FindChild ("Label").GetComponent<UILabel> ().alpha = 0.4f;
			} else {
				labelNeedPair.SetActive(true);
			}
			
			//３回以上＝珠必要
			if (info2.LimitBreakCount >= 3) {
				if((info2.State & MonsterFang.LimitBreakState.NOT_ENOGH_ITEM) > 0) {
					labelNeedJuelbow.SetActive(false);
				} else {
					labelNeedJuelbow.SetActive(true);
				}
			}

			if (Configure.GetBool("LimitBreakJewelDouble", true)) {
				//6回以上＝珠２個必要
				if (info2.LimitBreakCount >= 6) {
					if((info2.State & MonsterFang.LimitBreakState.NOT_ENOGH_ITEM) > 0) {
						labelNeedJuelbow2.SetActive(false);
					} else {
						labelNeedJuelbow2.SetActive(true);
					}
				}
			}

			//極限突破＝別働隊必要
			if(info2.LimitBreakCount >= 5) {
				labelNeedJuelbow.SetActive(false);
				labelNeedJuelbow2.SetActive(false);
					for(int i = 1;i < SozaiKyokuTotsuFang.Length;i++) {
						if(SozaiKyokuTotsuFang[i] > 0 && targetFeedsMonsters[i] == -1) {
							mergeStart.isEnabled = false;
							mergeStart.transform.FindChild ("Label").GetComponent<UILabel> ().alpha = 0.4f;
						}
					}
			}


			// The first non-null feed must be a partner of the base, and slot 1 must also be
			// filled.
			if((!baseFang.IsPartner(fang)) || targetFeedsMonsters[1] == -1) {
				
				mergeStart.isEnabled = false;
				mergeStart.transform.FindChild ("Label").GetComponent<UILabel> ().alpha = 0.4f;
			}

		}

		// The bar is hidden first and shown again only below the skill cap. value is the current
		// share and value2 the share after the merge: SkillExp 30, a gain of 45 and a max of 120
		// give 0.25 and 0.625.
		barSkillExp.gameObject.SetActive(false);
		if (baseFang.Skill != null) {
			if(baseFang.SkillLevel >= baseFang.Skill.LevelMax) {
				labelFangSkillLevel.text = StringManager.T("System:SKILL_LEVEL_MAX");
			} 
			else {
				labelFangSkillLevel.text = string.Empty + baseFang.SkillLevel;
				barSkillExp.value = 1.0f * baseFang.SkillExp / baseFang.Skill.GetExpMax(baseFang.SkillLevel);
				barSkillExp.value2 = 1.0f * (baseFang.SkillExp + info.SkillExp) / baseFang.Skill.GetExpMax(baseFang.SkillLevel);
				
				barSkillExp.gameObject.SetActive(true);				
			}
			
			labelFangSkillDscrpt.text = baseFang.Skill.Desc;
		}
		else {
			labelFangSkillName.text = string.Empty;
			labelFangSkillLevel.text = string.Empty;
			labelFangSkillTurn.text = string.Empty;
			labelFangSkillDscrpt.text = string.Empty;
		}
	}
	public void SetNowMark(long uid) {
		_monsterManager.SetBaseMonster(uid);
	}
	/// <summary>
	/// Re-marks the base and every filled slot in the picker. Only ids above 0 are marked.
	/// </summary>
	public void SetNowFeedMark(bool selectable = true) {
		
		if(targetBaseMonster > -1) {
			_monsterManager.SetBaseMonster(targetBaseMonster);
		}
		for(int i = 0; i < 5; ++i) {
			if(targetFeedsMonsters[i] > -1 && targetFeedsMonsters[i] > 0) {
				_monsterManager.SetSelectedMonsterMark(i,targetFeedsMonsters[i],selectable);
			}
		}
	}

	/// <summary>
	/// Builds the request from base_id, merge_ids and merge_mode. Empty slots (-1) are skipped, and
	/// any feed equipped in a normal, PvP or friend set aborts the request with a dialog before
	/// anything is sent.
	/// </summary>
	public void StartMonsterMerge() {
		SoundManager.PlaySE("button_on");

		int feedsNum = 0;
		JObject param = new JObject();
		param["base_id"] = targetBaseMonster;
		{
			JArray feeds = new JArray();
			foreach(int fangId in targetFeedsMonsters) {
				if(fangId == -1) {
					continue;//珠変換の場合は0でくる
				}
				feeds.Add(fangId);


				//装備中の仔が魂指定された
				if(Singleton<UserData>.Instance.IsFangEquiped(fangId) ||
					Singleton<UserData>.Instance.IsPVPFangEquiped(fangId) ||
					Singleton<UserData>.Instance.IsFriendFangEquiped(fangId)
				) {
					MonoSingleton<HomeManager>.instance.OpenResultDialog(
						StringManager.T("System:MONSTER_BOX_MERGE_ERROR_TITLE"),
						StringManager.T("System:MONSTER_ALREADY_EQUIP"),
						false);
					return;
				}

				++feedsNum;
			}
			param["merge_ids"] = feeds;
		}

		param["merge_mode"] = _monsterManager.IsLimitBreakMerge ? "limitbreak" : "normal";
		
		// A request with no feeds is refused locally with a dialog.
		if(feedsNum == 0) {
			MonoSingleton<HomeManager>.instance.OpenResultDialog(StringManager.T("System:NO_FANG_SELECTED"),
			                           StringManager.T("System:NO_MATERIAL_FANG_SELECTED"),
			                           false);
			return;
		}

		// Jewel exchange uses its own endpoint and adds the chosen jewel index. merge_mode stays
		// "normal" unless limit break is active.
		string api_name = "fangs/merge";
		if (_monsterManager.IsChangeJewel) {
			api_name = "/fangs/replace_jewel";
			param["pskill_idx"] = _monsterManager.ChangeJewelNo;
		}
		
		if(_monsterManager.IsLimitBreakMerge) {
			//特殊素材・限界突破チェック
			if((int)user.FindFangById(targetFeedsMonsters[0]).LimitBreakItem == 3
			   && user.FindFangById(targetBaseMonster).LimitBreakDollCount >= Configure.GetInt("LimitBreakDollMax", 2)) {
				MonoSingleton<HomeManager>.instance.OpenResultDialog(StringManager.T("System:MATERIAL_LIMIT_OVER_TITLE"),
				                     StringManager.T("System:MATERIAL_LIMIT_OVER"),
				                     false);
				return;
			}

			//限界突破ベース側のチェック
			MonsterFang baseFang = user.FindFangById(targetBaseMonster);
			MonsterFang feedsFang1 = user.FindFangById(targetFeedsMonsters[0]);
			if(!baseFang.LimitBreakReady) {
				MonoSingleton<HomeManager>.instance.OpenResultDialog(StringManager.T("System:CANNOT_LIMITEBREAK_TITLE"),
				                                                     StringManager.T("System:CANNOT_LIMITEBREAK_NO_ENOUGH_LEVEL"),
				                                                     false);
				return;
			}
			if(!baseFang.IsPartner(feedsFang1)) {
				MonoSingleton<HomeManager>.instance.OpenResultDialog(StringManager.T("System:CANNOT_LIMITEBREAK_TITLE"),
				                                                     StringManager.T("System:CANNOT_LIMITEBREAK_NOT_CONDITION"),
				                                                     false);
				return;
			}
		}

		
		MonoAutoSingleton<WebApiManager>.Instance.Request(api_name, param, 
		                      delegate(JToken result) {
			

			// After an exchange, all user data is requested again on top of the local updates
			// below.
			if (_monsterManager.IsChangeJewel) {
				//全データを取り直したいだけ。
				MonoAutoSingleton<WebApiManager>.Instance.GetAll(null, false);
			}

			MonsterFang fang = JsonUtil.Deserialize<MonsterFang>(result["fang"]);
			bool isSkillSuccess = result.GetOrDefault("is_skill_success", false);
			
			// The analytics value is the gold difference, negative when gold was spent.
			int beforeGold = user.Gold;
			user.Gold = (int)result["gold_after"];
			FiveRocksUnity.FiveRocks.TrackEvent("gold", "merge", string.Empty, string.Empty, user.Gold - beforeGold);
			
			float successRate = result.GetOrDefault<float>("success_rate", 1.0f);
			
			
			//寄生素材側も削除、寄生素材側を入れ直し。
			List<MonsterFang> feedsFangs = new List<MonsterFang>();
			// The old base is removed, and each fang the server reports as consumed is looked up
			// before it is removed, so feedsFangs keeps them for analytics. The returned fang is
			// then added in place of the base.
			user.Fangs.RemoveAll(f => f.Id == targetBaseMonster);
			
			int expandFlg = 0;//素材に入ったことがあるか?
			foreach(int feedsId in result["merge_ids"]) {
				feedsFangs.Add(user.FindFangById(feedsId));
				user.Fangs.RemoveAll(f => f.Id == feedsId);
				++expandFlg;
			}
			user.Fangs.Add(fang);


			//追加分素材の反映
			if (result["new_fang"] != null) {
				MonsterFang baseFang2 = JsonUtil.Deserialize<MonsterFang>(result["new_fang"]);
				user.Fangs.Add(baseFang2);
				
			}
			
			
			
			// Scans up to Home.MaxFangSet (default 3) equipment sets of three slots each and
			// replaces any entry with the merged fang's id by the new object. Entries in the
			// current set are mirrored into EquipFangs.
			for (int i = 0; i < Configure.GetInt("Home.MaxFangSet", 3); i++) {
				for (int j = 0; j < 3; j++) {
					if (user.EquipFangSets [i] [j] != null && user.EquipFangSets [i] [j].Id == fang.Id) {
						user.EquipFangSets [i] [j] = fang;
						if (i == user.CurrentEquipFangSet) {
							user.EquipFangs [j] = fang;
						}

					}
				}
			}
			
			labelGold.text = "0";
			labelMultiGold.text = "0G";
			labelMultiSelectNum.text = "0/5";
			labelExp.text = "0";
			labelMultiExp.text = "0";

			
			// Clears every feed slot and its id, so that DecideBaseMonsterByUID and its Reset
			// start from an empty selection.
			for (int i = 0; i < 5; ++i) {
				spriteFeedsMonsters [i].spriteName = string.Empty;
				spriteFeedsMonsters [i].transform.parent.gameObject.GetComponent<UIButton> ().normalSprite =
					spriteFeedsMonsters [i].spriteName;
				spriteFeedsMonsters [i].transform.FindChild ("Sprite(Back)").gameObject.GetComponent<UISprite> ().spriteName =
					string.Empty;				

				spriteFeedsMonsters [i].transform.FindChild ("Sprite(PlusBase)/Label(Plus)").parent.gameObject.SetActive (false);

				
				targetFeedsMonsters [i] = -1;
				spriteFeedsMonsters [i].transform.parent.gameObject.GetComponent<MonsterButtonSimple> ().SetMonster (null);
			}
			_monsterManager.UpdateMonsterList(false);

			// Must run after the owned list has been rewritten, because it looks the new fang up
			// again by id.
			DecideBaseMonsterByUID(fang.Id);
			
			// Sends one analytics event for the base and one per consumed feed.
			FiveRocksUnity.FiveRocks.TrackEvent("fang", "merge_base", fang.CardId.ToString(), feedsFangs.Count.ToString(), 1);
			for (int i = 0; i < feedsFangs.Count; ++i) {
				FiveRocksUnity.FiveRocks.TrackEvent("fang", "merge_lost", feedsFangs[i].CardId.ToString(), string.Empty, -1);
			}
		}, null);

		
	}
	

	
	
	/// <summary>
	/// Empties the first slot that holds uid. Costs are recomputed only when a slot was actually
	/// cleared.
	/// </summary>
	public void Remove(long uid) {
		
		bool isRemove = false;
		for(int i = 0; i < 5; ++i) {
			if(targetFeedsMonsters[i] == uid) {
				spriteFeedsMonsters[i].spriteName = string.Empty;
				spriteFeedsMonsters[i].transform.parent.gameObject.GetComponent<UIButton>().normalSprite = spriteFeedsMonsters[i].spriteName;
				spriteFeedsMonsters[i].transform.FindChild("Sprite(Back)").gameObject.GetComponent<UISprite>().spriteName = string.Empty;
				

				spriteFeedsMonsters[i].transform.FindChild("Sprite(PlusBase)/Label(Plus)").parent.gameObject.SetActive(false);
				
				targetFeedsMonsters[i] = -1;
				spriteFeedsMonsters[i].transform.parent.gameObject.GetComponent<MonsterButtonSimple>().SetMonster(null);
				
				isRemove = true;
				break;
			}
		}	

		if(!isRemove) {return;}

		updateGoldExp();
	}
	
	

	
	
	public int GetBaseMonsterCardId() {
		
		// Returns -1 when no base is chosen; otherwise the base's CardId.
		if(targetBaseMonster < 0) {
			return -1;
		}
		MonsterFang fang = user.FindFangById(targetBaseMonster);
		
		return fang.CardId;
	}
	
	public MonsterFang GetBaseMonsterFang() {
		
		// Returns null when no base is chosen.
		if(targetBaseMonster < 0) {
			return null;
		}
		MonsterFang fang = user.FindFangById(targetBaseMonster);
		
		return fang;
	}

	//珠交換を行います。
	public void DecideChangeEquipedJewel(int target_no) {
		
		// Hides the skill plate, fills the jewel plate from the target_no-th entry (0-based) of
		// the base's custom soul ids, then shows the plate.
		this.plateSkill.SetActive(false);
		int count = 0;
		// If target_no is past the last entry, the loop ends without a match and the plate keeps
		// its previous contents.
		foreach(var soul_id in this.base_fang.CustomSoulIds) {
			if (target_no == count) {
				Master.FangTemplate fangdata = MasterDataManager.Instance.GetFangDataBySoul(soul_id);
				
				this.plateJewel.transform.FindChild ("Label(01_Name)").GetComponent<UILabel> ().text = fangdata.Name;
				
				
				Master.PassiveSkill passive_skill;
				Master.PassiveSkill.Dict.TryGetValue (fangdata.PskillId, out passive_skill);
				
				
				this.plateJewel.transform.FindChild ("Label(02_Dscrpt)").GetComponent<UILabel> ().text = passive_skill.Desc;
				
				UISprite icon = this.plateJewel.transform.FindChild ("Sprite(Icon)").GetComponent<UISprite> ();
				
				// The icon is named from the fang template's Id, unlike the slot icons, which use
				// the owned fang's CardId.
				string imgName = "fang_icon_" + fangdata.Id;
				var imgAtlas = FangIconManager.Instance.GetAtlas (imgName);
				
				if (imgAtlas != null) {
					icon.atlas = imgAtlas;
					icon.spriteName = imgName;
				}
				icon.transform.FindChild("Sprite(Back)").GetComponent<UISprite>().spriteName = 
					FangIconManager.Instance.GetFangBackSpriteName(fangdata.Property,
					                                               fangdata.Rarity);
				
				break;
			}
			++count;
		}
		// The plate is shown whether or not a matching entry was found.
		this.plateJewel.SetActive (true);
	}
}
