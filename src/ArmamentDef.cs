/*
 * Enumerations for arms: kinds, sort keys, and two flag sets, one for filtering by element and
 * kind and one for merge choices by star count.
 */
using System;

public enum ArmKind
{
    Weapon,
    /// <summary>
    /// Sword and MagicStaff share Weapon's value 0, so code cannot tell them apart and Shield
    /// follows as 1.
    /// </summary>
    Sword = Weapon,
    MagicStaff = Weapon,
    Shield,
    Material,
    Stone,
}

public enum ArmamentSortKey
{
    Id,
    Level,
    Rarity,
    Status,
    Property,
    Ability,
    Gold,
    SlotNum,
}

[Flags]
public enum ArmamentFilterKey
{
    Empty = 0,
    Fire = 1,
    Water = 1 << 1,
    Tree = 1 << 2,
    Light = 1 << 3,
    Dark = 1 << 4,
    None = 1 << 5,
    Weapon = 1 << 6,
    Shield = 1 << 7,
    Material = 1 << 8,
    Stone = 1 << 9,
    /// <summary>
    /// Sets bits 0 through 9, a value of 1023.
    /// </summary>
    All = Fire | Water | Tree | Light | Dark | None | Weapon | Shield | Material | Stone,
}

[Flags]
public enum ArmamentMergeFilterKey
{
    /// <summary>
    /// Has no zero member; Same is bit 0 and Star1 to Star4 are bits 1 to 4.
    /// </summary>
    Same = 1,
    Star1 = 1 << 1,
    Star2 = 1 << 2,
    Star3 = 1 << 3,
    Star4 = 1 << 4,
}
