/*
 * Exposes GameManager to Lua scripts through SLua. reg opens the type's tables under the name
 * "GameManager", then fills them with method wrappers and named property accessors defined on
 * Lua_GameManager. It finishes by building the metatable that binds those tables to the
 * GameManager type and its MonoSingleton<GameManager> base. The order matters: getTypeTable must
 * come first and createTypeMetatable last, because every addMember call writes into the tables
 * that getTypeTable left open.
 */
using UnityEngine;
using System.Runtime.InteropServices; // DLL
using System;
using SLua;

public partial class Lua_GameManager : LuaObject
{
    /// <summary>
    /// Runs the whole registration against the Lua state l in one pass and returns nothing, so its
    /// only effect is what it leaves registered in that state. The same l must be passed to every
    /// call below, since each one works on that state's stack and tables.
    /// </summary>
    public static void reg(IntPtr l)
    {
        // Opens the tables under the Lua-visible name "GameManager", which is the name scripts
        // use, not the C# name Lua_GameManager. Every addMember that follows writes into these
        // open tables, so none of them may be moved above this line or below createTypeMetatable.
        getTypeTable(l, "GameManager");
        // This overload takes only the wrapper delegate, so SLua derives the Lua name from the
        // wrapper method's own name. Renaming a wrapper method therefore renames what Lua scripts
        // must call, while the relative order of these method registrations has no effect on the
        // result.
        addMember(l, GetEnemyObjectArray);
        addMember(l, updateMapDirect);
        addMember(l, updateDirectPlayer);
        addMember(l, updateMap);
        addMember(l, UpdateMapActive);
        addMember(l, UpdateMapPlayer);
        addMember(l, UpdateBraveCursor);
        addMember(l, HideBraveCursor);
        addMember(l, UpdateEnemyStatusIcon);
        addMember(l, UpdateEnemyPosition);
        addMember(l, UpdateEnemy);
        addMember(l, updateItemTrap);
        addMember(l, updateTrap);
        addMember(l, LoadEnemyPrefab);
        addMember(l, LoadEnemyPrefabL);
        addMember(l, floorReset);
        addMember(l, floorResetP);
        addMember(l, DestroyStoryChild);
        addMember(l, viewmode);
        addMember(l, viewmodeP);
        addMember(l, soundmute);
        addMember(l, pickup);
        addMember(l, gameReset);
        addMember(l, gameContinue);
        addMember(l, eventReady);
        addMember(l, changeEnemyObject);
        addMember(l, makeMarkerObject);
        addMember(l, StairDown);
        addMember(l, StairReset);
        addMember(l, FallDown);
        addMember(l, StairDownDirect);
        addMember(l, RestartGame);
        addMember(l, IsGameOver);
        addMember(l, OpenDialogBring);
        addMember(l, makeEffectPickup);
        addMember(l, makeEffectPickupGold);
        addMember(l, makeEffectPickupGold2);
        addMember(l, makeEffectFadeOut);
        addMember(l, NextMessage);
        addMember(l, MessageWait);
        addMember(l, SetLightMapMove);
        addMember(l, ShowAllEnemys);
        addMember(l, ShowEnemy);
        addMember(l, EndMapMove);
        addMember(l, makeEffectDevelop);
        addMember(l, GoBackHome);
        addMember(l, GoToHome);
        addMember(l, Retire);
        addMember(l, OpenHelpPage);
        addMember(l, TutorialInjectCommand);
        addMember(l, TutorialInjectAction);
        addMember(l, IsSaveNeeded);
        addMember(l, SaveData);
        addMember(l, SetFairyEnd);
        addMember(l, OpenItemDetailDialog);
        addMember(l, SetFilter1);
        addMember(l, SetMarker1);
        addMember(l, SetMarker2);
        addMember(l, UpdateStatusAll);
        addMember(l, UpdateStatusNow);
        addMember(l, UpdateStatus);
        addMember(l, SetMapMode);
        addMember(l, OpenShopPage);
        addMember(l, CloseShopPage);
        addMember(l, updateArrowInfo);
        addMember(l, UpdateStatusParam);
        addMember(l, ExitApplication);
        // Registered like every other wrapper in this list, so Lua code can call it directly as a
        // member of a GameManager object.
        addMember(l, OnApplicationPause);
        addMember(l, adjustCritical);
        addMember(l, PlusGold);
        addMember(l, OpenActiveSkillWindow);
        addMember(l, IsCheckDemo);
        addMember(l, UseMonsterSkill);
        addMember(l, OpenFangMenu);
        addMember(l, AddMessage);
        addMember(l, ChargeSkill);
        addMember(l, ChargeSkillTwoMinus);
        addMember(l, ClearBurstPoint);
        addMember(l, MaxChargeBurstPoint);
        addMember(l, PrepareTutorial);
        addMember(l, DevoteBurstSoul);
        addMember(l, NextUpload);
        addMember(l, OpenLogWindow);
        addMember(l, ExecuteSkill);
        addMember(l, OpenItemMenu);
        addMember(l, UpdateFootOnButton);
        addMember(l, OnActionAutoPlay);
        addMember(l, SetAutoPlay);
        addMember(l, StopAutoPlay);
        addMember(l, SetAutoAttack);
        // Like the rest of this run, these are registered without the _s suffix, so they land
        // among the instance members rather than on the class table.
        addMember(l, GetMapData);
        addMember(l, GetMapDataEnemyNo);
        addMember(l, GetMapDataAttackBitByPlayer);
        addMember(l, GetFindPathAvoidTrap);
        addMember(l, GetLiveEnemys);
        addMember(l, GetInRoomItems);
        addMember(l, GetInRoomGoals);
        addMember(l, GetInRoomEvents);
        addMember(l, GetInRoomNewDoors);
        addMember(l, GetInRoomNewDoorsByDoneDoors);
        addMember(l, IsFullItem);
        addMember(l, IsStackItem);
        addMember(l, GetItemFittingType);
        addMember(l, GetSlotNoChangeStackItem);
        addMember(l, IsAutoStackItem);
        addMember(l, IsAutoUseSkill);
        addMember(l, GetAutoUseSkillFangNo);
        addMember(l, PushAttack);
        addMember(l, CheckAndPushAutoAisleButton);
        addMember(l, PushDestPosition);
        addMember(l, PushDestPosition2);
        addMember(l, PopDestPosition);
        addMember(l, PeekDestPosition);
        addMember(l, PushChoicePosition);
        addMember(l, PushChoicePosition2);
        addMember(l, PopChoicePosition);
        addMember(l, PeekChoicePosition);
        addMember(l, PushGoneDoors);
        addMember(l, PushDoneDoors);
        addMember(l, SetNewRoomDoors);
        addMember(l, ActionAutoPlay);
        addMember(l, OnAutoButton);
        addMember(l, DisableAuto);
        addMember(l, SelectSacrificeFang);
        addMember(l, SelectChangeFang);
        addMember(l, OnBackClick);
        addMember(l, OpenMonsterDetail);
        addMember(l, GetPlayerItemAll);
        // SLua treats a trailing _s on the wrapper method name as marking a static member. It
        // strips the suffix for the Lua name, so scripts call these last three as GetInstance,
        // StepWalkableAuto and StepWalkableAvoidTrap on the type itself, not on an instance.
        addMember(l, GetInstance_s);
        addMember(l, StepWalkableAuto_s);
        addMember(l, StepWalkableAvoidTrap_s);
        // Here the string literal fixes the Lua name, and the getter and setter wrappers are
        // passed explicitly. For example, Lua code reading or assigning statusLabel reaches
        // get_statusLabel or set_statusLabel. Renaming those C# wrappers therefore leaves the Lua
        // name unchanged, but changing the literal breaks existing scripts. Each property in this
        // run passes true as the final flag.
        addMember(l, "statusLabel", get_statusLabel, set_statusLabel, true);
        addMember(l, "_floorMapObject", get__floorMapObject, set__floorMapObject, true);
        addMember(l, "_mapRoot", get__mapRoot, set__mapRoot, true);
        addMember(l, "_floorMapBGObject", get__floorMapBGObject, set__floorMapBGObject, true);
        addMember(l, "darkMapManager", get_darkMapManager, set_darkMapManager, true);
        addMember(l, "mapName", get_mapName, set_mapName, true);
        addMember(l, "_fadeoutObject", get__fadeoutObject, set__fadeoutObject, true);
        addMember(l, "_fadeoutPanel", get__fadeoutPanel, set__fadeoutPanel, true);
        addMember(l, "_loadingObject", get__loadingObject, set__loadingObject, true);
        addMember(l, "_effectRoot", get__effectRoot, set__effectRoot, true);
        addMember(l, "_UIEffectRoot", get__UIEffectRoot, set__UIEffectRoot, true);
        addMember(l, "_mapEffectRoot", get__mapEffectRoot, set__mapEffectRoot, true);
        addMember(l, "effectPickup", get_effectPickup, set_effectPickup, true);
        addMember(l, "effectFadeOut", get_effectFadeOut, set_effectFadeOut, true);
        addMember(l, "_uiController", get__uiController, set__uiController, true);
        addMember(l, "fairyAutoButton", get_fairyAutoButton, set_fairyAutoButton, true);
        addMember(l, "stairGuide", get_stairGuide, set_stairGuide, true);
        addMember(l, "_playerSprite", get__playerSprite, set__playerSprite, true);
        addMember(l, "_playerManager", get__playerManager, set__playerManager, true);
        // Plain flags such as this one have both a getter and a setter, so Lua scripts can change
        // game state by assigning to them, not just observe it.
        addMember(l, "isWarp", get_isWarp, set_isWarp, true);
        addMember(l, "inRoomNo", get_inRoomNo, set_inRoomNo, true);
        addMember(l, "_enemyPrefab", get__enemyPrefab, set__enemyPrefab, true);
        addMember(l, "enemyObjectArray", get_enemyObjectArray, set_enemyObjectArray, true);
        addMember(l, "_itemPrefab", get__itemPrefab, set__itemPrefab, true);
        addMember(l, "_trapPrefab", get__trapPrefab, set__trapPrefab, true);
        addMember(l, "_effectHelheimPrefab", get__effectHelheimPrefab, set__effectHelheimPrefab, true);
        addMember(l, "_eventPrefab", get__eventPrefab, set__eventPrefab, true);
        addMember(l, "miniMapManager", get_miniMapManager, set_miniMapManager, true);
        addMember(l, "logManager", get_logManager, set_logManager, true);
        // labelStatus and statusLabel are separate keys with their own accessor pairs, so reading
        // one from Lua never returns the other's value.
        addMember(l, "labelStatus", get_labelStatus, set_labelStatus, true);
        addMember(l, "_dialogStair", get__dialogStair, set__dialogStair, true);
        addMember(l, "_dialogGameOver", get__dialogGameOver, set__dialogGameOver, true);
        addMember(l, "_dialogPickupFang", get__dialogPickupFang, set__dialogPickupFang, true);
        addMember(l, "_dialogFangList", get__dialogFangList, set__dialogFangList, true);
        addMember(l, "_fangDetail", get__fangDetail, set__fangDetail, true);
        addMember(l, "_dialogDespair", get__dialogDespair, set__dialogDespair, true);
        addMember(l, "labelMaxHP", get_labelMaxHP, set_labelMaxHP, true);
        addMember(l, "labelAttack", get_labelAttack, set_labelAttack, true);
        addMember(l, "labelDefense", get_labelDefense, set_labelDefense, true);
        addMember(l, "labelMaxHP2Adjust", get_labelMaxHP2Adjust, set_labelMaxHP2Adjust, true);
        addMember(l, "labelAttackAdjust", get_labelAttackAdjust, set_labelAttackAdjust, true);
        addMember(l, "labelDefenseAdjust", get_labelDefenseAdjust, set_labelDefenseAdjust, true);
        addMember(l, "isCriticalDamage", get_isCriticalDamage, set_isCriticalDamage, true);
        addMember(l, "isMove", get_isMove, set_isMove, true);
        addMember(l, "_itemManager", get__itemManager, set__itemManager, true);
        addMember(l, "logBuffer", get_logBuffer, set_logBuffer, true);
        addMember(l, "viewCommandList", get_viewCommandList, set_viewCommandList, true);
        addMember(l, "isNeedLoadData", get_isNeedLoadData, set_isNeedLoadData, true);
        addMember(l, "mainTimerLabel", get_mainTimerLabel, set_mainTimerLabel, true);
        addMember(l, "labelArrow", get_labelArrow, set_labelArrow, true);
        addMember(l, "labelItem", get_labelItem, set_labelItem, true);
        addMember(l, "dungeonNo", get_dungeonNo, set_dungeonNo, true);
        addMember(l, "stageNo", get_stageNo, set_stageNo, true);
        addMember(l, "currentDungeonId", get_currentDungeonId, set_currentDungeonId, true);
        addMember(l, "isFairyStartWait", get_isFairyStartWait, set_isFairyStartWait, true);
        addMember(l, "_markerPrefab", get__markerPrefab, set__markerPrefab, true);
        addMember(l, "_goldNumber", get__goldNumber, set__goldNumber, true);
        addMember(l, "_hpGaugeController", get__hpGaugeController, set__hpGaugeController, true);
        addMember(l, "_bosshpGaugeController", get__bosshpGaugeController, set__bosshpGaugeController, true);
        addMember(l, "panelGame", get_panelGame, set_panelGame, true);
        addMember(l, "isDemo", get_isDemo, set_isDemo, true);
        // MC_WIDTH and MC_HEIGHT are given setters like the rest, so despite their constant-style
        // names Lua can assign new values to them.
        addMember(l, "MC_WIDTH", get_MC_WIDTH, set_MC_WIDTH, true);
        addMember(l, "MC_HEIGHT", get_MC_HEIGHT, set_MC_HEIGHT, true);
        addMember(l, "m_effectCreator", get_m_effectCreator, set_m_effectCreator, true);
        addMember(l, "dialogActiveSKill", get_dialogActiveSKill, set_dialogActiveSKill, true);
        addMember(l, "labelRestTurn", get_labelRestTurn, set_labelRestTurn, true);
        addMember(l, "gearRestTurn", get_gearRestTurn, set_gearRestTurn, true);
        addMember(l, "medalManager", get_medalManager, set_medalManager, true);
        // _progressNumber and the later progressNumber are distinct keys, each bound to its own
        // getter and setter pair, so the Lua names must be used exactly as registered.
        addMember(l, "_progressNumber", get__progressNumber, set__progressNumber, true);
        // Lua keys are matched exactly and case-sensitively, so IsHelHeim and IsHelHeim2 are two
        // independent properties.
        addMember(l, "IsHelHeim", get_IsHelHeim, set_IsHelHeim, true);
        addMember(l, "IsHelHeim2", get_IsHelHeim2, set_IsHelHeim2, true);
        addMember(l, "IsLobi", get_IsLobi, set_IsLobi, true);
        addMember(l, "IsUnity", get_IsUnity, set_IsUnity, true);
        addMember(l, "IsNoContinue", get_IsNoContinue, set_IsNoContinue, true);
        addMember(l, "IsNormalDungeon", get_IsNormalDungeon, set_IsNormalDungeon, true);
        addMember(l, "objLobiRec", get_objLobiRec, set_objLobiRec, true);
        addMember(l, "buttonLogView", get_buttonLogView, set_buttonLogView, true);
        addMember(l, "footonButton", get_footonButton, set_footonButton, true);
        addMember(l, "waitFromLuaCoroutine", get_waitFromLuaCoroutine, set_waitFromLuaCoroutine, true);
        addMember(l, "IsRunMainLoopFlag", get_IsRunMainLoopFlag, set_IsRunMainLoopFlag, true);
        addMember(l, "IsAutoPlayFlag", get_IsAutoPlayFlag, set_IsAutoPlayFlag, true);
        addMember(l, "autoPlayMode", get_autoPlayMode, set_autoPlayMode, true);
        addMember(l, "objAutoPlayDisp", get_objAutoPlayDisp, set_objAutoPlayDisp, true);
        addMember(l, "objAutoPlayFilter", get_objAutoPlayFilter, set_objAutoPlayFilter, true);
        addMember(l, "buttonAuto", get_buttonAuto, set_buttonAuto, true);
        addMember(l, "buttonAutoMove", get_buttonAutoMove, set_buttonAutoMove, true);
        addMember(l, "buttonFairyGuide", get_buttonFairyGuide, set_buttonFairyGuide, true);
        addMember(l, "buttonFootOn", get_buttonFootOn, set_buttonFootOn, true);
        addMember(l, "errorMessageObject", get_errorMessageObject, set_errorMessageObject, true);
        addMember(l, "IsPVPReady", get_IsPVPReady, set_IsPVPReady, true);
        addMember(l, "IsPVPDemoReady", get_IsPVPDemoReady, set_IsPVPDemoReady, true);
        addMember(l, "IsCancelStatusUpdate", get_IsCancelStatusUpdate, set_IsCancelStatusUpdate, true);
        addMember(l, "MirageMask", get_MirageMask, set_MirageMask, true);
        addMember(l, "CloudMask", get_CloudMask, set_CloudMask, true);
        // Scripts must read and assign this property using the literal exactly as written here,
        // because that string is the only Lua name it has.
        addMember(l, "IdleExecuteLuaFuctionName", get_IdleExecuteLuaFuctionName, set_IdleExecuteLuaFuctionName, true);
        addMember(l, "topUIPanel", get_topUIPanel, set_topUIPanel, true);
        addMember(l, "leftUIPanel", get_leftUIPanel, set_leftUIPanel, true);
        addMember(l, "is_not_clear_autobutton", get_is_not_clear_autobutton, set_is_not_clear_autobutton, true);
        addMember(l, "storyManager", get_storyManager, set_storyManager, true);
        addMember(l, "spriteBag", get_spriteBag, set_spriteBag, true);
        addMember(l, "particleGetGold", get_particleGetGold, set_particleGetGold, true);
        addMember(l, "_effectUIRoot", get__effectUIRoot, set__effectUIRoot, true);
        addMember(l, "fairyDialog", get_fairyDialog, set_fairyDialog, true);
        addMember(l, "tipsDialog", get_tipsDialog, set_tipsDialog, true);
        addMember(l, "labelGold", get_labelGold, set_labelGold, true);
        addMember(l, "labelFang", get_labelFang, set_labelFang, true);
        addMember(l, "_statusManager", get__statusManager, set__statusManager, true);
        addMember(l, "DialogShop", get_DialogShop, set_DialogShop, true);
        addMember(l, "spriteMessageWindow", get_spriteMessageWindow, set_spriteMessageWindow, true);
        addMember(l, "useSkillFangNo", get_useSkillFangNo, set_useSkillFangNo, true);
        addMember(l, "useSkillElement", get_useSkillElement, set_useSkillElement, true);
        // The four list properties are passed through whole, with a getter and setter each, so Lua
        // can replace a list outright by assigning to the property.
        addMember(l, "listGoneDoors", get_listGoneDoors, set_listGoneDoors, true);
        addMember(l, "listDoneDoors", get_listDoneDoors, set_listDoneDoors, true);
        addMember(l, "listSelectPoint", get_listSelectPoint, set_listSelectPoint, true);
        addMember(l, "listChoicePoint", get_listChoicePoint, set_listChoicePoint, true);
        addMember(l, "IsGameAutoPlayConfigEnemy", get_IsGameAutoPlayConfigEnemy, set_IsGameAutoPlayConfigEnemy, true);
        addMember(l, "IsGameAutoPlayConfigItem", get_IsGameAutoPlayConfigItem, set_IsGameAutoPlayConfigItem, true);
        // Passing null as the setter gives Lua no write path for this name, so scripts can read it
        // but cannot assign it. The same holds for IsWaitingBeforeStart, isRetired, IsDispMap,
        // isSkillDiaLogOpen and isInventoryOpen below.
        addMember(l, "IsProcessingMapBookOrTresureBook", get_IsProcessingMapBookOrTresureBook, null, true);
        // progressNumber, unlike the read-only names around it, has a setter and stays writable
        // from Lua.
        addMember(l, "progressNumber", get_progressNumber, set_progressNumber, true);
        addMember(l, "IsWaitingBeforeStart", get_IsWaitingBeforeStart, null, true);
        addMember(l, "isRetired", get_isRetired, null, true);
        addMember(l, "IsDispMap", get_IsDispMap, null, true);
        addMember(l, "isSkillDiaLogOpen", get_isSkillDiaLogOpen, null, true);
        addMember(l, "isInventoryOpen", get_isInventoryOpen, null, true);
        // Closes the registration by binding the filled tables to typeof(GameManager) and passing
        // constructor as the Lua-side constructor. Naming MonoSingleton<GameManager> as the parent
        // type lets members registered for that base resolve through GameManager objects. It must
        // be the last call, since it finalizes the tables that getTypeTable opened.
        createTypeMetatable(l, constructor, typeof(GameManager), typeof(MonoSingleton<GameManager>));
    }
}
