/*
 * Raises an armament's ability levels by feeding it fangs. The armament comes either as the frame
 * parameter or from the id in the frame URL. Redraw rebuilds one row per ability slot, each
 * showing its predicted rise, and refreshes the five fang icons. Fang picking is handed to the
 * shared monster menu, whose decide callback replaces mergeFangs and redraws. Merging posts the
 * base and fang ids, plays the effect frame, then drops the used fangs and swaps in the returned
 * armament. The click handlers below open add, remove or info flows for a tapped ability slot.
 */
using WWWControllerDlls;
using RenriRia.CS;
using UnityEngine;
using System.Collections.Generic;
using System.Linq;
using Newtonsoft.Json.Linq;
using System;
using UniRx;

public class ArmamentMergeManager : FrameWindowBase
{
	public UILabel nameLabel;
	public UILabel statusLabel;
	public GameObject background;
	public ArmamentIconManager icon;
	public FangButtonManager[] mergeIcons;
	public PoolBehavior AbilityBase;
	public PoolBehavior NativeAbilityBase;
	public PoolBehavior SealedAbilityBase;
	public PoolBehavior BlankAbilityBase;
	public PoolBehavior NoneAbilityBase;

	// hold pool spawnings
	[System.NonSerialized] public GameObject
		abilityInfoList;

	// generated object list
	public List<GameObject>
		abilityInfoObjects = new List<GameObject>();

	// model
	public Armament
		item;
	/// <summary>
	/// Fangs picked as merge material, in selection order; only the first five get an icon, and all
	/// their ids form merge_ids in the upgrade request.
	/// </summary>
	public List<MonsterFang>
		mergeFangs = new List<MonsterFang>();

	// frame window 用メソッド群
	public override IObservable<Unit> OnFrameStart(FrameOption opt)
	{
		if (opt != null && opt.Param != null) {
			// param を通じてモデルの解決ができる場合
			this.item = (Armament)opt.Param;
			this.Redraw ();
		} else {
			// url param を通じてモデルを解決する必要がある場合
			var id = int.Parse (opt.urlParam.Get ("id", null));
			this.item = RenriRia.CS.Singleton<UserData>.Instance.Armaments.Find (i => i.Id == id);
			this.Redraw ();
		}

		return Observable.Return (Unit.Default);
	}

	// UI 描画
	public void Redraw ()
	{
		if (this.item != null) {
			// icon
			this.icon.item = this.item;

			// name & status
			this.nameLabel.text = this.item.GetNameWithLevel ();
			this.statusLabel.text = this.item.StatusStr;

			// delete old abilityinfo objects
			foreach (var g in abilityInfoObjects) {
				GameObject.Destroy (g);
			}

			// 上昇幅算出
			float[] mergeAbilityInfo = Armament.GetMergeAbilityInfo (item, mergeFangs.AsEnumerable ());
			// Rows stack downward 50 units apart starting at -140: slot 0 sits at -140 and slot 2
			// at -240.
			int posY = -140;
			int counter = 0;
			foreach (var index in this.item.AbilitiesWithEmpty) {
				GameObject targetAbility = this.CreateAbilityInfo (index, counter, mergeAbilityInfo [counter]);
				abilityInfoObjects.Add (targetAbility);
				targetAbility.transform.SetParent (this.background.transform, false);
				targetAbility.transform.localPosition = new Vector3 (0, posY, 0);
				targetAbility.SetActive (true);
				posY -= 50;
				counter++;
			}
			// All five fang icons are refreshed: icon vi gets the vi-th picked fang or null, so a
			// fang that was removed also clears its old icon.
			for (int vi = 0; vi < 5; vi++) {
				if (mergeFangs.Count > vi) {
					mergeIcons [vi].fang = mergeFangs [vi];
				} else {
					mergeIcons [vi].fang = null;
				}
			}
		}
	}

	public GameObject CreateAbilityInfo (Ability ability, int idx, float levelUpRate)
	{
		GameObject abilityInfo;
		// The checks run in this order, so a slot flagged both sealed and blank gets the sealed
		// prefab.
		if (ability.IsSealed) {
			abilityInfo = this.SealedAbilityBase.Create ();
		} else if (ability.IsBlank) {
			abilityInfo = this.BlankAbilityBase.Create ();
		} else if (ability.IsNative) {
			abilityInfo = this.NativeAbilityBase.Create ();
		} else if (ability.IsNone) {
			abilityInfo = this.NoneAbilityBase.Create ();
		} else {
			abilityInfo = this.AbilityBase.Create ();
		}
		abilityInfo.name = "Ability:" + idx;
		// Empty slots keep the prefab's own text; only filled slots look up and fill the name,
		// level and rise labels.
		if (!ability.IsEmpty) {
			var nameLabel = Util.FindByName (abilityInfo, "NameLabel").GetComponent<UILabel> ();
			var levelLabel = Util.FindByName (abilityInfo, "LevelLabel").GetComponent<UILabel> ();
			var levelUpLabel = Util.FindByName (abilityInfo, "LevelUpLabel").GetComponent<UILabel> ();
			var levelUpSprite = Util.FindByName (abilityInfo, "Sprite(BalloonProbability)");
			nameLabel.text = ability.Name;
			if (ability.Level == ability.MaxLevel) {
				levelLabel.text = StringManager.T ("System:ABILITY_LEVEL_MAX") + "/" + ability.MaxLevel;
			} else {
				levelLabel.text = string.Empty + ability.Level + "/" + ability.MaxLevel;
			}
			// The rise rate becomes a whole percentage: 0.237 shows 24, and anything under 0.005
			// rounds to 0 and hides the balloon.
			var rate = Mathf.RoundToInt (levelUpRate * 100);
			if (rate == 0) {
				levelUpSprite.SetActive (false);
			} else {
				levelUpSprite.SetActive (true);
				levelUpLabel.text = "" + rate;
			}
		}
		return abilityInfo;
	}

	public void OnAbilityTargetClick ()
	{
		SoundManager.PlaySE ("button_on");
		var user = RenriRia.CS.Singleton<UserData>.Instance;
		var hm = MonoSingleton<HomeManager>.instance;
		// The monster menu is shared, so each callback another screen may have left is replaced
		// before the menu is set up; onDecide rebuilds mergeFangs from the menu's selected ids and
		// redraws this screen.
		hm._monsterManager.onFangSelected = null;
		hm._monsterManager.onDecide = (MonsterFang fang) => {
			this.mergeFangs = hm._monsterManager.SelectedFangList.Select (fid => user.FindFangById (fid)).ToList ();
			Redraw ();
		};
		hm._monsterManager.onClose = null;
		hm._monsterManager.mergeBaseArm = item;
		hm._monsterManager.panelAbilityUp.SetActive (true);
		hm.panelMonsterMenu.SetActive (true);
		hm._monsterManager.Initialize ();
		// Hands over the current picks and a limit of 5, matching the five merge icons.
		hm._monsterManager.SetArmamentMergeMode (this.mergeFangs, 5);
		WindowManager.PushFrame (hm.panelMonsterMenu, new FrameOption {
			DontDestroy = true,
			BasePosition = new Vector3 (0f, -568f),
			BackgroundColor = Color.gray,
		});
	}

	public void OnAbilityMergeClick ()
	{
		var user = RenriRia.CS.Singleton<UserData>.Instance;
		SoundManager.PlaySE ("button_on");
		// All returns true for an armament with no abilities, so that case also gets the max-level
		// dialog.
		if (item.Abilities.All (a => a.Level >= a.MaxLevel)) {
			CommonDialog.Instance.Open (StringManager.T ("System:ABILITY_LEVEL_MAX_TITLE"), StringManager.T ("System:ABILITY_LEVEL_MAX"), null, "DEFAULT_CLOSE");
			return;
		} else if (mergeFangs.Count == 0) {
			CommonDialog.Instance.Open (StringManager.T ("System:NO_MERGE_FANG_SELECTED_TITLE"), StringManager.T ("System:NO_MERGE_FANG_SELECTED"), null, "DEFAULT_CLOSE");
			return;
		} else {
			// Button index 0 is the yes button; any other answer leaves everything as it is.
			CommonDialog.Instance.Open2 (StringManager.T ("System:ARM_MERGE_FANG_CONFIRM_TITLE"), StringManager.T ("System:ARM_MERGE_FANG_CONFIRM"), (int n) => {
				if (n == 0) {
					var mergeIdArray = new JArray (mergeFangs.Select (f => f.Id));
					JObject req = new JObject {
					{ "base_id", item.Id },
					{ "merge_ids", mergeIdArray }};
					// The server returns the upgraded armament under arm, and the effect frame
					// gets both the old and the new armament to show the change.
					WebApiManager.Request ("armament/upgrade_soul", req).Subscribe (res => {
						FrameOption evOption = WindowManager.GetDefaultOption ();
						Armament armAfter = JsonUtil.Deserialize<Armament> (res ["arm"]);
						evOption.Param = new ArmamentMergeEffectManager.Option { Item = item, AfterItem = armAfter };
						WindowManager.ShowModalFrame ("ArmamentMergeEffect?mode=mergeability", evOption).Subscribe ((frame) => {
							// !!! don't delete mergeFangs before show frame !!!
							foreach (var finm in mergeFangs) {
								user.Fangs.Remove (finm);
							}
							this.mergeFangs.Clear ();
							user.UserArms.UpdateArmament (armAfter);
							this.item = armAfter;
							Redraw ();
						});
					});
				}
			}, "DEFAULT_YES", "DEFAULT_NO");
		}
	}

	public void BlankAbilityClick ()
	{
		// The slot index comes from the tapped button. Result 1 opens the add-ability screen, 2
		// opens the add-by-material screen, and any other result does nothing. Both first pop this
		// frame, so the new screen replaces it instead of stacking on it.
		int slotId = Util.GetId (UIButton.current);
		WindowManager.ShowModalGenericDialog ("DialogAddAbility").Subscribe ((n) => {
			if (n == 1) {
				WindowManager.PopFrame ();
				WindowManager.PushFrame ("ArmamentAddAbility?id=" + this.item.Id + "&slot=" + slotId).Subscribe ();
			} else if (n == 2) {
				WindowManager.PopFrame ();
				WindowManager.PushFrame ("ArmamentAddAbilityByMaterial?id=" + this.item.Id + "&slot=" + slotId).Subscribe ();
			}
		});
	}

	public void NormalAbilityClick ()
	{
		// Removal runs only after the confirm stream yields true, and the armament it returns
		// replaces item before the redraw.
		int idx = Util.GetId (UIButton.current);
		item.ConfirmRemoveAbility (idx).Subscribe (ok => {
			if (ok) {
				item.RemoveAbility (idx).Subscribe (armAfter => {
					this.item = armAfter;
					Redraw ();
				});
			}
		});
	}

	public void NativeAbilityClick ()
	{
		CommonDialog.Instance.Open (StringManager.T ("System:NATIVE_ABILITY_TITLE"), StringManager.T ("System:NATIVE_ABILITY"), null, "DEFAULT_CLOSE");
	}

	public void SealdAbilityClick ()
	{
		CommonDialog.Instance.Open (StringManager.T ("System:SEALED_ABILITY_TITLE"), StringManager.T ("System:SEALED_ABILITY"), null, "DEFAULT_CLOSE");
	}
}
