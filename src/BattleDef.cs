/*
 * Enumerations for screen modes, ability-append states, emerald button tiers, fang auto-equip
 * modes, fairy positions, gacha and gacha button types, altar animations, and PVP manager play and
 * record modes.
 */
using SLua;



public enum Mode
{
    Equip,
    Sell,
    MergeBase,
    AppendAbility,
}

public enum AbilityState
{
    set_base_weapon,
    set_merge_fangs,

    add_ability_by_fang,
    add_ability_by_gem,
}


public enum EmeraldButtonType
{
    /// <summary>
    /// Values run 0 to 5 in declaration order, whatever count each name carries.
    /// </summary>
    Emerald1,
    Emerald6,
    Emerald15,
    Emerald35,
    Emerald60,
    Emerald100,
}
public enum FangEquipAutoMode
{
    Strongest,
    Fire,
    Water,
    Wood,
    Light,
    Dark,
    Super,
};

public enum FairyPosition
{
    None,
    Hidden,
    Help,
    Front,
    Shop,
}



public enum GachaType
{
    Premium,
    Event001,
    Friend,
    Normal,
};

public enum GachaButtonType
{
    Emerald,
    Scale,
    Ticket,
}

public enum AltarAnimType
{
    Gacha1,
    Gacha10,
}

public enum PVPManagerParamMode
{
    PVPplay,
    PVPreplay,
    Debug,
    SoloDuelPlay,
}

public enum PVPManagerParamRecordMode
{
    None,
    Record,
    RecordNoMic,
}
