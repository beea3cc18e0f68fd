/*
 * Runs the fang merge panel: one base fang plus five feed slots, in a limit-break, jewel-change or
 * ordinary mode read from _fangMenuManager. DecideBaseMonsterByUID resets the panel, shows the
 * base, and preloads or locks slots by mode. UpdateFeedsPanel picks a slot and switches the shared
 * list into a selection mode; DecideFeedMonsterByUID or AddFeedsFang then fill it. Slot ids live
 * in targetFeedsMonsters (-1 empty), and each change ends in updateGoldExp, which prices the merge
 * and gates the start button. StartMonsterMerge checks the feeds, then callMergeAPI posts to the
 * server and updates user.Fangs before the merge animation.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using Newtonsoft.Json.Linq;
using RenriRia.CS;
using System.Linq;

public class FangMergeManager : MonoBehaviour {

	public FangMenuManager _fangMenuManager;

	public GameObject panelMerge;
	public GameObject dialogNoGold;

	public UIButton mergeStart;
	
	public UISprite spriteBaseMonster;
	/// <summary>
	/// Icons for the five feed slots, indexed 0 to 4. Each sprite's parent carries the UIButton and
	/// MonsterButtonSimple that the code updates alongside it, so a slot change must touch all
	/// three to stay consistent.
	/// </summary>
	public UISprite[] spriteFeedsMonsters = new UISprite[5];

	public UISprite baseFangSelectedSprite;
	/// <summary>
	/// Per-slot highlight sprites; Update pulses the one for targetFeedsNo and leaves the others at
	/// alpha 0.
	/// </summary>
	public UISprite[] spriteSelectedSprite = new UISprite[5];

	//単体ベースのとき用
	public UILabel labelGold;
	public UILabel labelExp;
	public UILabel labelHP;
	public UILabel labelAttack;
	public UILabel labelDefense;
	public UILabel labelPlusHP;
	public UILabel labelPlusAttack;
	public UILabel labelPlusDefense;
	public UILabel labelLevel;
	public UILabel labelNextExp;
	public UILabel labelFangSkillName;
	public UILabel labelFangSkillTurn;
	public UILabel labelFangSkillLevel;
	public UILabel labelFangSkillDscrpt;
	public UIProgressBar barExpNext;
	public UITripleProgressBar barSkillExp;

	//複数は数が変わるので自分で計算
	public UILabel labelMultiGold;
	public UILabel labelMultiExp;
    public UILabel labelMultiSelectNum;
	/// <summary>
	/// Copied from mergeInfo.Num in updateGoldExp and shown as "n/5".
	/// </summary>
	int selectNum;

	/// <summary>
	/// Slot index (0 to 4) that the next chosen fang fills. -1 means no slot is being edited;
	/// Update then pulses no feed highlight and UnsetSelectedMonsterMark must not be called.
	/// </summary>
	public int targetFeedsNo = -1;
	/// <summary>
	/// 0 puts a chosen fang into targetFeedsNo. Any other value (1 from OpenFeedsSelectPanelMulti)
	/// makes DecideFeedMonsterByUID toggle the fang out of its slot or into the first free one.
	/// </summary>
	int feedsAddMode = 0;

	/// <summary>
	/// When above 0 at Awake, that fang is selected as base and the feed slots are cleared.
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
	public GameObject plateSkill;
	public GameObject plateJewel;

	/// <summary>
	/// Fang object last passed to DecideBaseMonsterByUID; DecideFeedMonsterByUID and
	/// DecideChangeEquipedJewel read it instead of looking the id up again.
	/// </summary>
	MonsterFang base_fang;

	/// <summary>
	/// Id of the base fang, -1 while none is chosen; updateGoldExp, GetBaseMonsterFang and
	/// GetBaseMonsterCardId return early on it and AddFeedsFang throws.
	/// </summary>
	long targetBaseMonster = -1;
	/// <summary>
	/// Feed ids by slot, -1 for empty. The array starts as zeros and becomes -1 only through Reset,
	/// the auto_base_uid path of Awake or later clears; SetNowFeedMark and
	/// OpenFeedsSelectPanelMulti skip both 0 and -1.
	/// </summary>
	long[] targetFeedsMonsters = new long[5];


	/// <summary>
	/// Filled in DecideBaseMonsterByUID and checked by updateGoldExp: when the count reaches 5, a
	/// slot with a card id here but no chosen feed keeps the start button disabled.
	/// </summary>
	public int[] SozaiKyokuTotsuFang = new int[5]; //0　聖石  1～4素材のfangIDが設定してあったら使用不可

	/// <summary>
	/// Ids preloaded into slots by the limit-break preview; UpdateSelectedFangIds marks these as
	/// not selectable in the list.
	/// </summary>
	long[] ingredientFangsForLimitBreak = new long[5]; // 限界突破の素材

    string message = string.Empty;

    /// <summary>
    /// Captured once at field initialization; other places call Singleton&lt;UserData&gt;.Instance
    /// directly.
    /// </summary>
    UserData user = Singleton<UserData>.Instance;

    string defaultBaseFangBackSpriteName ="fang_icon_back_1r_1";

	public UILabel labelLuck;

    /// <summary>
    /// Phase in radians for the pulsing highlights. 4.712389 is 3π/2, where sin is -1, so (1+sin)/2
    /// starts at alpha 0.
    /// </summary>
    float alphaAmount = 4.712389f;
    /// <summary>
    /// Slot whose highlight Update is currently pulsing; kept apart from targetFeedsNo so the old
    /// slot can be faded out when it changes.
    /// </summary>
    int targetFeedsAlphaNo = 0;

    /// <summary>
    /// Returns the panel to an empty state: start disabled, no base, every slot -1 with the
    /// placeholder sprite, labels and bars blanked, and the cover and plates set for the current
    /// mode. DecideBaseMonsterByUID calls it first, so anything set before that call is lost.
    /// </summary>
    public void Reset()
    {
        this.mergeStart.isEnabled = false;
		targetBaseMonster = -1;
		targetFeedsNo = -1;

		spriteBaseMonster.gameObject.transform.FindChild("Sprite(Back)").gameObject.GetComponent<UISprite>().spriteName = defaultBaseFangBackSpriteName; //白枠に変更しておかないと前回評価の枠が残ってしまう
        for (var i=0; i<5; i++)
        {
			// -1 is the empty marker that GetNextTargetFeedsNo, StartMonsterMerge, Remove and
			// updateGoldExp's checks all test for.
			targetFeedsMonsters[i] = -1;
            spriteFeedsMonsters[i].spriteName = "enemy";

			spriteFeedsMonsters[i].transform.parent.gameObject.GetComponent<UIButton>().normalSprite = spriteFeedsMonsters[i].spriteName;
			spriteFeedsMonsters[i].transform.FindChild("Sprite(Back)").gameObject.GetComponent<UISprite>().spriteName = "enemy";
			spriteFeedsMonsters[i].transform.parent.gameObject.GetComponent<UIButton>().isEnabled = true;
			spriteFeedsMonsters[i].transform.parent.gameObject.GetComponent<UIButton>().normalSprite = "enemy";
			spriteFeedsMonsters[i].transform.parent.gameObject.GetComponent<UIButton>().disabledSprite = "enemy";
			spriteFeedsMonsters[i].transform.FindChild("Sprite(PlusBase)/Label(Plus)").parent.gameObject.SetActive(false);
			spriteFeedsMonsters[i].transform.parent.gameObject.GetComponent<MonsterButtonSimple>().SetMonster(null);
			// Clearing this too keeps UpdateSelectedFangIds from marking a later pick as not
			// selectable.
			ingredientFangsForLimitBreak[i] = -1;

		}
		labelMultiGold.text = "0G";
		labelMultiSelectNum.text = "0/5";
		labelExp.text = "0";
		labelMultiExp.text = "0";

        // Limit break and jewel change both cover the feed slots with limitBreakFeedCover; only
        // jewel change swaps the skill plate for the jewel plate. The multi-add button is hidden
        // in all three branches.
        if (_fangMenuManager.IsLimitBreakMerge)
        {
            limitBreakFeedCover.SetActive(true);
            buttonMultiAddFeeds.SetActive(false);
            plateSkill.SetActive(true);
            plateJewel.SetActive(false);
        }
        else if (_fangMenuManager.IsChangeJewel)
        {
            limitBreakFeedCover.SetActive(true);
            buttonMultiAddFeeds.SetActive(false);
            plateSkill.SetActive(false);
            plateJewel.SetActive(true);
        }
        else
        {
            limitBreakFeedCover.SetActive(false);
            buttonMultiAddFeeds.SetActive(false);
            plateSkill.SetActive(true);
            plateJewel.SetActive(false);
        }

		this.labelNoToppabo.SetActive(false);
		this.labelNoSameCardId.SetActive(false);
		this.labelNoGold.SetActive(false);
		this.labelNeedPair.SetActive(false);
		this.labelNeedJuelbow.SetActive(false);
		this.labelNeedJuelbow2.SetActive(false);

		// A null atlas and empty name blank the base icon until DecideBaseMonsterByUID assigns a
		// new one.
		this.spriteBaseMonster.atlas = null;
		this.spriteBaseMonster.spriteName = string.Empty;

		labelHP.text = string.Empty;
        labelAttack.text = string.Empty;
        labelDefense.text = string.Empty;
        labelPlusHP.text = string.Empty;
        labelPlusAttack.text = string.Empty;
        labelPlusDefense.text = string.Empty;
		labelLuck.text = string.Empty;

        labelLevel.text = string.Empty;
        labelNextExp.text = string.Empty;
        barExpNext.value = 0;

        barSkillExp.value = 0f;
        barSkillExp.value2 = 0f;

        labelFangSkillName.text = string.Empty;
        labelFangSkillLevel.text = string.Empty;
        labelFangSkillTurn.text = string.Empty;
        labelFangSkillDscrpt.text = string.Empty;

        // Update rewrites the base highlight alpha every frame, so this zero holds only until the
        // next frame; the feed highlights stay at 0 while targetFeedsNo is -1.
        this.baseFangSelectedSprite.alpha = 0f;

        foreach(var sprite in this.spriteSelectedSprite)
        {
            sprite.alpha = 0f;
        }
    }

    /// <summary>
    /// Pulses highlights with alpha (1+sin)/2, which stays within 0..1. The phase grows by 2
    /// radians per second, so one full pulse lasts π seconds, about 3.14 s. When the edited slot
    /// changes, the previous slot's highlight is zeroed before the new one starts.
    /// </summary>
    void Update()
    {
        baseFangSelectedSprite.alpha = (1+Mathf.Sin(alphaAmount)) * 0.5f;
        if (targetFeedsNo != -1)
        {
            if (targetFeedsNo != targetFeedsAlphaNo)
            {
                UISprite tmpFeedsSpriteOld = spriteSelectedSprite[targetFeedsAlphaNo];
                tmpFeedsSpriteOld.alpha = 0f;
                targetFeedsAlphaNo = targetFeedsNo;
            }
            UISprite tmpFeedsSprite = spriteSelectedSprite[targetFeedsAlphaNo];
            tmpFeedsSprite.alpha = (1 + Mathf.Sin(alphaAmount)) * 0.5f;
        }
        alphaAmount += Time.deltaTime * 2;
    }

    /// <summary>
    /// The jewel cover is hidden before any base is chosen. In the auto_base_uid path the loop runs
    /// after DecideBaseMonsterByUID and sets every slot back to -1 and the placeholder, replacing
    /// slot icons and ids that the limit-break preview may have placed.
    /// </summary>
    void Awake()
	{
		limitChangeJewelCover.gameObject.SetActive(false);
        //画面をまたいでの限界突破素材にする時に使う
        if (this.auto_base_uid > 0)
        {
            this.DecideBaseMonsterByUID(auto_base_uid);

			targetFeedsNo = -1;
			for (var i=0; i<5; i++) {
				targetFeedsMonsters[i] = -1;
				spriteFeedsMonsters[i].spriteName = "enemy";
				
				spriteFeedsMonsters[i].transform.parent.gameObject.GetComponent<UIButton>().normalSprite = "enemy";
				spriteFeedsMonsters[i].transform.parent.gameObject.GetComponent<UIButton>().disabledSprite = "enemy";
				spriteFeedsMonsters[i].transform.FindChild("Sprite(Back)").gameObject.GetComponent<UISprite>().spriteName = "enemy";
				spriteFeedsMonsters[i].transform.FindChild("Sprite(PlusBase)/Label(Plus)").parent.gameObject.SetActive(false);
				spriteFeedsMonsters[i].transform.parent.gameObject.GetComponent<MonsterButtonSimple>().SetMonster(null);
			}
		}
	}

	/// <summary>
	/// Refreshes cost (which returns at once without a base) and labels the start button by mode:
	/// limit break uses FangUpgrade_Merge, the other two modes FangUpgrade_Material_Start.
	/// </summary>
	void OnEnable()
	{
		this.updateGoldExp();

		bool isLib = _fangMenuManager.IsLimitBreakMerge;

		string key = isLib ? "FangUpgrade_Merge" : "FangUpgrade_Material_Start";
		string txt = I2.Loc.LocalizationManager.GetTranslation(key);
		
		mergeStart.transform.FindChild("Label").gameObject.GetComponent<UILabel>().text = txt;

	}

	/// <summary>
	/// Makes the fang with this id the base. Reset runs first and the panel and this object are
	/// shown. An id of 0 leaves the panel reset and empty; any other id must resolve through
	/// FindFangById, since its fields are read without a null check.
	/// </summary>
	public void DecideBaseMonsterByUID(long uid)
	{
		//初期化
		this.Reset();

		this.panelMerge.gameObject.SetActive(true);
		this.gameObject.SetActive(true);

        // Cleared on every base choice; the limit-break branch sets it again only when
        // LimitBreakCount reaches 5.
        _fangMenuManager.IsKyokugenBreak = false;

        if (uid==0)
        {
            return;
        }

		MonsterFang fang = user.FindFangById(uid);
		base_fang = fang;

        targetBaseMonster = uid;

		#region 基本ステータス
		labelHP.text = string.Empty + fang.Hp;
		labelAttack.text = string.Empty + fang.Attack;
		labelDefense.text = string.Empty + fang.Defense;
        labelPlusHP.text = fang.PlusHp > 0 ? "(+" + fang.PlusHp + ")" : string.Empty;
        labelPlusAttack.text = fang.PlusAttack > 0 ? "(+" + fang.PlusAttack + ")" : string.Empty;
        labelPlusDefense.text = fang.PlusDefense > 0 ? "(+" + fang.PlusDefense + ")" : string.Empty;
		if (this.labelLuck != null) {
			labelLuck.text = string.Empty + fang.Luck;
		}
		#endregion

		#region 経験値
		// At or above max level the level is shown alone inside the colour tags and the bar is
		// full; otherwise "level/max", the exp still needed and ExpRate are shown.
		if (fang.Level >= fang.MaxLevel)
		{
			labelLevel.text = "[FFE600]" + fang.Level + "[FFFFFF]";
			labelNextExp.text = string.Empty;
			barExpNext.value = 1f;
		}
		else
		{
			labelLevel.text = string.Empty + fang.Level + "/" + fang.MaxLevel;
			labelNextExp.text = string.Empty + (fang.ExpNextLevel - fang.Exp);
			barExpNext.value = fang.ExpRate;
		}
		#endregion

		#region スキル
		// Hidden here; updateGoldExp shows it again while the skill can still gain levels.
		barSkillExp.gameObject.SetActive(false);
		if (fang.Skill != null)
		{
			labelFangSkillName.text = fang.Skill.Name;
			labelFangSkillTurn.text = string.Empty + fang.Skill.GetTurn(fang.SkillLevel);
			// At the cap the skill level is shown as LevelMax in the highlight colour instead of
			// the raw SkillLevel.
			if (fang.SkillLevel >= fang.Skill.LevelMax) {
				labelFangSkillLevel.text = "[FFE600]" + fang.Skill.LevelMax + "[FFFFFF]";
			}
			else {
				labelFangSkillLevel.text = string.Empty + fang.SkillLevel;
			}
			labelFangSkillDscrpt.text = fang.Skill.Desc;
		}
		else
		{
			labelFangSkillName.text = string.Empty;
			labelFangSkillLevel.text = string.Empty;
			labelFangSkillTurn.text = string.Empty;
			labelFangSkillDscrpt.text = string.Empty;
		}
		#endregion

		#region アイコン
		{
			// The icon name is "fang_icon_" plus the card id. If FangIconManager has no atlas for
			// it, the sprite keeps the blank atlas and name from Reset, and normalSprite receives
			// that empty name.
			var spriteName = "fang_icon_" + fang.CardId;
			var atlas = MonoImortalSingleton<FangIconManager>.Instance.GetAtlas(spriteName);
			if (atlas != null)
			{
				this.spriteBaseMonster.atlas = atlas;
				this.spriteBaseMonster.spriteName = spriteName;
			}
			this.spriteBaseMonster.gameObject.GetComponent<UIButton>().normalSprite = this.spriteBaseMonster.spriteName;
			spriteBaseMonster.gameObject.transform.FindChild("Sprite(Back)").gameObject.GetComponent<UISprite>().spriteName = MonoImortalSingleton<FangIconManager>.Instance.GetFangBackSpriteName(fang.Property, fang.Rarity);
		}
		#endregion

		limitChangeJewelCover.gameObject.SetActive(false);

		// Hides the icon and the level and not-found labels in single-feed frames ":1" to ":5",
		// and zeroes SozaiKyokuTotsuFang so no slot starts restricted to a card.
		for (var sozai_idx = 0; sozai_idx < 5; sozai_idx++)
		{
			GameObject tMonsterSprite = monsterFeeds.transform.FindChild("Container(FrameSingles)/Sprite(FrameFeedSingle):"+(sozai_idx+1)+"/Sprite(Monster)").gameObject;
			tMonsterSprite.SetActive(false);
			tMonsterSprite.transform.parent.FindChild("Label(Level)").gameObject.SetActive(false);
			tMonsterSprite.transform.parent.FindChild("Label(NotFound)").gameObject.SetActive(false);
			SozaiKyokuTotsuFang[sozai_idx] = 0;
		}

		if (_fangMenuManager.IsLimitBreakMerge)
		{
            // If the result is null or has no NecessaryFangs list, the slots stay as Reset left
            // them.
            MonsterFang.LimitBreakInfo limitBreakValidateResult = MonsterFang.ValidateLimitBreak(fang, user.Fangs);

			if (limitBreakValidateResult != null && limitBreakValidateResult.NecessaryFangs != null)
			{ 
				#region 初期化
				// Covers buttons Monster02 to Monster05: the first CustomFangNum of them are
				// hidden and the rest shown. For example, CustomFangNum 2 hides 02 and 03 and
				// shows 04 and 05.
				for (var sozai_idx = 0; sozai_idx < 4; sozai_idx++)
				{
					GameObject tLimitBreakFeedObject = limitBreakFeedCover.transform.FindChild("Button(Monster0"+(2+sozai_idx)).gameObject;
					if (sozai_idx < limitBreakValidateResult.CustomFangNum)
					{
						//聖石の転生で限界突破なので何もしない
						tLimitBreakFeedObject.SetActive(false);
					}
					else
					{
						tLimitBreakFeedObject.SetActive(true);
					}
				}
				#endregion

               // From 5 upward the kyokugen path runs: as many cover buttons are hidden as
               // NecessaryFangs has entries, and each needed card id is written into
               // SozaiKyokuTotsuFang from index 1, leaving slot 0 free.
               if(limitBreakValidateResult.LimitBreakCount >= 5)
				{
					//極限路の設定
                    _fangMenuManager.IsKyokugenBreak = true;

					for (var sozai_idx = 0; sozai_idx < 4; sozai_idx++)
					{
						GameObject tLimitBreakFeedObject = limitBreakFeedCover.transform.FindChild("Button(Monster0"+(2+sozai_idx)).gameObject;
						if (sozai_idx < limitBreakValidateResult.NecessaryFangs.Count)
						{
							tLimitBreakFeedObject.SetActive(false);
						}
						else
						{
							tLimitBreakFeedObject.SetActive(true);
						}
					}

					// i starts at 1, so the first needed card goes to slot 1 and single frame
					// ":2".
					int i=1;
					foreach (var fang_ in limitBreakValidateResult.NecessaryFangs)
					{
						SozaiKyokuTotsuFang[i] = fang_.CardId;
						var spriteName = "fang_icon_" + fang_.CardId;
						var atlas = MonoImortalSingleton<FangIconManager>.Instance.GetAtlas(spriteName);
						GameObject tMonsterSprite = monsterFeeds.transform.FindChild("Container(FrameSingles)/Sprite(FrameFeedSingle):"+(i+1)+"/Sprite(Monster)").gameObject;
						if (atlas != null)
						{
							tMonsterSprite.GetComponent<UISprite>().atlas = atlas;
							tMonsterSprite.GetComponent<UISprite>().spriteName = spriteName;
						}
						tMonsterSprite.transform.FindChild("Sprite(Back)").gameObject.GetComponent<UISprite>().spriteName = MonoImortalSingleton<FangIconManager>.Instance.GetFangBackSpriteName(fang_.Property, fang_.Rarity);

						// The level label always shows the configured LimitBreakMergeLevel
						// (default 60). NotFound is shown when the player owns no fang of that
						// card id, or owns some but none at or above that level.
						bool is_label_level_need = false;
						List<MonsterFang> tmpFangList = Singleton<UserData>.Instance.FindFangByCardIds(fang_.CardId);
						int justNecessaryLevel = Configure.GetInt("LimitBreakMergeLevel", 60);

						tMonsterSprite.transform.parent.FindChild("Label(Level)").gameObject.GetComponent<UILabel>().text = "要Lv"+justNecessaryLevel;
						tMonsterSprite.transform.parent.FindChild("Label(Level)").gameObject.SetActive(true);
						bool is_label_notfang_need = false;

						if (tmpFangList == null || tmpFangList.Count == 0)
						{
							is_label_notfang_need = true;
						}
						else
						{
							foreach (var tmp_fang in tmpFangList)
							{
								if (tmp_fang != null && tmp_fang.Level >= (int)justNecessaryLevel)
								{
									is_label_level_need = true;
								}
							}
							if (!is_label_level_need)
							{
								is_label_notfang_need = true;
							}
						}
						tMonsterSprite.transform.parent.FindChild("Label(NotFound)").gameObject.SetActive(is_label_notfang_need);
						tMonsterSprite.SetActive(true);
						i++;
					}
				}
				else // 選択箇所を事前表示する処理
				{
					// Ordinary limit break: slots from 1+CustomFangNum onward get each needed
					// fang's icon, back sprite and MonsterButtonSimple. For example, CustomFangNum
					// 1 with two NecessaryFangs fills slots 2 and 3.
					int limit_break_sozai_fang_cnt = 1 + limitBreakValidateResult.CustomFangNum;
					foreach (var fang_ in limitBreakValidateResult.NecessaryFangs)
					{
						SozaiKyokuTotsuFang[limit_break_sozai_fang_cnt] = 0; //通常の限界突破素材は0
						//あらかじめ表示しておくためにこっちにも処理を記述  ベース　と　2～5までの素材　枠　は別処理
						GameObject tLimitBreakFeedObject = monsterFeeds.transform.FindChild("Container(FrameSingles)/Sprite(FrameFeedSingle):"+(limit_break_sozai_fang_cnt+1)+"/Sprite(Monster)").gameObject;
						tLimitBreakFeedObject.SetActive(false);

						var spriteName = "fang_icon_" + fang_.CardId;
						var atlas = MonoImortalSingleton<FangIconManager>.Instance.GetAtlas(spriteName);
						if (atlas != null)
						{
							this.spriteFeedsMonsters[limit_break_sozai_fang_cnt].atlas = atlas;
							this.spriteFeedsMonsters[limit_break_sozai_fang_cnt].spriteName = spriteName;
						}
						this.spriteFeedsMonsters[limit_break_sozai_fang_cnt].transform.parent.gameObject.GetComponent<UIButton>().normalSprite = this.spriteFeedsMonsters[limit_break_sozai_fang_cnt].spriteName;
						this.spriteFeedsMonsters[limit_break_sozai_fang_cnt].transform.parent.gameObject.GetComponent<UIButton>().disabledSprite = this.spriteFeedsMonsters[limit_break_sozai_fang_cnt].spriteName;
						this.spriteFeedsMonsters[limit_break_sozai_fang_cnt].transform.FindChild("Sprite(Back)").gameObject.GetComponent<UISprite>().spriteName = MonoImortalSingleton<FangIconManager>.Instance.GetFangBackSpriteName(fang_.Property, fang_.Rarity);
						this.spriteFeedsMonsters[limit_break_sozai_fang_cnt].transform.parent.gameObject.GetComponent<MonsterButtonSimple>().SetMonster(fang_);

						// Fangs is read by position: the slot index minus CustomFangNum minus 1,
						// so slot 2 with CustomFangNum 1 reads Fangs[0]. An owned match is stored
						// both as the slot's feed and as a limit-break ingredient; without one,
						// the slot button is disabled.
						if (limitBreakValidateResult.Fangs.Count + limitBreakValidateResult.CustomFangNum >= limit_break_sozai_fang_cnt && limitBreakValidateResult.Fangs[limit_break_sozai_fang_cnt - limitBreakValidateResult.CustomFangNum - 1] != null)
						{
							this.targetFeedsMonsters[limit_break_sozai_fang_cnt] = limitBreakValidateResult.Fangs[limit_break_sozai_fang_cnt-limitBreakValidateResult.CustomFangNum-1].Id;
							ingredientFangsForLimitBreak[limit_break_sozai_fang_cnt] = limitBreakValidateResult.Fangs[limit_break_sozai_fang_cnt-limitBreakValidateResult.CustomFangNum-1].Id;
						}
						else
						{
							this.spriteFeedsMonsters[limit_break_sozai_fang_cnt].transform.parent.gameObject.GetComponent<UIButton>().isEnabled = false;
						}

						limit_break_sozai_fang_cnt++;
					}

				}
            }
		}
		else if (_fangMenuManager.IsChangeJewel)
        {
            //2から5までの絵柄はバッテンにして選べなくする
            for(int i = 1; i < 5; i++)
            {
                this.spriteFeedsMonsters[i].transform.parent.gameObject.GetComponent<UIButton>().isEnabled = false;
                this.spriteFeedsMonsters[i].spriteName = "enemy";

                this.spriteFeedsMonsters[i].transform.parent.gameObject.GetComponent<UIButton>().normalSprite = "enemy";
                this.spriteFeedsMonsters[i].transform.parent.gameObject.GetComponent<UIButton>().disabledSprite = "enemy";
                this.spriteFeedsMonsters[i].transform.FindChild("Sprite(Back)").gameObject.GetComponent<UISprite>().spriteName = "enemy";

				limitBreakFeedCover.transform.FindChild("Button(Monster0"+(1+i)).gameObject.SetActive(true);
            }

			//自分を表示
			limitChangeJewelCover.spriteName = "mc_stack_item1012";
		    // Slot 0 stays usable as the jewel source; the cover shows this fixed icon from
		    // MapChipsIconManager, sized to its pixels.
		    limitChangeJewelCover.atlas = MonoImortalSingleton<MapChipsIconManager>.Instance.GetAtlas(limitChangeJewelCover.spriteName);
		    limitChangeJewelCover.MakePixelPerfect();
		    limitChangeJewelCover.gameObject.SetActive(true);
        }
        else
        {
			//共通ボタンあるやーつーを出す
            GameObject[] tmpObjects = new GameObject[4];
            // Ordinary merge re-enables buttons Monster02 to Monster05 under monsterFeeds together
            // with their colliders, so all four can be tapped.
            for (int i = 0; i < 4; i++)
            {
                tmpObjects[i] = monsterFeeds.transform.FindChild("Button(Monster0"+(2+i)).gameObject;
                tmpObjects[i].GetComponent<UIButton>().isEnabled = true;
                tmpObjects[i].GetComponent<BoxCollider>().enabled = true;
            }
        }

        // Runs after the preload so preloaded ids count toward cost and the start-button checks.
        this.updateGoldExp();

        panelMerge.SetActive(true);
	}

	public void OpenPanel()
	{
		SoundManager.PlaySE("button_on");

		this.panelMerge.SetActive(true);
	}

	#region ベースモンスターの操作
	/// <summary>
	/// Returns the shared list to base selection; ignored in jewel-change mode, so the base cannot
	/// be changed from this panel there.
	/// </summary>
	public void BackSelectBaseMonster()
	{
        if (_fangMenuManager.IsChangeJewel)
        {
            return;
        }

		_fangMenuManager.SetMergeBaseMode();
	}
	#endregion

	/// <summary>
	/// Switches to multi-select: feedsAddMode 1 makes each later DecideFeedMonsterByUID toggle a
	/// fang. The list is rebuilt first, so the base mark and each slot with an id above 0 are drawn
	/// on the fresh list as selectable.
	/// </summary>
	public void OpenFeedsSelectPanelMulti()
	{
		feedsAddMode = 1;
		_fangMenuManager.UpdateMonsterList(false);
		_fangMenuManager.SetMergeFeedsMultiMode();

    	if (targetBaseMonster > -1)
		{
			_fangMenuManager.SetBaseMonster(targetBaseMonster);
		}
		for (int i=0; i<5; i++)
		{
			if (targetFeedsMonsters[i]> 0) 
			{
                _fangMenuManager.SetSelectedMonsterMark(i, targetFeedsMonsters[i], true);
			}
		}
	}
	public void SetAddMode(int no)
	{
		feedsAddMode = no;
	}
	#region 素材モンスター
    /// <summary>
    /// The slot index comes from the last two characters of the pressed button's name minus 1, so a
    /// name ending "03" edits slot 2. int.Parse throws if those characters are not digits.
    /// </summary>
    public void OpenFeedsSelectPanel() //一体素材
	{
        string tmpName = UIButton.current.name;
        int no = int.Parse(tmpName.Substring(tmpName.Length -2, 2)) - 1;
        UpdateFeedsPanel(no);
	}
    /// <summary>
    /// Opens selection for one slot and empties it. Slot 0 in jewel change opens jewel selection.
    /// Slot 0, or any slot outside limit break, needs a base; without one targetFeedsNo goes back
    /// to -1 and nothing else changes. Other limit-break slots open either the single card from
    /// SozaiKyokuTotsuFang or the custom soul list.
    /// </summary>
    public void UpdateFeedsPanel(int feedsNo)
    {
		targetFeedsNo = feedsNo;

        if(targetFeedsNo==0 && _fangMenuManager.IsChangeJewel)
        {
			_fangMenuManager.SetMergeFeedChangeJewelMode();
		} else if(targetFeedsNo==0 || !_fangMenuManager.IsLimitBreakMerge) 
		{
			MonsterFang baseMonster = this.GetBaseMonsterFang();
			if (baseMonster != null) {
				_fangMenuManager.SetMergeFeedsMode();
			}
			else {
				targetFeedsNo = -1;
				return;
			}
		}
		else
		{
			if (SozaiKyokuTotsuFang[targetFeedsNo]>0)
			{
                _fangMenuManager.SetMergeFeedOnlyFang(SozaiKyokuTotsuFang[targetFeedsNo]);
			}
			else
			{
                _fangMenuManager.SetMergeFeedCustomSoulMode();
			}
        }

		if (targetBaseMonster > -1)
		{
			_fangMenuManager.SetBaseMonster(targetBaseMonster);
		}

		// Forces single mode so the next pick lands in this slot, even if multi mode was active.
		feedsAddMode = 0;

        //一時的に 選択状態から交換すると重なるので、以前選択してた奴の枠消しておく。
        UnsetSelectedMonsterMark();

		// The old id was unmarked just above; clearing the slot first would lose the id that
		// UnsetSelectedMonsterMark reads.
		spriteFeedsMonsters[targetFeedsNo].spriteName = string.Empty;
		targetFeedsMonsters[targetFeedsNo] = -1;

		spriteFeedsMonsters[targetFeedsNo].transform.parent.gameObject.GetComponent<UIButton>().normalSprite = spriteFeedsMonsters[targetFeedsNo].spriteName;
		spriteFeedsMonsters[targetFeedsNo].gameObject.transform.FindChild("Sprite(Back)").gameObject.GetComponent<UISprite>().spriteName = string.Empty;
		spriteFeedsMonsters[targetFeedsNo].transform.parent.gameObject.GetComponent<MonsterButtonSimple>().SetMonster(null);
		spriteFeedsMonsters[targetFeedsNo].transform.FindChild("Sprite(PlusBase)/Label(Plus)").parent.gameObject.SetActive(false);

        // Re-marks the remaining slots, then refreshes cost and the list order.
        UpdateSelectedFangIds();
		
		this.updateGoldExp();
        _fangMenuManager.UpdateFangListInSortOrder();
     }

    /// <summary>
    /// Reads targetFeedsNo as an index, so it must be 0 to 4 when called.
    /// </summary>
    void UnsetSelectedMonsterMark()
    {
        if (targetFeedsMonsters[targetFeedsNo] > -1)
        {
            //BOXのリストからの枠が残ってるのでそいつを処理する。（結構値が飛ぶので気を付けてね）
            _fangMenuManager.UnsetSelectedMonsterMark(targetFeedsMonsters[targetFeedsNo]);
        }
    }
    /// <summary>
    /// Marks every filled slot in the list; ids from the limit-break preload are passed as not
    /// selectable, so they cannot be toggled there.
    /// </summary>
    void UpdateSelectedFangIds()
    {
        for (int i = 0; i < 5; i++)
        {
            if (targetFeedsMonsters[i] > -1)
            {
                _fangMenuManager.SetSelectedMonsterMark(i, targetFeedsMonsters[i], !ingredientFangsForLimitBreak.Contains(targetFeedsMonsters[i]));
            }
        }
    }




    public void SetFeedsNo(int no)
	{
		//値が飛ぶので必要な時に設定する
		targetFeedsNo = no;
	}
    #endregion


	/// <summary>
	/// Puts a picked fang into the slots. Mode 0 writes it into targetFeedsNo, which must be 0 to
	/// 4. Other modes remove it from the slot already holding it, or place it in the first -1 slot;
	/// with no free slot nothing changes. The uid must resolve, since fang.Id is read at once.
	/// </summary>
	public void DecideFeedMonsterByUID(long uid)
	{
		MonsterFang fang = user.FindFangById(uid);

		if (feedsAddMode == 0)
		{
			targetFeedsMonsters[targetFeedsNo] = fang.Id;

			var spriteName = "fang_icon_" + fang.CardId;
			var atlas = MonoImortalSingleton<FangIconManager>.Instance.GetAtlas(spriteName);
			if (atlas != null)
			{
				spriteFeedsMonsters[targetFeedsNo].atlas = atlas;
				spriteFeedsMonsters[targetFeedsNo].spriteName = spriteName;
			}
			
			spriteFeedsMonsters[targetFeedsNo].transform.parent.gameObject.GetComponent<UIButton>().normalSprite = spriteFeedsMonsters[targetFeedsNo].spriteName;
			spriteFeedsMonsters[targetFeedsNo].transform.FindChild("Sprite(Back)").gameObject.GetComponent<UISprite>().spriteName = MonoImortalSingleton<FangIconManager>.Instance.GetFangBackSpriteName(fang.Property, fang.Rarity);
			spriteFeedsMonsters[targetFeedsNo].transform.parent.gameObject.GetComponent<MonsterButtonSimple>().SetMonster(fang);
            GameObject tGameObject = spriteFeedsMonsters[targetFeedsNo].transform.FindChild("Sprite(PlusBase)/Label(Plus)").gameObject;
			// The badge shows the sum of the plus stats; PlusHp 2, PlusAttack 1 and PlusDefense 0
			// show "+3". A sum of 0 hides it.
			if (fang.PlusHp + fang.PlusAttack + fang.PlusDefense > 0)
			{
                tGameObject.GetComponent<UILabel>().text = "+" + (fang.PlusHp + fang.PlusAttack + fang.PlusDefense);
                tGameObject.transform.parent.gameObject.SetActive(true);
            }
            else
            {
                tGameObject.transform.parent.gameObject.SetActive(false);
            }
		}
		else
		{
            bool is_new_fang_selected = true;
			//既に設定されている配列を探す
			for (int i=0; i<5; i++)
			{
				if (targetFeedsMonsters[i] == fang.Id)
				{
                    _fangMenuManager.UnsetSelectedMonsterMark(uid);

                    targetFeedsMonsters[i] = -1;
					spriteFeedsMonsters[i].spriteName = string.Empty;
					
					spriteFeedsMonsters[i].transform.parent.gameObject.GetComponent<UIButton>().normalSprite = spriteFeedsMonsters[i].spriteName;
					spriteFeedsMonsters[i].gameObject.transform.FindChild("Sprite(Back)").gameObject.GetComponent<UISprite>().spriteName = string.Empty;
					spriteFeedsMonsters[i].transform.parent.gameObject.GetComponent<MonsterButtonSimple>().SetMonster(null);
					spriteFeedsMonsters[i].transform.FindChild("Sprite(PlusBase)/Label(Plus)").parent.gameObject.SetActive(false);
                    is_new_fang_selected = false;
                    break;
				}
            }
            //新規の場合はこっち
            if (is_new_fang_selected)
            {
                for (int i = 0; i < 5; i++)
                {
                    if (targetFeedsMonsters[i] == -1)
                    {
                        _fangMenuManager.SetSelectedMonsterMark(i, uid, true);

                        targetFeedsMonsters[i] = uid;

                        var spriteName = "fang_icon_" + fang.CardId;
                        var atlas = MonoImortalSingleton<FangIconManager>.Instance.GetAtlas(spriteName);
                        if (atlas != null)
                        {
                            spriteFeedsMonsters[i].atlas = atlas;
                            spriteFeedsMonsters[i].spriteName = spriteName;
                        }
                        spriteFeedsMonsters[i].transform.parent.gameObject.GetComponent<UIButton>().normalSprite = spriteFeedsMonsters[i].spriteName;
                        spriteFeedsMonsters[i].transform.FindChild("Sprite(Back)").gameObject.GetComponent<UISprite>().spriteName = MonoImortalSingleton<FangIconManager>.Instance.GetFangBackSpriteName(fang.Property, fang.Rarity);
                        GameObject tGameObject = spriteFeedsMonsters[i].transform.FindChild("Sprite(PlusBase)/Label(Plus)").gameObject;
                        if (fang.PlusHp + fang.PlusAttack + fang.PlusDefense > 0)
                        {
                            tGameObject.GetComponent<UILabel>().text = "+" + (fang.PlusHp + fang.PlusAttack + fang.PlusDefense);
                            tGameObject.transform.parent.gameObject.SetActive(true);
                        }
                        else
                        {
                            tGameObject.transform.parent.gameObject.SetActive(false);
                        }

                        spriteFeedsMonsters[i].transform.parent.gameObject.GetComponent<MonsterButtonSimple>().SetMonster(fang);
                        break;
                    }
                }
            }
        }

		// Only single mode reopens the merge panel; multi mode stays on the list so more fangs can
		// be toggled.
		if (feedsAddMode == 0)
		{
			panelMerge.SetActive(true);
		}

		this.updateGoldExp();

		//チェンジジュエルモードに合わせて再初期化処理
		//自分を子供枠にして、その他は誰もいない状態にする
		if (_fangMenuManager.IsChangeJewel)
        {
            // Repeats the jewel-change layout from DecideBaseMonsterByUID so slots 1 to 4 stay
            // locked and crossed after every pick.
            limitBreakFeedCover.SetActive(true);
            buttonMultiAddFeeds.SetActive(false);

            //2から5までの絵柄はバッテンにして選べなくする
            for(int i = 1; i < 5; i++)
            {
                this.spriteFeedsMonsters[i].transform.parent.gameObject.GetComponent<UIButton>().isEnabled = false;
                this.spriteFeedsMonsters[i].spriteName = "enemy";

                this.spriteFeedsMonsters[i].transform.parent.gameObject.GetComponent<UIButton>().normalSprite = "enemy";
                this.spriteFeedsMonsters[i].transform.parent.gameObject.GetComponent<UIButton>().disabledSprite = "enemy";
                this.spriteFeedsMonsters[i].transform.FindChild("Sprite(Back)").gameObject.GetComponent<UISprite>().spriteName = "enemy";

				limitBreakFeedCover.transform.FindChild("Button(Monster0"+(1+i)).gameObject.SetActive(true);
            }

			//自分を表示
			limitChangeJewelCover.spriteName = "mc_stack_item1012";
		    limitChangeJewelCover.atlas = MonoImortalSingleton<MapChipsIconManager>.Instance.GetAtlas(limitChangeJewelCover.spriteName);
		    limitChangeJewelCover.MakePixelPerfect();
		    limitChangeJewelCover.gameObject.SetActive(true);
        }
		else
		{
			limitChangeJewelCover.gameObject.SetActive(false);
		}

		// The next slot to edit is the first empty one, searching up to CustomFangNum in limit
		// break or up to 4 otherwise; slots [id, -1, -1, -1, -1] give 1. base_fang must already be
		// set here.
		MonsterFang.LimitBreakInfo tLimitBreakResult = MonsterFang.ValidateLimitBreak(base_fang, user.Fangs);
		if (_fangMenuManager.IsLimitBreakMerge)
		{
			targetFeedsNo = GetNextTargetFeedsNo(tLimitBreakResult.CustomFangNum);

		}
		else
		{
			targetFeedsNo = GetNextTargetFeedsNo(4);
		}
	}

	/// <summary>
	/// List tap handler while a base is set. Tapping the base returns to base selection. Tapping a
	/// fang already in a slot reopens that slot through UpdateFeedsPanel, which empties it. Any
	/// other fang clears the current slot's mark, goes into the slots through
	/// DecideFeedMonsterByUID, and then all marks are redrawn.
	/// </summary>
	public void AddFeedsFang(long uid)
	{
        if (this.targetBaseMonster == -1)
        {
            throw new Exception("Base fang should be selected");
        }
        if (uid == this.targetBaseMonster)
        {
			_fangMenuManager.SetMergeBaseMode();
        }
        else if (targetFeedsMonsters.Contains(uid))
        {
            int index = Array.IndexOf(targetFeedsMonsters, uid);
            this.UpdateFeedsPanel(index);
        }
        else
        {
            //一時的に 選択状態から交換すると重なるので、以前選択してた奴の枠消しておく。
            UnsetSelectedMonsterMark();

            this.DecideFeedMonsterByUID(uid);
            UpdateSelectedFangIds();
        }
    }

    /// <summary>
    /// Scans slots 0 to max inclusive, so max must not exceed 4. When all are filled, targetFeedsNo
    /// is returned unchanged.
    /// </summary>
    int GetNextTargetFeedsNo(int max)
    {
        //素材設定可能でまだ設定していない設定可能な欄に設定する
        for (int i = 0; i <= max; i++)
        {
            if (this.targetFeedsMonsters[i] == -1)
            {
                return i;
            }
        }
        return targetFeedsNo; //一番最後を再表示して素材変更するように
    }

	/// <summary>
	/// Prices the current selection and refreshes labels, warnings and the start button; it returns
	/// at once without a base. Every slot id, -1 included, is looked up, and firstFeedFang is the
	/// first lookup that is not null.
	/// </summary>
	void updateGoldExp()
    {
        if (targetBaseMonster == -1)
        {
            return;
        }
		MonsterFang baseFang = user.FindFangById(targetBaseMonster);
        MonsterFang[] feeds = targetFeedsMonsters.Select((fid) => user.FindFangById(fid)).ToArray();

        MonsterFang.MergeInfo mergeInfo = MonsterFang.GetMergeInfo(baseFang, feeds);
        var firstFeedFang = feeds.Where(f => f != null).FirstOrDefault();

		if (_fangMenuManager.IsChangeJewel)
		{
			// Jewel change ignores exp and the per-feed costs: BaseCost comes from
			// ReplaceJewelCost (default 0) and luck and plus costs are zeroed.
			mergeInfo.Exp = 0;
            mergeInfo.BaseCost = Configure.GetInt("ReplaceJewelCost", 0);
            mergeInfo.LuckCost = 0;
			mergeInfo.PlusCost = 0;
        }


        if (_fangMenuManager.IsLimitBreakMerge)
        {
            // Limit break gains no exp, so only the level (or the max-level text) is shown.
            labelNextExp.text = string.Empty;
			if (baseFang.Level >= baseFang.MaxLevel)
			{
				labelLevel.text = StringManager.T("System:FANG_LEVEL_MAX_WITH_LEVEL", baseFang.MaxLevel);
			}
			else
			{
				labelLevel.text = baseFang.Level + "/ " + baseFang.MaxLevel;
			}
        }
        else {
			// Counts MonsterLevel rows whose ExpTotal is at or below the base exp plus the gained
			// exp, starting from -1, and uses the result as the level after the merge; three
			// qualifying rows give 2.
			int exp_total = -1; //Lv1の時点で１経験値入ってるので-1補正
			//素材の合成後にレベルが上がるかどうか？
			foreach( Master.MonsterLevel level in Master.MonsterLevel.List )
			{
				if ( level.ExpTotal <= baseFang.Exp + mergeInfo.Exp )
				{
					++exp_total;
				}
			}
			//レベルの上限を超えた時は上限で計算
			if ( exp_total >= baseFang.MaxLevel ) {
				// Capped at MaxLevel. With gained exp the label shows the overflow: the whole gain
				// if the base is already at max, otherwise the exp beyond List[MaxLevel].ExpTotal.
				exp_total = baseFang.MaxLevel;
				if(mergeInfo.Exp > 0)
				{
					if(baseFang.Level == baseFang.MaxLevel)
					{
						labelNextExp.text = StringManager.T("System:FANG_REST_EXP", mergeInfo.Exp);
			        }
					else
					{
						labelNextExp.text = StringManager.T("System:FANG_REST_EXP", baseFang.Exp + mergeInfo.Exp - Master.MonsterLevel.List[exp_total].ExpTotal);
			        }
				}
				else
				{
					labelNextExp.text = string.Empty;
				}
			}
			else {
				// Below the cap the label shows the current gap to the next level, not the gap
				// after the merge.
				labelNextExp.text = string.Empty + (baseFang.ExpNextLevel - baseFang.Exp);
        	}

			// A projected level above the current one shows the change from the current level to
			// the new one along with the max.
			if ( exp_total > baseFang.Level ) {
				labelLevel.text = StringManager.T("System:FANG_LEVEL_CHANGING", baseFang.Level, exp_total, baseFang.MaxLevel);
			}
			else if( baseFang.Level >= baseFang.MaxLevel )
			{
				labelLevel.text = StringManager.T("System:FANG_LEVEL_MAX_WITH_LEVEL", baseFang.MaxLevel);
			}
			else
			{
				labelLevel.text = baseFang.Level + "/ " + baseFang.MaxLevel;
			}

        }


        // The single-base and multi labels show the same cost and exp, in different formats.
        selectNum = mergeInfo.Num;
        labelGold.text = string.Empty + mergeInfo.TotalCost;
        labelMultiGold.text = string.Empty + mergeInfo.TotalCost + "G";
        labelMultiSelectNum.text = string.Empty + selectNum + "/5";
        labelExp.text = string.Empty + mergeInfo.Exp;
        labelMultiExp.text = string.Empty + mergeInfo.Exp;

		// All warnings are hidden first; each check below may show its own.
		this.labelNoToppabo.SetActive(false);
		this.labelNoSameCardId.SetActive(false);
		this.labelNoGold.SetActive(false);
		this.labelNeedPair.SetActive(false);
		this.labelNeedJuelbow.SetActive(false);
		this.labelNeedJuelbow2.SetActive(false);

		// Start is enabled only when the cost is positive and gold covers it. A cost of 0 disables
		// it without showing the no-gold warning.
		if (mergeInfo.TotalCost > 0 && Singleton<UserData>.Instance.Gold >= mergeInfo.TotalCost)
		{
			this.mergeStart.isEnabled = true;
			this.mergeStart.transform.FindChild("Label").gameObject.GetComponent<UILabel>().alpha = 1f;
		}
		else
		{
			this.mergeStart.isEnabled = false;
			this.mergeStart.transform.FindChild("Label").gameObject.GetComponent<UILabel>().alpha = 0.4f;

			if (mergeInfo.TotalCost > 0)
			{
				this.labelNoGold.SetActive(true);
			}
		}

		// Each limit-break check below can only disable the start button, never re-enable it.
		// Because of that, reordering them does not change whether the merge can start.
		if (_fangMenuManager.IsLimitBreakMerge)
        {
			MonsterFang.LimitBreakInfo tLimitBreakValidResult = MonsterFang.ValidateLimitBreak(baseFang, user.Fangs);
			// Lacking items disables start; the no-limit-break warning is shown only outside the
			// kyokugen path.
			if ((tLimitBreakValidResult.State & MonsterFang.LimitBreakState.NOT_ENOGH_ITEM) > 0)
			{
				this.mergeStart.isEnabled = false;
				if (_fangMenuManager.IsKyokugenBreak)
				{
					this.labelNoToppabo.SetActive(false);
				}
				else
				{
					this.labelNoToppabo.SetActive(true);
				}
				this.mergeStart.transform.FindChild("Label").gameObject.GetComponent<UILabel>().alpha = 0.4f;
			}
			// Without a partner, start is disabled and the same-card warning shown; otherwise the
			// pair notice is shown.
			if ((tLimitBreakValidResult.State & MonsterFang.LimitBreakState.NO_PARTNER) > 0)
			{
                this.mergeStart.isEnabled = false;
                this.labelNoSameCardId.SetActive(true);
                this.mergeStart.transform.FindChild("Label").gameObject.GetComponent<UILabel>().alpha = 0.4f;
            }
			else {
				this.labelNeedPair.SetActive(true);
			}
			// A count of 3 or more shows the first jewel notice and 6 or more, when
			// LimitBreakJewelDouble is on (default true), the second. Each is shown only when
			// items are not lacking.
			if (tLimitBreakValidResult.LimitBreakCount >= 3)
			{
				if ((tLimitBreakValidResult.State & MonsterFang.LimitBreakState.NOT_ENOGH_ITEM) > 0)
				{
					this.labelNeedJuelbow.SetActive(false);
				}
				else {
					this.labelNeedJuelbow.SetActive(true);
				}
			}
			if (Configure.GetBool("LimitBreakJewelDouble", true) && tLimitBreakValidResult.LimitBreakCount >= 6)
			{
				if ((tLimitBreakValidResult.State & MonsterFang.LimitBreakState.NOT_ENOGH_ITEM) > 0)
				{
					this.labelNeedJuelbow2.SetActive(false);
				}
				else {
					this.labelNeedJuelbow2.SetActive(true);
				}
			}

			// From 5 upward both jewel notices end up hidden, and every slot holding a required
			// card id in SozaiKyokuTotsuFang must have a feed before start can stay enabled.
			if (tLimitBreakValidResult.LimitBreakCount >= 5)
			{
				this.labelNeedJuelbow.SetActive(false);
				this.labelNeedJuelbow2.SetActive(false);

				//足りてるかを判定
				for (var sozai_idx=1; sozai_idx<SozaiKyokuTotsuFang.Length; sozai_idx++)
				{
					if (SozaiKyokuTotsuFang[sozai_idx] > 0 && targetFeedsMonsters[sozai_idx] == -1)
					{
						this.mergeStart.isEnabled = false;
						this.mergeStart.transform.FindChild("Label").gameObject.GetComponent<UILabel>().alpha = 0.4f;
					}
				}
			}
			// Limit break also needs slot 1 filled and the first non-null feed to be the base's
			// partner.
			if (!baseFang.IsPartner(firstFeedFang) || targetFeedsMonsters[1]==-1)
			{
				this.mergeStart.isEnabled = false;
                this.mergeStart.transform.FindChild("Label").gameObject.GetComponent<UILabel>().alpha = 0.4f;
			}
		}

		#region スキル化フラ工事
		barSkillExp.gameObject.SetActive(false);
		if (baseFang.Skill != null)
		{
			if (baseFang.SkillLevel >= baseFang.Skill.LevelMax)
			{
				labelFangSkillLevel.text = StringManager.T("System:SKILL_LEVEL_MAX");
			}
			else
			{
				labelFangSkillLevel.text = string.Empty + baseFang.SkillLevel;
				// value is the current skill exp over this level's max and value2 the exp after
				// the merge; the max is floored at 1 so the ratios stay finite. SkillExp 30, gain
				// 20 and max 100 give 0.3 and 0.5.
				var tExpMax = Mathf.Max(baseFang.Skill.GetExpMax(baseFang.SkillLevel), 1);
				barSkillExp.value = ((float)baseFang.SkillExp / tExpMax);
                barSkillExp.value2 = (float)(baseFang.SkillExp + mergeInfo.SkillExp) / tExpMax;
				barSkillExp.gameObject.SetActive(true);
			}
			labelFangSkillDscrpt.text = baseFang.Skill.Desc;
		}
		else
		{
			labelFangSkillName.text = string.Empty;
			labelFangSkillLevel.text = string.Empty;
			labelFangSkillTurn.text = string.Empty;
			labelFangSkillDscrpt.text = string.Empty;
		}
		#endregion
	}

	public void SetBaseFangMark(long uid)
	{
        _fangMenuManager.SetBaseMonster(uid);
	}

	/// <summary>
	/// Redraws the base mark and every slot with an id above 0 in the list, passing selectable for
	/// all of them.
	/// </summary>
	public void SetNowFeedMark(bool selectable = true)
	{
		if (targetBaseMonster > -1)
        {
            _fangMenuManager.SetBaseMonster(targetBaseMonster);
        }
        for (int i = 0; i < 5; i++)
        {
        	if (targetFeedsMonsters[i]> -1 && targetFeedsMonsters[i]> 0) 
        	{
                _fangMenuManager.SetSelectedMonsterMark(i, targetFeedsMonsters[i], selectable);
        	}
        }
	}

    //Called From Submit
	bool isBusy = false;
	/// <summary>
	/// Collects filled slot ids into a JSON array, casting each long id to int. It stops with a
	/// dialog if any feed is equipped in a normal, PVP or friend set, or is protected. If none are
	/// selected it shows a dialog. Any feed with rarity above 3 first asks for confirmation, and
	/// only button 0 proceeds.
	/// </summary>
	public void StartMonsterMerge()
    {
        // Set until the merge finishes or a failure exit resets it, so repeated taps don't send a
        // second request.
        if (this.isBusy) { return; }
        this.isBusy = true;

		SoundManager.PlaySE("button_on");
		int cnt = 0;

        bool is_rare_fang_selected = false;
        JArray ids = new JArray();
		foreach (int feeds in targetFeedsMonsters)
        {
			if (feeds == -1)
			{
				continue;
			}
			ids.Add (feeds);
			if (Singleton<UserData>.Instance.IsFangEquiped(feeds) || Singleton<UserData>.Instance.IsPVPFangEquiped(feeds) || Singleton<UserData>.Instance.IsFriendFangEquiped(feeds) || Singleton<UserData>.Instance.FindFangById(feeds).Protected)
			{
				string Title = StringManager.T("System:MONSTER_BOX_MERGE_ERROR_TITLE");
				string Message = StringManager.T("System:MONSTER_ALREADY_EQUIP");
				if (Singleton<UserData>.Instance.FindFangById (feeds).Protected)
				{
					Title = StringManager.T("System:MONSTER_BOX_MERGE_ERROR_PROTECT_TITLE");
					Message = StringManager.T("System:MONSTER_BOX_MERGE_ERROR_PROTECT");
				}
				MonoSingleton<HomeManager>.instance.OpenResultDialog (Title, Message, false);
                this.isBusy = false;
                return;
			}
            if(Singleton<UserData>.Instance.FindFangById(feeds).Rarity > 3)
            {
                is_rare_fang_selected = true;
            }
			cnt++;
        }
        if (cnt == 0)
        {
            MonoSingleton<HomeManager>.instance.OpenResultDialog(StringManager.T("System:NO_FANG_SELECTED"), StringManager.T("System:NO_MATERIAL_FANG_SELECTED"), false);
            this.isBusy = false;
            return;
        }

        // レア合成時は通知
        if(!is_rare_fang_selected)
        {
            this.callMergeAPI(ids);
            return;
        }
        CommonDialog.Instance.Open2(StringManager.T("System:ARM_SELL_NOTICE_RARITY_TITLE"), StringManager.T("System:FANG_SYNTHESYS_NOTICE_RARITY"), delegate(int n) {
        {
            if (n == 0)
            {
                this.callMergeAPI(ids);
            }
            else
            {
                this.isBusy = false;
            }
        }}, "DEFAULT_YES", "DEFAULT_NO", null);
    }
	/// <summary>
	/// Builds the request with base_id, merge_ids and merge_mode; jewel change switches to the
	/// replace-jewel URL and adds pskill_idx from ChangeJewelNo.
	/// </summary>
	void callMergeAPI(JArray ids)
	{
		JObject o = new JObject();
		o["base_id"] = targetBaseMonster;
		o["merge_ids"] = ids;
        o["merge_mode"] = _fangMenuManager.IsLimitBreakMerge ? "limitbreak" : "normal";

		string targetURL = "fangs/merge";

		if (_fangMenuManager.IsChangeJewel)
		{
			targetURL = "/fangs/replace_jewel";
			o["pskill_idx"] = _fangMenuManager.ChangeJewelNo;
		}
		var base_fang = user.FindFangById(this.targetBaseMonster);
        if (_fangMenuManager.IsLimitBreakMerge)
        {
			// In limit break, the merge is refused when slot 0's fang has LimitBreakItem 3 and the
			// base's LimitBreakDollCount has reached LimitBreakDollMax (default 2), when the base
			// is not LimitBreakReady, or when slot 0's fang is not its partner.
			if (user.FindFangById(targetFeedsMonsters[0]).LimitBreakItem == 3 && user.FindFangById(targetBaseMonster).LimitBreakDollCount >= Configure.GetInt("LimitBreakDollMax", 2))
			{
				MonoSingleton<HomeManager>.instance.OpenResultDialog(StringManager.T("System:MATERIAL_LIMIT_OVER_TITLE"), StringManager.T("System:MATERIAL_LIMIT_OVER"), false);
                this.isBusy = false;
                return;
			}

			MonsterFang feedFang = user.FindFangById(targetFeedsMonsters[0]);
			if (!base_fang.LimitBreakReady)
			{
				MonoSingleton<HomeManager>.instance.OpenResultDialog(StringManager.T("System:CANNOT_LIMITEBREAK_TITLE"), StringManager.T("System:CANNOT_LIMITEBREAK_NO_ENOUGH_LEVEL"), false);
				this.isBusy = false;
				return;
			}
			if (!base_fang.IsPartner(feedFang))
			{
				MonoSingleton<HomeManager>.instance.OpenResultDialog(StringManager.T("System:CANNOT_LIMITEBREAK_TITLE"), StringManager.T("System:CANNOT_LIMITEBREAK_NOT_CONDITION"), false);
				this.isBusy = false;
				return;
			}
		}
        else if (base_fang.Level >= base_fang.MaxLevel && (base_fang.Skill == null || base_fang.SkillLevel >= base_fang.Skill.LevelMax))
        {
            CommonDialog.Instance.Open(StringManager.T("System:FANG_LEVEL_MAX"), StringManager.T("System:FANG_EXP_MAX"), delegate(int n) {
                this.isBusy = false;
                return;
            }, "DEFAULT_CLOSE");
            return;
        }
        //アニメ終了まで不可としたい
        this.mergeStart.isEnabled = false;
        MonoAutoSingleton<WebApiManager>.Instance.Request(targetURL, o, delegate(JToken result) {

			// Jewel change reloads all user data through GetAll before the local update below.
			if (_fangMenuManager.IsChangeJewel)
			{
				MonoAutoSingleton<WebApiManager>.Instance.GetAll(null, false);
			}

			MonsterFang newFang = JsonUtil.Deserialize<MonsterFang>(result["fang"]);
			bool is_skill_success = result.GetOrDefault<bool>("is_skill_success", false);

			int prevGold = user.Gold;
			// Gold is replaced by the server's gold_after value, and the difference from the old
			// gold is sent as the tracked amount.
			user.Gold = (int)result["gold_after"];

            #region フラ工事
			FiveRocksUnity.FiveRocks.TrackEvent("gold", "merge", string.Empty, string.Empty, user.Gold - prevGold);
            #endregion

			float successRate = result.GetOrDefault<float>("success_rate", 1f);

			List<MonsterFang> mergedFangs = new List<MonsterFang>();
			// Read before the removal so the animation receives the pre-merge base.
			var baseFang = user.FindFangById(targetBaseMonster);
			user.Fangs.RemoveAll(f => f.Id == targetBaseMonster);

            int feedCnt = 0;
			// Each consumed fang is looked up before it is removed, so mergedFangs keeps the
			// objects for the animation and tracking.
			foreach (JToken fid in result["merge_ids"])
            {
                int id = (int)fid;
                mergedFangs.Add(user.FindFangById(id));
				user.Fangs.RemoveAll(f => f.Id == id);
                feedCnt++;
            }
			// The returned fang is added after the base was removed, and new_fang is added too
			// when the reply has one.
			user.Fangs.Add(newFang);
            if (result["new_fang"] != null)
            {
                var f = JsonUtil.Deserialize<MonsterFang>(result["new_fang"]);
                user.Fangs.Add(f);
            }

			//新しく作り直したFangに入れ替える処理
			for (int i = 0; i < Configure.GetInt("Home.MaxFangSet", 3); ++i) {
				for (int j = 0; j < 3; ++j) {
					if (user.EquipFangSets [i] [j] != null && user.EquipFangSets [i] [j].Id == newFang.Id) {
						user.EquipFangSets [i] [j] = newFang;
						if (i == user.CurrentEquipFangSet) { user.EquipFangs [j] = newFang; }
					}
				}
			}

            // Tells subscribers that the user's data has changed.
            user.OnChange.OnNext(UniRx.Unit.Default);

			// After the animation the slots and labels are cleared and the list rebuilt. Limit
			// break then returns to base selection; otherwise the new fang becomes the base and
			// slot 0 is opened. isBusy clears only at the end.
			MonoSingleton<HomeManager>.instance.makeMergePlay(baseFang, newFang, mergedFangs, successRate, _fangMenuManager.IsLimitBreakMerge, is_skill_success, delegate {

				labelGold.text = "0";
                labelMultiGold.text = "0G";
                labelMultiSelectNum.text = "0/5";
                labelExp.text = "0";
                labelMultiExp.text = "0";

                for (int i = 0; i < 5; i++)
				{
					spriteFeedsMonsters[i].spriteName = string.Empty;
					spriteFeedsMonsters[i].transform.parent.gameObject.GetComponent<UIButton>().normalSprite = spriteFeedsMonsters[i].spriteName;
					spriteFeedsMonsters[i].transform.FindChild("Sprite(Back)").gameObject.GetComponent<UISprite>().spriteName = string.Empty;
					spriteFeedsMonsters[i].transform.FindChild("Sprite(PlusBase)/Label(Plus)").parent.gameObject.SetActive(false);
                    targetFeedsMonsters[i] = -1;
					spriteFeedsMonsters[i].transform.parent.gameObject.GetComponent<MonsterButtonSimple>().SetMonster(null);
				}
                //ここはリストのリセット処理
                _fangMenuManager.UpdateMonsterList(false);

				if ( _fangMenuManager.IsLimitBreakMerge )
				{
					BackSelectBaseMonster();
				}
				else
				{
					this.DecideBaseMonsterByUID(newFang.Id);
					this.UpdateFeedsPanel(0);
				}

				FiveRocksUnity.FiveRocks.TrackEvent("fang", "merge_base", newFang.CardId.ToString(), mergedFangs.Count.ToString(), 1);

                for (int i = 0; i < mergedFangs.Count; i++)
                {
                    FiveRocksUnity.FiveRocks.TrackEvent("fang", "merge_lost", mergedFangs[i].CardId.ToString(), string.Empty, -1);
                }

                this.isBusy = false;
            });

        });
	}

	/// <summary>
	/// Clears the first slot holding uid: sprites, badge and id. Its MonsterButtonSimple and list
	/// mark are left as they are. Cost is refreshed only when a slot was cleared.
	/// </summary>
	public void Remove(long uid)
	{
		bool flg = false;
		for (int i=0; i <5; i++) {
			if (targetFeedsMonsters[i] == uid) {
				spriteFeedsMonsters[i].spriteName = string.Empty;
				spriteFeedsMonsters[i].transform.parent.gameObject.GetComponent<UIButton>().normalSprite = spriteFeedsMonsters[i].spriteName;
				spriteFeedsMonsters[i].transform.FindChild("Sprite(Back)").gameObject.GetComponent<UISprite>().spriteName = string.Empty;
				spriteFeedsMonsters[i].transform.FindChild("Sprite(PlusBase)/Label(Plus)").parent.gameObject.SetActive(false);
				targetFeedsMonsters[i] = -1;
                flg = true;
				break;
			}
		}

        if (!flg)
        {
            return;
        }

		this.updateGoldExp();
	}

	/// <summary>
	/// Returns -1 when no base is chosen.
	/// </summary>
	public int GetBaseMonsterCardId() {
		if (targetBaseMonster < 0) {
			return -1;
		}
		MonsterFang baseFang = user.FindFangById(targetBaseMonster);
		return baseFang.CardId;
	}

	public MonsterFang GetBaseMonsterFang() {
		if (targetBaseMonster < 0) {
			return null;
		}
		MonsterFang baseFang = user.FindFangById(targetBaseMonster);
		return baseFang;
	}

	/// <summary>
	/// Fills the jewel plate with the name, passive-skill description and icon for entry target_no
	/// (0-based) of base_fang.CustomSoulIds. The icon is named from the template Id rather than a
	/// card id. An index past the list changes no text but the plate is still shown.
	/// </summary>
	public void DecideChangeEquipedJewel(int target_no)
	{
		plateSkill.SetActive(false);

		int i = 0;
		foreach (int custom_soul_id in base_fang.CustomSoulIds)
		{
			if (target_no == i)
			{
				Master.FangTemplate tmpFangTemplate = MasterDataManager.Instance.GetFangDataBySoul(custom_soul_id);
				plateJewel.transform.FindChild("Label(01_Name)").gameObject.GetComponent<UILabel>().text = tmpFangTemplate.Name;
				Master.PassiveSkill tmpPassiveSkill;
				Master.PassiveSkill.Dict.TryGetValue(tmpFangTemplate.PskillId, out tmpPassiveSkill);
				plateJewel.transform.FindChild("Label(02_Dscrpt)").gameObject.GetComponent<UILabel>().text = tmpPassiveSkill.Desc;

				UISprite tUISprite = plateJewel.transform.FindChild("Sprite(Icon)").gameObject.GetComponent<UISprite>();
				var spriteName = "fang_icon_" + tmpFangTemplate.Id;
				var atlas = MonoImortalSingleton<FangIconManager>.Instance.GetAtlas(spriteName);
				if (atlas != null)
				{
					tUISprite.atlas = atlas;
					tUISprite.spriteName = spriteName;
				}
				tUISprite.transform.FindChild("Sprite(Back)").gameObject.GetComponent<UISprite>().spriteName = MonoImortalSingleton<FangIconManager>.Instance.GetFangBackSpriteName(tmpFangTemplate.Property, tmpFangTemplate.Rarity);

				break;
			}
			i++;
		}
		plateJewel.SetActive(true);
	}

}
