/*
 * Shows one of the user's equipped fang sets, selected by equipNo, as a row of slots, and lets the
 * player fill, swap, remove or auto-pick the fangs in it. updateIcon is the hub: it reads
 * UserData.EquipFangSets[equipNo], fills each slot's widgets, copies each fang's stats into
 * FangSet, then calcTotalCost sums them into the total labels. OpenSubMenu takes the tapped slot
 * from the button name into targetEquipNo. ChangeFang or GoFangSelect then hand the fang menu a
 * cost budget, and DecideEquipMonsterByUID writes the chosen fang back and moves the target to the
 * next empty slot. Dialog mode turns the screen into a read-only view that adds armament bonuses,
 * and unequip mode makes the next slot action remove a fang.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Linq;

// fangのステータス表示用クラス
[System.Serializable]
public class MonsterEquipManagerFang {
	
	// 表示部品群
	public GameObject fangObject;
	public UISprite spriteMonster;
	public UISprite spriteFangSkill;
	public UISprite spriteFang;
	public UILabel labelMonsterName;
	public UILabel labelMonsterLevel;
	public UILabel labelMonsterHP;
	public UILabel labelMonsterAttack;
	public UILabel labelMonsterDefense;
	public UILabel labelMonsterCost;
	public UILabel labelMonsterBrave;
	public GameObject iconAttackUp;
	public GameObject iconDefenseUp;
}

// ファングを装備する画面
public class MonsterEquipManager : MonoBehaviour {
	
	/// <summary>
	/// Index into UserData.EquipFangSets of the set shown here; SetEquipNo changes it and labels it
	/// one-based.
	/// </summary>
	public int equipNo;
	
	public GameObject panelBelt;
	/// <summary>
	/// One entry per displayed slot. Its length sizes FangSet in Awake and bounds the updateIcon
	/// loop, so the equip set list must hold at least that many entries.
	/// </summary>
	public MonsterEquipManagerFang[] objectData;
	
	// 表示内容
	public UILabel labelCost;
	public UILabel labelBrave;
	public UILabel labelAdjustHP;
	public UILabel labelAdjustAttack;
	public UILabel labelAdjustDefense;
	public GameObject objectStatus;
	
	// ダイアログ化した時の部品
	public GameObject plateForDialog;
	public GameObject plateForEquip;
	
	// ファングのステータス計算
	private class FangSet {
		/// <summary>
		/// Stats of one slot, copied from the equipped fang so totals can be recomputed without
		/// reading UserData again.
		/// </summary>
		private struct Value {
			public int cost;
			public int brave;
			public int maxhp;
			public int attack;
			public int defense;
		};
		/// <summary>
		/// Stored zero-based, while every public method of FangSet takes a one-based slot number.
		/// </summary>
		private Value[] fangs;
		
		public FangSet (int num) {
			fangs = new Value[num];
			ClearTotal ();
		}
		/// <summary>
		/// These totals are only current after CalcTotal; ClearTotal and the constructor zero them.
		/// </summary>
		public int totalCost { get; private set; }
		public int totalBrave { get; private set; }
		public int adjustMaxHP { get; private set; }
		public int adjustAttack { get; private set; }
		public int adjustDefense { get; private set; }
		public void ClearTotal () {
			totalCost = 0;
			totalBrave = 0;
			adjustMaxHP = 0;
			adjustAttack = 0;
			adjustDefense = 0;
		}
		/// <summary>
		/// Numbers outside 1..Length are ignored; with three slots, no=3 writes fangs[2], while
		/// no=0 or no=4 does nothing.
		/// </summary>
		public void Set (int no, int cost, int brave, int maxhp, int attack, int defense) {
			if (no < 1 || fangs.Length < no) {
				return;
			}
			no --;
			fangs[no].cost = cost;
			fangs[no].brave = brave;
			fangs[no].maxhp = maxhp;
			fangs[no].attack = attack;
			fangs[no].defense = defense;
		}
		/// <summary>
		/// Zeroing the slot makes it add nothing to the totals and makes Cost return 0, which the
		/// screen reads as an empty slot.
		/// </summary>
		public void Clear (int no) {
			Set (no, 0, 0, 0, 0, 0);
		}
		/// <summary>
		/// Recomputes the totals from scratch rather than adjusting them, so calling it twice is
		/// harmless; slot costs 5, 0 and 8 give totalCost 13.
		/// </summary>
		public void CalcTotal () {
			ClearTotal ();
			for (int i = 0; i < fangs.Length; i++) {
				totalCost += fangs[i].cost;
				totalBrave += fangs[i].brave;
				adjustMaxHP += fangs[i].maxhp;
				adjustAttack += fangs[i].attack;
				adjustDefense += fangs[i].defense;
			}
		}
		/// <summary>
		/// Returns 0 for an out-of-range number, the same as for an empty slot.
		/// </summary>
		public int Cost (int no) {
			if (no < 1 || fangs.Length < no) {
				return 0;
			}
			return fangs[no - 1].cost;
		}
	};
	
	/// <summary>
	/// Mirrors the shown set, but only as of the last updateIcon, since setMonsterParam and
	/// unsetMonsterParam fill it there.
	/// </summary>
	FangSet fangSet;
	
	// ダイアログモードか
	private bool is_dialog_mode = false;
	
	// ダイアログモードに
	public void SetDialogMode () {
		// In dialog mode, slot taps open details, GoFangSelect and CloseSubMenu do nothing, and
		// armament bonuses are shown.
		is_dialog_mode = true;
		// パラメーター表示を切る
		objectStatus.SetActive (false);
		// ダイアログ用の部品を出す
		if (plateForDialog != null) {
			plateForDialog.SetActive (true);
		}
		// 編集用の部品を切る
		if (plateForEquip != null) {
			plateForEquip.SetActive (false);
		}
		// Redrawn because the attack/defense-up icons and the totals depend on is_dialog_mode.
		updateIcon ();
		
	}
	
	// 編集モードに
	public void SetEquipMode () {
		is_dialog_mode = false;
		objectStatus.SetActive (true);
		// ダイアログ用の部品を切る
		if (plateForDialog != null) {
			plateForDialog.SetActive (false);
		}
		// 編集ボタンを出す
		if (plateForEquip != null) {
			plateForEquip.SetActive (true);
		}
		updateIcon ();
	}
	
	private UserData user = RenriRia.CS.Singleton<UserData>.Instance;
	
	/// <summary>
	/// Unity runs Awake before OnEnable, so fangSet exists before OnEnable's updateIcon fills it.
	/// </summary>
	void Awake() {
		// fangSetは装備中の3枠分のセット
		fangSet = new FangSet (objectData.Count ());
		
	}
	
	void OnEnable() {
		updateIcon ();
	}
	
	// ファング選択画面へ
	public void GoFangSelect() {
		// In unequip mode a press on a filled slot removes its fang and leaves the mode. A press
		// on an empty slot keeps the mode on and opens nothing.
		if (is_dialog_mode) {
			return;
		}
		if (is_unequip_mode) {
			// 存在チェック
			if (fangSet.Cost (targetEquipNo) > 0) {
				is_unequip_mode = false;
				labelGuideUnequip.SetActive (false);
				// はずすだけ
				UnequipMonster ();
			}
			return;
		}
		//player sound
		SoundManager.PlaySE("button_on");
		
		// Passes the remaining cost budget so the fang menu can limit choices, computed as in
		// GetCurrentLimitCost.
		MonoSingleton<HomeManager>.Instance._fangMenuManager.limit_cost = GetCurrentLimitCost ();
		MonoSingleton<HomeManager>.Instance._fangMenuManager.SetUpEquipMode(false);
	}
	
	public int GetCurrentLimitCost() {
		// Budget for replacing the target slot: the cap minus what the other slots cost. With
		// CostMax 30, a total of 20 and a target slot costing 8, this gives 30 - (20 - 8) = 18.
		return user.CostMax - (fangSet.totalCost - fangSet.Cost (targetEquipNo));
	}
	
	/// <summary>
	/// One-based slot number; set by OpenSubMenu and advanced after each equip.
	/// </summary>
	int targetEquipNo = 1;
	
	// ファングが選択された(ファング、もしくは追加ボタンが押された)
	public void DecideEquipMonsterByUID (long uid) {
		// 装備(ピッ)
		SoundManager.PlaySE("equipItem");
		
		// Restores the slot row that ChangeFang hid before opening the fang menu.
		panelBelt.SetActive(true);
		panelBelt.GetComponent<UIPanel>().alpha = 1.0f;
		UserData user = RenriRia.CS.Singleton<UserData>.Instance;
		
		// アイディを元に所持ファング検索
		MonsterFang fang = user.FindFangById(uid);
		
		// 装備して更新
		RenriRia.CS.Singleton<UserData>.Instance.UpdateEquipFangSet(
			equipNo,
			targetEquipNo - 1,
			fang);
		
		// 表示を更新
		updateIcon ();
		
		// 次の空き枠を対象にする
		targetEquipNo = GetNextTargetEquipNo ();
	}
	
	/// <summary>
	/// Runs after updateIcon has refreshed fangSet, so it sees the new fang. With slot costs 5, 0
	/// and 7 it returns 2; when all slots are filled the target stays the same.
	/// </summary>
	private int GetNextTargetEquipNo () {
		for (int i = 0; i < 3; i ++) {
			if (fangSet.Cost (i + 1) == 0) {
				return i + 1;
			}
		}
		return targetEquipNo;
	}
	
	// 選択をやめて戻る
	public void BackEquipMonster () {
		panelBelt.SetActive(true);
		// 戻ったけど表示を更新
		updateIcon ();
	}
	
	// 装備解除
	public void UnequipMonster () {
		//player sound
		SoundManager.PlaySE("button_on");
		
		panelBelt.SetActive(true);
		// Clears the slot by writing null straight into the shared list, then redraws so fangSet
		// and the totals follow.
		RenriRia.CS.Singleton<UserData>.Instance.EquipFangSets[equipNo][targetEquipNo - 1]
			= null;
		updateIcon ();
		
	}
	
	public GameObject buttonStart;
	
	private bool is_unequip_mode = false;
	public GameObject buttonUnequip;
	public GameObject labelGuideUnequip;
	
	/// <summary>
	/// The mode stays on until GoFangSelect is called on a filled slot.
	/// </summary>
	public void SetUnequipMode () {
		//player sound
		SoundManager.PlaySE("button_on");
		
		// 装備解除モード
		is_unequip_mode = true;
		buttonUnequip.SetActive (false);
		labelGuideUnequip.SetActive (true);
	}
	
	/// <summary>
	/// Redraws every slot from UserData and then recomputes the totals; all other actions call it
	/// after changing the set.
	/// </summary>
	public void updateIcon() {
		// 表示を更新
		panelBelt.GetComponent<UIPanel>().alpha = 1.0f;
		
		List<List<MonsterFang>> sets = RenriRia.CS.Singleton<UserData>.Instance.EquipFangSets;
		
		// 3個表示確定
		for (int i = 0; i < objectData.Count(); i ++) {
			// Each pass starts from a blank sprite and button image, so a slot whose atlas lookup
			// fails shows nothing instead of a stale icon.
			objectData[i].spriteMonster.spriteName = string.Empty;
			objectData[i].spriteMonster.transform.parent.gameObject.GetComponent<UIButton>().normalSprite = objectData[i].spriteMonster.spriteName;
			if (objectData[i].iconAttackUp != null) {
				objectData[i].iconAttackUp.SetActive(false);
				objectData[i].iconDefenseUp.SetActive(false);
			}
			
			MonsterFang fang = sets[equipNo][i];
			
			if (fang != null) {
				objectData[i].spriteMonster.transform.localScale = Vector3.one;
				// The atlas is looked up by "fang_icon_" plus the card id; if no atlas is found,
				// the sprite name stays empty.
				string fang_icon = "fang_icon_" + fang.CardId;
				UIAtlas icon = MonoImortalSingleton<FangIconManager>.Instance.GetAtlas (fang_icon);
				if (icon != null) {
					objectData[i].spriteMonster.atlas = icon;
					objectData[i].spriteMonster.spriteName = fang_icon;
				}
				
				
				objectData[i].spriteMonster.transform.FindChild("Sprite(Back)").gameObject.GetComponent<UISprite>().spriteName
					= MonoImortalSingleton<FangIconManager>.Instance.GetFangBackSpriteName (fang.Property, fang.Rarity);
				
				// スキルの台
				objectData[i].spriteFangSkill.atlas = objectData[i].spriteMonster.atlas;
				// The skill plate reuses the monster's atlas and sprite.
				objectData[i].spriteFangSkill.spriteName = objectData[i].spriteMonster.spriteName;
				objectData[i].spriteFangSkill.transform.FindChild("Sprite(Back)").gameObject.GetComponent<UISprite>().spriteName
					= MonoImortalSingleton<FangIconManager>.Instance.GetFangBackSpriteName (fang.Property, fang.Rarity);
				
				objectData[i].spriteFang.spriteName = getFangKindName(fang.Property);
				
				// Takes the one-based slot number and loads this fang's stats into fangSet.
				setMonsterParam(i + 1);
				
				objectData[i].spriteMonster.transform.parent.gameObject.GetComponent<MonsterButtonSimple>().SetMonster(fang);
				// Only in dialog mode, and only when the fang's property equals the property of
				// the current attack armament (index 0) or defense armament (index 1).
				if (objectData[i].iconAttackUp != null && is_dialog_mode) {
					
					UserArmament user_arms = RenriRia.CS.Singleton<UserData>.Instance.UserArms;
					Armament arm_attack = user_arms.GetCurrentArmamentSet()[0];
					Armament arm_defense = user_arms.GetCurrentArmamentSet()[1];
					if (arm_attack != null && fang.Property == arm_attack.Property) {
						objectData[i].iconAttackUp.SetActive(true);
					}
					if (arm_defense != null && fang.Property == arm_defense.Property) {
						objectData[i].iconDefenseUp.SetActive(true);
					}
				}
			}
			else {
				// Empty slots are hidden by scaling the sprite to zero; the filled branch scales
				// it back to one.
				objectData[i].spriteMonster.transform.localScale = Vector3.zero;
				
				// スキルの台
				objectData[i].spriteFangSkill.spriteName = objectData[i].spriteMonster.spriteName;
				objectData[i].spriteFangSkill.transform.FindChild("Sprite(Back)").gameObject.GetComponent<UISprite>().spriteName = "";
				
				objectData[i].spriteFang.spriteName = string.Empty;
				
				unsetMonsterParam(i + 1);
				
				objectData[i].spriteMonster.transform.parent.gameObject.GetComponent<MonsterButtonSimple>().SetMonster(null);
			}
		}
		
		// トータルは3個で１つ
		calcTotalCost();
	}
	
	
	/// <summary>
	/// Maps a property string to its base sprite; any other value gives an empty name, so no base
	/// is drawn.
	/// </summary>
	string getFangKindName(string property) {
		switch (property)
		{
		case "NONE":
			return "fang_base_none";
		case "FIRE":
			return "fang_base_red";
		case "WATER":
			return "fang_base_blue";
		case "TREE":
			return "fang_base_green";
		case "LIGHT":
			return "fang_base_light";
		case "DARK":
			return "fang_base_dark";
		}
		return string.Empty;
	}
	
	/// <summary>
	/// Does nothing for a null fang; updateIcon only calls it for filled slots.
	/// </summary>
	private void setMonsterParam(int fang_no) {
		int index = fang_no - 1;
		
		MonsterFang fang = RenriRia.CS.Singleton<UserData>.Instance.EquipFangSets[equipNo][index];
		if (fang != null) {
			fangSet.Set (fang_no,
				fang.Cost,
				fang.BraveGuage,
				fang.Hp,
				fang.Attack,
				fang.Defense);
			
			objectData[index].fangObject.SetActive(true);
			objectData[index].labelMonsterName.text = fang.Name;
			objectData[index].labelMonsterLevel.text = fang.Level.ToString();
			objectData[index].labelMonsterHP.text = fang.Hp.ToString();
			objectData[index].labelMonsterAttack.text = fang.Attack.ToString();
			objectData[index].labelMonsterDefense.text = fang.Defense.ToString();
			objectData[index].labelMonsterCost.text = fang.Cost.ToString();
			objectData[index].labelMonsterBrave.text = fang.BraveGuage.ToString();
		}
	}
	
	/// <summary>
	/// Zeroes the slot in fangSet so that CalcTotal and the empty-slot checks both treat it as
	/// empty.
	/// </summary>
	private void unsetMonsterParam(int fang_no) {
		fangSet.Clear (fang_no);
		
		int index = fang_no - 1;
		
		objectData[index].fangObject.SetActive(false);
		
		objectData[index].labelMonsterName.text = string.Empty;
		objectData[index].labelMonsterLevel.text = string.Empty;
		objectData[index].labelMonsterHP.text = string.Empty;
		objectData[index].labelMonsterAttack.text = string.Empty;
		objectData[index].labelMonsterDefense.text = string.Empty;
		objectData[index].labelMonsterCost.text = string.Empty;
		objectData[index].labelMonsterBrave.text = string.Empty;
	}
	
	/// <summary>
	/// Armament stats are added only in dialog mode. Fangs totalling attack 120 plus an attack
	/// armament with 30 show 150 there and 120 in equip mode. The cost label reads "total/max",
	/// with the max prefixed by an NGUI colour tag while IsRyujinFesta is true.
	/// </summary>
	private void calcTotalCost()
	{
		fangSet.CalcTotal ();
		UserArmament user_arms = RenriRia.CS.Singleton<UserData>.Instance.UserArms;
		Armament arm_attack = user_arms.GetCurrentArmamentSet()[0];
		Armament arm_defense = user_arms.GetCurrentArmamentSet()[1];
		
		int display_adj_attack = fangSet.adjustAttack;
		if (is_dialog_mode && arm_attack != null) {
			display_adj_attack += arm_attack.Attack;
		}
		int display_adj_defence = fangSet.adjustDefense;
		if (is_dialog_mode && arm_defense != null) {
			display_adj_defence += arm_defense.Defense;
		}
		
		// トータルコスト
		labelCost.text = string.Empty + fangSet.totalCost
			+ "/" + (user.IsRyujinFesta() ? "[FFFF00]" : string.Empty) + user.CostMax;
		
		// マックスブレイブ
		labelBrave.text = string.Empty + fangSet.totalBrave;
		
		// HP補正
		labelAdjustHP.text = string.Empty + fangSet.adjustMaxHP;
		
		// アタック補正
		labelAdjustAttack.text = string.Empty + display_adj_attack;
		
		// ディフェンス補正
		labelAdjustDefense.text = string.Empty + display_adj_defence;
	}
	
	public GameObject dialogSubMenu;
	
	public UILabel labelSetNo;
	/// <summary>
	/// The label is one-based, so set 0 shows as "No.1".
	/// </summary>
	public void SetEquipNo (int no) {
		equipNo = no;
		labelSetNo.text = "No." + (no + 1);
	}
	
	public void OpenSubMenu() {
		string name = UIButton.current.name;
		// The slot number is the last two characters of the tapped button's name, for example a
		// name ending in "02" gives 2. int.Parse throws if those characters are not digits.
		targetEquipNo = int.Parse (name.Substring (name.Length - 2, 2));
		
		if (is_dialog_mode) {
			// 詳細表示
			OpenDetail ();
			return;
		}
		
		
		// An empty slot has no fang to remove, so it goes straight to the change screen.
		if (fangSet.Cost (targetEquipNo) == 0) {
			// 空いていたら直接入れ替え画面
			ChangeFang ();
			
		}
		else {
			// サブメニュー表示
			//player sound
			SoundManager.PlaySE("button_on");
			
			dialogSubMenu.SetActive (true);
		}
	}
	
	public void CloseSubMenu() {
		if (is_dialog_mode) {
			return;
		}
		//player sound
		SoundManager.PlaySE("button_on");
		
		dialogSubMenu.SetActive (false);
	}
	
	/// <summary>
	/// Overwrites all three slots, including nulls when fewer than three fangs fit the cost cap.
	/// </summary>
	public void AutoChangeFang(int areaId, int stackItemId, FangEquipAutoMode mode=FangEquipAutoMode.Strongest) {
		SoundManager.PlaySE("button_on");
		panelBelt.SetActive (true);
		List<MonsterFang> equips = CalcAutoChangeFang(areaId, stackItemId, mode);
		for (int i=0; i<3; i++) {
			RenriRia.CS.Singleton<UserData>.Instance.UpdateEquipFangSet(equipNo, i, equips[i]);
		}
		updateIcon ();
	}
	
	private List<MonsterFang> CalcAutoChangeFang(int areaId, int stackItemId, FangEquipAutoMode mode) {
		int wt = RenriRia.CS.Singleton<UserData>.Instance.Fangs.Count;

		List<FangParam> wbuf = new List<FangParam> ();
		foreach (MonsterFang p in RenriRia.CS.Singleton<UserData>.Instance.Fangs) {
			FangParam fp = new FangParam ();
			fp.cost = p.Cost;
			// Score is HP plus attack plus defense, doubled when the fang matches the mode. A FIRE
			// fang with 100 + 50 + 30 scores 360 in Fire mode and 180 otherwise.
			fp.value = p.Hp + p.Attack + p.Defense;
			
			if (p.Property == "FIRE" && mode == FangEquipAutoMode.Fire) {
				fp.value = UnityEngine.Mathf.RoundToInt (fp.value * 2.0f);
			}
			if (p.Property == "WATER" && mode == FangEquipAutoMode.Water) {
				fp.value = UnityEngine.Mathf.RoundToInt (fp.value * 2.0f);
			}
			if (p.Property == "TREE" && mode == FangEquipAutoMode.Wood) {
				fp.value = UnityEngine.Mathf.RoundToInt (fp.value * 2.0f);
			}
			if (p.Property == "LIGHT" && mode == FangEquipAutoMode.Light) {
				fp.value = UnityEngine.Mathf.RoundToInt (fp.value * 2.0f);
			}
			if (p.Property == "DARK" && mode == FangEquipAutoMode.Dark) {
				fp.value = UnityEngine.Mathf.RoundToInt (fp.value * 2.0f);				
			}
			if (p.IsEventSuper(areaId, stackItemId) && mode == FangEquipAutoMode.Super) {
				fp.value = UnityEngine.Mathf.RoundToInt (fp.value * 2.0f);
			}
			
			wbuf.Add (fp);
		}
		FangParam fpno = new FangParam();
		fpno.cost = 0;
		fpno.value = 0;
		// Two zero-cost, zero-value entries appended so that sets with one or two fangs are also
		// tried; the loop bounds reach index wt + 1 for this.
		wbuf.Add (fpno);
		wbuf.Add (fpno);
		int maxval = 0;
		int cost_max = user.CostMax;
		int bufid1 = -1;
		int bufid2 = -1;
		int bufid3 = -1;
		// Tries every combination of three distinct entries under the cost cap. A strict ">" keeps
		// the first best set found, and since maxval starts at 0 a combination with zero total
		// value is never chosen.
		for (int i1 = 0; i1 < wt; i1 ++) {
			for (int i2 = i1 + 1; i2 < wt + 1; i2 ++) {
				for (int i3 = i2 + 1; i3 < wt + 2; i3 ++) {
					if (cost_max >= wbuf[i1].cost + wbuf[i2].cost + wbuf[i3].cost) {
						int val = wbuf[i1].value + wbuf[i2].value + wbuf[i3].value;
						if (val > maxval) {
							maxval = val;
							bufid1 = i1;
							bufid2 = i2;
							bufid3 = i3;
						}
					}
				}
			}
		}
		
		List<MonsterFang> ret = new List<MonsterFang>();
		if (bufid1 >= 0) {
			ret.Add(RenriRia.CS.Singleton<UserData>.Instance.Fangs[bufid1]);
		}
		else {
			ret.Add(null);
		}
		// Indexes at or past wt are padding entries and become null.
		if (0 <= bufid2 && bufid2 < wt) {
			ret.Add(RenriRia.CS.Singleton<UserData>.Instance.Fangs[bufid2]);
		}
		else {
			ret.Add(null);
		}
		if (0 <= bufid3 && bufid3 < wt) {
			ret.Add(RenriRia.CS.Singleton<UserData>.Instance.Fangs[bufid3]);
		}
		else {
			ret.Add(null);
		}
		// Orders by cost ascending with nulls treated as a very high cost, so empty slots land at
		// the end; costs (null, 9, 4) become (4, 9, null).
		ret.Sort(delegate(MonsterFang a, MonsterFang b){
			int ca = a == null ? 10000000 : a.Cost;
			int cb = b == null ? 10000000 : b.Cost;
			return ca - cb;
		});
		return ret;
	}
	
	class FangParam
	{
		public int value;
		public int cost;
	}
	
	
	/// <summary>
	/// Uses the same budget as GetCurrentLimitCost and hides the slot row, which
	/// DecideEquipMonsterByUID or BackEquipMonster shows again.
	/// </summary>
	public void ChangeFang() {
		SoundManager.PlaySE("button_on");
		
		// そのまま変更に行く
		dialogSubMenu.SetActive (false);
		
		// 装備できる上限を渡す
		MonoSingleton<HomeManager>.Instance._fangMenuManager.limit_cost
			= user.CostMax - (fangSet.totalCost - fangSet.Cost (targetEquipNo));
		
		MonoSingleton<HomeManager>.Instance._fangMenuManager.SetUpEquipMode(false);
		
		// ボタンを消しておく
		panelBelt.SetActive (false);
	}
	
	
	/// <summary>
	/// Removes the target slot's fang only if the slot is filled, but closes the sub menu either
	/// way.
	/// </summary>
	public void UnequipFang() {
		// 存在チェック
		if (fangSet.Cost (targetEquipNo) > 0) {
			UnequipMonster ();
		}
		
		SoundManager.PlaySE("button_on");
		dialogSubMenu.SetActive (false);
		
	}
	
	/// <summary>
	/// Opens the detail view for the target slot's fang; nothing happens for an empty slot.
	/// </summary>
	public void OpenDetail() {
		MonsterFang fang = RenriRia.CS.Singleton<UserData>.Instance.EquipFangSets[equipNo][targetEquipNo - 1];
		if (fang != null) {
			MonoSingleton<HomeManager>.Instance._fangMenuManager._detailManager.Open (fang, 3, false, null );
		}
	}
}
