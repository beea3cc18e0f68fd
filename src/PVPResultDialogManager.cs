/*
 * Shows the PVP or solo duel result. SetResult or SetResultSoloDuel set the win, lose or draw art
 * and the message, then start DispResultMainGauge. For ranked PVP, SetResult splits the move from
 * the old grade and points to the new ones into gauge segments in fromPoint, toPoint and nowGrade.
 * The coroutine plays those segments in order, opens a rank up or rank down panel, then waits
 * through any event and reward windows passed in by SetEvents and SetRewards. It then builds the
 * fang plates, stops the capture, shows the battle reward and enables the next buttons, while
 * Reset hides the dialog and destroys the plates.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using UniRx;

public class PVPResultDialogManager : MonoBehaviour {
	public UILabel labelWinLose;
	public UILabel labelMessage;
	public UILabel labelRankText;
	public UILabel labelRankPoint;

	public UIProgressBar barPointPlus;
	public UIProgressBar barPointMinus;

	public GameObject fangPlateBase;

	//報酬
	public GameObject dialogReward;
	public UILabel labelRewardText;

	public GameObject objWin;
	public GameObject objLose;
	public GameObject objDrawal;

	public GameObject objConfetti;

	string battle_name;
	/// <summary>
	/// Grades are indexes into Master.PvpGrade.List; points are counted within their grade.
	/// </summary>
	int old_grade;
	int old_point;
	int new_grade;
	int new_point;
	int plus_point;

	/// <summary>
	/// Set once the reward dialog has been shown. Only Start clears it, so Reset does not allow a
	/// second reward on the same component.
	/// </summary>
	bool is_disp_reward;

	public GameObject buttonsNext;

	int plus_gauge;
	int now_point;
	int now_grade;
	int disp_counter;

	// Use this for initialization
	void Start () {
		this.is_disp_reward = false;
	}
	
	// Update is called once per frame
	void Update () {
	}

	/// <summary>
	/// Creates the rank up panel under this dialog's grandparent and writes the new grade name. The
	/// reward text is filled only when the history marks a first promotion; otherwise that
	/// container is hidden. Two sounds play, the second 2 s later, and the coroutine waits on the
	/// returned panel until it is closed.
	/// </summary>
	GameObject ShowRankUp()
	{
		var prefab = Resources.Load("Result/Panel(PVPRankUp)") as GameObject;
		var obj = Instantiate (prefab) as GameObject;
		obj.transform.parent = this.transform.parent.parent;
		obj.transform.localPosition = Vector3.zero;
		obj.transform.localScale = Vector3.one;
		obj.SetActive (true);

		obj.transform.FindChild ("Container/Container(Text)/Label(Text)").gameObject.GetComponent<UILabel> ().text
						= StringManager.T ("System:PVP_RANKUP", Master.PvpGrade.List [new_grade].Name);

		var pvp_history = RenriRia.CS.Singleton<PVPManagerParam>.Instance.PvpHistory; 
		if (pvp_history.Data.IsFirstPromote) {
			obj.transform.FindChild ("Container/Container(Reward)/Label(RewardText)").gameObject.GetComponent<UILabel> ().text
					= Master.PvpGrade.List [new_grade].RewardDesc;
		} else {
			obj.transform.FindChild ("Container/Container(Reward)").gameObject.SetActive (false);
		}

		SoundManager.PlaySE ("playerLevelup");
		SoundManager.PlaySEdeley ("yousei_32_rankup", 2f);

		return obj;
	}

	/// <summary>
	/// Works like ShowRankUp for a demotion, with no reward area and a single sound 1 s later; the
	/// returned panel is also waited on until it becomes inactive.
	/// </summary>
	GameObject ShowRankDown()
	{
		var prefab = Resources.Load("Result/Panel(PVPRankDown)") as GameObject;
		var obj = Instantiate (prefab) as GameObject;
		obj.transform.parent = this.transform.parent.parent;
		obj.transform.localPosition = Vector3.zero;
		obj.transform.localScale = Vector3.one;
		obj.SetActive (true);

		obj.transform.FindChild ("Container/Container(Text)/Label(Text)").gameObject.GetComponent<UILabel> ().text
						= StringManager.T ("System:PVP_RANKDOWN", Master.PvpGrade.List [new_grade].Name);

		SoundManager.PlaySEdeley ("yousei_37_rankdown", 1f);

		return obj;
	}

	/// <summary>
	/// Opens the reward dialog for manager.BattleReward at most once. No dialog opens when there is
	/// no reward or its description is empty, and the cast throws InvalidCastException unless the
	/// GameManager is a PVPManager.
	/// </summary>
	void ShowReward()
	{
		if (this.is_disp_reward) {
			return;
		}

		this.is_disp_reward = true;
		var manager = (PVPManager)MonoSingleton<GameManager>.Instance;

		//報酬内容を受け取る
		Master.PresentCommand reward = manager.BattleReward;
		if (reward != null) {
			string text = reward.ToDescriptionString (true);
			if (!string.IsNullOrEmpty (text)) {
				this.labelRewardText.text = StringManager.T ("System:PVP_RESULT_GET_ITEM", text);
				this.dialogReward.GetComponent<GeneralDialogManager> ().OnOpen ();
				SoundManager.PlaySE ("getCoin");
			}
		}
	}

	/// <summary>
	/// No gauge segments are built here, so the coroutine plays its segment loop with whatever
	/// grades and arrays this component already holds. On a win, objLose and objDrawal are left as
	/// they are.
	/// </summary>
	public void SetResultSoloDuel(bool is_win, bool is_drawal = false)
	{
		this.dialogReward.SetActive (false);

		objWin.SetActive (is_win);

		if (!is_win) {
			if (is_drawal) {
				this.objDrawal.SetActive (!is_win);
				this.objLose.SetActive (false);
			} else {
				this.objLose.SetActive (!is_win);
				this.objDrawal.SetActive (false);
			}
		}

		objConfetti.SetActive (is_win);

		battle_name = StringManager.T ("System:SOLO_DUEL_RESULT_TITLE");

		string field_text = string.Empty;
		int dungeon_id = RenriRia.CS.Singleton<PVPManagerParam>.Instance.SoloDuelHistory.DungeonId;
		var area_data = StageDataManager.Instance.dungeonDataDict [dungeon_id].area;
		// The message gets the area name and dungeon description only when the dungeon has an
		// area; otherwise it is set empty.
		if (area_data != null) {
			field_text = "〜 " + area_data.Name + " 〜\n" + StageDataManager.Instance.dungeonDataDict [dungeon_id].Description;
		}
		labelMessage.text = field_text;

		this.gameObject.SetActive (true);

		StartCoroutine (DispResultMainGauge (0.5f));
	}


	/// <summary>
	/// Parallel gauge segments: segment k animates points from fromPoint[k] to toPoint[k] while
	/// using grade nowGrade[k]. With 64 slots, a result can cross at most 63 grades.
	/// </summary>
	int[] fromPoint = new int[64];
	int[] toPoint = new int[64];
	int[] nowGrade = new int[64];
	public void SetResult(bool is_win)
	{
		var manager = (PVPManager)MonoSingleton<GameManager>.Instance;

		this.dialogReward.SetActive (false);

		objWin.SetActive (is_win);
		objLose.SetActive (!is_win);

		objConfetti.SetActive (is_win);

		battle_name = manager.GetBattleName ();
		old_grade = manager.GetOldGrade ();
		old_point = manager.GetOldPoint ();
		new_grade = manager.GetNewGrade ();
		new_point = manager.GetNewPoint ();

		//ポイント増減
		if (old_grade == new_grade) {
			// Gives the signed point change across grades. Example: old grade 2 at 30 points,
			// PromotePoint of grade 2 is 100, new grade 3 at 20 points, which gives (100 - 30) +
			// 20 = 90. It is assigned only in this branch; the grade change branches add to its
			// current value.
			plus_point = new_point - old_point;
		} else if (new_grade > old_grade) {
			for (int i = old_grade; i < new_grade; i++) {
				if (i == old_grade) {
					plus_point += Master.PvpGrade.List [i].PromotePoint - old_point;
				} else {
					plus_point += Master.PvpGrade.List [i].PromotePoint;
				}
			}
			plus_point += new_point;
		} else {
			// Demotion walks down from old_grade to just above new_grade, adding each grade's
			// DepromotePoint (minus old_point for the first grade), then adds new_point.
			for (int i = old_grade; i > new_grade; i--) {
				if (i == old_grade) {
					plus_point += Master.PvpGrade.List [i].DepromotePoint - old_point;
				} else {
					plus_point += Master.PvpGrade.List [i].DepromotePoint;
				}
			}
			plus_point += new_point;
		}

		//メッセージ
		if (is_win) {
			labelMessage.text = StringManager.T ("System:PVP_RESULT_WIN", battle_name);
		} else {
			labelMessage.text = StringManager.T ("System:PVP_RESULT_LOSE", battle_name);
		}

		//リストを作る
		labelRankText.text = Master.PvpGrade.List [old_grade].Name;
		if (old_grade == new_grade) {
			//同じグレードの場合、かんたん。
			fromPoint [0] = old_point;
			toPoint [0] = new_point;
			nowGrade [0] = old_grade;
		} else if (old_grade < new_grade) {
			//上がった
			//グレードの回数分、一度ずつ値を持つ
			for (int i = 0; i <= new_grade - old_grade; i++) {
				if (i == 0) {
					fromPoint [i] = old_point;
					toPoint [i] = Master.PvpGrade.List [old_grade].PromotePoint;
					nowGrade [i] = old_grade;
				} else if (old_grade + i == new_grade) {
					fromPoint [i] = 0;
					toPoint [i] = new_point;
					nowGrade [i] = new_grade;
				} else {
					fromPoint [i] = 0;
					toPoint [i] = Master.PvpGrade.List [old_grade + i].PromotePoint;
					nowGrade [i] = old_grade + i;
				}
			}
		} else {
			//下がった
			int count = 0;
			// Demotion segments run downward. The first runs from old_point to the old grade's
			// DepromotePoint, middle grades run from 0 to their DepromotePoint, and the last runs
			// from the new grade's PromotePoint down to new_point; count always equals i here.
			for (int i = 0; i <= old_grade - new_grade; i++) {
				if (i == 0) {
					fromPoint [count] = old_point;
					toPoint [count] = Master.PvpGrade.List [old_grade].DepromotePoint;
					nowGrade [count] = old_grade;
				} else if (old_grade - i == new_grade) {
					fromPoint [count] = Master.PvpGrade.List [new_grade].PromotePoint;
					toPoint [count] = new_point;
					nowGrade [count] = new_grade;
				} else {
					fromPoint [count] = 0;
					toPoint [count] = Master.PvpGrade.List [old_grade - i].DepromotePoint;
					nowGrade [count] = old_grade - i;
				}
				count += 1;
			}
		}

		//初期化
		if(Master.PvpGrade.List[nowGrade[0]].PromotePoint < 10000)
		{
			// Grades with a PromotePoint under 10000 show points out of the promotion threshold
			// plus a bar. Other grades show the bare point count and an empty bar.
			labelRankPoint.text = "" + fromPoint [0] + "/" + Master.PvpGrade.List [nowGrade [0]].PromotePoint;
			// The bar is inverted: 1 at DepromotePoint and 0 at PromotePoint. Example: promote
			// 100, depromote -50 and 25 points give 1 - 75/150 = 0.5.
			var max_gauge = Master.PvpGrade.List [nowGrade [0]].PromotePoint - Master.PvpGrade.List [nowGrade [0]].DepromotePoint;
			var now_gauge = fromPoint [0] - Master.PvpGrade.List [nowGrade [0]].DepromotePoint;
			// With a DepromotePoint of 0, the bar spans -PromotePoint to PromotePoint instead, so
			// 0 points out of 100 gives 1 - 100/200 = 0.5.
			if (Master.PvpGrade.List [nowGrade [0]].DepromotePoint == 0) {
				max_gauge = Master.PvpGrade.List [nowGrade [0]].PromotePoint * 2;
				now_gauge = fromPoint [0] + Master.PvpGrade.List [nowGrade [0]].PromotePoint;
			}
			this.barPointPlus.value = 1.0f - (float)now_gauge / (float)max_gauge;
		}
		else
		{
			labelRankPoint.text = "" + fromPoint [0];
			this.barPointPlus.value = 0;
		}

		// The object is activated before StartCoroutine because Unity cannot start a coroutine on
		// an inactive object.
		this.gameObject.SetActive (true);

		StartCoroutine (DispResultMainGauge (0.5f));
	}

	/// <summary>
	/// Builds one plate for each party 1 character that has both old and new fang data, stacked 90
	/// units apart with a fade-in delay of 0.1 s per slot. count also advances for skipped
	/// characters, so their slots stay empty. Each plate is kept in fangPlates for Reset.
	/// </summary>
	void dispFangIconList()
	{
		//自分たちのファングを表示
		List<RoguePVP.Character> characters = RogueLib.PVPEngine.characters.FindInParty (1);

		long mvp_fang_id = ((PVPManager)GameManager.GetInstance ()).mvp_fang_id;

		int count = 0;
		foreach (RoguePVP.Character character in characters) {
			MonsterFang oldFang = ((PVPManager)MonoSingleton<GameManager>.Instance).GetOldFang (character.fang.Id);
			MonsterFang newFang = ((PVPManager)MonoSingleton<GameManager>.Instance).GetNewFang (character.fang.Id);
			if (oldFang != null && newFang != null) {
				GameObject platePrefab = Instantiate(fangPlateBase) as GameObject;
				platePrefab.transform.parent = fangPlateBase.transform.parent;
				platePrefab.transform.localScale = Vector3.one;
				platePrefab.transform.localPosition = new Vector3 (0, -90 * count, 0);

				TweenAlpha tweenPanelAlpha = platePrefab.GetComponent<TweenAlpha> ();
				tweenPanelAlpha.delay = 0.1f * count;

				platePrefab.SetActive (true);
				fangPlates.Add (platePrefab);

				//ファングアイコン
				UISprite fangMedal = platePrefab.transform.FindChild ("Sprite(Base)/FangMedal").gameObject.GetComponent<UISprite> ();

				string spriteName = "fang_icon_" + oldFang.CardId;
				UIAtlas atlas = MonoImortalSingleton<FangIconManager>.Instance.GetAtlas (spriteName);
				if (atlas != null) {
					fangMedal.atlas = atlas;
					fangMedal.spriteName = spriteName;
				}
				Transform trFangBack = fangMedal.gameObject.transform.FindChild ("Sprite(Back)");
				if (trFangBack != null) {
					trFangBack.gameObject.GetComponent<UISprite> ().spriteName = MonoImortalSingleton<FangIconManager>.Instance.GetFangBackSpriteName (oldFang.Property, oldFang.Rarity);
				}

				//名前
				UILabel labelName = platePrefab.transform.FindChild ("Label(Name)").gameObject.GetComponent<UILabel> ();
				if (labelName != null) {
					labelName.text = oldFang.Name;
				}

				//Lv
				UILabel labelLevel = platePrefab.transform.FindChild ("Sprite(Level)/Label(Level)").gameObject.GetComponent<UILabel> ();
				if (labelLevel != null) {
					labelLevel.text = "" + oldFang.Level;
				}

				//バトルモードならMVPを表示
				if (RenriRia.CS.Singleton<PVPManagerParam>.Instance.PlayMode != PVPManagerParamMode.SoloDuelPlay) {
					var pvpHis = RenriRia.CS.Singleton<PVPManagerParam>.Instance.PvpHistory;
					if (pvpHis.Winner == 0) {
						if (mvp_fang_id == character.fang.Id) {
							GameObject objMVP = platePrefab.transform.FindChild ("Sprite(Base)/FangMedal/Label(MVP)").gameObject;
							if (objMVP != null) {
								this.objMVPLabel = objMVP;
							}
							Invoke ("DispMVP", 0.5f);
						}
					}
				}

				//経験値
				UILabel labelExp = platePrefab.transform.FindChild ("ExpGauge/Label(exp)").gameObject.GetComponent<UILabel> ();
				UIProgressBar barExp = platePrefab.transform.FindChild ("ExpGauge").gameObject.GetComponent<UIProgressBar> ();
				UIProgressBarAnimation barExpAnim = platePrefab.transform.FindChild ("ExpGauge").gameObject.GetComponent<UIProgressBarAnimation> ();
				if (labelExp != null && barExp != null) {
					// Max level fangs show the max text and a full bar and get no animation.
					if (oldFang.Level >= oldFang.MaxLevel) {
						labelExp.text = StringManager.T ("System:FANG_EXP_MAX");
						barExp.value = 1;
					} else {
						// Shows progress within the current level. Example: Exp 150, ExpCurLevel
						// 100 and ExpNextLevel 200 give a bar of 0.5 and the label 50/100.
						barExp.value = (float)(oldFang.Exp - oldFang.ExpCurLevel) / (oldFang.ExpNextLevel - oldFang.ExpCurLevel);

						//パーセンテージをセットする
						barExpAnim.SetLabelLevel (labelLevel);
						barExpAnim.SetLabelValue (labelExp);
						labelExp.text = "" + (oldFang.Exp - oldFang.ExpCurLevel) + "/" + (oldFang.ExpNextLevel - oldFang.ExpCurLevel);

						//アニメーション設定
						if (newFang.Level == oldFang.Level) {
							//アニメーション
							UIProgressBarAnimation.barAnimation anim = new UIProgressBarAnimation.barAnimation ();
							anim.from = oldFang.Exp - oldFang.ExpCurLevel;
							anim.to = newFang.Exp - newFang.ExpCurLevel;
							anim.threshold = newFang.ExpNextLevel - newFang.ExpCurLevel;
							anim.level = newFang.Level;
							barExpAnim.AddAnimation (anim);
						} else {
							//アニメーション
							UIProgressBarAnimation.barAnimation anim = new UIProgressBarAnimation.barAnimation ();
							// On a level change, the bar fills to the end of the old level, then a
							// cloned level up label plays, starting at zero height, and then the
							// bar runs from 0 in the new level. Several levels gained still show
							// only one level up step.
							anim.from = oldFang.Exp - oldFang.ExpCurLevel;
							anim.to = oldFang.ExpNextLevel - oldFang.ExpCurLevel;
							anim.threshold = oldFang.ExpNextLevel - oldFang.ExpCurLevel;
							anim.level = oldFang.Level;
							barExpAnim.AddAnimation (anim);

							UIProgressBarAnimation.barAnimation anim_levelup = new UIProgressBarAnimation.barAnimation ();
							GameObject objLevelup = platePrefab.transform.FindChild ("ExpGauge/Label(Levelup)").gameObject;
							var new_obj = Instantiate (objLevelup) as GameObject;
							new_obj.transform.parent = objLevelup.transform.parent;
							new_obj.transform.localScale = new Vector3 (1, 0, 1);
							new_obj.transform.localPosition = Vector3.zero;
							anim_levelup.obj_anim = new_obj;
							barExpAnim.AddAnimation (anim_levelup);

							//アニメーション
							UIProgressBarAnimation.barAnimation anim2 = new UIProgressBarAnimation.barAnimation ();
							anim2.from = 0;
							anim2.to = newFang.Exp - newFang.ExpCurLevel;
							anim2.threshold = newFang.ExpNextLevel - newFang.ExpCurLevel;
							anim2.level = newFang.Level;
							barExpAnim.AddAnimation (anim2);
						}
						// The animation starts after the plate's fade delay plus 0.5 s.
						barExpAnim.StartAnimation (0.1f * count + 0.5f);
					}
				}
			}
			count += 1;
		}
	}

	/// <summary>
	/// Clearing the list after destroying the plates keeps a later Reset from touching destroyed
	/// objects and lets dispFangIconList start fresh.
	/// </summary>
	public void Reset()
	{
		this.gameObject.SetActive (false);
		foreach (var obj in this.fangPlates) {
			Destroy (obj);
		}
		this.fangPlates.Clear();
	}

	IEnumerator DispResultMainGauge(float wait)
	{
		// buttonsNext stays hidden until the last step of the sequence.
		this.buttonsNext.SetActive (false);

		yield return new WaitForSeconds (wait);

		// start_time is set once before the segment loop. The first segment therefore animates
		// over 0.5 s, and every later segment reaches its target on its first frame because rate
		// is already 1.
		float start_time = Time.time;
		float gauge_speed = 0.5f;

		GameObject objLevelup = null;

		int index = 0;
		int threshold;
		// The segment count is the grade difference plus one, which matches what SetResult filled.
		while (index < Mathf.Abs (old_grade - new_grade) + 1) {
			now_point = fromPoint [index];
			threshold = Master.PvpGrade.List [nowGrade [index]].PromotePoint;
			// The loop ends when rate reaches 1, since now_point then equals toPoint exactly; a
			// segment whose ends are equal runs no frames.
			while (toPoint[index] != now_point) {
				float rate = ((Time.time - start_time) / gauge_speed);
				if (rate > 1) {
					rate = 1;
				}
				now_point = fromPoint [index] + (int)((toPoint [index] - fromPoint [index]) * rate);

				// The display mode comes from the first segment's grade, while the bar range uses
				// the current segment's grade.
				if (Master.PvpGrade.List[nowGrade[0]].PromotePoint < 10000)
				{
					labelRankPoint.text = "" + now_point + "/" + threshold;
					var max_gauge = Master.PvpGrade.List [nowGrade [index]].PromotePoint - Master.PvpGrade.List [nowGrade [index]].DepromotePoint;
					var now_gauge = now_point - Master.PvpGrade.List [nowGrade [index]].DepromotePoint;
					if (Master.PvpGrade.List [nowGrade [index]].DepromotePoint == 0) {
						max_gauge = threshold * 2;
						now_gauge = now_point + threshold;
					}
					this.barPointPlus.value = 1.0f - (float)now_gauge / (float)max_gauge;
				}
				else
				{
					labelRankPoint.text = "" + now_point;
					this.barPointPlus.value = 0;
				}

				yield return 0;
			}
			index += 1;
		}
		// When the grade is unchanged, no panel opens and objLevelup stays null, so the wait below
		// ends at once.
		if (this.new_grade > this.old_grade) {
			objLevelup = ShowRankUp ();
		} else if (this.new_grade < this.old_grade) {
			objLevelup = ShowRankDown ();
		}

		this.labelRankText.text = Master.PvpGrade.List [this.new_grade].Name;

		yield return 0;

		// Waits until the rank panel is closed, which means it is no longer active in the
		// hierarchy.
		while (objLevelup != null && objLevelup.activeInHierarchy) {
			yield return 0;
		}

		{
			start_time = Time.time;
			gauge_speed = 0.2f;
		}

		//イベント報酬を出す
		if (pvp_events != null && pvp_events.Length > 0) {
			foreach(var pvp_event in pvp_events)
			{
				var event_data = pvp_event;

				start_time = Time.time;
				gauge_speed = 0.2f;

				while (start_time + gauge_speed > Time.time) {
					yield return 0;
				}

				GameObject objEvent = null;

				bool is_wait = true;
				WindowManager.ShowModal ("Panel(PVPResult)").Subscribe (obj => {
					obj.transform.localPosition = Vector3.zero;
					obj.transform.localScale = Vector3.zero;
					obj.GetComponent<DialogPvpEventsManager>().SetEvent(event_data);
					objEvent = obj;
					is_wait = false;
				});

				yield return 0;

				while (is_wait || (objEvent != null && objEvent.activeInHierarchy)) {
					yield return 0;
				}
			}
		}

		// 少し待ってから報酬画面を見せる
		if (pvp_rewards != null && pvp_rewards.Length > 0) {
			{
				start_time = Time.time;
				gauge_speed = 0.2f;
				while (start_time + gauge_speed > Time.time) {
					yield return 0;
				}
			}

			GameObject objReward = null;

			bool is_wait = true;
			WindowManager.ShowModal ("PvpResultReward").Subscribe (obj => {
				obj.transform.localPosition = Vector3.zero;
				obj.transform.localScale = Vector3.zero;
				// Only the first reward is passed to the reward window.
				obj.GetComponent<DialogRewardManager>().SetReward(pvp_rewards[0]);
				objReward = obj;
				is_wait = false;
			});

			yield return 0;
			
			while (is_wait || (objReward != null && objReward.activeInHierarchy)) {
				yield return 0;
			}
		}

		{
			start_time = Time.time;
			gauge_speed = 0.5f;
			while (start_time + gauge_speed > Time.time) {
				yield return 0;
			}
		}

		// The fang plates appear only after the event and reward windows have closed, plus 0.5 s.
		dispFangIconList ();

		{
			start_time = Time.time;
			gauge_speed = 1.2f;
			while (start_time + gauge_speed > Time.time) {
				yield return 0;
			}
		}

		var manager = (PVPManager)MonoSingleton<GameManager>.Instance;
		// The capture stops once the plates have had 1.2 s to appear.
		manager.StopLobiCapture ();

		yield return 0;

		{
			start_time = Time.time;
			gauge_speed = 1.0f;
			while (start_time + gauge_speed > Time.time) {
				yield return 0;
			}
		}

		// The battle reward dialog comes last, then the next buttons; solo duel hides the replay
		// button.
		ShowReward ();

		buttonsNext.SetActive (true);

		if (RenriRia.CS.Singleton<PVPManagerParam>.Instance.PlayMode == PVPManagerParamMode.SoloDuelPlay) {
			buttonsNext.transform.FindChild ("Button (Replay)").gameObject.SetActive (false);
		}
	}

	GameObject objMVPLabel;

	/// <summary>
	/// Called by name through Invoke from dispFangIconList, so renaming it breaks that call.
	/// </summary>
	void DispMVP()
	{
		SoundManager.PlaySE ("criticalHit");
		if (objMVPLabel != null) {
			objMVPLabel.SetActive (true);
		}
	}

	/// <summary>
	/// Holds the plates created by dispFangIconList; Reset destroys them.
	/// </summary>
	List<GameObject> fangPlates = new List<GameObject>();
	UserData.Present[] pvp_rewards;
	PvpLeagueRanking[] pvp_events;

	/// <summary>
	/// DispResultMainGauge reads the rewards and events only after the rank animation, so they must
	/// be set before it reaches those steps; null or empty skips their windows.
	/// </summary>
	public void SetRewards(UserData.Present[] rewards) {
		this.pvp_rewards = rewards;
	}

	public void SetEvents(PvpLeagueRanking[] events) {
		this.pvp_events = events;
	}
}
