/*
 * Holds one list's sort and filter settings for monster fangs. Filter tests a fang against the
 * element and supply flags in FilterKey, and Compare orders two fangs by the chosen SortKey with
 * fixed tie-breakers. ABILITY_UP sorting reads the static target_arm, so it must be set before
 * sorting. Convert switches between the two ability keys to match the armament in add-ability
 * mode.
 */
using System.Linq;
using RogueLib.ELEMENT;
using System;


public class SortOption
{
	public SortKey SortKey;
	
	public FilterKey FilterKey = FilterKey.All;
	public bool IsDesc = true;
	/// <summary>
	/// Static, so every SortOption shares it. When null, every fang scores 0 in getAbilityUp and
	/// ABILITY_UP falls through to its tie-breakers.
	/// </summary>
	public static Armament target_arm;
	
	/// <summary>
	/// Indexed by the SortKey's integer value in SortKeyString, so its order must follow the
	/// SortKey declaration.
	/// </summary>
	private static readonly string[] sortKeyName = {"入手","レア","レベル","保護","攻撃力","防御力","売却額","コスト","属性","ＨＰ","プラス値","限界突破", "確率↑" ,"武器アビ", "盾アビ"};
	
	public int getAbilityUp(MonsterFang fang){
		if(target_arm == null)
			return 0;//１つでも当てはまるアビリティがあれば強化元とする
		foreach(Ability ability in target_arm.Abilities){
			// Returns 1 as soon as any ability of the armament equals the fang's weapon or shield
			// ability id. A null fang or template scores 0.
			if(fang != null && fang.Template != null && (ability.AbilityId ==fang.Template.WeaponAbilityId || ability.AbilityId==fang.Template.ShieldAbilityId))
				return 1;
		}
		return 0;
	}
	
	public SortOption Clone ()
	{
		// A shallow copy. The instance fields are value types, so the copy can be changed without
		// touching the original.
		return MemberwiseClone () as SortOption;
	}
	
	public static string SortKeyString (SortKey key)
	{
		return sortKeyName[(int)key];
	}
	
	private static long compare (params long[] keys)
	{
		// Returns the first nonzero difference, so earlier keys win and later ones only break
		// ties. All zero gives 0.
		foreach (long x in keys) {
			if (x != 0)
				return x;
		}
		return 0;
	}
	
	private static int propertyOrder (string property)
	{
		TYPE element = Element.GetType (property);
		// NONE is mapped to 6 so that unset properties sort after the other elements.
		return element == TYPE.NONE ? 6 : (int)element;
	}
	
	public bool Filter (MonsterFang f)
	{
		// A fang matches when its Property equals one of the element names whose flag is set.
		var collectElement = false;
		if ((FilterKey & FilterKey.None) != 0 && f.Property == "NONE")
			collectElement = true;
		if ((FilterKey & FilterKey.Fire) != 0 && f.Property == "FIRE")
			collectElement = true;
		if ((FilterKey & FilterKey.Water) != 0 && f.Property == "WATER")
			collectElement = true;
		if ((FilterKey & FilterKey.Tree) != 0 && f.Property == "TREE")
			collectElement = true;
		if ((FilterKey & FilterKey.Light) != 0 && f.Property == "LIGHT")
			collectElement = true;
		if ((FilterKey & FilterKey.Dark) != 0 && f.Property == "DARK")
			collectElement = true;
		
		bool collectSupply = false;
		if ((FilterKey & FilterKey.Exp) != 0) {
			if (f.Attribute.Any (x => x == "exp")) {
				collectSupply = true;
			}
		}
		if ((FilterKey & FilterKey.Gold) != 0) {
			if (f.Attribute.Any (x => x == "gold")) {
				collectSupply = true;
			}
		}
		if ((FilterKey & FilterKey.Merge) != 0) {
			if (f.Attribute.Any (x => x == "merge")) {
				collectSupply = true;
			}
		}
		if ((FilterKey & FilterKey.Other) != 0) {
			// Other picks fangs with none of the exp, gold or merge attributes.
			if (!f.Attribute.Any (x => x == "exp") && !f.Attribute.Any (x => x == "gold") && !f.Attribute.Any (x => x == "merge")) {
				collectSupply = true;
			}
		}
		// Returns false only when the fang matches both an element flag and a supply flag. For
		// example, with Fire and Exp set, a FIRE fang with "exp" gives false.
		return !(collectElement && collectSupply);
	}
	
	public int Compare (MonsterFang a, MonsterFang b)
	{
		// Each case subtracts a from b, so larger values come first. For example, LEVEL with a at
		// 10 and b at 5 gives -5, so a sorts first.
		long d = 0;
		switch (SortKey) {
		case SortKey.ID:
			d = b.Id - a.Id;
			break;
		case SortKey.RANK:
			d = compare (b.Rarity - a.Rarity, b.CardId - a.CardId, b.Id - a.Id);
			break;
		case SortKey.LEVEL:
			d = compare (b.Level - a.Level, b.Rarity - a.Rarity, b.CardId - a.CardId, b.Id - a.Id);
			break;
		case SortKey.PROTECT:
			d = compare ((b.Protected ? 1 : 0) - (a.Protected ? 1 : 0), b.Rarity - a.Rarity, b.CardId - a.CardId, b.Id - a.Id);
			break;
		case SortKey.ATTACK:
			d = compare (b.Attack - a.Attack, b.Rarity - a.Rarity, b.CardId - a.CardId, b.Id - a.Id);
			break;
		case SortKey.DEFENSE:
			d = compare (b.Defense - a.Defense, b.Rarity - a.Rarity, b.CardId - a.CardId, b.Id - a.Id);
			break;
		case SortKey.GOLD:
			d = compare (b.Gold - a.Gold, b.Rarity - a.Rarity, b.CardId - a.CardId, b.Id - a.Id);
			break;
		case SortKey.COST:
			d = compare (b.Cost - a.Cost, b.Rarity - a.Rarity, b.CardId - a.CardId, b.Id - a.Id);
			break;
		case SortKey.PROPERTY:
			// Uses a minus b instead, so lower element order comes first.
			d = compare (propertyOrder (a.Property) - propertyOrder (b.Property), b.Level - a.Level, b.CardId - a.CardId, b.Id - a.Id);
			break;
		case SortKey.HP:
			d = compare (b.Hp - a.Hp, b.Rarity - a.Rarity, b.CardId - a.CardId, b.Id - a.Id);
			break;
		case SortKey.PLUS:
			d = compare (b.PlusTotal - a.PlusTotal, b.Level - a.Level, b.CardId - a.CardId, b.Id - a.Id);
			break;
		case SortKey.LIMIT_BREAK:
			d = compare (b.LimitBreakCount - a.LimitBreakCount, b.Level - a.Level, b.CardId - a.CardId, b.Id - a.Id);
			break;
		case SortKey.ABILITY_UP:
			d = compare (getAbilityUp (b) - getAbilityUp (a), b.Level - a.Level, b.CardId - a.CardId, b.Id - a.Id);
			break;
		case SortKey.WEAPON_ABILITY:
			// Throws if either ability id is missing from the master dictionary.
			d = compare (Master.AbilityTemplate.Dict [b.Template.WeaponAbilityId].Rarity - Master.AbilityTemplate.Dict [a.Template.WeaponAbilityId].Rarity, b.Template.WeaponAbilityId - a.Template.WeaponAbilityId, b.CardId - a.CardId, b.Id - a.Id);
			break;
		case SortKey.SHIELD_ABILITY:
			d = compare (Master.AbilityTemplate.Dict [b.Template.ShieldAbilityId].Rarity - Master.AbilityTemplate.Dict [a.Template.ShieldAbilityId].Rarity, b.Template.ShieldAbilityId - a.Template.ShieldAbilityId, b.CardId - a.CardId, b.Id - a.Id);
			break;
		}
		if (!IsDesc)
			d = -d;
		return Math.Sign (d);
	}
	
	//ソートがアビソートの時、武器アビの状態で追加アビモードに入った、またはその逆の時に呼び出す。
	//アビソートの項目を変更する
	public void Convert ()
	{
		// Only acts in add-ability mode, and only replaces a weapon or shield ability key that
		// does not match the current armament's kind.
		if (HomeManager.instance._monsterManager.IsAddAbilityMode) {
			AddAbilityModeManager manager = new AddAbilityModeManager ();
			var arm = manager.Armament;
			if (arm.ArmKind == ArmKind.Weapon && SortKey == SortKey.SHIELD_ABILITY) {
				SortKey = SortKey.WEAPON_ABILITY;
			} else if (arm.ArmKind == ArmKind.Shield && SortKey == SortKey.WEAPON_ABILITY) {
				SortKey = SortKey.SHIELD_ABILITY;
			}
		}
	}
}
