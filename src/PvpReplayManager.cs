/*
 * Shows a five-fang party with summed stats and starts either a PvP battle or a replay.
 * OnFrameStart looks up the history in PvpHistory.Cache by the "id" URL parameter and defaults
 * mode to "replay". By default, then, Redraw shows the first user's fangs from that history and
 * the start button launches the replay. In "play" mode the screen pages the player's parties, can
 * open the DP restore dialog, and requests pvp/battle. Either way the battle scene receives its
 * data through the PVPManagerParam singleton, and StartPvpScene switches to "05_Pvp" at once.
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
public class PvpReplayManager : FrameWindowBase {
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

	string mode;
	/// <summary>
	/// Looked up once in OnFrameStart; both the replay rendering and StartPvpReplay read it.
	/// </summary>
	PvpHistory history;
	bool changed;
	bool recEnabled;

	public override IObservable<Unit> OnFrameStart(FrameOption opt) {
		opt.Background = "pvp";
		opt.BackgroundColor = new Color(0.5f, 0.5f, 0.5f);

		// A missing id falls back to "0"; a non-numeric id makes int.Parse throw.
		int id = int.Parse(opt.urlParam.Get("id", "0"));
		history = PvpHistory.Cache[id];

		// Defaults to "replay"; only the value "play" enables party paging and battle requests.
		mode = opt.urlParam.Get("mode", "replay");

		changed = false;
		recEnabled = false;
		return null;
	}


	public override IObservable<Unit> OnFrameActivate() {
		Redraw();
		return null;
	}

	public override IObservable<Unit> OnFrameFinish() {
		// Saves only when party paging has happened since the last save.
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
			// 1-based, e.g. party 0 shows "No.1".
			leftButton.gameObject.SetActive(pvp.CurrentParty > 0);
			rightButton.gameObject.SetActive(pvp.CurrentParty < 4);
			partyNoLabel.gameObject.SetActive(true);
			partyNoLabel.text = "No." + (pvp.CurrentParty + 1);
			autoEquipButton.gameObject.SetActive(true);
			confirmLabel.gameObject.SetActive(true);
		} else {
			fangs = history.Data.Users[0].Fangs;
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
		// There is no bounds check here; this relies on Redraw hiding the arrow at the end of the
		// range.
		Singleton<UserData>.Instance.Pvp.CurrentParty--;
		changed = true;
		Redraw();
	}

	public void OnRightClick() {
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
		// Negating the sum makes the ascending OrderBy pick the five fangs with the highest
		// Hp+Attack+Defense.
		var selected = fangs.OrderBy(f => -(f.Hp + f.Attack + f.Defense)).Take(5);
		// Padding with nulls always gives five slots, and a null slot is stored as id 0; e.g. two
		// fangs give [id, id, 0, 0, 0].
		selected = selected.Concat(new MonsterFang[5]).Take(5);
		pvp.Parties[pvp.CurrentParty] = selected.Select(f => f != null ? f.Id : 0L).ToArray();
		pvp.SaveParty();
		Redraw();
	}


	public IEnumerator StartPvp(PVPManagerParamRecordMode recordMode) {
		var pvp = Singleton<UserData>.Instance.Pvp;
		// Only mode decides the path, so any mode other than "play" starts the replay.
		if (mode == "play") {
			if (pvp.GetParty(pvp.CurrentParty)[0] == null) {
				CommonDialog.Instance.Open(StringManager.T("System:NO_EQUIP_TITLE"), StringManager.T("System:NO_EQUIP"));
			} else if (pvp.DpNow <= 0) {
				ConfirmRestoreDp();
			} else {
				// Consent is asked only for the recording modes and only until accept_rec has been
				// stored as true.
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

					// Yields one frame at a time until the dialog callback clears waiting;
					// declining ends the coroutine without starting a battle.
					while (waiting) {
						yield return 0;
					}

					if (!confirmed) {
						yield break;
					}
				}

				// Saves pending party edits before the battle request.
				if (changed) {
					pvp.SaveParty();
					changed = false;
				}

				JObject req = new JObject();
				// debug_dummy_id is sent only when the configured value is nonzero.
				var dummyId = Configure.GetInt("PVP.FixDummyId");
				if (dummyId != 0) {
					req["debug_dummy_id"] = dummyId;
				}

				// The server response supplies the history for the battle scene; the scene starts
				// only inside this callback.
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
	/// Replays skip the party, DP and consent checks and pass the cached history on unchanged.
	/// </summary>
	public void StartPvpReplay(PVPManagerParamRecordMode recordMode) {
		var param = Singleton<PVPManagerParam>.Instance;
		param.PlayMode = PVPManagerParamMode.PVPreplay;
		param.PvpHistory = history;
		param.RecordMode = recordMode;


		StartPvpScene();
	}

	void StartPvpScene() {
		// The scene change is requested right after the start sound, with no lock or delay.
		SoundManager.PlaySE("battle_start");
		MonoImortalSingleton<SceneChanger>.instance.ChangeScene("05_Pvp").Subscribe();
	}

	/// <summary>
	/// Dialog result 0 cancels, 1 spends emerald through user/restore_dp, and 2 uses stack item
	/// 2003.
	/// </summary>
	public void ConfirmRestoreDp() {
		var user = Singleton<UserData>.Instance;
		ResourceCache.CreateAsComponent<GenericDialog>("PvpReadyConfirmRestoreCp").Subscribe(dialog => {
			dialog.Open().Subscribe(n => {
				switch (n) {
				case 0:
					break;

				case 1:  // restore dp with emerald
					if (user.Emerald <= 0) {
						CommonDialog.Instance.Open2(StringManager.T("System:ERROR"), StringManager.T("System:PVP_READY_NOT_ENOUGH_EMERALD"), n2 => {
							if (n2 == 0) {
								MonoSingleton<HomeManager>.instance.OpenUrl("/shop");
							}
						}, "DEFAULT_YES", "DEFAULT_NO");
					} else {
						CommonDialog.Instance.Open2(StringManager.T("System:CONFIRM_TITLE"), StringManager.T("System:PVP_MAIN_USE_EMERALD"), n2 => {
							// The buttons are passed as yes then no, so result 1 declines and only
							// result 0 sends the request.
							if (n2 == 1) {
								return;
							}

							MonoAutoSingleton<WebApiManager>.instance.Request("user/restore_dp", null, res => {
								// Local DP, its timestamp and the emerald count are taken from the
								// server response before the stamina display is refreshed.
								user.Pvp.Dp = (int)res["dp"];
								user.Pvp.LastDpChangedAt = DateTime.Parse((string)res["last_dp_changed_at"]);
								user.UpdateEmerald(res);
								SoundManager.PlaySE("recoveryHp");

								MonoSingleton<HomeManager>.instance.updateStaminaInfo(true);
								CommonDialog.Instance.Open(StringManager.T("System:PVP_MAIN_DP_RESTORED_TITLE"), StringManager.T("System:PVP_MAIN_DP_RESTORED"));
							});
						}, "DEFAULT_YES", "DEFAULT_NO");
					}
					break;

				case 2:
					var item = user.FindStackItemById(2003);
					// A count of zero or less shows the no-potion error instead of using the item.
					if (item.Num <= 0) {
						CommonDialog.Instance.Open(StringManager.T("System:ERROR"), StringManager.T("System:NO_DUEL_POSTION"));
					} else {
						user.UseItem(item, true);
					}
					break;
				}
			});
		});
	}
}
