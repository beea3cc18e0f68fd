/*
 * Shop modes, sort keys and a flag set that filters by element and by other groups.
 */
using System;
using ProtocolBuffers;
using RenriRia.CS;
using UnityEngine;

public enum ShopMode
{
    Money,
    Item,
}

public enum SortKey
{
    ID, RANK, LEVEL, PROTECT, ATTACK, DEFENSE, GOLD, COST, PROPERTY, HP, PLUS, LIMIT_BREAK, ABILITY_UP, WEAPON_ABILITY, SHIELD_ABILITY
};

[Flags]
public enum FilterKey
{
    Empty = 0,
    Fire = 1,
    Water = 1 << 1,
    Tree = 1 << 2,
    Light = 1 << 3,
    Dark = 1 << 4,
    None = 1 << 5,
    Gold = 1 << 6,
    Exp = 1 << 7,
    Merge = 1 << 8,
    Other = 1 << 9,
    /// <summary>
    /// Combines bits 0 through 9, a value of 1023.
    /// </summary>
    All = Fire | Water | Tree | Light | Dark | None | Gold | Exp | Merge | Other,
}
