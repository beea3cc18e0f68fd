/*
 * Collects the reg methods of many Lua_-prefixed classes (game managers, user data, the RogueLib
 * types, and a few System list, dictionary and string types) into one array of delegates that each
 * take an IntPtr.
 */
using System;
using UnityEngine;

namespace SLua
{
	/// <summary>
	/// The class carries SLua's LuaBinder attribute with the argument 3 and holds no state, only
	/// the static method below.
	/// </summary>
	[LuaBinder(3)]	
	public class BindCustom
	{
		/// <summary>
		/// Registers nothing itself; it only returns the delegates, so no reg method runs until a
		/// caller invokes each one with an IntPtr.
		/// </summary>
		public static Action<IntPtr>[] GetBindList()
		{
			// Each entry is a method group converted to Action<IntPtr>, so a reg method with any
			// other signature would stop this from compiling; the array is built anew on every
			// call.
			Action<IntPtr>[] list = 
			{
				Lua_Configure.reg,
				Lua_DialogManager.reg,
				Lua_CommonDialog.reg,
				Lua_DebugPanel.reg,
				Lua_Species.reg,
				Lua_MoviePlayerManager.reg,
				Lua_ResourceCache.reg,
				Lua_ScriptMachine.reg,
				Lua_ScriptMachine_Subscriber.reg,
				Lua_SimulateUIButtonClick.reg,
				Lua_SoundManager.reg,
				Lua_StringManager.reg,
				Lua_UserData.reg,
				Lua_UserData_StackItem.reg,
				Lua_UserData_Mission.reg,
				Lua_UserData_FriendStatInfo.reg,
				Lua_UserData_QuestSummaryClass.reg,
				Lua_UserData_FriendSummaryClass.reg,
				Lua_UserPvp.reg,
				Lua_SoloDuelHistory.reg,
				Lua_PvpHistory.reg,
				Lua_PvpLeagueRanking.reg,
				Lua_WebApiManager.reg,
				Lua_WindowManager.reg,
				Lua_DialogMode.reg,
				Lua_DialogOption.reg,
				Lua_FangButton.reg,
				Lua_FangDetailManager.reg,
				Lua_FangEquipManager.reg,
				Lua_FangMenuManager.reg,
				Lua_HomeManager.reg,
				Lua_HomeManager_DrawGachaOption.reg,
				Lua_MonsterDetailManager.reg,
				Lua_MonsterManager.reg,
				Lua_HomePanelManager.reg,
				Lua_PvpReadyManager.reg,
				Lua_PvpReplayManager.reg,
				Lua_SoloDuelReadyManager.reg,
				Lua_SpecialCutin.reg,
				Lua_FangMedalManager.reg,
				Lua_GameEffectCreator.reg,
				Lua_GameManager.reg,
				Lua_ItemMenuManager.reg,
				Lua_UIController.reg,
				Lua_ResultManager.reg,
				Lua_Util.reg,
				Lua_DialogPvpEventsManager.reg,
				Lua_DialogRewardManager.reg,
				Lua_PVPFangMedalManager.reg,
				Lua_PVPManagerParam.reg,
				Lua_PVPManager.reg,
				Lua_TreasureBonus.reg,
				Lua_FilterTutorial.reg,
				Lua_StageDataManager.reg,
				Lua_RogueLib_COMMAND_ACTION.reg,
				Lua_RogueLib_COMMAND_Helper.reg,
				Lua_RogueLib_EnemyDecisionData.reg,
				Lua_RogueLib_Calculation.reg,
				Lua_RogueLib_CharacterType.reg,
				Lua_RogueLib_DIRECTION.reg,
				Lua_RogueLib_DirectionHelper.reg,
				Lua_RogueLib_DIRECTIONExtension.reg,
				Lua_RogueLib_ItemData.reg,
				Lua_RogueLib_SpecialItem.reg,
				Lua_RogueLib_POINT.reg,
				Lua_RogueLib_POINTINT.reg,
				Lua_RogueLib_POINTSTRING.reg,
				Lua_RogueLib_POINTHelper.reg,
				Lua_RogueLib_RECT.reg,
				Lua_RogueLib_MAP_CONST.reg,
				Lua_RogueLib_PathFinder.reg,
				Lua_RogueLib_PVPEngine.reg,
				Lua_RogueLib_RogueDataManager.reg,
				Lua_RogueLib_RogueEngine.reg,
				Lua_RogueLib_SpecialScope_TargetType.reg,
				Lua_RogueLib_SpecialScope_ScopeType.reg,
				Lua_RogueLib_Special.reg,
				Lua_RogueLib_AttackType.reg,
				Lua_RogueLib_SpecialUtil.reg,
				Lua_SingletonRepository.reg,
				Lua_RenriRia_CS_SystemPrefs.reg,
				Lua_RenriRia_CS_DataPrefs.reg,
				Lua_RenriRia_CS_PlayerPrefs.reg,
				Lua_SteamManager.reg,
        Lua_System_Collections_Generic_List_1_int.reg,
        Lua_System_Collections_Generic_Dictionary_2_int_string.reg,
        Lua_System_String.reg,

			};


			// The array keeps the initializer's order, so a caller looping over it invokes
			// Lua_UserData.reg before Lua_UserData_StackItem.reg.
			return list;
		}
	}
}
