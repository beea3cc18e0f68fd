/*
 * Orders and filters armament lists for a sort option that is saved as JSON. Compare picks a chain
 * of keys by SortKey, and compare returns the first key that is not zero. Most keys are b minus a,
 * so higher values come first, and IsDesc false flips the sign. Filter keeps a piece only when
 * FilterKey holds both its element bit and its kind bit. GetLabel shows the value that matches
 * SortKey.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Newtonsoft.Json;
using RogueLib.ELEMENT;

/// <summary>
/// Sort and filter of an armament list, kept in PlayerPrefs as {"sort_key", "filter_key",
/// "is_desc"}. Compare orders the list; Filter keeps the pieces whose element and kind are both
/// selected.
/// </summary>
public class ArmamentSortOption : IComparer<Armament>
{
	[JsonProperty("sort_key")]
	public ArmamentSortKey SortKey;
	[JsonProperty("filter_key")]
	public ArmamentFilterKey FilterKey = ArmamentFilterKey.All;
	[JsonProperty("is_desc")]
	public bool IsDesc = true;

	public static string SortKeyString(ArmamentSortKey key)
	{
		return key.ToString();
	}

	/// <summary>The first nonzero key decides.</summary>
	private static long compare(params long[] keys)
	{
		foreach (long x in keys) {
			if (x != 0)
				return x;
		}
		return 0;
	}

	private static int propertyOrder(string property)
	{
		TYPE element = Element.GetType(property);
		return element == TYPE.NONE ? 6 : (int)element;
	}

	/// <summary>Attack for a weapon, defense for a shield, 0 for the others.</summary>
	private static int status(Armament arm)
	{
		switch (arm.ArmKind) {
		case ArmKind.Weapon:
			return arm.Attack;
		case ArmKind.Shield:
			return arm.Defense;
		default:
			return 0;
		}
	}

	public bool Filter(Armament arm)
	{
		ArmamentFilterKey element;
		switch (Element.GetType(arm.Property)) {
		case TYPE.FIRE: element = ArmamentFilterKey.Fire; break;
		case TYPE.WATER: element = ArmamentFilterKey.Water; break;
		case TYPE.TREE: element = ArmamentFilterKey.Tree; break;
		case TYPE.LIGHT: element = ArmamentFilterKey.Light; break;
		case TYPE.DARK: element = ArmamentFilterKey.Dark; break;
		default: element = ArmamentFilterKey.None; break;
		}
		ArmamentFilterKey kind;
		switch (arm.ArmKind) {
		case ArmKind.Weapon: kind = ArmamentFilterKey.Weapon; break;
		case ArmKind.Shield: kind = ArmamentFilterKey.Shield; break;
		case ArmKind.Material: kind = ArmamentFilterKey.Material; break;
		default: kind = ArmamentFilterKey.Stone; break;
		}
		// An element outside the five tests the None bit, and any kind other than weapon, shield
		// or material tests the Stone bit.
		return (FilterKey & element) != 0 && (FilterKey & kind) != 0;
	}

	/// <summary>Higher values first when descending; ties go by rarity, ArmId and Id.</summary>
	public int Compare(Armament a, Armament b)
	{
		// A SortKey with no case below leaves d at 0, so every pair compares equal.
		long d = 0;
		switch (SortKey) {
		case ArmamentSortKey.Id:
			d = b.Id - a.Id;
			break;
		case ArmamentSortKey.Level:
			// For example, a at level 5 and b at level 3 give -2, so a sorts first, and equal
			// levels fall through to rarity.
			d = compare(b.Level - a.Level, b.Rarity - a.Rarity, b.ArmId - a.ArmId, b.Id - a.Id);
			break;
		case ArmamentSortKey.Rarity:
			d = compare(b.Rarity - a.Rarity, b.ArmId - a.ArmId, b.Id - a.Id);
			break;
		case ArmamentSortKey.Status:
			d = compare(status(b) - status(a), b.Rarity - a.Rarity, b.ArmId - a.ArmId, b.Id - a.Id);
			break;
		case ArmamentSortKey.Property:
			// This key alone is a minus b, so the lower element order comes first when descending.
			d = compare(propertyOrder(a.Property) - propertyOrder(b.Property), b.Rarity - a.Rarity, b.ArmId - a.ArmId, b.Id - a.Id);
			break;
		case ArmamentSortKey.Ability:
			// Ties on the number of abilities are settled by the sum of their levels.
			d = compare(b.Abilities.Length - a.Abilities.Length, b.Abilities.Sum(x => x.Level) - a.Abilities.Sum(x => x.Level), b.Rarity - a.Rarity, b.ArmId - a.ArmId, b.Id - a.Id);
			break;
		case ArmamentSortKey.Gold:
			d = compare(b.Gold - a.Gold, b.Rarity - a.Rarity, b.ArmId - a.ArmId, b.Id - a.Id);
			break;
		case ArmamentSortKey.SlotNum:
			d = compare(b.SlotNum - a.SlotNum, b.Rarity - a.Rarity, b.ArmId - a.ArmId, b.Id - a.Id);
			break;
		}
		if (!IsDesc)
			d = -d;
		// Math.Sign turns the long into -1, 0 or 1 as IComparer expects.
		return Math.Sign(d);
	}

	/// <summary>The value the list is sorted by, shown on the piece's icon.</summary>
	public string GetLabel(Armament arm)
	{
		switch (SortKey) {
		case ArmamentSortKey.Rarity:
			// For example, rarity 3 shows three stars.
			return new string('★', arm.Rarity);
		case ArmamentSortKey.Status:
			return arm.StatusStr;
		case ArmamentSortKey.Property:
			return arm.Property;
		case ArmamentSortKey.Ability:
			return arm.GetAbilityTxtCount();
		case ArmamentSortKey.Gold:
			return arm.Gold + "G";
		case ArmamentSortKey.SlotNum:
			return string.Empty + arm.SlotNum;
		default:
			return "+" + arm.Level;
		}
	}
}
