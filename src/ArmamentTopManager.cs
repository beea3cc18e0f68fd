/*
 * Runs the armament home screen: it shows the equipped set on the player figure and sends each
 * menu button to its frame, playing the button sound first. The bonus label is set once when the
 * frame starts. The figure is redrawn on every activation, so changes made on pushed frames show
 * when the user returns.
 */
using UnityEngine;
using RenriRia.CS;
using System;
using UniRx;

public class ArmamentTopManager : FrameWindowBase
{
	public PlayerFigureManager player;
	public UILabel bonusLabel;

	public override IObservable<Unit> OnFrameStart (FrameOption opt)
	{
		UpdateBonusLabel ();
		return Observable.Return (Unit.Default);
	}

	public override IObservable<Unit> OnFrameActivate ()
	{
		Redraw ();
		return Observable.Return (Unit.Default);
	}

	void Redraw ()
	{
		var user = RenriRia.CS.Singleton<UserData>.Instance;
		// Only the first two entries of the current set are drawn, in figure slots 0 and 1.
		var items = user.UserArms.GetCurrentArmamentSet ();

		player.SetArm (0, items [0]).Subscribe ();
		player.SetArm (1, items [1]).Subscribe ();
	}

	public void OnEquipClick ()
	{
		SoundManager.PlaySE ("button_on");
		WindowManager.PushFrame ("ArmamentEquip").Subscribe ();
	}

	public void OnListClick ()
	{
		SoundManager.PlaySE ("button_on");
		WindowManager.PushFrame ("ArmamentList?mode=view").Subscribe ();
	}

	public void OnMergeClick ()
	{
		SoundManager.PlaySE ("button_on");
		// Here the list hides max-level armaments, and picking one pushes the merge list with that
		// armament as the base.
		WindowManager.PushFrame ("ArmamentList?mode=mergebase&disablemaxlevel=1").Subscribe ((obj) => {
			var listManager = obj.GetComponent<ArmamentListManager> ();
			listManager.OnItemSelect.Subscribe ((Armament arm) => {
				WindowManager.PushFrame ("ArmamentMergeList?baseid=" + arm.Id).Subscribe ();
			});
		});
	}

	public void OnMergeAbilityClick ()
	{
		SoundManager.PlaySE ("button_on");
		// Every armament is listed, max level included, and the pick is passed to ArmamentMerge as
		// the id in the URL.
		WindowManager.PushFrame ("ArmamentList?mode=mergebase").Subscribe ((obj) => {
			var listManager = obj.GetComponent<ArmamentListManager> ();
			listManager.OnItemSelect.Subscribe ((Armament arm) => {
				WindowManager.PushFrame ("ArmamentMerge?id=" + arm.Id).Subscribe ();
			});
		});
	}

	public void OnSellClick ()
	{
		SoundManager.PlaySE ("button_on");
		WindowManager.PushFrame ("ArmamentList?mode=sell").Subscribe ();
	}

	public void OnLeftClick ()
	{
		SoundManager.PlaySE ("button_on");
	}
	
	public void OnRightClick ()
	{
		SoundManager.PlaySE ("button_on");
	}

	public void OnSwitchToFangClick ()
	{
		SoundManager.PlaySE ("button_on");
		MonoSingleton<HomeManager>.instance.OpenMonsterMenu (null);
	}

	void UpdateBonusLabel ()
	{
		var bonus = RenriRia.CS.Singleton<UserData>.Instance.GetTimeTableContent<float> ("MergeArmBonusRate", 1f);
		// The rate defaults to 1 and the label is written only above 1, so 1.5 shows "1.5";
		// otherwise the label keeps its prefab text.
		if (bonus > 1f) {
			this.bonusLabel.text = StringManager.T ("System:ARMAMENT_MERGE_BONUS", bonus.ToString ());
		}
	}
}
