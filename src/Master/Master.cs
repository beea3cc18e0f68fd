#region Designer generated code

using pb = global::Google.ProtocolBuffers;
using pbd = global::Google.ProtocolBuffers.Descriptors;

namespace Master {
  /// <summary>
  /// Every member here is a static slot with no initializer, so each descriptor and accessor table
  /// reads as null until something outside this class assigns it; code that touches a slot before
  /// that point gets null rather than a schema object.
  /// </summary>
  [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
  public static class MasterProto {
    #region Static variables
    /// <summary>
    /// Each message type has two slots that travel together: a MessageDescriptor describing its
    /// fields and a FieldAccessorTable keyed on the message and its Builder, used for
    /// reflection-style get and set by field. Adding or removing a message type means adding or
    /// removing both slots as a pair.
    /// </summary>
    internal static pbd::MessageDescriptor internal__static_Master_PbxHeader__Descriptor;
    internal static pb::FieldAccess.FieldAccessorTable<global::Master.PbxHeader, global::Master.PbxHeader.Builder> internal__static_Master_PbxHeader__FieldAccessorTable;
    /// <summary>
    /// Nested types take the name of their enclosing message plus their own, so
    /// PbxHeader.Types.IntIndexEntry is stored as Master_PbxHeader_IntIndexEntry; keep this pattern
    /// so a nested slot never clashes with a top-level one.
    /// </summary>
    internal static pbd::MessageDescriptor internal__static_Master_PbxHeader_IntIndexEntry__Descriptor;
    internal static pb::FieldAccess.FieldAccessorTable<global::Master.PbxHeader.Types.IntIndexEntry, global::Master.PbxHeader.Types.IntIndexEntry.Builder> internal__static_Master_PbxHeader_IntIndexEntry__FieldAccessorTable;
    /// <summary>
    /// IntIndexEntry and StringIndexEntry sit beside each other under PbxHeader, one slot pair for
    /// each kind of index key; changing one entry type does not touch the other's slots.
    /// </summary>
    internal static pbd::MessageDescriptor internal__static_Master_PbxHeader_StringIndexEntry__Descriptor;
    internal static pb::FieldAccess.FieldAccessorTable<global::Master.PbxHeader.Types.StringIndexEntry, global::Master.PbxHeader.Types.StringIndexEntry.Builder> internal__static_Master_PbxHeader_StringIndexEntry__FieldAccessorTable;
    internal static pbd::MessageDescriptor internal__static_Master_PresentCommand__Descriptor;
    internal static pb::FieldAccess.FieldAccessorTable<global::Master.PresentCommand, global::Master.PresentCommand.Builder> internal__static_Master_PresentCommand__FieldAccessorTable;
    /// <summary>
    /// The three types nested in PresentCommand, namely StackItem, Fang and Armament, each keep
    /// their own pair of slots, separate from the top-level StackItemTemplate, FangTemplate and
    /// ArmamentTemplate pairs further down.
    /// </summary>
    internal static pbd::MessageDescriptor internal__static_Master_PresentCommand_StackItem__Descriptor;
    internal static pb::FieldAccess.FieldAccessorTable<global::Master.PresentCommand.Types.StackItem, global::Master.PresentCommand.Types.StackItem.Builder> internal__static_Master_PresentCommand_StackItem__FieldAccessorTable;
    internal static pbd::MessageDescriptor internal__static_Master_PresentCommand_Fang__Descriptor;
    internal static pb::FieldAccess.FieldAccessorTable<global::Master.PresentCommand.Types.Fang, global::Master.PresentCommand.Types.Fang.Builder> internal__static_Master_PresentCommand_Fang__FieldAccessorTable;
    internal static pbd::MessageDescriptor internal__static_Master_PresentCommand_Armament__Descriptor;
    internal static pb::FieldAccess.FieldAccessorTable<global::Master.PresentCommand.Types.Armament, global::Master.PresentCommand.Types.Armament.Builder> internal__static_Master_PresentCommand_Armament__FieldAccessorTable;
    internal static pbd::MessageDescriptor internal__static_Master_FangTemplate__Descriptor;
    internal static pb::FieldAccess.FieldAccessorTable<global::Master.FangTemplate, global::Master.FangTemplate.Builder> internal__static_Master_FangTemplate__FieldAccessorTable;
    /// <summary>
    /// FangTemplate owns four nested types, StackItemBonus, FangIds, StackItemBonusEntry and
    /// DropStackItemBonusEntry, each with its own slot pair; their order here is the order they are
    /// declared in.
    /// </summary>
    internal static pbd::MessageDescriptor internal__static_Master_FangTemplate_StackItemBonus__Descriptor;
    internal static pb::FieldAccess.FieldAccessorTable<global::Master.FangTemplate.Types.StackItemBonus, global::Master.FangTemplate.Types.StackItemBonus.Builder> internal__static_Master_FangTemplate_StackItemBonus__FieldAccessorTable;
    internal static pbd::MessageDescriptor internal__static_Master_FangTemplate_FangIds__Descriptor;
    internal static pb::FieldAccess.FieldAccessorTable<global::Master.FangTemplate.Types.FangIds, global::Master.FangTemplate.Types.FangIds.Builder> internal__static_Master_FangTemplate_FangIds__FieldAccessorTable;
    internal static pbd::MessageDescriptor internal__static_Master_FangTemplate_StackItemBonusEntry__Descriptor;
    internal static pb::FieldAccess.FieldAccessorTable<global::Master.FangTemplate.Types.StackItemBonusEntry, global::Master.FangTemplate.Types.StackItemBonusEntry.Builder> internal__static_Master_FangTemplate_StackItemBonusEntry__FieldAccessorTable;
    internal static pbd::MessageDescriptor internal__static_Master_FangTemplate_DropStackItemBonusEntry__Descriptor;
    internal static pb::FieldAccess.FieldAccessorTable<global::Master.FangTemplate.Types.DropStackItemBonusEntry, global::Master.FangTemplate.Types.DropStackItemBonusEntry.Builder> internal__static_Master_FangTemplate_DropStackItemBonusEntry__FieldAccessorTable;
    internal static pbd::MessageDescriptor internal__static_Master_ActionSkill__Descriptor;
    internal static pb::FieldAccess.FieldAccessorTable<global::Master.ActionSkill, global::Master.ActionSkill.Builder> internal__static_Master_ActionSkill__FieldAccessorTable;
    internal static pbd::MessageDescriptor internal__static_Master_PassiveSkill__Descriptor;
    internal static pb::FieldAccess.FieldAccessorTable<global::Master.PassiveSkill, global::Master.PassiveSkill.Builder> internal__static_Master_PassiveSkill__FieldAccessorTable;
    /// <summary>
    /// PvpSkill, PvpSoul and PvpAttribute are top-level messages rather than nested ones, so their
    /// slots carry no parent prefix.
    /// </summary>
    internal static pbd::MessageDescriptor internal__static_Master_PvpSkill__Descriptor;
    internal static pb::FieldAccess.FieldAccessorTable<global::Master.PvpSkill, global::Master.PvpSkill.Builder> internal__static_Master_PvpSkill__FieldAccessorTable;
    internal static pbd::MessageDescriptor internal__static_Master_PvpSoul__Descriptor;
    internal static pb::FieldAccess.FieldAccessorTable<global::Master.PvpSoul, global::Master.PvpSoul.Builder> internal__static_Master_PvpSoul__FieldAccessorTable;
    internal static pbd::MessageDescriptor internal__static_Master_PvpAttribute__Descriptor;
    internal static pb::FieldAccess.FieldAccessorTable<global::Master.PvpAttribute, global::Master.PvpAttribute.Builder> internal__static_Master_PvpAttribute__FieldAccessorTable;
    internal static pbd::MessageDescriptor internal__static_Master_HomeLevel__Descriptor;
    internal static pb::FieldAccess.FieldAccessorTable<global::Master.HomeLevel, global::Master.HomeLevel.Builder> internal__static_Master_HomeLevel__FieldAccessorTable;
    internal static pbd::MessageDescriptor internal__static_Master_MonsterLevel__Descriptor;
    internal static pb::FieldAccess.FieldAccessorTable<global::Master.MonsterLevel, global::Master.MonsterLevel.Builder> internal__static_Master_MonsterLevel__FieldAccessorTable;
    internal static pbd::MessageDescriptor internal__static_Master_FangDrop__Descriptor;
    internal static pb::FieldAccess.FieldAccessorTable<global::Master.FangDrop, global::Master.FangDrop.Builder> internal__static_Master_FangDrop__FieldAccessorTable;
    internal static pbd::MessageDescriptor internal__static_Master_LimitBreakType__Descriptor;
    internal static pb::FieldAccess.FieldAccessorTable<global::Master.LimitBreakType, global::Master.LimitBreakType.Builder> internal__static_Master_LimitBreakType__FieldAccessorTable;
    internal static pbd::MessageDescriptor internal__static_Master_StackItemTemplate__Descriptor;
    internal static pb::FieldAccess.FieldAccessorTable<global::Master.StackItemTemplate, global::Master.StackItemTemplate.Builder> internal__static_Master_StackItemTemplate__FieldAccessorTable;
    internal static pbd::MessageDescriptor internal__static_Master_ExchangeShop__Descriptor;
    internal static pb::FieldAccess.FieldAccessorTable<global::Master.ExchangeShop, global::Master.ExchangeShop.Builder> internal__static_Master_ExchangeShop__FieldAccessorTable;
    internal static pbd::MessageDescriptor internal__static_Master_ExchangeItem__Descriptor;
    internal static pb::FieldAccess.FieldAccessorTable<global::Master.ExchangeItem, global::Master.ExchangeItem.Builder> internal__static_Master_ExchangeItem__FieldAccessorTable;
    internal static pbd::MessageDescriptor internal__static_Master_EmeraldShopItem__Descriptor;
    internal static pb::FieldAccess.FieldAccessorTable<global::Master.EmeraldShopItem, global::Master.EmeraldShopItem.Builder> internal__static_Master_EmeraldShopItem__FieldAccessorTable;
    internal static pbd::MessageDescriptor internal__static_Master_PackItem__Descriptor;
    internal static pb::FieldAccess.FieldAccessorTable<global::Master.PackItem, global::Master.PackItem.Builder> internal__static_Master_PackItem__FieldAccessorTable;
    internal static pbd::MessageDescriptor internal__static_Master_PresentTemplate__Descriptor;
    internal static pb::FieldAccess.FieldAccessorTable<global::Master.PresentTemplate, global::Master.PresentTemplate.Builder> internal__static_Master_PresentTemplate__FieldAccessorTable;
    internal static pbd::MessageDescriptor internal__static_Master_PvpLeague__Descriptor;
    internal static pb::FieldAccess.FieldAccessorTable<global::Master.PvpLeague, global::Master.PvpLeague.Builder> internal__static_Master_PvpLeague__FieldAccessorTable;
    internal static pbd::MessageDescriptor internal__static_Master_PvpGrade__Descriptor;
    internal static pb::FieldAccess.FieldAccessorTable<global::Master.PvpGrade, global::Master.PvpGrade.Builder> internal__static_Master_PvpGrade__FieldAccessorTable;
    internal static pbd::MessageDescriptor internal__static_Master_PvpUnificationRule__Descriptor;
    internal static pb::FieldAccess.FieldAccessorTable<global::Master.PvpUnificationRule, global::Master.PvpUnificationRule.Builder> internal__static_Master_PvpUnificationRule__FieldAccessorTable;
    internal static pbd::MessageDescriptor internal__static_Master_QuestTemplate__Descriptor;
    internal static pb::FieldAccess.FieldAccessorTable<global::Master.QuestTemplate, global::Master.QuestTemplate.Builder> internal__static_Master_QuestTemplate__FieldAccessorTable;
    internal static pbd::MessageDescriptor internal__static_Master_UserStatTemplate__Descriptor;
    internal static pb::FieldAccess.FieldAccessorTable<global::Master.UserStatTemplate, global::Master.UserStatTemplate.Builder> internal__static_Master_UserStatTemplate__FieldAccessorTable;
    internal static pbd::MessageDescriptor internal__static_Master_LoginSheet__Descriptor;
    internal static pb::FieldAccess.FieldAccessorTable<global::Master.LoginSheet, global::Master.LoginSheet.Builder> internal__static_Master_LoginSheet__FieldAccessorTable;
    internal static pbd::MessageDescriptor internal__static_Master_LoginBonus__Descriptor;
    internal static pb::FieldAccess.FieldAccessorTable<global::Master.LoginBonus, global::Master.LoginBonus.Builder> internal__static_Master_LoginBonus__FieldAccessorTable;
    internal static pbd::MessageDescriptor internal__static_Master_SteamDlc__Descriptor;
    internal static pb::FieldAccess.FieldAccessorTable<global::Master.SteamDlc, global::Master.SteamDlc.Builder> internal__static_Master_SteamDlc__FieldAccessorTable;
    internal static pbd::MessageDescriptor internal__static_Master_SpecialCutinOption__Descriptor;
    internal static pb::FieldAccess.FieldAccessorTable<global::Master.SpecialCutinOption, global::Master.SpecialCutinOption.Builder> internal__static_Master_SpecialCutinOption__FieldAccessorTable;
    internal static pbd::MessageDescriptor internal__static_Master_SoundList__Descriptor;
    internal static pb::FieldAccess.FieldAccessorTable<global::Master.SoundList, global::Master.SoundList.Builder> internal__static_Master_SoundList__FieldAccessorTable;
    internal static pbd::MessageDescriptor internal__static_Master_Enemy__Descriptor;
    internal static pb::FieldAccess.FieldAccessorTable<global::Master.Enemy, global::Master.Enemy.Builder> internal__static_Master_Enemy__FieldAccessorTable;
    internal static pbd::MessageDescriptor internal__static_Master_Item__Descriptor;
    internal static pb::FieldAccess.FieldAccessorTable<global::Master.Item, global::Master.Item.Builder> internal__static_Master_Item__FieldAccessorTable;
    internal static pbd::MessageDescriptor internal__static_Master_ItemName__Descriptor;
    internal static pb::FieldAccess.FieldAccessorTable<global::Master.ItemName, global::Master.ItemName.Builder> internal__static_Master_ItemName__FieldAccessorTable;
    /// <summary>
    /// ItemNameDict nests List and DictEntry, while ItemName is a separate top-level message with
    /// its own pair; the two families do not share slots.
    /// </summary>
    internal static pbd::MessageDescriptor internal__static_Master_ItemNameDict__Descriptor;
    internal static pb::FieldAccess.FieldAccessorTable<global::Master.ItemNameDict, global::Master.ItemNameDict.Builder> internal__static_Master_ItemNameDict__FieldAccessorTable;
    internal static pbd::MessageDescriptor internal__static_Master_ItemNameDict_List__Descriptor;
    internal static pb::FieldAccess.FieldAccessorTable<global::Master.ItemNameDict.Types.List, global::Master.ItemNameDict.Types.List.Builder> internal__static_Master_ItemNameDict_List__FieldAccessorTable;
    internal static pbd::MessageDescriptor internal__static_Master_ItemNameDict_DictEntry__Descriptor;
    internal static pb::FieldAccess.FieldAccessorTable<global::Master.ItemNameDict.Types.DictEntry, global::Master.ItemNameDict.Types.DictEntry.Builder> internal__static_Master_ItemNameDict_DictEntry__FieldAccessorTable;
    internal static pbd::MessageDescriptor internal__static_Master_Trap__Descriptor;
    internal static pb::FieldAccess.FieldAccessorTable<global::Master.Trap, global::Master.Trap.Builder> internal__static_Master_Trap__FieldAccessorTable;
    internal static pbd::MessageDescriptor internal__static_Master_StringData__Descriptor;
    internal static pb::FieldAccess.FieldAccessorTable<global::Master.StringData, global::Master.StringData.Builder> internal__static_Master_StringData__FieldAccessorTable;
    internal static pbd::MessageDescriptor internal__static_Master_SoloDuel__Descriptor;
    internal static pb::FieldAccess.FieldAccessorTable<global::Master.SoloDuel, global::Master.SoloDuel.Builder> internal__static_Master_SoloDuel__FieldAccessorTable;
    internal static pbd::MessageDescriptor internal__static_Master_RoomInfo__Descriptor;
    internal static pb::FieldAccess.FieldAccessorTable<global::Master.RoomInfo, global::Master.RoomInfo.Builder> internal__static_Master_RoomInfo__FieldAccessorTable;
    internal static pbd::MessageDescriptor internal__static_Master_EnemyAnim__Descriptor;
    internal static pb::FieldAccess.FieldAccessorTable<global::Master.EnemyAnim, global::Master.EnemyAnim.Builder> internal__static_Master_EnemyAnim__FieldAccessorTable;
    internal static pbd::MessageDescriptor internal__static_Master_EnemyAnimDistance__Descriptor;
    internal static pb::FieldAccess.FieldAccessorTable<global::Master.EnemyAnimDistance, global::Master.EnemyAnimDistance.Builder> internal__static_Master_EnemyAnimDistance__FieldAccessorTable;
    internal static pbd::MessageDescriptor internal__static_Master_EnemyAnimSprite__Descriptor;
    internal static pb::FieldAccess.FieldAccessorTable<global::Master.EnemyAnimSprite, global::Master.EnemyAnimSprite.Builder> internal__static_Master_EnemyAnimSprite__FieldAccessorTable;
    internal static pbd::MessageDescriptor internal__static_Master_ArmamentTemplate__Descriptor;
    internal static pb::FieldAccess.FieldAccessorTable<global::Master.ArmamentTemplate, global::Master.ArmamentTemplate.Builder> internal__static_Master_ArmamentTemplate__FieldAccessorTable;
    internal static pbd::MessageDescriptor internal__static_Master_AbilityTemplate__Descriptor;
    internal static pb::FieldAccess.FieldAccessorTable<global::Master.AbilityTemplate, global::Master.AbilityTemplate.Builder> internal__static_Master_AbilityTemplate__FieldAccessorTable;
    internal static pbd::MessageDescriptor internal__static_Master_AbilityGroup__Descriptor;
    internal static pb::FieldAccess.FieldAccessorTable<global::Master.AbilityGroup, global::Master.AbilityGroup.Builder> internal__static_Master_AbilityGroup__FieldAccessorTable;
    internal static pbd::MessageDescriptor internal__static_Master_MapAnimation__Descriptor;
    internal static pb::FieldAccess.FieldAccessorTable<global::Master.MapAnimation, global::Master.MapAnimation.Builder> internal__static_Master_MapAnimation__FieldAccessorTable;
    /// <summary>
    /// MapAnimation nests Anim, AnimationEntry and EventAnimationEntry; the two entry types are
    /// distinct messages, so each has its own descriptor and accessor table.
    /// </summary>
    internal static pbd::MessageDescriptor internal__static_Master_MapAnimation_Anim__Descriptor;
    internal static pb::FieldAccess.FieldAccessorTable<global::Master.MapAnimation.Types.Anim, global::Master.MapAnimation.Types.Anim.Builder> internal__static_Master_MapAnimation_Anim__FieldAccessorTable;
    internal static pbd::MessageDescriptor internal__static_Master_MapAnimation_AnimationEntry__Descriptor;
    internal static pb::FieldAccess.FieldAccessorTable<global::Master.MapAnimation.Types.AnimationEntry, global::Master.MapAnimation.Types.AnimationEntry.Builder> internal__static_Master_MapAnimation_AnimationEntry__FieldAccessorTable;
    internal static pbd::MessageDescriptor internal__static_Master_MapAnimation_EventAnimationEntry__Descriptor;
    internal static pb::FieldAccess.FieldAccessorTable<global::Master.MapAnimation.Types.EventAnimationEntry, global::Master.MapAnimation.Types.EventAnimationEntry.Builder> internal__static_Master_MapAnimation_EventAnimationEntry__FieldAccessorTable;
    internal static pbd::MessageDescriptor internal__static_Master_MapIndex__Descriptor;
    internal static pb::FieldAccess.FieldAccessorTable<global::Master.MapIndex, global::Master.MapIndex.Builder> internal__static_Master_MapIndex__FieldAccessorTable;
    internal static pbd::MessageDescriptor internal__static_Master_AreaData__Descriptor;
    internal static pb::FieldAccess.FieldAccessorTable<global::Master.AreaData, global::Master.AreaData.Builder> internal__static_Master_AreaData__FieldAccessorTable;
    internal static pbd::MessageDescriptor internal__static_Master_WorldmapData__Descriptor;
    internal static pb::FieldAccess.FieldAccessorTable<global::Master.WorldmapData, global::Master.WorldmapData.Builder> internal__static_Master_WorldmapData__FieldAccessorTable;
    internal static pbd::MessageDescriptor internal__static_Master_MessageData__Descriptor;
    internal static pb::FieldAccess.FieldAccessorTable<global::Master.MessageData, global::Master.MessageData.Builder> internal__static_Master_MessageData__FieldAccessorTable;
    internal static pbd::MessageDescriptor internal__static_Master_DungeonData__Descriptor;
    internal static pb::FieldAccess.FieldAccessorTable<global::Master.DungeonData, global::Master.DungeonData.Builder> internal__static_Master_DungeonData__FieldAccessorTable;
    internal static pbd::MessageDescriptor internal__static_Master_DungeonClear__Descriptor;
    internal static pb::FieldAccess.FieldAccessorTable<global::Master.DungeonClear, global::Master.DungeonClear.Builder> internal__static_Master_DungeonClear__FieldAccessorTable;
    internal static pbd::MessageDescriptor internal__static_Master_StageData__Descriptor;
    internal static pb::FieldAccess.FieldAccessorTable<global::Master.StageData, global::Master.StageData.Builder> internal__static_Master_StageData__FieldAccessorTable;
    internal static pbd::MessageDescriptor internal__static_Master_RoomData__Descriptor;
    internal static pb::FieldAccess.FieldAccessorTable<global::Master.RoomData, global::Master.RoomData.Builder> internal__static_Master_RoomData__FieldAccessorTable;
    internal static pbd::MessageDescriptor internal__static_Master_GoalSetData__Descriptor;
    internal static pb::FieldAccess.FieldAccessorTable<global::Master.GoalSetData, global::Master.GoalSetData.Builder> internal__static_Master_GoalSetData__FieldAccessorTable;
    /// <summary>
    /// StageSetItem, StageSetList and StageSetData are three separate top-level messages, each with
    /// its own pair, even though their names suggest a single family.
    /// </summary>
    internal static pbd::MessageDescriptor internal__static_Master_StageSetItem__Descriptor;
    internal static pb::FieldAccess.FieldAccessorTable<global::Master.StageSetItem, global::Master.StageSetItem.Builder> internal__static_Master_StageSetItem__FieldAccessorTable;
    internal static pbd::MessageDescriptor internal__static_Master_StageSetList__Descriptor;
    internal static pb::FieldAccess.FieldAccessorTable<global::Master.StageSetList, global::Master.StageSetList.Builder> internal__static_Master_StageSetList__FieldAccessorTable;
    internal static pbd::MessageDescriptor internal__static_Master_StageSetData__Descriptor;
    internal static pb::FieldAccess.FieldAccessorTable<global::Master.StageSetData, global::Master.StageSetData.Builder> internal__static_Master_StageSetData__FieldAccessorTable;
    #endregion
    #region Extensions
    /// <summary>
    /// The body is empty, so calling this adds nothing to the given registry and leaves it
    /// unchanged; it is still safe to call with a registry that other schema classes also fill.
    /// </summary>
    public static void RegisterAllExtensions(pb::ExtensionRegistry registry) {
    }
    #endregion
  }
}
#endregion Designer generated code
