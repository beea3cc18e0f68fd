/*
 * Publishes HomeManager to Lua scripts through SLua by filling the Lua-side type table for the
 * class. The single static reg method opens the table named "HomeManager", adds each method
 * wrapper, adds named properties as getter/setter pairs, and finally seals the table with
 * createTypeMetatable, which links it to the base type. The order matters: every addMember call
 * writes into the table that getTypeTable left on the Lua stack, and createTypeMetatable takes
 * that table away, so registrations placed after it would not reach HomeManager.
 */
using System;
using SLua;
public partial class Lua_HomeManager : LuaObject {
	/// <summary>
	/// Takes the raw lua_State pointer of the interpreter being prepared. Scripts in that state can
	/// reach HomeManager members only after this has run, because each name below exists in Lua
	/// only once it has been added here.
	/// </summary>
	static public void reg(IntPtr l) {
		// Puts on the Lua stack the table for the Lua-visible name "HomeManager". This string is
		// what scripts use to refer to the type, so changing it changes the script-side name, not
		// the C# one.
		getTypeTable(l,"HomeManager");
		// Each single-argument addMember registers a LuaCSFunction wrapper under the wrapper's own
		// method name, so the Lua name follows the C# name exactly. Making a new method callable
		// from scripts means writing its wrapper and adding one line to this list. The position in
		// the list does not affect lookup, but a repeated name would overwrite the earlier entry,
		// because the entries are keys in the same Lua table.
		addMember(l,OnInviteDialog);
		addMember(l,OnInviteDialogClose);
		addMember(l,RefreshUserData);
		addMember(l,LoadScreen);
		addMember(l,CheckCfsHash);
		addMember(l,UpdateUserAllForce);
		addMember(l,RefreshInfoBar);
		addMember(l,OpenBeltDialog);
		addMember(l,AutoEquipFriendFangs);
		addMember(l,MakeEventEquipFang);
		addMember(l,GotoDungeon);
		addMember(l,GotoGame);
		addMember(l,GotoSoloDuel);
		addMember(l,GetSoloDuelDungeonNo);
		addMember(l,OpenAreaSelect);
		addMember(l,OpenDungeonSelectAuto);
		addMember(l,OpenEventSelectFiveRock);
		addMember(l,OpenEventSelect);
		addMember(l,OpenDungeonSelect);
		addMember(l,CloseBeltDialog);
		addMember(l,OpenShop);
		addMember(l,EnableShopButton);
		addMember(l,OpenItemInShop);
		addMember(l,OnActionPlayMovie);
		addMember(l,OnActionPlayNativePlayer);
		addMember(l,OpenInfo);
		addMember(l,OpenOption);
		addMember(l,OpenItemBox);
		addMember(l,OpenGacha);
		addMember(l,OpenDialogLotsMaxError);
		addMember(l,OnButtonGachaToMonster);
		addMember(l,OpenArmamentMenu);
		addMember(l,CloseDialog);
		addMember(l,CloseDialogSequence);
		addMember(l,makeEffectTouch);
		addMember(l,makeEffectLevelUp);
		addMember(l,SetGame);
		addMember(l,OpenMonsterMenu);
		addMember(l,OpenMonsterMenuAndSell);
		addMember(l,OpenMonsterMenuAndMerge);
		addMember(l,OpenMonsterMenuAndExpand);
		addMember(l,PushMonsterMergeEnd);
		addMember(l,SetMonsterFang);
		addMember(l,gachaNormalPlay);
		addMember(l,gachaNormalPlay10);
		addMember(l,gachaPremiumPlay);
		addMember(l,gachaPremiumPlay10);
		addMember(l,gachaTicketPlay);
		addMember(l,gachaTutorialTicketPlay);
		addMember(l,gachaTicketPlayMulti);
		addMember(l,gachaPresentPlay);
		addMember(l,gachaFriendPlay);
		addMember(l,DrawGachaEx);
		addMember(l,OpenNoEmeraldDialog);
		addMember(l,OpenNoScaleDialog);
		addMember(l,OpenNoStaminaDialog);
		addMember(l,RecoverStaminaDialog);
		addMember(l,OpenStaminaRecoveryDialog);
		addMember(l,OpenNoStaminaMaxDialog);
		addMember(l,makeGachaPlay);
		addMember(l,makeGachaTicketPlay);
		addMember(l,makeGachaPlay10);
		addMember(l,makeGachaPlayByPresent10);
		addMember(l,makeMergePlay);
		addMember(l,PlayFangParticle);
		addMember(l,PlayGachaParticle);
		addMember(l,updateStaminaInfo);
		addMember(l,OpenResultDialog);
		addMember(l,CheckFangEquipAndGoToGame);
		addMember(l,SetAcceptRec);
		addMember(l,CheckFangEquipAndGoToGameWithRec);
		addMember(l,CheckFangEquipAndGoToGameWithRecWithCamera);
		addMember(l,CheckFangEquipAndGoToGameWithRecWithNoCamera);
		addMember(l,CheckFangEquipAndGoToGameWithRecNoMic);
		addMember(l,OnBackButton);
		addMember(l,SetBackButton);
		addMember(l,SetActiveAnchorUI);
		addMember(l,OpenWebView);
		addMember(l,CloseWebView);
		addMember(l,CheckLoginBonusNow);
		addMember(l,CloseWebViewAndOpenDungeonSelect);
		addMember(l,CloseWebViewAndOpenEventSelect);
		addMember(l,OpenPresentBox);
		addMember(l,StartCheckSpecialCutin);
		addMember(l,SetAutoEquipDuelFang);
		addMember(l,SetAutoEquipFang);
		addMember(l,PushHome);
		addMember(l,PushEmerald);
		addMember(l,PushTrophy);
		addMember(l,OpenLobiChatByButton);
		addMember(l,OpenMissionButton);
		addMember(l,OpenFriendButton);
		addMember(l,OpenTips);
		addMember(l,OpenLobiMovieByButton);
		addMember(l,OpenDraFanWebView);
		addMember(l,OpenExchangeWebView);
		addMember(l,PlayEventGacha);
		addMember(l,PlayEventGachaMulti);
		addMember(l,ParseUrlScheme);
		addMember(l,GotoUrlScheme);
		addMember(l,OpenUrl);
		addMember(l,PlayBgm);
		addMember(l,ResumeBgm);
		addMember(l,GetShopPackItems);
		addMember(l,OnAchievement);
		addMember(l,CheckLoginBonusSheet);
		addMember(l,GetApplicationRootDataPath);
		addMember(l,GetApplicationRootPersistentDataPath);
		addMember(l,GetFileHash);
		addMember(l,OpenEscapeMenu);
		// Under SLua's naming convention, the "_s" suffix marks a static wrapper. It is stored
		// without the suffix on the static side of the type, so scripts call GetInstance on the
		// HomeManager type itself rather than on an object.
		addMember(l,GetInstance_s);
		// Property registrations take a Lua name, a getter, a setter and a flag. False puts the
		// property on the static side and true puts it on instances. A null setter, as here,
		// registers no write path, so scripts can read PremiumTicketId but cannot assign it
		// through this binding.
		addMember(l,"PremiumTicketId",get_PremiumTicketId,null,false);
		// Param is static, like PremiumTicketId, but it has both accessors, so scripts can read it
		// and replace it. Because it is a static member, its value is shared by all callers rather
		// than tied to one HomeManager object.
		addMember(l,"Param",get_Param,set_Param,false);
		// From here on, every property except DungeonId is instance-side with both a getter and a
		// setter. Scripts read and assign these on a HomeManager object, and the Lua names match
		// the C# member names exactly, including casing.
		addMember(l,"anchorUITop",get_anchorUITop,set_anchorUITop,true);
		addMember(l,"anchorUICenter",get_anchorUICenter,set_anchorUICenter,true);
		addMember(l,"anchorUIBottom",get_anchorUIBottom,set_anchorUIBottom,true);
		addMember(l,"panelHeader",get_panelHeader,set_panelHeader,true);
		addMember(l,"panelDungeonSelect",get_panelDungeonSelect,set_panelDungeonSelect,true);
		addMember(l,"panelShop",get_panelShop,set_panelShop,true);
		addMember(l,"panelInfoWeb",get_panelInfoWeb,set_panelInfoWeb,true);
		addMember(l,"panelMonsterMenu",get_panelMonsterMenu,set_panelMonsterMenu,true);
		addMember(l,"panelManager",get_panelManager,set_panelManager,true);
		addMember(l,"fairyManager",get_fairyManager,set_fairyManager,true);
		addMember(l,"panelBeltDialog",get_panelBeltDialog,set_panelBeltDialog,true);
		addMember(l,"fangMenuBeltDialog",get_fangMenuBeltDialog,set_fangMenuBeltDialog,true);
		addMember(l,"panelHome",get_panelHome,set_panelHome,true);
		addMember(l,"panelMainBG",get_panelMainBG,set_panelMainBG,true);
		addMember(l,"windowBack",get_windowBack,set_windowBack,true);
		// Names with a leading underscore are exposed and writable like the rest. Lua gives the
		// underscore no special meaning, so scripts must use this exact spelling.
		addMember(l,"_monsterManager",get__monsterManager,set__monsterManager,true);
		addMember(l,"_fangPanel",get__fangPanel,set__fangPanel,true);
		addMember(l,"_fangMenuManager",get__fangMenuManager,set__fangMenuManager,true);
		addMember(l,"_shopManager",get__shopManager,set__shopManager,true);
		addMember(l,"loginBonusManager",get_loginBonusManager,set_loginBonusManager,true);
		addMember(l,"DialogLotsMaxOverError",get_DialogLotsMaxOverError,set_DialogLotsMaxOverError,true);
		addMember(l,"DialogLotsMaxError",get_DialogLotsMaxError,set_DialogLotsMaxError,true);
		addMember(l,"DialogFairy",get_DialogFairy,set_DialogFairy,true);
		addMember(l,"DialogItemOver",get_DialogItemOver,set_DialogItemOver,true);
		addMember(l,"touchEffectCircle",get_touchEffectCircle,set_touchEffectCircle,true);
		addMember(l,"_effectRoot",get__effectRoot,set__effectRoot,true);
		addMember(l,"particleAppear",get_particleAppear,set_particleAppear,true);
		addMember(l,"goldNumber",get_goldNumber,set_goldNumber,true);
		addMember(l,"emeraldNumber",get_emeraldNumber,set_emeraldNumber,true);
		addMember(l,"maintenanceDialogManager",get_maintenanceDialogManager,set_maintenanceDialogManager,true);
		addMember(l,"accountLockDialogManager",get_accountLockDialogManager,set_accountLockDialogManager,true);
		addMember(l,"homeExpBar",get_homeExpBar,set_homeExpBar,true);
		addMember(l,"inviteDialogManager",get_inviteDialogManager,set_inviteDialogManager,true);
		addMember(l,"informationManager",get_informationManager,set_informationManager,true);
		addMember(l,"labelHouseLv",get_labelHouseLv,set_labelHouseLv,true);
		addMember(l,"staminaBar",get_staminaBar,set_staminaBar,true);
		addMember(l,"dialogHomeLevelUp",get_dialogHomeLevelUp,set_dialogHomeLevelUp,true);
		addMember(l,"labelPriceLevelUp",get_labelPriceLevelUp,set_labelPriceLevelUp,true);
		addMember(l,"panelResultDialog",get_panelResultDialog,set_panelResultDialog,true);
		addMember(l,"labelResultHeader",get_labelResultHeader,set_labelResultHeader,true);
		addMember(l,"labelResultBody",get_labelResultBody,set_labelResultBody,true);
		addMember(l,"homeLevelDialog",get_homeLevelDialog,set_homeLevelDialog,true);
		addMember(l,"emeraldDialog",get_emeraldDialog,set_emeraldDialog,true);
		addMember(l,"trophyDialog",get_trophyDialog,set_trophyDialog,true);
		addMember(l,"missionLabel",get_missionLabel,set_missionLabel,true);
		addMember(l,"missionSpriteOpen",get_missionSpriteOpen,set_missionSpriteOpen,true);
		addMember(l,"gachaLabel",get_gachaLabel,set_gachaLabel,true);
		addMember(l,"webView",get_webView,set_webView,true);
		addMember(l,"lsManager",get_lsManager,set_lsManager,true);
		addMember(l,"autoPilot",get_autoPilot,set_autoPilot,true);
		// These flag properties all have setters, so Lua code can change the state they hold
		// directly instead of only reading it.
		addMember(l,"is_loading_background",get_is_loading_background,set_is_loading_background,true);
		addMember(l,"is_disp_login_bonus",get_is_disp_login_bonus,set_is_disp_login_bonus,true);
		addMember(l,"is_disp_tips_dialog",get_is_disp_tips_dialog,set_is_disp_tips_dialog,true);
		addMember(l,"is_version_checked",get_is_version_checked,set_is_version_checked,true);
		addMember(l,"resolutionList",get_resolutionList,set_resolutionList,true);
		addMember(l,"resolutionLabel",get_resolutionLabel,set_resolutionLabel,true);
		addMember(l,"weaponEquipTopManager",get_weaponEquipTopManager,set_weaponEquipTopManager,true);
		addMember(l,"ShopButton",get_ShopButton,set_ShopButton,true);
		addMember(l,"isDispDungeonStory",get_isDispDungeonStory,set_isDispDungeonStory,true);
		addMember(l,"IsSoloDuelReady",get_IsSoloDuelReady,set_IsSoloDuelReady,true);
		addMember(l,"SvSoloDuelHistories",get_SvSoloDuelHistories,set_SvSoloDuelHistories,true);
		addMember(l,"dialogBuyTicketList",get_dialogBuyTicketList,set_dialogBuyTicketList,true);
		addMember(l,"effectLevelUpPrefab",get_effectLevelUpPrefab,set_effectLevelUpPrefab,true);
		addMember(l,"_panelRoot",get__panelRoot,set__panelRoot,true);
		addMember(l,"_noEmeraldDialog",get__noEmeraldDialog,set__noEmeraldDialog,true);
		addMember(l,"_noScaleDialog",get__noScaleDialog,set__noScaleDialog,true);
		addMember(l,"_noStaminaDialog",get__noStaminaDialog,set__noStaminaDialog,true);
		addMember(l,"_noStaminaMaxDialog",get__noStaminaMaxDialog,set__noStaminaMaxDialog,true);
		addMember(l,"_recoverStaminaDialog",get__recoverStaminaDialog,set__recoverStaminaDialog,true);
		addMember(l,"_staminaRecoveryDialog",get__staminaRecoveryDialog,set__staminaRecoveryDialog,true);
		// now_gacha_play and now_friend_gacha_play are writable from scripts as well. Any C# logic
		// that checks them sees values that Lua may have assigned.
		addMember(l,"now_gacha_play",get_now_gacha_play,set_now_gacha_play,true);
		addMember(l,"now_friend_gacha_play",get_now_friend_gacha_play,set_now_friend_gacha_play,true);
		addMember(l,"friendRoom",get_friendRoom,set_friendRoom,true);
		addMember(l,"friendGachaFangs",get_friendGachaFangs,set_friendGachaFangs,true);
		addMember(l,"friendGachaFangsIndex",get_friendGachaFangsIndex,set_friendGachaFangsIndex,true);
		addMember(l,"homeBackground",get_homeBackground,set_homeBackground,true);
		addMember(l,"DialogMonsterDetail",get_DialogMonsterDetail,set_DialogMonsterDetail,true);
		addMember(l,"DialogGacha10Result",get_DialogGacha10Result,set_DialogGacha10Result,true);
		addMember(l,"DialogFangDetail",get_DialogFangDetail,set_DialogFangDetail,true);
		addMember(l,"_mergeObj",get__mergeObj,set__mergeObj,true);
		addMember(l,"_particleFangAppear",get__particleFangAppear,set__particleFangAppear,true);
		addMember(l,"_particleGachaAppear",get__particleGachaAppear,set__particleGachaAppear,true);
		addMember(l,"fairyDialog",get_fairyDialog,set_fairyDialog,true);
		addMember(l,"tipsDialog",get_tipsDialog,set_tipsDialog,true);
		addMember(l,"labelPresent",get_labelPresent,set_labelPresent,true);
		addMember(l,"spritePresentOpen",get_spritePresentOpen,set_spritePresentOpen,true);
		addMember(l,"houseManager",get_houseManager,set_houseManager,true);
		addMember(l,"dialogNoEquip",get_dialogNoEquip,set_dialogNoEquip,true);
		addMember(l,"dialogEquipCostOver",get_dialogEquipCostOver,set_dialogEquipCostOver,true);
		addMember(l,"DialogAcceptRec",get_DialogAcceptRec,set_DialogAcceptRec,true);
		addMember(l,"dialogUseCamera",get_dialogUseCamera,set_dialogUseCamera,true);
		addMember(l,"buttonBack",get_buttonBack,set_buttonBack,true);
		addMember(l,"IsButtonBack",get_IsButtonBack,set_IsButtonBack,true);
		addMember(l,"is_special_cutin_play",get_is_special_cutin_play,set_is_special_cutin_play,true);
		addMember(l,"dialogGetEmerald",get_dialogGetEmerald,set_dialogGetEmerald,true);
		// DungeonId is the only instance property registered with a null setter. It can be read on
		// each object but cannot be assigned from Lua.
		addMember(l,"DungeonId",get_DungeonId,null,true);
		// Closes the registration. It passes constructor as the entry Lua uses to construct the
		// type, records typeof(HomeManager) as the managed type, and gives
		// MonoSingleton<HomeManager> as the parent, so members missing from this table are looked
		// up through the table registered for that base type. This call must stay last, after
		// every addMember, because it takes the type table off the stack.
		createTypeMetatable(l,constructor, typeof(HomeManager),typeof(MonoSingleton<HomeManager>));
	}
}
