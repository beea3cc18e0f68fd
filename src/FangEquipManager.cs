/*
 * Runs a three-slot fang equipment panel for one numbered set (equipNo) in the user's stored fang
 * sets. It shows each slot's icon, stat labels and button, and keeps a private FangSet tally of
 * cost, brave, HP, attack and defense for the totals shown against the user's cost cap. UpdateIcon
 * is the central refresh: equip, unequip, auto-change and mode switches write to UserData and then
 * call it, which rebuilds the tallies and moves the target to the first empty slot. targetEquipNo
 * (1-based) picks the slot the next equip or unequip acts on, and Update pulses that slot's
 * highlight sprite. Initialize must run before the other calls, because it creates the FangSet;
 * Awake calls it.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Master;
using SLua;
using RenriRia.CS;
using UnityEngine;

[CustomLuaClass]
public class FangEquipManager : MonoBehaviour
{
	public int equipNo;

	public FangMenuManager _fangMenuManager;

	public GameObject panelBelt;

	public MonsterEquipManagerFang[] objectData;

	public UILabel[] labelElementalDamage = new UILabel[3];

	public UILabel labelCost;

	public UILabel labelBrave;

	public UILabel labelAdjustHP;

	public UILabel labelAdjustAttack;

	public UILabel labelAdjustDefense;

	public UISprite[] currentFangSprites = new UISprite[3];

	public GameObject objectStatus;

	public GameObject plateForDialog;

	public GameObject plateForEquip;

	/// <summary>
	/// Per-slot copy of the equipped stats, sized from objectData; a slot cost of 0 is read
	/// everywhere as an empty slot.
	/// </summary>
	private FangEquipManager.FangSet fangSet;

	private bool is_dialog_mode;

	public MonsterButtonSimple[] fangButtons = new MonsterButtonSimple[3];

	public GameObject buttonStart;

	private bool is_unequip_mode;

	public GameObject buttonUnequip;

	public GameObject labelGuideUnequip;

	public GameObject dialogSubMenu;

	public UILabel labelSetNo;

	/// <summary>
	/// 0-based index of the highlight sprite that is pulsing now; it trails targetEquipNo so Update
	/// can blank the old sprite when the target moves.
	/// </summary>
	private int targetEquipAlphaNo;

	/// <summary>
	/// 1-based slot that the next equip, unequip or limit calculation acts on.
	/// </summary>
	private int targetEquipNo = 1;

	private bool isInitialized;

	/// <summary>
	/// Starting phase of 3π/2, so (1 + sin) * 0.5 begins at 0 and the highlight fades in from
	/// transparent.
	/// </summary>
	private float alphaAmount = 4.712389f;

	private UserData user = RenriRia.CS.Singleton<UserData>.Instance;

	public FangEquipManager()
	{
	}

	private void Awake()
	{
		this.Initialize();
	}

	/// <summary>
	/// Guarded so that calls from Awake and from outside run the body once.
	/// </summary>
	public void Initialize()
	{
		if (this.isInitialized)
		{
			return;
		}
		this.isInitialized = true;
		int num = Enumerable.Count<MonsterEquipManagerFang>(this.objectData);
		this.fangSet = new FangEquipManager.FangSet(num);
		// The FangSet was just created with every cost at 0, so this loop always picks slot 1
		// here.
		for (int i = 0; i < 3; i++)
		{
			if (this.fangSet.Cost(i + 1) == 0)
			{
				this.targetEquipNo = i + 1;
				break;
			}
		}
		for (int j = 0; j < 3; j++)
		{
			UISprite uISprite = this.currentFangSprites[j];
			uISprite.alpha = 0f;
			// Copies the loop variable so each button's handler reports its own slot, as a 1-based
			// number.
			int index = j;
			this.fangButtons[j].ButtonClicked += delegate(bool isRightClick)
			{
				this.ClickFang(index + 1, isRightClick);
			};
		}
		this.targetEquipAlphaNo = this.targetEquipNo - 1;
	}

	/// <summary>
	/// When the target changes, blanks the old highlight and resets the phase. Alpha = (1 +
	/// sin(phase)) / 2 then swings between 0 and 1, and the phase advances 2 radians per second, so
	/// one full pulse takes about 3.14 seconds.
	/// </summary>
	private void Update()
	{
		if (this.targetEquipAlphaNo != this.targetEquipNo - 1)
		{
			UISprite uISprite = this.currentFangSprites[this.targetEquipAlphaNo];
			uISprite.alpha = 0f;
			this.targetEquipAlphaNo = this.targetEquipNo - 1;
			this.alphaAmount = 4.712389f;
		}
		UISprite uISprite2 = this.currentFangSprites[this.targetEquipAlphaNo];
		float num = this.alphaAmount;
		uISprite2.alpha = (1f + Mathf.Sin(num)) * 0.5f;
		this.alphaAmount += Time.deltaTime * 2f;
	}

	private void OnEnable()
	{
		this.UpdateIcon();
	}

	public void SetDialogMode()
	{
		this.is_dialog_mode = true;
		this.objectStatus.SetActive(false);
		if (this.plateForDialog != null)
		{
			this.plateForDialog.SetActive(true);
		}
		if (this.plateForEquip != null)
		{
			this.plateForEquip.SetActive(false);
		}
		this.UpdateIcon();
	}

	public void SetEquipMode()
	{
		this.is_dialog_mode = false;
		this.objectStatus.SetActive(true);
		if (this.plateForDialog != null)
		{
			this.plateForDialog.SetActive(false);
		}
		if (this.plateForEquip != null)
		{
			this.plateForEquip.SetActive(true);
		}
		this.UpdateIcon();
	}

	/// <summary>
	/// Does nothing in dialog mode. In unequip mode, an occupied target slot is unequipped and the
	/// mode ends; an empty slot leaves the mode armed. Otherwise it opens the fang picker, limited
	/// to the cost that remains for the target slot.
	/// </summary>
	public void GoFangSelect()
	{
		if (this.is_dialog_mode)
		{
			return;
		}
		if (this.is_unequip_mode)
		{
			if (this.fangSet.Cost(this.targetEquipNo) > 0)
			{
				this.is_unequip_mode = false;
				this.labelGuideUnequip.SetActive(false);
				this.UnequipMonster();
			}
		}
		else
		{
			SoundManager.PlaySE("button_on");
			this._fangMenuManager.limit_cost = this.GetCurrentLimitCost();
			this._fangMenuManager.SetUpEquipMode(false);
		}
	}

	/// <summary>
	/// Cost available for the target slot is the cap minus what the other slots use. Example:
	/// CostMax 30, totalCost 25, target slot cost 10 gives 30 - (25 - 10) = 15. The result is only
	/// correct after CalcTotal has run, which UpdateIcon does.
	/// </summary>
	public int GetCurrentLimitCost()
	{
		return this.user.CostMax - (this.fangSet.totalCost - this.fangSet.Cost(this.targetEquipNo));
	}

	/// <summary>
	/// Writes the chosen fang into both the stored set and EquipFangs for the target slot,
	/// refreshes the panel, then moves the target to the first empty slot.
	/// </summary>
	public void DecideEquipMonsterByUID(long uid)
	{
		SoundManager.PlaySE("equipItem");
		this.panelBelt.SetActive(true);
		this.panelBelt.GetComponent<UIPanel>().alpha = 1f;
		UserData instance = RenriRia.CS.Singleton<UserData>.Instance;
		MonsterFang monsterFang = instance.FindFangById(uid);
		instance.UpdateEquipFangSet(this.equipNo, this.targetEquipNo - 1, monsterFang);
		instance.EquipFangs[this.targetEquipNo - 1] = monsterFang;
		this.UpdateIcon();
		this.targetEquipNo = this.GetNextTargetEquipNo();
	}

	/// <summary>
	/// Returns the first slot from 1 to 3 whose cost is 0; when all three are filled, the current
	/// target is kept.
	/// </summary>
	private int GetNextTargetEquipNo()
	{
		for (int i = 0; i < 3; i++)
		{
			if (this.fangSet.Cost(i + 1) == 0)
			{
				return i + 1;
			}
		}
		return this.targetEquipNo;
	}

	public void BackEquipMonster()
	{
		this.panelBelt.SetActive(true);
		this.UpdateIcon();
	}

	/// <summary>
	/// Clears the target slot in the stored set. For set 0, EquipFangs is then rebuilt as a new
	/// array from that set's list, so the two stay in step.
	/// </summary>
	public void UnequipMonster()
	{
		SoundManager.PlaySE("button_on");
		this.panelBelt.SetActive(true);
		this.user.UpdateEquipFangSet(this.equipNo, this.targetEquipNo - 1, null);
		if (this.equipNo == 0)
		{
			RenriRia.CS.Singleton<UserData>.Instance.EquipFangs = RenriRia.CS.Singleton<UserData>.Instance.EquipFangSets[this.equipNo].ToArray();
		}
		this.UpdateIcon();
		this._fangMenuManager.UpdateListForUnEquip();
	}

	/// <summary>
	/// Arms the next GoFangSelect to remove a fang instead of opening the picker.
	/// </summary>
	public void SetUnequipMode()
	{
		SoundManager.PlaySE("button_on");
		this.is_unequip_mode = true;
		this.buttonUnequip.SetActive(false);
		this.labelGuideUnequip.SetActive(true);
	}

	/// <summary>
	/// For each slot it first resets the icon and the button's normal sprite to empty. It then
	/// fills the slot from the stored fang or hides it, and records or clears that slot in the
	/// FangSet, so the totals computed at the end match the stored set.
	/// </summary>
	public void UpdateIcon()
	{
		this.panelBelt.GetComponent<UIPanel>().alpha = 1f;
		List<List<MonsterFang>> equipFangSets = RenriRia.CS.Singleton<UserData>.Instance.EquipFangSets;
		for (int i = 0; i < Enumerable.Count<MonsterEquipManagerFang>(this.objectData); i++)
		{
			this.objectData[i].spriteMonster.spriteName = string.Empty;
			this.objectData[i].spriteMonster.transform.parent.gameObject.GetComponent<UIButton>().normalSprite = this.objectData[i].spriteMonster.spriteName;
			if (this.objectData[i].iconAttackUp != null)
			{
				this.objectData[i].iconAttackUp.SetActive(false);
				this.objectData[i].iconDefenseUp.SetActive(false);
			}
			// Assumes the stored set has at least as many entries as objectData has slots.
			MonsterFang monsterFang = equipFangSets[this.equipNo][i];
			if (monsterFang != null)
			{
				this.objectData[i].spriteMonster.transform.localScale = Vector3.one;
				string text = "fang_icon_" + monsterFang.CardId;
				UIAtlas atlas = MonoImortalSingleton<FangIconManager>.Instance.GetAtlas(text);
				// If no atlas exists for this icon, the sprite name stays empty, but the back
				// sprite and the skill sprite are still set below.
				if (atlas != null)
				{
					this.objectData[i].spriteMonster.atlas = atlas;
					this.objectData[i].spriteMonster.spriteName = text;
				}
				this.objectData[i].spriteMonster.transform.FindChild("Sprite(Back)").gameObject.GetComponent<UISprite>().spriteName = MonoImortalSingleton<FangIconManager>.Instance.GetFangBackSpriteName(monsterFang.Property, monsterFang.Rarity);
				this.objectData[i].spriteFangSkill.atlas = this.objectData[i].spriteMonster.atlas;
				this.objectData[i].spriteFangSkill.spriteName = this.objectData[i].spriteMonster.spriteName;
				this.objectData[i].spriteFangSkill.transform.FindChild("Sprite(Back)").gameObject.GetComponent<UISprite>().spriteName = MonoImortalSingleton<FangIconManager>.Instance.GetFangBackSpriteName(monsterFang.Property, monsterFang.Rarity);
				this.objectData[i].spriteFang.spriteName = this.getFangKindName(monsterFang.Property);
				this.SetMonsterParam(i + 1);
				this.fangButtons[i].SetMonster(monsterFang);
				// Only in dialog mode: a fang whose property matches the first armament shows the
				// attack-up marker, and one matching the second armament shows the defense-up
				// marker.
				if (this.objectData[i].iconAttackUp != null && this.is_dialog_mode)
				{
					UserArmament userArms = RenriRia.CS.Singleton<UserData>.Instance.UserArms;
					Armament armament = userArms.GetCurrentArmamentSet()[0];
					Armament armament2 = userArms.GetCurrentArmamentSet()[1];
					if (armament != null && monsterFang.Property == armament.Property)
					{
						this.objectData[i].iconAttackUp.SetActive(true);
					}
					if (armament2 != null && monsterFang.Property == armament2.Property)
					{
						this.objectData[i].iconDefenseUp.SetActive(true);
					}
				}
			}
			else
			{
				this.objectData[i].spriteMonster.transform.localScale = Vector3.zero;
				this.objectData[i].spriteFangSkill.spriteName = this.objectData[i].spriteMonster.spriteName;
				this.objectData[i].spriteFang.spriteName = string.Empty;
				this.objectData[i].spriteFangSkill.transform.FindChild("Sprite(Back)").gameObject.GetComponent<UISprite>().spriteName = string.Empty;
				this.UnsetMonsterParam(i + 1);
				this.fangButtons[i].SetMonster(null);
			}
		}
		this.targetEquipNo = this.GetNextTargetEquipNo();
		this.CalcTotalCost();
	}

	/// <summary>
	/// Maps an element property to its base sprite; any other value gives an empty sprite name.
	/// </summary>
	private string getFangKindName(string property)
	{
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
		default:
			return string.Empty;
		}
	}

	/// <summary>
	/// Takes a 1-based slot number. It stores the fang's stats in the FangSet before filling the
	/// labels, so CalcTotalCost can sum them.
	/// </summary>
	private void SetMonsterParam(int fang_no)
	{
		int num = fang_no - 1;
		MonsterFang monsterFang = RenriRia.CS.Singleton<UserData>.Instance.EquipFangSets[this.equipNo][num];
		if (monsterFang == null)
		{
			return;
		}
		this.fangSet.Set(fang_no, monsterFang.Cost, monsterFang.BraveGuage, monsterFang.Hp, monsterFang.Attack, monsterFang.Defense);
		this.objectData[num].fangObject.SetActive(true);
		this.objectData[num].labelMonsterName.text = monsterFang.Name;
		this.objectData[num].labelMonsterLevel.text = monsterFang.Level.ToString();
		this.objectData[num].labelMonsterHP.text = monsterFang.Hp.ToString();
		this.objectData[num].labelMonsterAttack.text = monsterFang.Attack.ToString();
		this.objectData[num].labelMonsterDefense.text = monsterFang.Defense.ToString();
		this.objectData[num].labelMonsterCost.text = monsterFang.Cost.ToString();
		this.objectData[num].labelMonsterBrave.text = monsterFang.BraveGuage.ToString();
	}

	private void UnsetMonsterParam(int fangNo)
	{
		this.fangSet.Clear(fangNo);
		int num = fangNo - 1;
		this.objectData[num].fangObject.SetActive(false);
		this.objectData[num].labelMonsterName.text = string.Empty;
		this.objectData[num].labelMonsterLevel.text = string.Empty;
		this.objectData[num].labelMonsterHP.text = string.Empty;
		this.objectData[num].labelMonsterAttack.text = string.Empty;
		this.objectData[num].labelMonsterDefense.text = string.Empty;
		this.objectData[num].labelMonsterCost.text = string.Empty;
		this.objectData[num].labelMonsterBrave.text = string.Empty;
	}

	/// <summary>
	/// Attack adds only the first armament's attack, and defense adds only the second armament's
	/// defense. The cost label reads "total/max", and the max is preceded by a yellow color tag
	/// when IsRyujinFesta returns true.
	/// </summary>
	private void CalcTotalCost()
	{
		this.fangSet.CalcTotal();
		UserArmament userArms = RenriRia.CS.Singleton<UserData>.Instance.UserArms;
		Armament armament = userArms.GetCurrentArmamentSet()[0];
		Armament armament2 = userArms.GetCurrentArmamentSet()[1];
		int num = this.fangSet.adjustAttack;
		if (armament != null)
		{
			num += armament.Attack;
		}
		int num2 = this.fangSet.adjustDefense;
		if (armament2 != null)
		{
			num2 += armament2.Defense;
		}
		this.labelCost.text = string.Concat(new object[]
		{
			string.Empty,
			this.fangSet.totalCost,
			"/",
			(!this.user.IsRyujinFesta()) ? string.Empty : "[FFFF00]",
			this.user.CostMax
		});
		this.labelBrave.text = string.Empty + this.fangSet.totalBrave;
		this.labelAdjustHP.text = string.Empty + this.fangSet.adjustMaxHP;
		this.labelAdjustAttack.text = string.Empty + num;
		this.labelAdjustDefense.text = string.Empty + num2;
		this.UpdatelabelElementalDamage();
	}

	private void UpdatelabelElementalDamage()
	{
		// Only the array itself is checked for null; each of its three labels must be assigned.
		if (this.labelElementalDamage != null)
		{
			PlayerElementInfo playerElementInfo = PlayerElementInfo.CreateByCurrentElements();
			this.labelElementalDamage[0].text = string.Empty + playerElementInfo.fire;
			this.labelElementalDamage[1].text = string.Empty + playerElementInfo.water;
			this.labelElementalDamage[2].text = string.Empty + playerElementInfo.tree;
		}
	}

	/// <summary>
	/// The target moves even when the clicked slot is empty, so the highlight follows the click. A
	/// right click passes the slot and fang id to the menu; a left click unequips the fang at once.
	/// </summary>
	public void ClickFang(int index, bool isRightClick)
	{
		this.targetEquipNo = index;
		if (this.fangSet.Cost(this.targetEquipNo) == 0)
		{
			return;
		}
		long id = RenriRia.CS.Singleton<UserData>.Instance.EquipFangSets[this.equipNo][this.targetEquipNo - 1].Id;
		if (isRightClick)
		{
			this._fangMenuManager.FangRightClicked(this.targetEquipNo, id);
		}
		else
		{
			this.UnequipFang();
			this._fangMenuManager.UpdateListForUnEquip();
		}
	}

	/// <summary>
	/// The target is set again before each check, because every unequip runs UpdateIcon, which
	/// moves targetEquipNo to the first empty slot.
	/// </summary>
	public void UnequipAll()
	{
		this.targetEquipNo = 1;
		if (this.fangSet.Cost(this.targetEquipNo) > 0)
		{
			this.UnequipFang();
		}
		this.targetEquipNo = 2;
		if (this.fangSet.Cost(this.targetEquipNo) > 0)
		{
			this.UnequipFang();
		}
		this.targetEquipNo = 3;
		if (this.fangSet.Cost(this.targetEquipNo) > 0)
		{
			this.UnequipFang();
		}
	}

	public void CloseSubMenu()
	{
		if (this.is_dialog_mode)
		{
			return;
		}
		SoundManager.PlaySE("button_on");
		this.dialogSubMenu.SetActive(false);
	}

	/// <summary>
	/// Writes the chosen fang, or null, into stored slots 0 to 2, then refreshes.
	/// </summary>
	public void AutoChangeFang()
	{
		SoundManager.PlaySE("button_on");
		this.panelBelt.SetActive(true);
		List<MonsterFang> list = this.CalcAutoChangeFang();
		for (int i = 0; i < 3; i++)
		{
			RenriRia.CS.Singleton<UserData>.Instance.UpdateEquipFangSet(this.equipNo, i, list[i]);
		}
		this.UpdateIcon();
	}

	/// <summary>
	/// Brute-force search over every combination of up to three owned fangs, scored by HP + attack
	/// + defense. Two zero-cost, zero-value entries are appended at indices count and count + 1, so
	/// combinations of one or two fangs are also tried. The first index stays below count, so at
	/// least one real fang is always included.
	/// </summary>
	private List<MonsterFang> CalcAutoChangeFang()
	{
		int count = RenriRia.CS.Singleton<UserData>.Instance.Fangs.Count;
		List<FangEquipManager.FangParam> list = new List<FangEquipManager.FangParam>();
		foreach (MonsterFang monsterFang in RenriRia.CS.Singleton<UserData>.Instance.Fangs)
		{
			FangEquipManager.FangParam fangParam = new FangEquipManager.FangParam();
			fangParam.cost = monsterFang.Cost;
			fangParam.value = monsterFang.Hp + monsterFang.Attack + monsterFang.Defense;
			list.Add(fangParam);
		}
		FangEquipManager.FangParam fangParam2 = new FangEquipManager.FangParam();
		fangParam2.cost = 0;
		fangParam2.value = 0;
		list.Add(fangParam2);
		list.Add(fangParam2);
		int num = 0;
		int costMax = this.user.CostMax;
		int num2 = -1;
		int num3 = -1;
		int num4 = -1;
		for (int j = 0; j < count; j++)
		{
			for (int k = j + 1; k < count + 1; k++)
			{
				for (int l = k + 1; l < count + 2; l++)
				{
					// Example, cap 30, A (cost 10, value 50), B (cost 25, value 80): A+B+dummy
					// costs 35 and is skipped. A+dummy+dummy scores 50, then B+dummy+dummy scores
					// 80 and wins.
					if (costMax >= list[j].cost + list[k].cost + list[l].cost)
					{
						int num5 = list[j].value + list[k].value + list[l].value;
						// The strict comparison keeps the earliest combination among equal scores,
						// and a combination scoring 0 is never chosen, which leaves all three
						// slots null.
						if (num5 > num)
						{
							num = num5;
							num2 = j;
							num3 = k;
							num4 = l;
						}
					}
				}
			}
		}
		List<MonsterFang> list2 = new List<MonsterFang>();
		if (num2 >= 0)
		{
			list2.Add(RenriRia.CS.Singleton<UserData>.Instance.Fangs[num2]);
		}
		else
		{
			list2.Add(null);
		}
		// Indices at or past count point to the dummy entries and become null.
		if (num3 >= 0 && num3 < count)
		{
			list2.Add(RenriRia.CS.Singleton<UserData>.Instance.Fangs[num3]);
		}
		else
		{
			list2.Add(null);
		}
		if (num4 >= 0 && num4 < count)
		{
			list2.Add(RenriRia.CS.Singleton<UserData>.Instance.Fangs[num4]);
		}
		else
		{
			list2.Add(null);
		}
		// Sorts by ascending cost; a null counts as cost 10000000, so empty slots go last. In the
		// example the result is B, null, null.
		list2.Sort(delegate(MonsterFang a, MonsterFang b)
		{
			int num6;
			if (a == null)
			{
				num6 = 10000000;
			}
			else
			{
				num6 = a.Cost;
			}
			int num7;
			if (b == null)
			{
				num7 = 10000000;
			}
			else
			{
				num7 = b.Cost;
			}
			return num6 - num7;
		});
		return list2;
	}

	/// <summary>
	/// Uses the same limit formula as GetCurrentLimitCost, and hides the belt while the picker is
	/// open.
	/// </summary>
	public void ChangeFang()
	{
		SoundManager.PlaySE("button_on");
		this.dialogSubMenu.SetActive(false);
		this._fangMenuManager.limit_cost = this.user.CostMax - (this.fangSet.totalCost - this.fangSet.Cost(this.targetEquipNo));
		this._fangMenuManager.SetUpEquipMode(false);
		this.panelBelt.SetActive(false);
	}

	/// <summary>
	/// Removes a fang only when the target slot is occupied, but always closes the submenu and
	/// recomputes the picker's cost limit.
	/// </summary>
	public void UnequipFang()
	{
		if (this.fangSet.Cost(this.targetEquipNo) > 0)
		{
			this.UnequipMonster();
		}
		SoundManager.PlaySE("button_on");
		this.dialogSubMenu.SetActive(false);
		this._fangMenuManager.limit_cost = this.GetCurrentLimitCost();
	}

	/// <summary>
	/// equipNo is stored 0-based and shown 1-based. This method does not refresh the icons.
	/// </summary>
	public void SetEquipNo(int no)
	{
		this.equipNo = no;
		this.labelSetNo.text = "No." + (no + 1);
	}

	/// <summary>
	/// Holds per-slot stats addressed by 1-based numbers. Set ignores out-of-range numbers and Cost
	/// returns 0 for them, so an invalid slot reads as empty. The totals change only when CalcTotal
	/// runs.
	/// </summary>
	private class FangSet
	{
		private FangEquipManager.FangSet.Value[] fangs;

		public FangSet(int num)
		{
			this.fangs = new FangEquipManager.FangSet.Value[num];
			this.ClearTotal();
		}

		public int totalCost { get; private set; }

		public int totalBrave { get; private set; }

		public int adjustMaxHP { get; private set; }

		public int adjustAttack { get; private set; }

		public int adjustDefense { get; private set; }

		public void ClearTotal()
		{
			this.totalCost = 0;
			this.totalBrave = 0;
			this.adjustMaxHP = 0;
			this.adjustAttack = 0;
			this.adjustDefense = 0;
		}

		public void Set(int no, int cost, int brave, int maxhp, int attack, int defense)
		{
			if (no < 1 || this.fangs.Length < no)
			{
				return;
			}
			no--;
			this.fangs[no].cost = cost;
			this.fangs[no].brave = brave;
			this.fangs[no].maxhp = maxhp;
			this.fangs[no].attack = attack;
			this.fangs[no].defense = defense;
		}

		public void Clear(int no)
		{
			this.Set(no, 0, 0, 0, 0, 0);
		}

		public void CalcTotal()
		{
			this.ClearTotal();
			for (int i = 0; i < this.fangs.Length; i++)
			{
				this.totalCost += this.fangs[i].cost;
				this.totalBrave += this.fangs[i].brave;
				this.adjustMaxHP += this.fangs[i].maxhp;
				this.adjustAttack += this.fangs[i].attack;
				this.adjustDefense += this.fangs[i].defense;
			}
		}

		public int Cost(int no)
		{
			if (no < 1 || this.fangs.Length < no)
			{
				return 0;
			}
			return this.fangs[no - 1].cost;
		}

		/// <summary>
		/// A struct in an array, so Set changes the array elements in place through indexing.
		/// </summary>
		private struct Value
		{
			public int cost;

			public int brave;

			public int maxhp;

			public int attack;

			public int defense;
		}
	}

	/// <summary>
	/// One candidate in the auto-change search, where value is HP + attack + defense.
	/// </summary>
	private class FangParam
	{
		public int value;

		public int cost;
	}
}
