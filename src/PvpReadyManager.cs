/*
 * Runs the PvP ready screen: it shows a five-slot fang party with its summed stats and starts a
 * solo duel, a PvP battle or a replay. OnFrameStart reads the "mode" URL parameter. "play" shows
 * and pages the player's own parties. Any other value shows the first user's fangs from the
 * History passed in Option, and Redraw renders whichever applies. Party paging sets the changed
 * flag, so the party is saved once, either before a battle request or when the frame finishes.
 * StartPvp runs as a coroutine so it can wait on the recording-consent dialog. It then fills the
 * shared PVPManagerParam singleton, and StartPvpScene plays the start effect and switches scene
 * three seconds later.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using Pellevo.ES2;
using UnityEngine;
using RenriRia.CS;
using UniRx;
using Newtonsoft.Json.Linq;
using FiveRocksUnity;
using SLua;
using PlayerPrefs = RenriRia.CS.PlayerPrefs;

[CustomLuaClass]
public class PvpReadyManager : FrameWindowBase {
	/// <summary>
	/// Carried in FrameOption.Param; only the non-play paths read History, so it must be set
	/// whenever mode is not "play".
	/// </summary>
	public class Option {
		public PvpHistory History;
	}

	public FangButtonManager[] fangButtons;
	public UILabel partyNoLabel;

	public UILabel costLabel;
	public UILabel braveLabel;
	public UILabel attackLabel;
	public UILabel hpLabel;
	public UILabel defenseLabel;
	public UILabel startButtonLabel;
	public UIButton leftButton;
	public UIButton rightButton;
	public UIButton RecordButton;
	public UIButton RecordNoMicButton;
	public UILabel LabelCantRec;
	public UIButton autoEquipButton;
	public UILabel confirmLabel;

	/// <summary>
	/// Defaults to "play"; Redraw and StartPvp treat every other value as replay.
	/// </summary>
	string mode;
	Option option;
	/// <summary>
	/// Set by party paging and cleared after each SaveParty, so a round of edits is written once,
	/// either by StartPvp or by OnFrameFinish.
	/// </summary>
	bool changed;
	/// <summary>
	/// Reset to false on every frame start; Redraw shows both record buttons only while it is true.
	/// </summary>
	bool recEnabled;

	public override IObservable<Unit> OnFrameStart(FrameOption opt) {
		opt.Background = "pvp";
		opt.BackgroundColor = new Color(0.5f, 0.5f, 0.5f);

		mode = "play";
		if (opt.urlParam.ContainsKey("mode")) {
			mode = opt.urlParam["mode"];
		}

		// The "as" cast yields null when Param is missing or of another type; only the replay
		// paths dereference option.
		option = opt.Param as Option;

		if (mode == "play") {
			startButtonLabel.text = StringManager.T("System:PVP_MAIN_START_DUEL");
		} else {
			startButtonLabel.text = StringManager.T("System:PVP_MAIN_START_REPLAY");
		}

		changed = false;

		recEnabled = false;
		return null;
	}

	public override IObservable<Unit> OnFrameActivate() {
		var user = Singleton<UserData>.Instance;
		user.ValidateFangCount(true);
		Redraw();
		return null;
	}

	public override IObservable<Unit> OnFrameFinish() {
		// StartPvp clears the flag after its own save, so a party already saved before a battle is
		// not saved again here.
		if (changed) {
			Singleton<UserData>.Instance.Pvp.SaveParty();
			changed = false;
		}
		return null;
	}

	void Redraw() {
		var user = Singleton<UserData>.Instance;
		var pvp = user.Pvp;
		MonsterFang[] fangs;
		if (mode == "play") {
			fangs = pvp.GetParty(pvp.CurrentParty);
			// Hiding the arrows at the ends keeps paging within parties 0..4; the label is
			// 1-based, e.g. CurrentParty 2 shows "No.3".
			leftButton.gameObject.SetActive(pvp.CurrentParty > 0);
			rightButton.gameObject.SetActive(pvp.CurrentParty < 4);
			partyNoLabel.gameObject.SetActive(true);
			partyNoLabel.text = "No." + (pvp.CurrentParty + 1);
			autoEquipButton.gameObject.SetActive(true);
			confirmLabel.gameObject.SetActive(true);
		} else {
			fangs = option.History.Data.Users[0].Fangs;
			leftButton.gameObject.SetActive(false);
			rightButton.gameObject.SetActive(false);
			partyNoLabel.gameObject.SetActive(false);
			autoEquipButton.gameObject.SetActive(false);
			confirmLabel.gameObject.SetActive(false);
		}
		// Expects at least five entries in fangs; an empty slot is a null entry.
		for (int i = 0; i < 5; ++i) {
			fangButtons[i].fang = fangs[i];
		}
		var p = DfangUtil.CalcFangTotalParam(fangs);
		hpLabel.text = "" + p.Hp;
		attackLabel.text = "" + p.Attack;
		defenseLabel.text = "" + p.Defense;
		braveLabel.text = "" + p.Brave;
		costLabel.text = "" + p.Cost;

		if (recEnabled == true) {
			RecordButton.gameObject.SetActive(true);
			RecordNoMicButton.gameObject.SetActive(true);
			LabelCantRec.gameObject.SetActive(false);
		} else {
			RecordButton.gameObject.SetActive(false);
			RecordNoMicButton.gameObject.SetActive(false);
			LabelCantRec.gameObject.SetActive(false);
		}
	}

	public void OnLeftClick() {
		SoundManager.PlaySE("button_on");
		// There is no bounds check here; Redraw hides the left button at party 0, which is what
		// stops this going below zero.
		Singleton<UserData>.Instance.Pvp.CurrentParty--;
		changed = true;
		Redraw();
	}

	public void OnRightClick() {
		SoundManager.PlaySE("button_on");
		Singleton<UserData>.Instance.Pvp.CurrentParty++;
		changed = true;
		Redraw();
	}

	public void OnBattleClick() {
		SoundManager.PlaySE("button_on");
		StartCoroutine(StartPvp(PVPManagerParamRecordMode.None));
	}

	public void OnRecordClick() {
		SoundManager.PlaySE("button_on");
		StartCoroutine(StartPvp(PVPManagerParamRecordMode.Record));
	}

	public void OnRecordNoMicClick() {
		SoundManager.PlaySE("button_on");
		StartCoroutine(StartPvp(PVPManagerParamRecordMode.RecordNoMic));
	}


	public void OnAutoEquipClick() {
		var user = Singleton<UserData>.Instance;
		var pvp = user.Pvp;
		SoundManager.PlaySE("equipItem");
		var fangs = Singleton<UserData>.Instance.Fangs;
		// The negated key makes the ascending OrderBy rank fangs by Hp+Attack+Defense, highest
		// first; e.g. sums 90, 120 and 60 are taken in the order 120, 90, 60.
		var selected = fangs.OrderBy(f => -(f.Hp + f.Attack + f.Defense)).Take(5);
		// Padding with nulls always yields exactly five slots; e.g. with three owned fangs the
		// party becomes [id, id, id, 0, 0].
		selected = selected.Concat(new MonsterFang[5]).Take(5);
		pvp.Parties[pvp.CurrentParty] = selected.Select(f => f != null ? f.Id : 0L).ToArray();
		// Saves at once instead of setting changed, so the flag is left untouched.
		pvp.SaveParty();
		Redraw();
	}

	public IEnumerator StartPvp(PVPManagerParamRecordMode recordMode) {
		var pvp = Singleton<UserData>.Instance.Pvp;
		// Solo duel readiness is checked before mode, so this branch wins even when the screen was
		// opened for a replay.
		if( MonoSingleton<HomeManager>.instance.IsSoloDuelReady ){
			// An empty first slot counts as having no party equipped.
			if (pvp.GetParty(pvp.CurrentParty)[0] == null) {
				CommonDialog.Instance.Open(StringManager.T("System:NO_EQUIP_TITLE"), StringManager.T("System:NO_EQUIP"));
			} else {
				// Consent is asked only for the two recording modes and only until it has been
				// accepted once, because acceptance is persisted under accept_rec.
				if (recordMode != PVPManagerParamRecordMode.None && !PlayerPrefs.GetBool("accept_rec")) {
					bool waiting = true;
					bool confirmed = false;
					WindowManager.ShowModalGenericDialog("PvpReadyConfirmRecord").Subscribe(n => {
						if (n == 0) {
							confirmed = false;
						} else {
							confirmed = true;
							PlayerPrefs.SetBool("accept_rec", true);
							PlayerPrefs.Flush();
						}

						waiting = false;
					});

					// Yields one frame at a time until the dialog callback clears waiting; button
					// 0 declines and ends the coroutine without starting anything.
					while (waiting) {
						yield return 0;
					}

					if (!confirmed) {
						yield break;
					}
				}

				if (changed) {
					pvp.SaveParty();
					changed = false;
				}

				int friend_id =  551;
				JObject req = new JObject();
				// The solo duel request carries the dungeon number from HomeManager and a fixed
				// friend user id.
				int dungeon_no = MonoSingleton<HomeManager>.Instance.GetSoloDuelDungeonNo();
				req["dungeon_id"] = dungeon_no;
				req["friend_user_id"] = friend_id;

				// The param singleton is filled and the scene started only when the server
				// responds.
				MonoAutoSingleton<WebApiManager>.instance.Request("solo_duel/start", req, (JToken res) => {

					var param = Singleton<PVPManagerParam>.Instance;
					param.PlayMode = PVPManagerParamMode.SoloDuelPlay;
					param.SoloDuelHistory = JsonUtil.Deserialize<SoloDuelHistory>(res["solo_duel"]);
					param.RecordMode = recordMode;
					StartPvpScene();
				});
			}
		}else if (mode == "play") {
			if (pvp.GetParty(pvp.CurrentParty)[0] == null) {
				CommonDialog.Instance.Open(StringManager.T("System:NO_EQUIP_TITLE"), StringManager.T("System:NO_EQUIP"));
			} else if (pvp.DpNow <= 0) {
				ConfirmRestoreDp();
			} else {
				if (recordMode != PVPManagerParamRecordMode.None && !PlayerPrefs.GetBool("accept_rec")) {
					bool waiting = true;
					bool confirmed = false;
					WindowManager.ShowModalGenericDialog("PvpReadyConfirmRecord").Subscribe(n => {
						if (n == 0) {
							confirmed = false;
						} else {
							confirmed = true;
							PlayerPrefs.SetBool("accept_rec", true);
							PlayerPrefs.Flush();
						}

						waiting = false;
					});

					while (waiting) {
						yield return 0;
					}

					if (!confirmed) {
						yield break;
					}
				}

				if (changed) {
					pvp.SaveParty();
					changed = false;
				}

				JObject req = new JObject();
				// debug_dummy_id is added to the request only when the configured value is
				// nonzero.
				var dummyId = Configure.GetInt("PVP.FixDummyId");
				if (dummyId != 0) {
					req["debug_dummy_id"] = dummyId;
				}

				MonoAutoSingleton<WebApiManager>.instance.Request("pvp/battle", req, (JToken res) => {
					
					var param = Singleton<PVPManagerParam>.Instance;
					param.PlayMode = PVPManagerParamMode.PVPplay;
					param.RecordMode = recordMode;
					param.PvpHistory = JsonUtil.Deserialize<PvpHistory>(res["history"]);
					StartPvpScene();
				});
			}
		} else { //replay
			StartPvpReplay(recordMode);
		}
	}

	/// <summary>
	/// Replays skip the party, DP and consent checks and hand the History from Option straight to
	/// the battle scene.
	/// </summary>
	public void StartPvpReplay(PVPManagerParamRecordMode recordMode) {
		var param = Singleton<PVPManagerParam>.Instance;
		param.PlayMode = PVPManagerParamMode.PVPreplay;
		param.PvpHistory = option.History;
		param.RecordMode = recordMode;


		StartPvpScene();
	}

	void StartPvpScene() {
		// The screen stays locked through the start effect and the three-second wait before the
		// scene change.
		WindowManager.LockScreen(null);
		ResourceCache.Create<GameObject>("Effect169_StartDuel").Subscribe(obj => {
			obj.transform.parent = MonoSingleton<HomeManager>.instance.anchorUICenter.transform;
			obj.transform.localScale = Vector3.one;
			obj.transform.localPosition = Vector3.zero;
		});
		SoundManager.StopBGM(0);
		SoundManager.PlaySE("battle_start");
		// Gives the start effect and sound three seconds before ChangeScene is requested.
		Observable.Return(Unit.Default).Delay(TimeSpan.FromSeconds(3.0)).Subscribe(_ => {
			MonoImortalSingleton<SceneChanger>.instance.ChangeScene("05_Pvp").Subscribe();
		});
	}

	/// <summary>
	/// Dialog result 0 cancels, 1 restores DP with emerald through user/restore_dp, and 2 uses
	/// stack item 2003.
	/// </summary>
	public void ConfirmRestoreDp() {
		var user = Singleton<UserData>.Instance;
		ResourceCache.CreateAsComponent<GenericDialog>("PvpReadyConfirmRestoreCp").Subscribe(dialog => {
			dialog.Open().Subscribe(n => {
				switch (n) {
				case 0:
					break;

				case 1:  // dp rescue with emerald
					// With no emerald, the error dialog's first button (result 0) opens the shop.
					if (user.Emerald <= 0) {
						CommonDialog.Instance.Open2(StringManager.T("System:ERROR"), StringManager.T("System:PVP_READY_NOT_ENOUGH_EMERALD"), n2 => {
							if (n2 == 0) {
								MonoSingleton<HomeManager>.instance.OpenUrl("/shop");
							}
						}, "DEFAULT_YES", "DEFAULT_NO");
					} else {
						CommonDialog.Instance.Open2(StringManager.T("System:CONFIRM_TITLE"), StringManager.T("System:PVP_MAIN_USE_EMERALD"), n2 => {
							// The buttons are passed as yes then no, so result 1 is "no" and only
							// result 0 sends the request.
							if (n2 == 1) {
								return;
							}

							MonoAutoSingleton<WebApiManager>.instance.Request("user/restore_dp", null, res => {
								// Local DP, its change timestamp and the emerald count are
								// overwritten from the server response before the stamina display
								// is refreshed.
								user.Pvp.Dp = (int)res["dp"];
								user.Pvp.LastDpChangedAt = DateTime.Parse((string)res["last_dp_changed_at"]);
								user.UpdateEmerald(res);
								SoundManager.PlaySE("recoveryHp");
                                FiveRocks.TrackEvent("emerald", "restore_DP", "", "", -1);
                                FiveRocks.TrackEvent("DP", "emerald", "", "", 1);

								MonoSingleton<HomeManager>.instance.updateStaminaInfo(true);
								CommonDialog.Instance.Open(StringManager.T("System:PVP_MAIN_DP_RESTORED_TITLE"), StringManager.T("System:PVP_MAIN_DP_RESTORED"));
							});
						}, "DEFAULT_YES", "DEFAULT_NO");
					}
					break;

				case 2: // use DP potion
					var item = user.FindStackItemById(2003);
					// A count of zero or less shows the no-potion error instead of using the item.
					if (item.Num <= 0) {
						CommonDialog.Instance.Open(StringManager.T("System:ERROR"), StringManager.T("System:NO_DUEL_POSTION"));
					} else {
						user.UseItem(item, true);
                        FiveRocks.TrackEvent("DP", "potion", "", "", 1);
					}
					break;
				}
			});
		});
	}
}
