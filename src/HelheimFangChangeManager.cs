/*
 * Lua-backed window for sacrificing equipped fangs. OnFrameStart takes the player's equipped fang
 * array and draws each slot's fang, its burst gauge and the stat labels. Clicking a slot either
 * refuses it, or opens a fang list frame: directly for an empty slot, or after a confirmation and
 * a Lua-built stat comparison for a filled one. Choosing a fang stores ChangeIndex and ChangeFang
 * and pops the list. When this window is active again, OnFrameActivate runs SacrificeFang, which
 * calls the Lua "SacrificeFang" and then clears ChangeFang and redraws.
 */
using RogueLib;
using System;
using UniRx;
using UnityEngine;


public class HelheimFangChangeManager : LuaFrameWindow 
{
	public FangButtonManager[] fangButtons;
	public UIProgressBar[] gauges;
	public UILabel hpLabel;
	public UILabel attackLabel;
	public UILabel defenseLabel;
	public UILabel hpAdjustLabel;
	public UILabel attackAdjustLabel;
	public UILabel defenseAdjustLabel;
	public UILabel messageLabel;
	public UILabel titleLabel;
	public UILabel titleShadowLabel;

	[System.NonSerialized]
	public bool SacrificeDone;
	[System.NonSerialized]
	public RogueLib.PLAYER.FANG[] fangs;

	[System.NonSerialized]
	public int ChangeIndex;
	[System.NonSerialized]
	public MonsterFang ChangeFang;

	public override IObservable<Unit> OnFrameStart (FrameOption opt) 
	{
		opt.Background = "default";
		// The field holds the player's own array reference, so Redraw always reads the current
		// slot contents.
		fangs = RogueEngine.Instance.playerManager.playerClass.equippedFangs;
		Redraw ();
		return base.OnFrameStart (opt);
	}

	public override IObservable<Unit> OnFrameActivate () 
	{
		if(ChangeFang != null){
			SacrificeFang(ChangeIndex, ChangeFang);
		}
		return base.OnFrameActivate ();
	}

	public void Redraw()
	{
		// fangButtons and gauges need at least as many entries as fangs. The 1.0f factor forces
		// float division, so 3 of 4 burst points gives 0.75 instead of 0.
		for(int i = 0; i < this.fangs.Length; ++i)
		{
			this.fangButtons [i].fang = fangs [i].fang;
			// それぞれのゲージも再描画
			gauges[i].value = (1.0f * fangs[i].burstPoint) / fangs[i].burstCost;
		}

		PlayerClass pl = RogueEngine.Instance.playerManager.playerClass;

		this.hpLabel.text = "" + pl.maxHitPoint;
		this.hpAdjustLabel.text = "(+" + pl.adjust.maxHP2 + ")";
		this.attackLabel.text = "" + (pl.attack + pl.adjust.attack);
		this.attackAdjustLabel.text = "(+" + pl.adjust.attack + ")";
		this.defenseLabel.text = "" + (pl.defense + pl.adjust.defense);
		this.defenseAdjustLabel.text = "(+" + pl.adjust.defense + ")";
	}

	public void OnFangClick()
	{
		// Button ids are 1-based while slots are 0-based.
		int index = Util.GetId(UIButton.current) - 1;

		RogueLib.PLAYER.FANG fang = this.fangs[index];

		SoundManager.PlaySE ("button_on");

		// A filled slot that has not burst cannot be sacrificed; an empty slot skips this check.
		if (fang.bursted == false && fang.fang != null) {
			CommonDialog.Instance.Open 
			(StringManager.T ("System:CANNOT_SACRIFICE_NOT_BURSTED_TITLE"), 
			 StringManager.T ("System:CANNOT_SACRIFICE_NOT_BURSTED"));
			return;
		}

		// エンプティスロットの場合はファングセレクトのダイアログを開いて直接フェーンリアスにはめる
		if (fang.fang == null) {
			WindowManager.PushFrame("WindowFangList?mode=helheim").Subscribe (obj => {
				obj.GetComponent<FangListManager2>().OnFangSelect.Subscribe (f => {
					this.SacrificeDone = true;
					this.ChangeIndex = index;
					this.ChangeFang = f;
					WindowManager.PopFrame();
				});
			});
		} else {
			CommonDialog.Instance.Open2 
			(StringManager.T ("System:CONFIRM_SACRIFICE_TITLE"), 
			 StringManager.T ("System:CONFIRM_SACRIFICE", fang.fang.Name), (n) => 
			 {
				// Answer 1 cancels; any other answer goes on to the fang list.
				if (n == 1) {
					return;
				}

				WindowManager.PushFrame("WindowFangList?mode=helheim").Subscribe (obj => {
					obj.GetComponent<FangListManager2>().OnFangSelect.Subscribe (f => {
						// The Lua script builds the comparison text from the slot index, the
						// current fang and the chosen fang.
						string msg = (string)ScriptMachine.Instance.Execute("ChangeStatusMessage", index, fang, f);

						CommonDialog.Instance.Open2 
						(StringManager.T ("System:SELECT_SACRIFICE_FANG_TITLE"), 
						 msg, (m) => {
							// Only answer 0 commits the choice; popping the frame brings this
							// window back, which triggers OnFrameActivate.
							if (m == 0) {
								this.SacrificeDone = true;
								this.ChangeIndex = index;
								this.ChangeFang = f;
								WindowManager.PopFrame();
							}
						});
					});
				});
			});
		}
	}

	public void SacrificeFang(int num, MonsterFang fang)
	{
		PlayerClass pl = RogueEngine.Instance.playerManager.playerClass;

		this.GetLuaBehaviour ().CallMethodThread ("SacrificeFang", pl, num, fang).Subscribe (x => {
			// Clearing ChangeFang after Lua finishes stops the next activation from sacrificing
			// again.
			this.ChangeFang = null;
			this.Redraw();
		});
	}
}
