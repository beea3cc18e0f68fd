/*
 * Drives the PvP top screen, showing the player's current party, name, rank points and grade. Its
 * buttons push the equip, history and battle frames or open web pages. OnFrameStart sets the
 * background and icon sprites and runs the Hooks.OnPvpMainStart script. OnFrameActivate plays the
 * top bgm and redraws from UserData each time the frame comes back into view, so party edits made
 * in the equip frame appear on return.
 */
using Pellevo;
using UnityEngine;
using System;
using UniRx;

public class PvpMainManager : FrameWindowBase
{
	public FangButtonManager[] fangButtons;
	public UILabel playerNameLabel; // プレイヤーネーム
	public UILabel rankPointLabel; // ランクポイント
	public UILabel pvpRankLabel;
	public UISprite plateSprite; // プレート
	public UISprite iconExchange; // 交換画面のアイコン
	public UISprite iconDuelTicket;

    public override IObservable<Unit> OnFrameStart(FrameOption opt) {
		opt.Background = "pvp";
		opt.BackgroundColor = Color.white;

		iconExchange.spriteName = "mc_stack_item1007";
		// The atlas is looked up by sprite name before MakePixelPerfect, which sizes the widget to
		// that sprite.
		iconExchange.atlas = MapChipsIconManager.Instance.GetAtlas(iconExchange.spriteName);
		iconExchange.MakePixelPerfect();
		
		iconDuelTicket.spriteName = "mc_stack_item1009";
		iconDuelTicket.atlas = MapChipsIconManager.Instance.GetAtlas(iconDuelTicket.spriteName);
		iconDuelTicket.MakePixelPerfect();
		
		ScriptMachine.Instance.ExecuteSafe("Hooks.OnPvpMainStart");

		return null;
	}

	public override IObservable<Unit> OnFrameActivate() {
				HomeManager homeMgr = HomeManager.instance;
				homeMgr.PlayBgm ("bgm_pvp_top");
				Redraw ();
				return null;
	}

	private void Redraw()
	{
		var userData = UserData.Instance;
		var pvp = userData.Pvp;
		// Shows the party selected in CurrentParty, not the solo duel selection.
		var parties = pvp.GetParty(pvp.CurrentParty);
		for(var i = 0; i < 5; i++)
		{
			this.fangButtons[i].fang = parties[i];
		}

		playerNameLabel.text = (string.IsNullOrEmpty(userData.Name)) ? StringManager.T("System:PVP_NONAME") : userData.Name;
		// Shows progress toward promotion as points over the grade's PromotePoint, for example
		// "120/300".
		rankPointLabel.text = "" + pvp.Point + "/" + pvp.GradeClass.PromotePoint;
		pvpRankLabel.text = ""+ pvp.GradeClass.Name;
		// Plate 0 maps to pvp_banner_player_1.
		plateSprite.spriteName = "pvp_banner_player_" +  (pvp.GradeClass.Plate + 1);
	}

	public void OnEquipClick()
	{
		SoundManager.PlaySE("button_on");
		WindowManager.PushFrame("Panel(32_PvpEquip)");
	}

	public void OnRankingClick()
	{
		SoundManager.PlaySE("button_on");
		HomeManager.instance.OpenWebView(Configure.Get("site_url") + "/info/pvp_top",
		                                 StringManager.T("System:PORTAL_DUEL_TOP"));
	}

	public void OnHistoryClick()
	{
		SoundManager.PlaySE("button_on");
		HomeManager.instance.IsSoloDuelReady = false;
		WindowManager.PushFrame("PvpHistory");
	}

	public void OnRewardClick()
	{
		SoundManager.PlaySE("button_on");
		HomeManager.instance.OpenWebView(Configure.Get("site_url") + "/info/pvp_reward",  StringManager.T("System:PORTAL_PVP_REWARD"));
	}

	public void OnBattleClick()
	{
		SoundManager.PlaySE("button_on");
		HomeManager.instance.IsSoloDuelReady = false;
		WindowManager.PushFrame("PvpReady");
	}

	public void OnDetailClick()
	{
		SoundManager.PlaySE("button_on");
		HomeManager.instance.OpenWebView(Configure.Get("Url.WebPortal") + "/about_duel/", StringManager.T("System:PORTAL_ABOUT_DUEL"));
	}

	public void OnExchangeClick()
	{
		SoundManager.PlaySE("button_on");
		// Exchange shop and duel gacha pages come from the web API host with a list id appended,
		// not from the site_url used by the ranking and reward pages.
		var url = WebApiManager.WEBAPI_URL + "/exchange/list/1007";
		HomeManager.instance.OpenWebView(url, StringManager.T("System:PORTAL_DUEL_EXCHANGE_SHOP"));
		
	}

	public void OnDuelGachaClick()
	{
		SoundManager.PlaySE("button_on");
		var url = WebApiManager.WEBAPI_URL + "/exchange/list/1009";
		HomeManager.instance.OpenWebView(url, StringManager.T("System:PORTAL_DUEL_GACHA"));
	}
}
