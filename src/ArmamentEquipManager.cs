/*
 * Edits the current armament set: slot 0 is the W armament and slot 1 the S armament. Both are
 * shown through two description panels and the player figure. The arrows cycle through five sets,
 * equip picks from the ArmamentList frame, and release clears a slot. Every edit changes user data
 * locally and sets changed; OnFrameFinish then saves the sets to the server once.
 */
using UnityEngine;
using RenriRia.CS;
using System;
using UniRx;

// 武装装備画面
public class ArmamentEquipManager : FrameWindowBase {

	public PlayerFigureManager player;
	public ArmamentDescManager Desc0;
	public ArmamentDescManager Desc1;
	public UILabel currentSetLabel;
	public UILabel currentSetLabelShadow;

	// 変更の有無
	private bool changed = false;

    public override IObservable<Unit> OnFrameStart( FrameOption opt ) {
        return Observable.Return(Unit.Default);
    }

    /// <summary>
    /// The screen redraws on every activation, which is how a choice made in the ArmamentList frame
    /// shows up after returning; the equip handler does not redraw itself.
    /// </summary>
    public override IObservable<Unit> OnFrameActivate() {
        Redraw();

        return Observable.Return(Unit.Default);
    }

    public override IObservable<Unit> OnFrameFinish() {

        // Leaving without any edit skips the save. The save's result is subscribed but not
        // handled.
        if( changed ) {
            // ベース武装装備を1本化
            UserData.Instance.UserArms.SaveEquipSet().Subscribe();
        }

        return Observable.Return(Unit.Default);
    }
    
	public void Redraw(){

	    var userData = UserData.Instance;

        // 装備中武装一覧の取得
	    var equiped = userData.UserArms.GetCurrentArmamentSet();

		Desc0.item = equiped[0];
        Desc1.item = equiped[1];

		// Player表示
        player.SetArm(0, equiped [0]).Subscribe();
        player.SetArm(1, equiped [1]).Subscribe();

        // Sets are numbered from zero inside but shown from one: set 0 reads "No. 1".
        this.currentSetLabel.text = "No. " + (userData.UserArms.CurrentEquipArmSet + 1);
        this.currentSetLabelShadow.text = currentSetLabel.text;
        int targetIdx = 0;
		// Each empty slot shows the blank label and hides its release button; a filled slot does
		// the opposite.
		foreach(var t in new ArmamentDescManager[]{Desc0, Desc1}){
			// ボタンの有効無効の設定
			var blank = equiped[targetIdx] == null;
			Util.FindByName(t.gameObject, "Label(Blank)").SetActive(blank);	//no blank setting
			Util.FindByName(t.gameObject, "Button(Release)").SetActive(!blank);//no blank setting

			targetIdx += 1;
	    }
	}

	public void OnEquipClick() {
		// どの武装を選ぶか(0=W武装、1=S武装)
		var idx = Util.GetId( UIButton.current );

		// 装備する武装の選択画面
		SoundManager.PlaySE( "button_on" );

        // 0のときはW武装
        var myType = idx == 0 ?  "W" : "S";

        WindowManager.PushFrame("ArmamentList?mode=select&type=" + myType)
            .Subscribe( frame => {

            var sel = frame.GetComponent<ArmamentListManager>();
            // The selection only updates user data and marks changed; the display refreshes when
            // this frame activates again.
            sel.OnItemSelect.Subscribe( arm => {
                // 選択した武装をuserData.UserArm.Armamentに反映する
                var userData = UserData.Instance;
                // 選択した武装を新たな装備として反映
                userData.UserArms.UpdateEquipArmIds(userData.UserArms.CurrentEquipArmSet, idx, arm.Id);

                this.changed = true;
                SoundManager.PlaySE( "equipItem" );
            });
        });
	}

	public void OnLeftClick() {

		SoundManager.PlaySE( "button_on" );

		var userData = UserData.Instance;

        // sを起点に循環させる
		userData.UserArms.CurrentEquipArmSet = (userData.UserArms.CurrentEquipArmSet + 4) % 5;

		// 変更されたセットの武装をWebにて確定
		this.changed = true;

		Redraw();
	}

	public void OnRightClick() {

		SoundManager.PlaySE( "button_on" );

		var userData = UserData.Instance;

        // sを起点に循環させる
		userData.UserArms.CurrentEquipArmSet = (userData.UserArms.CurrentEquipArmSet + 1) % 5;

		// 変更されたセットの武装をWebにて確定
		this.changed = true;

		Redraw();
	}

	public void OnReleaseClick() {
		// どの武装を外すか(0=W武装、1=S武装)
		var idx = Util.GetId( UIButton.current );

		SoundManager.PlaySE( "button_on" );

		// 装備していた武装を外す
        var userData = UserData.Instance;
        // 選択した武装を脱装備に反映
        userData.UserArms.UpdateEquipArmIds(userData.UserArms.CurrentEquipArmSet, idx, 0 );

		// 画面の更新
		this.changed = true;
		Redraw();
	}
}
