/*
 * Runs the dungeon result screen as a timed sequence: Awake caches scene widgets by exact
 * hierarchy name and works out the before and after gold, exp, level and gauge values from
 * ResultData, then the Start coroutine plays each phase in order: gold count, exp count, exp gauge
 * with level-up popups, clear rewards, fang and armament reveal, bonus panels and the Next button.
 * Each phase coroutine raises a finish flag that Start polls every frame, and SkipTouch uses the
 * same flags and Finish methods to jump phases to their end state. Meanwhile Start requests
 * refreshed user data, which NextScene waits for before moving to the home scene and applying it.
 * The sell buttons send selected or all new, unprotected items to the server and remove the sold
 * ones from the local lists and icons using its reply.
 */
using SLua;
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using DG.Tweening;
using Newtonsoft.Json.Linq;
using RenriRia.CS;
using UniRx;

[CustomLuaClass]
public class ResultManager : SingletonMonoBehaviour<ResultManager>
{
	// GUI関連
	const string      LResultUIHeader = "00_Sprite(00_Header)";
	const string      LRresultUIMessage = "01_Sprite(Result)";
	const string      LRresultUIGold = "02_Container(Gold)";
	const string      LRresultUIExp = "03_Container(Exp)";
	const string      LRresultUIExpGauge = "03_Container(Gauge)";
	const string      LRresultUIFang = "04_Container(Fang)";
	const string      LRresultUINextButton = "Button (Next)";
	const string      LRresultUIUploadButton = "Button (Upload)";
	const string      LRresultUISellButton = "Button (Sell)";
	const string      LRresultUISellAllButton = "Button (SellAll)";

	const string      LRresultSpriteGold = "02_Sprite(Gold)";
	const string      LRresultSpriteExp = "03_Sprite(Exp)";
	const string      LRresultSpriteFang = "04_Sprite(Fang)";
	const string      LRresultSpriteBG = "99_Sprite(BG)";

	const string      LRresultLabelMessage = "00_Label(Result)";
	const string      LRresultLabelGold = "02_Label(Gold)";
	const string      LRresultLabelExp = "03_Label(Exp)";
	const string      LRresultLabelLevel = "03_Label(HomeLv)";


	const string      LRresultScrollViewFang = "04_Sprite(ScrollView)";
	const string      LRresultDragScrollViewFang = "04_Sprite(DragScrollView)";
	const string      LRresultMonsterDetailDIalog = "Panel(35_FangDetailDIalog)";
	// FangIconGrid
	const string      LRresultListFang = "FangIconGrid";

	/// <summary>
	/// Seconds that the gold and exp labels take to count up from their before value to their after
	/// value.
	/// </summary>
	const float countUpTime = 0.5f;
	/// <summary>
	/// Seconds for the exp gauge to travel one full bar (0 to 1); partial moves are scaled by the
	/// fraction they cover.
	/// </summary>
	const float levelUpTime = 2;

	const int column = 2;
	const int row = 5;

	/// <summary>
	/// Prefab instantiated by makeEffectLevelUp for each level gained; it must carry a
	/// LevelUpDialog component.
	/// </summary>
	[SerializeField]
	private GameObject levelUpObject;

	/// <summary>
	/// Phase completion flags: each is set either by its Tween coroutine or by the matching Finish
	/// method during a skip, and Start polls them to decide when to move to the next phase.
	/// </summary>
	bool finishGold = false;
	bool finishExp = false;
	bool finishExpGauge = false;
	bool finishFang = false;
	bool finishNextButton = false;
	/// <summary>
	/// True while TweenUIExpGauge is running; Start waits on this flag instead of finishExpGauge,
	/// so that phase only ends when the coroutine has really stopped.
	/// </summary>
	bool activeTweenUIExpGauge = false;

	public GameObject windowAddItem;
	public UILabel labelItemGold;
	public UILabel labelItemScale;
	/// <summary>
	/// Hosts the FangGetResultManager that builds, animates, selects and clears the fang and
	/// armament result icons.
	/// </summary>
	public GameObject DialogGacha10Result;

	// GUI関連
	GameObject resultUIHeader;
	GameObject resultUIMessage;
	GameObject resultUIGold;
	GameObject resultUIExp;
	GameObject resultUIExpGauge;
	GameObject resultUIFang;
	GameObject resultUINextButton;
	GameObject resultUISellButton;
	GameObject resultUISellAllButton;

	GameObject resultSpriteGold;
	GameObject resultSpriteExp;
	GameObject resultSpriteFang;
	GameObject resultSpriteBG;

	GameObject resultLabelMessage;
	GameObject resultLabelGold;
	GameObject resultLabelExp;
	GameObject resultLabelLevel;

	/// <summary>
	/// Server response from user/update_all, stored by the Start callback; NextSceneEnumerator
	/// waits until it is non-null.
	/// </summary>
	JToken userData;

	GameObject resultScrollViewFang;
	GameObject resultDragScrollViewFang;
	GameObject resultMonsterDetailDIalog;
	GameObject resultListFang;

	string resultStr;

	/// <summary>
	/// Gold and exp count from before to after; in normal play before is 0 and after is the amount
	/// earned in this dungeon.
	/// </summary>
	int beforeGold;
	int afterGold;
	int beforeExp;
	int afterExp;
	/// <summary>
	/// Running exp totals that are turned into gauge fractions against the home level history.
	/// </summary>
	int beforeTotalExp;
	int afterTotalExp;
	/// <summary>
	/// Gauge fill fractions between the current level's ExpTotal and NextExpTotal; 1.0 is a full
	/// bar.
	/// </summary>
	float beforeExpGauge;
	float afterExpGauge;
	int beforeLevel;
	int afterLevel;
	List<MonsterFang> monsterFangs;
	List<Armament> armaments;

	/// <summary>
	/// Set by the first NextScene call so that further taps do not start a second scene change.
	/// </summary>
	bool nextScene = false;

	/// <summary>
	/// Set by the first SkipTouch, and also by TweenUIFang once the reveal begins; after that,
	/// SkipTouch only speeds up the fang reveal.
	/// </summary>
	bool alreadySkip = false;
	/// <summary>
	/// Latest level-up popup; code waits on it with Unity's overloaded null check, which is also
	/// true once the object has been destroyed.
	/// </summary>
	GameObject effectLevelUp;

	public static ResultManager GetInstance()
	{
		return Instance;
	}

	// method: StartTweener
	//   tweenerをstartさせる
	//   今回のResult画面は再起動可能なtweenerを使ってないので、どう頑張ってもno効果
	//   last-updated: 2016/10/17
	//   param:
	//     GameObject obj: target
	//   return: no return
	void StartTweener(GameObject obj)
	{
		// A null object is ignored; only disabled tweeners are switched on, so one that is already
		// playing is left where it is.
		if(null != obj)
		{
			UITweener[] array = obj.GetComponents<UITweener>();
			foreach (UITweener tw in  array)
			{
				if (false == tw.enabled)
				{
					tw.enabled = true;
				}
			}
		}	
	}

	// method: ReStartTweener
	//   tweenerをresetさせる
	//   今回のResult画面では一回しか使われてないので、
	//   リセット設定されてないのにリセットしたい場合、要拡張必要
	//   last-updated: 2016/10/17
	//   param:
	//     GameObject obj: target
	//   return: no return
	void ReStartTweener(GameObject obj)
	{
		if(null != obj)
		{
			UITweener[] array = obj.GetComponents<UITweener>();
			foreach (UITweener tw in array)
			{
				// 一応Resetしてから、enableをtrueに再設定
				// PlayForward() currently playしてるtweenerを先に終了する
				// tw.ResetToBeginning() 再設定を行う
				tw.PlayForward();
				tw.ResetToBeginning();
				tw.enabled = true;
			}
		}	
	}

	// method: ResetTweener
	//   tweenerを起動しないようにさせる
	//   last-updated: 2016/10/17
	//   param:
	//     GameObject obj: target
	//   return: no return
	void ResetTweener(GameObject obj)
	{
		if(null != obj)
		{
			UITweener[] array = obj.GetComponents<UITweener>();
			foreach (UITweener tw in array)
			{
				// 起動済みチェック
				if (true == tw.enabled)
				{
					tw.PlayForward();
					tw.ResetToBeginning();
				}
				tw.enabled = false;
			}
		}
	}

	// method: FinishTweener
	//   tweenerをマックスの設定をかける
	//   起動済みだったかどうかはチェックしてないので、
	//   UI設定の最終値を設定する
	//   last-updated: 2016/10/17
	//   param:
	//     GameObject obj: target
	//   return: no return
	void FinishTweener(GameObject obj)
	{
		if(null != obj)
		{
			UITweener[] array = obj.GetComponents<UITweener>();
			foreach (UITweener tw in array)
			{
				// With the direction reversed, ResetToBeginning samples the end value, so the
				// widget shows its final state and is then disabled so it stays there.
				tw.PlayReverse();
				tw.ResetToBeginning();
				tw.enabled = false;
			}
		}
	}

	// method: SetNumLabel
	//   token化数字を描く
	//   last-updated: 2016/10/17
	//   param:
	//     GameObject obj: target
	//     int num: 代入数字 0 default
	//     string format: 代入フォーマット N0 default
	//   return: no return
	void SetNumLabel(GameObject obj, int num = 0 , string format = "N0")
	{
		// Writes the number to every UILabel on the object; "N0" adds group separators (for
		// example 1234567 becomes "1,234,567", depending on culture), while the level label uses
		// "D" for plain digits.
		if(null != obj)
		{
			UILabel[] array = obj.GetComponents<UILabel>();
			foreach (UILabel label in array)
			{
				label.text = (num.ToString(format));
			}		
		}
	}

	// method: SetNumGauge
	//   float化数字を描く
	//   last-updated: 2016/10/17
	//   param:
	//     GameObject obj: target
	//     float num: 代入数字 1f default
	//   return: no return
	void SetNumGauge(GameObject obj, float num = 1f)
	{
		// Sets every UIProgressBar on the object to num, a fill fraction where 1 is full.
		if (null != obj)
		{
			UIProgressBar[] bar = obj.GetComponents<UIProgressBar>();
			foreach (UIProgressBar breaker in bar)
			{
				breaker.value = num;
			}
		}
	}

	// method: Awake
	//   初期UIコンポーネント設定と初期化とか
	//   last-updated: 2016/10/17
	//   param:-
	//   return: no return
	void Awake()
	{
		// Updates the platform rich presence status key for the result screen.
		SteamManager.SetRichPresence("#StatusResult", string.Empty);

		// UIコンポーネント設定(初期化も兼用)
		foreach (var root in UIRoot.list)
		{
			// Visits every node under every UI root; each node's tweeners are stopped first, then
			// the node is cached if its name matches a constant, and a later node with the same
			// name replaces an earlier one.
			Util.HierarchyTraversal(root.transform, delegate(Transform tran)
			{
				// 一応tweener停止
				ResetTweener(tran.gameObject);

				// GUI Elements
				// Header
				if (tran.name == LResultUIHeader)
				{
					resultUIHeader = tran.gameObject;
				}
				else if (tran.name == LRresultUIMessage)
				{
					resultUIMessage = tran.gameObject;
				}
				else if (tran.name == LRresultUIGold)
				{
					resultUIGold = tran.gameObject;
				}
				else if (tran.name == LRresultUIExp)
				{
					resultUIExp = tran.gameObject;
				}
				else if (tran.name == LRresultUIExpGauge)
				{
					resultUIExpGauge = tran.gameObject;
				}
				else if (tran.name == LRresultUIFang)
				{
					resultUIFang = tran.gameObject;
				}
				else if (tran.name == LRresultUINextButton)
				{
					resultUINextButton = tran.gameObject;
				}
				else if (tran.name == LRresultUISellButton)
				{
					resultUISellButton = tran.gameObject;
				}
				else if (tran.name == LRresultUISellAllButton)
				{
					resultUISellAllButton = tran.gameObject;
				}

				// Sprite
				else if (tran.name == LRresultSpriteGold)
				{
					resultSpriteGold = tran.gameObject;
				}
				else if (tran.name == LRresultSpriteExp)
				{
					resultSpriteExp = tran.gameObject;
				}
				else if (tran.name == LRresultSpriteFang)
				{
					resultSpriteFang = tran.gameObject;
				}
				else if (tran.name == LRresultSpriteBG)
				{
					resultSpriteBG = tran.gameObject;
				}

				// Label
				else if (tran.name == LRresultLabelMessage)
				{
					resultLabelMessage = tran.gameObject; 
				}
				else if (tran.name == LRresultLabelGold)
				{
					resultLabelGold = tran.gameObject; 
				}
				else if (tran.name == LRresultLabelExp)
				{
					resultLabelExp = tran.gameObject; 
				}
				else if (tran.name == LRresultLabelLevel)
				{
					resultLabelLevel = tran.gameObject;
				}

				// Fang Result Objects
				else if (tran.name == LRresultDragScrollViewFang)
				{
					resultDragScrollViewFang = tran.gameObject;
				}
				else if (tran.name == LRresultScrollViewFang)
				{
					resultScrollViewFang = tran.gameObject;
				}
				else if (tran.name == LRresultMonsterDetailDIalog)
				{
					resultMonsterDetailDIalog = tran.gameObject;
				}
				else if(tran.name == LRresultListFang)
				{
					resultListFang = tran.gameObject;
				}
			});	
		}

		// result data読込
		if(false == Configure.GetBool("Result.Test", false))
		{
			var dungeon = StageDataManager.Instance.dungeonDataDict[ResultData.Instance.DungeonId];
			if (dungeon.area != null)
			{
				resultStr = "〜 " + dungeon.area.Name + " 〜\n" + StageDataManager.Instance.dungeonDataDict[ResultData.Instance.DungeonId].Description;
			}
		}
		else
		{
			// debug用
			afterGold = ResultData.Instance.GoldAfter;
			beforeGold = ResultData.Instance.GoldBefore;

			afterExp = ResultData.Instance.ExpAfter;
			beforeExp = ResultData.Instance.ExpBefore;
			ResultData.Instance.StackItemRewardNum = 10;
			ResultData.Instance.StackItemDropNum = 5;
			ResultData.Instance.StackItemBefore = 100;
			ResultData.Instance.StackItemAfter = 115;
			ResultData.Instance.AchievedMissions = new UserData.Mission();
			ResultData.Instance.AchievedMissions.DungeonId = 100;
			ResultData.Instance.AchievedMissions.Id = 100;
			ResultData.Instance.AchievedMissions.MissionIdx = 100;
		}

		// These assignments apply in both modes: the labels count from 0 up to the amount earned,
		// while the running totals below drive the gauge.
		afterGold = ResultData.Instance.Gold;
		beforeGold = 0;

		afterExp = ResultData.Instance.Exp;
		beforeExp = 0;

		afterTotalExp = ResultData.Instance.ExpAfter;
		beforeTotalExp = ResultData.Instance.ExpBefore;

		labelItemGold.text = "" + ResultData.Instance.ItemGold + "G";
		labelItemScale.text = StringManager.T("System:UNIT_SCALE", ResultData.Instance.Scale);

		// Defaults used when there is no level history: full gauges and level 0, so the gauge
		// tween moves nothing.
		beforeExpGauge = afterExpGauge = 1.0f;
		beforeLevel = afterLevel = 0;

		if(null != ResultData.Instance.HomeLevelHistory)
		{
			if( 0 < ResultData.Instance.HomeLevelHistory.Count)
			{
				// 0番目は開始時点のLv
				var beforeHomeLevel = ResultData.Instance.HomeLevelHistory[0];

				// Fraction of progress inside the starting level, for example total 150 with
				// ExpTotal 100 and NextExpTotal 200 gives (150-100)/(200-100) = 0.5.
				beforeExpGauge = (float)(beforeTotalExp - beforeHomeLevel.ExpTotal) /
				                 (float)(beforeHomeLevel.NextExpTotal - beforeHomeLevel.ExpTotal);
				beforeLevel = beforeHomeLevel.Level;

				// 最後が最終Lv
				var afterHomeLevel = ResultData.Instance.HomeLevelHistory[ResultData.Instance.HomeLevelHistory.Count - 1];
				// Same formula using the last history entry, which gives the gauge position after
				// all levels gained.
				afterExpGauge = (float)(afterTotalExp - afterHomeLevel.ExpTotal) /
				                (float)(afterHomeLevel.NextExpTotal - afterHomeLevel.ExpTotal);
				afterLevel = afterHomeLevel.Level;
			}
		}

		monsterFangs = ResultData.Instance.Fangs;
		armaments = ResultData.Instance.Armaments;

		// Test mode replaces the computed values with fixed ones: one sample fang, two armaments
		// and a three-level jump.
		if (Configure.GetBool("Result.Test", false))
		{
			// debug用
			afterGold = 1000000;
			afterExp = 1000000;
			afterExpGauge = 0.5f;
			afterLevel = 4;
			beforeGold = 0;
			beforeExp = 0;
			beforeExpGauge = 0.5f;
			beforeLevel = 1;
			labelItemGold.text = "100G";
			labelItemScale.text = StringManager.T("System:UNIT_SCALE", 5);
			monsterFangs = new List<MonsterFang>();
			MonsterFang p = MonsterFang.FromCardId(11001);
			monsterFangs.Add(p);
			armaments = new List<Armament>();
			Armament arm = new Armament();
			arm.ArmId = 1;
			arm.SlotNum = 1;
			arm.Discovery = true;
			armaments.Add(arm);
			arm = new Armament();
			arm.ArmId = 11;
			arm.SlotNum = 2;
			armaments.Add(arm);
		}

		// Shows the starting values before the tweens begin, so the first frame does not show
		// stale prefab text.
		SetNumLabel(resultLabelGold, beforeGold);
		SetNumLabel(resultLabelExp, beforeExp);
		SetNumGauge(resultUIExpGauge, beforeExpGauge);
		SetNumLabel(resultLabelLevel, beforeLevel ,"D");

		base.Awake();

		// 通常で設定する
		Time.timeScale = 1.0f;
	}

	// result結果により、新たに必要とするモノだけ始めに読込を入れて置く
	IEnumerator Start()
	{
		bool is_tutorial_skip = ResultData.Instance.DungeonId >= 90101 && 
			ResultData.Instance.DungeonId <= 90110;	// この辺はチュートリアルでGachaにこれます
		// Dungeon ids inside the range tested above skip tips and run the Lua tutorial hook;
		// home_redirect is reset only if the tutorial flag is set.
		if (is_tutorial_skip)
		{
			// 装備の必殺玉割振がうまくいかないため、
			// この時点ではhome_redirect=0にしとく
			if (RenriRia.CS.PlayerPrefs.GetBool("is_tutorial"))
			{
				RenriRia.CS.PlayerPrefs.SetInt("home_redirect", 0);
			}

			RenriRia.CS.PlayerPrefs.SetBool("is_view_tips", false);
			ScriptMachine.Instance.ExecuteSafe("Hooks.OnPlayResultTutorial");
		}

		var req = new JObject();
		UserData user = UserData.Instance;
		if (user.Fangs.Count > user.MonsterBoxMax || user.Armaments.Count > user.UserArms.ArmamentBox)
		{
			// ガチャやミッションでモンスターが所持数以上獲得できない仕様により
			// ここで判定しないとおかしくなる可能性があるため、
			// ここでPlayerPrefs.SetInt(home_redirect, 0);をいれて、オーバーしているモンスターを売ってからしかレイドミッションがいかないように修正
			RenriRia.CS.PlayerPrefs.SetInt("home_redirect", 0);
		}
		if (user.Presents.Count > 0)
		{
			// Sends the id of the last present held, or 0 when there is none; the reply is kept in
			// userData and applied only when leaving the scene.
			req["latest_present_id"] = user.Presents.Last().Id;
		}
		else
		{
			req["latest_present_id"] = 0;
		}
		WebApiManager.Instance.Request("user/update_all", req, delegate(JToken result)
		{
			userData = result;
		});

		// 条件にそって不要なリソースはハズす
		SoundManager.StopSE("pinch");
		// Stops the dungeon sound and Lua updates; Update only calls the result hook once the
		// script machine reports that it is ready again.
		SoundManager.StopBGM(0);
		ScriptMachine.Instance.StopUpdate();

		// The sell buttons stay hidden until the Next button phase shows them, and only if there
		// are items to sell.
		resultUISellButton.SetActive(false);
		resultUISellAllButton.SetActive(false);

		SoundManager.StopBGM(0);
		SoundManager.Instance.PreloadAsync(DfangUtil.GetSceneName());

		SoundManager.PlaySE("clear_dungeon");

		if ( (false == string.IsNullOrEmpty(resultStr)) &&
		     (null != resultLabelMessage) )
		{
			UILabel message = resultLabelMessage.GetComponent<UILabel>();
			message.text = resultStr;
		}

		StartTweener(resultSpriteBG);

		// Gives the background tween one second before the numbers begin.
		yield return new WaitForSeconds(1.0f);

		Configure.Condition("Dev", ()=>
		{
			// Dev autoplay mode 2 leaves the screen straight away; the phases below continue until
			// the scene changes.
			int mode = UnityEngine.PlayerPrefs.GetInt("dev_autoplay_mode");
			if (mode == 2)
			{
				NextScene();
			}
		});

		// call tweener
		if(false == finishGold)
		{
			// Pattern for each phase: start its coroutine, then poll its flag every frame; if a
			// skip already set the flag, the phase is not started at all.
			StartCoroutine(TweenUIGold());
			while(false == finishGold)
			{
				yield return 0;
			}
		}

		// The extra-item window (item gold and scale labels) fades in once the gold count has
		// finished.
		windowAddItem.GetComponent<TweenAlpha>().PlayForward();

		if (false == finishExp)
		{
			StartCoroutine(TweenUIExp());
			while(false == finishExp)
			{
				yield return 0;
			}
		}

		if (false == finishExpGauge)
		{	
			// StartCoroutine runs the coroutine until its first yield, so activeTweenUIExpGauge is
			// already true when the loop below checks it.
			StartCoroutine(TweenUIExpGauge());
			while(activeTweenUIExpGauge)
			{
				yield return 0;
			}
		}

		if (null != ResultData.Instance.DungeonClearPresentAction)
		{
			// Shows the clear reward dialog and waits until its observable completes.
			yield return PresentRewardManager.Open(
				StringManager.T("System:CLEAR_REWARD"),
				ResultData.Instance.DungeonClearPresentAction
			).StartAsCoroutine();
		}

		// leveluop-effectが出ている場合は一時待ち
		if (null != effectLevelUp)
		{
			while(effectLevelUp.activeInHierarchy)
			{
				yield return 0;
			}
		}

		// ネストしすぎ…。
		// 現状の表現はResult画面で一回のみScrollViewを使い、
		// そのscrollviewの中身なので、ここから変わるとは考えづらいのは確かだが…
		
		if (false == finishFang)
		{
			// If SkipTouch already ran FinishUIFang, this coroutine is not started, because
			// finishFang is already true.
			StartCoroutine(TweenUIFang());
			while (false == finishFang)
			{
				yield return null;
			}
		}

		FangGetResultManager fgrm = DialogGacha10Result.GetComponent<FangGetResultManager>();
		// Waits until the icon-opening animation and any open fang detail panel are finished
		// before returning the time scale to normal after a skip speed-up.
		while (fgrm.IsFangOpenAnimation())
		{
			yield return null;
		}

		while (fgrm.fangDetail.gameObject.activeInHierarchy)
		{
			yield return null;
		}

		fgrm.ResetSkipTimeScale();

		// The emerald panel is not tracked, so only the fixed 2.5 second wait separates it from
		// the next panel.
		if (0 < ResultData.Instance.RewardEmerald)
		{
			makeEmeraldReward();
			yield return new WaitForSeconds(2.5f);
		}

		// disp_obj holds the most recent panel; each wait loop below blocks until that panel
		// deactivates itself.
		GameObject disp_obj = null;
		if (0 < ResultData.Instance.StackItemRewardNum)
		{
			yield return new WaitForSeconds(1.0f);
			disp_obj = makeStackItemReward();
			yield return new WaitForSeconds(2.5f);
		}

		if( null != disp_obj )
		{
			while( disp_obj.activeSelf )
			{
				yield return 0;
			}
		}

		if ( (null != ResultData.Instance.AchievedMissions) &&
		     (0 < ResultData.Instance.AchievedMissions.DungeonId) )
		{
			yield return new WaitForSeconds(0.5f);
			disp_obj = makeMissionReward();
			yield return new WaitForSeconds(2.5f);
		}

		if( null != disp_obj )
		{
			while( disp_obj.activeSelf )
			{
				yield return 0;
			}
		}

		// Any other stack items are listed together in one panel.
		if( (null != ResultData.Instance.OtherItems) && (0 < ResultData.Instance.OtherItems.Count) )
		{
			yield return new WaitForSeconds(0.5f);
			disp_obj = makeOtherStackItem();
			yield return new WaitForSeconds(2.5f);
		}

		if( null != disp_obj )
		{
			while( disp_obj.activeSelf )
			{
				yield return 0;
			}
		}

		// The Next button phase is last and also reveals the sell buttons.
		if (false == finishNextButton)
		{
			StartCoroutine(TweenUINextButton());
			while (false == finishNextButton)
			{
				yield return 0;
			}
		}

		// 最終終了が上手くいかない場合に無限ループで固まるので。
		yield return 0;
	}

	void Update ()
	{
		// Calls the Lua per-frame hook only when the script machine is ready and defines it.
		if (ScriptMachine.Instance.IsUpdateReady &&
			 ScriptMachine.Instance.HasFunction("Hooks.UpdateInResultScene"))
		{
			ScriptMachine.Instance.Execute("Hooks.UpdateInResultScene");
		}
	}

	IEnumerator playKira(float wait)
	{
		// Plays the sound after the given delay in seconds.
		yield return new WaitForSeconds(wait);

		SoundManager.PlaySE("appearDungeon");
	}

	public void NextScene()
	{
		// The time scale is restored on every call, even a repeated one, before the guard returns.
		Time.timeScale = 1.0f;

		if (nextScene) {
			return;
		}
		nextScene = true;
		StartCoroutine (NextSceneEnumerator ());
	}

	IEnumerator NextSceneEnumerator()
	{
		// The home scene is not loaded until the user/update_all reply has arrived.
		while (userData == null)
		{
			yield return null;
		}

		UserData user = UserData.Instance;
		SceneChanger.instance.ChangeScene("02_Home", new SceneChangerOption() { NoEyeCatch = true }).Subscribe(
			(_) =>
			{
				// The new data is applied only after the scene change reports progress, and the
				// worldmap unlock runs only if a HomeManager instance exists.
				user.Update(userData);

				if (MonoSingleton<HomeManager>.HasInstance)
				{
					MonoSingleton<HomeManager>.Instance.panelDungeonSelect.GetComponent<WorldmapManager>().UnlockNewUserData();
				}
			}
		);
	}

	public void SkipTouch()
	{
		// LevelupEffect以外は多分問題なくしないようにする
		// LeveUpはlevelupを行わない場合はFinishTweenerでもいいかもしれない
		if (true == alreadySkip)
		{
			// A second or later tap only speeds up the fang reveal while FangGetResultManager has
			// not finished.
			if (false == DialogGacha10Result.GetComponent<FangGetResultManager>().isFinish)
			{
				DialogGacha10Result.GetComponent<FangGetResultManager>().SetSkipTimeScale();
			}
		}
		else
		{
			// tweenerは基本処理決めてるので、popupとか使わなければ不要
			// fang_dropは特殊演出処理が入るので、別処理
			// backgroud - 先頭で演出終わってる
			// 初期条件で起動される項目はここで実施されるようにする
			FinishTweener (resultUIHeader);
			FinishTweener (resultUIMessage);
			FinishTweener (resultUIGold);
			FinishTweener (resultUIExp);
			FinishTweener (resultUIFang);
			FinishTweener (resultUINextButton);

			FinishUIGold ();
			FinishUIExp ();
			FinishUIExpGauge();
			FinishUIFang ();
			FinishUINextButton ();

			// effect-levelup控除
			if (null != effectLevelUp)
			{
				// Hiding the popup also ends Start's wait on effectLevelUp.activeInHierarchy.
				effectLevelUp.SetActive(false);
			}
		}

		alreadySkip = true;
	}

	// method: FinishUIGold
	//   goldの演算終了処理
	//   last-updated: 2016/10/17
	//   param:-
	//   return: no return
	void FinishUIGold()
	{
		FinishTweener (resultSpriteGold);
		// Writes the final value straight away, because the count-up coroutine returns as soon as
		// it sees finishGold.
		SetNumLabel (resultLabelGold, afterGold);
		finishGold = true;
	}

	void FinishUIExp()
	{
		FinishTweener (resultSpriteExp);
		SetNumLabel (resultLabelExp, afterExp);
		finishExp = true;
	}

	void FinishUIExpGauge()
	{
		// DOTweenで起動した物は即止めても問題がないので。
		// kill設定は特にしない
		SetNumLabel (resultLabelLevel, afterLevel);
		SetNumGauge (resultUIExpGauge, afterExpGauge);
		finishExpGauge = true;
	}


	// method: FinishUIFang
	//   fangの演算終了処理
	//   last-updated: 2016/10/17
	//   param:-
	//   return: no return
	void FinishUIFang()
	{
		// ピーカーだったり、fang画像だったりを設定する
		// fangの設定
		FangGetResultManager fgrm = DialogGacha10Result.GetComponent<FangGetResultManager>();
		FinishTweener(resultSpriteFang);

		// Icon slots are numbered in one sequence: fangs first, then armaments, so with 2 fangs
		// and 1 armament the armament is slot 2.
		int loc = 0;
		if (null != monsterFangs)
		{
		    // When both lists are empty, the no-fang message label is shown instead of icons.
		    if (0 >= monsterFangs.Count && 0 >= armaments.Count)
		    {
		    	GameObject obj = Util.UIFindName("04_Label(NoFangMessage)");
		    	if (null != obj)
		    	{
		    		obj.SetActive(true);
		    	}
		    }
		    else
		    {
				foreach (var card in monsterFangs)
				{
					fgrm.MakeResultItem(loc++, card, null);
				}

				foreach (var arm in armaments)
				{
					fgrm.MakeResultItem(loc++, null, arm);
				}

		        fgrm.StartOpenFang();
			}
		}

		finishFang = true;
	}

	void FinishUINextButton()
	{
		UIButton button = resultUINextButton.GetComponent<UIButton>();
		if (null != button)
		{
			button.enabled = true;
			// The sell buttons appear only when at least one fang or armament was obtained.
			if(monsterFangs.Count > 0 || armaments.Count > 0)
			{
				resultUISellButton.SetActive(true);
				resultUISellAllButton.SetActive(true);
			}
		}
		finishNextButton = true;
	}

	IEnumerator TweenUIGold()
	{
		SoundManager.PlaySE("resultNumber");

		StartTweener(resultSpriteGold);
		UITweener tw = resultSpriteGold.GetComponent<UITweener>();
		// Waits for the sprite tweener's delay plus duration so that counting starts after the
		// sprite has arrived.
		float dt = tw.delay + tw.duration;
		yield return new WaitForSeconds (dt);

		if (!finishGold) 
		{
			float t = Time.time;
			float time;
			while (countUpTime >= (time = (Time.time - t))) 
			{
				// Linear count-up over countUpTime: with beforeGold 0 and afterGold 1000, at 0.25
				// s the fraction is 0.5 and the label shows 500; the int cast drops fractions.
				int n = (int)Mathf.Lerp (beforeGold, afterGold, Mathf.Min(Mathf.Max (time / countUpTime, 0), 1));
				SetNumLabel (resultLabelGold, n);
				yield return 0;
				// A skip during the count has already written the final value, so the coroutine
				// just returns.
				if (finishGold)
				{
					yield break;
				}
			}
			// Sets the exact final value, because the last frame of the loop can stop short of
			// 1.0.
			SetNumLabel (resultLabelGold, afterGold);
			finishGold = true;
			SoundManager.StopSE("resultNumber");
		}
	}

	IEnumerator TweenUIExp()
	{
		SoundManager.PlaySE("resultNumber");

		StartTweener(resultSpriteExp);
		UITweener tw = resultSpriteExp.GetComponent<UITweener>();
		float dt = tw.delay + tw.duration;
		yield return new WaitForSeconds (dt);

		if (!finishExp) 
		{
			float t = Time.time;
			float time;
			while (countUpTime >= (time = (Time.time - t))) 
			{
				// Same count-up as gold, applied to the exp label.
				int n = (int)Mathf.Lerp (beforeExp, afterExp, Mathf.Min(Mathf.Max (time / countUpTime, 0), 1));
				SetNumLabel (resultLabelExp, n);
				yield return 0;
				if (finishExp)
				{
					yield break;
				}
			}
			SetNumLabel (resultLabelExp, afterExp);
			finishExp = true;
			SoundManager.StopSE("resultNumber");
		}
	}

	public void makeEffectLevelUp(int before_lv, int after_lv, int stamina, int cost)
	{
		Vector3 pos = new Vector3(0,0,0);
		// The popup is a child of this object at local origin with unit scale, and LevelUpDialog's
		// four labels show the levels and the new stamina and cost maxima.
		effectLevelUp = (GameObject)Instantiate(levelUpObject, pos, Quaternion.identity);
		effectLevelUp.transform.parent = this.gameObject.transform;
		effectLevelUp.transform.localPosition=pos;
		effectLevelUp.transform.localScale= new Vector3(1f,1f,1f);

		effectLevelUp.GetComponent<LevelUpDialog>().beforeLevel.text = "Lv. " + before_lv;
		effectLevelUp.GetComponent<LevelUpDialog>().afterLevel.text = "Lv. " + after_lv;
		effectLevelUp.GetComponent<LevelUpDialog>().stamina.text = "" + stamina;
		effectLevelUp.GetComponent<LevelUpDialog>().cost.text = "" + cost;
		SoundManager.PlaySE("playerLevelup");
	}

    IEnumerator TweenUIExpGauge()
    {
        activeTweenUIExpGauge = true;

		// Test mode skips the gauge animation entirely.
		if (Configure.GetBool("Result.Test", false))
		{
			finishExpGauge = true;
			activeTweenUIExpGauge = false;
			yield break;
		}

		float per_gauge;
		float time;

		// level change
		if (afterLevel != beforeLevel)
		{
			// levelが1以上のレベルアップの場合はLv-upがある。
			int level = beforeLevel;
			// The first fill covers only the rest of the starting bar: with beforeExpGauge 0.5 it
			// runs 2 × 0.5 = 1 s from 0.5 to 1.0.
			float base_time = levelUpTime * (1.0f - beforeExpGauge);
			float start_time = Time.time;
			while (base_time >= (time = (Time.time - start_time)))
			{
				per_gauge = Mathf.Lerp(beforeExpGauge, 1.0f, Mathf.Min(Mathf.Max(time / (float)base_time, 0), 1));
				SetNumGauge(resultUIExpGauge, per_gauge);
				yield return 0;
				if (finishExpGauge)
				{
					activeTweenUIExpGauge = false;
					yield break;
				}
			}
			SetNumLabel (resultLabelLevel, ++level);
			// 必要以上の時間処理待ち設けなくてもよいようspeedUp設定を入れる
			ReStartTweener(resultLabelLevel);

			ResultData.HomeLevel hl = ResultData.Instance.HomeLevelHistory[1];
			// History entry 1 holds the maxima reached at the first level gained; entry 0 is the
			// starting level.
			makeEffectLevelUp(beforeLevel, level, hl.StaminaMax, hl.CostMax);

			// loc starts at 2, since index 1 was used for the first level gained, and is
			// incremented after each read, so each later popup uses its own history entry.
			int loc = 2;
			// Each extra level animates a full bar over levelUpTime and shows its own popup; a
			// skip ends the loop.
			while (level < afterLevel)
			{
				if (true == alreadySkip)
				{
					break;
				}

				base_time = levelUpTime;
				start_time = Time.time;
				while (base_time >= (time = (Time.time - start_time)))
				{
					per_gauge = Mathf.Lerp(0f, 1.0f, Mathf.Min(Mathf.Max(time / (float)base_time, 0), 1));
					SetNumGauge(resultUIExpGauge, per_gauge);
					yield return 0;
					if (finishExpGauge)
					{
						activeTweenUIExpGauge = false;
						yield break;
					}
				}

				int tmp_level = level;
				SetNumLabel(resultLabelLevel, ++level);
				// 必要以上の時間処理待ち設けなくてもよいようspeedUp設定を入れる
				ReStartTweener(resultLabelLevel);

				ResultData.HomeLevel hl_loc = ResultData.Instance.HomeLevelHistory[loc++];
				// 重ねないように、レベルアップ終了したら、新規でeffectUp追加とする
				while (null != effectLevelUp)
				{
					yield return 0;
				}
				makeEffectLevelUp(tmp_level, level, hl_loc.StaminaMax, hl_loc.CostMax);
			}

			// Last fill from empty to the final fraction, for example afterExpGauge 0.3 takes 0.6
			// s.
			base_time = levelUpTime * afterExpGauge;
			start_time = Time.time;
			while (base_time >= (time = (Time.time - start_time)))
			{
				per_gauge = Mathf.Lerp(0f, afterExpGauge, Mathf.Min(Mathf.Max(time / (float)base_time, 0), 1));
				SetNumGauge(resultUIExpGauge, per_gauge);
				yield return 0;
				if (finishExpGauge)
				{
					activeTweenUIExpGauge = false;
					yield break;
				}
			}
		}
		else
		{
			// Without a level change the gauge moves only the difference, for example 0.2 to 0.7
			// over 1 s.
			float base_time = levelUpTime * (afterExpGauge - beforeExpGauge);

			// 初期gaugeがafterGaugeより大きい 経験値が下がるケースはないとは思うが保険
			// 初期gaugeがafterGaugeと同じ 光るべきか見せ方をちゃんと考えるべき
			float start_time = Time.time;
			while (base_time >= (time = (Time.time - start_time)))
			{
				per_gauge = Mathf.Lerp(beforeExpGauge, afterExpGauge, Mathf.Min(Mathf.Max(time / (float)base_time, 0), 1));
				SetNumGauge(resultUIExpGauge, per_gauge);
				yield return 0;
				if (finishExpGauge)
				{
					activeTweenUIExpGauge = false;
					yield break;
				}
			}
		}
		SetNumLabel (resultLabelLevel, afterLevel);
		SetNumGauge (resultUIExpGauge, afterExpGauge);
		// finishExpGauge is set only after the last level-up popup reference is gone. Start is
		// waiting on activeTweenUIExpGauge, which is cleared here and on every early yield
		// break.
		while (null != effectLevelUp)
		{
			yield return 0;
		}

		finishExpGauge = true;
		activeTweenUIExpGauge = false;
    }

    IEnumerator TweenUIFang()
    {
        StartTweener(resultSpriteFang);
        UITweener tw = resultSpriteFang.GetComponent<UITweener>();
        float dt = tw.delay + tw.duration;
        // If a skip set finishFang during the wait, FinishUIFang has already built the icons, so
        // this returns without building them again.
        yield return new WaitForSeconds (dt);
        if (finishFang)
        	yield break;

        // From here on, SkipTouch stops forcing phases and only speeds up the reveal.
        alreadySkip = true;
		// ピーカーだったり、fang画像だったりを設定する
		// fangの設定
		FangGetResultManager fgrm = DialogGacha10Result.GetComponent<FangGetResultManager>();
        if (null != monsterFangs)
        {
		    if (0 >= monsterFangs.Count && 0 >= armaments.Count)
		    {
		    	GameObject obj = Util.UIFindName("04_Label(NoFangMessage)");
		    	if (null != obj)
		    	{
		    		obj.SetActive(true);
		    	}
		    }
		    else
		    {
		    	// isFinish is cleared before the reveal starts so that the wait below cannot end
		    	// early on a value left over from a previous run.
		    	fgrm.isFinish = false;
				int loc = 0;
				foreach (var card in monsterFangs)
				{
					fgrm.MakeResultItem(loc++, card, null);
				}

				foreach (var arm in armaments)
				{
					fgrm.MakeResultItem(loc++, null, arm);
				}

		        fgrm.StartOpenFang();
		        while (fgrm.IsFangOpenAnimation())
		        {
		            yield return null;
		        }
		        // After the opening animation, waits one more sprite-tween length, then until
		        // FangGetResultManager reports isFinish.
		        yield return new WaitForSeconds (dt);

		        while (!fgrm.isFinish)
		        {
		            yield return null;
		        }
		    }
		}
		finishFang = true;
    }

	IEnumerator TweenUINextButton()
	{
		StartTweener(resultUINextButton);
		UITweener tw = resultUINextButton.GetComponent<UITweener>();
		float dt = tw.delay + tw.duration;
		// The Next button becomes usable only after its tweener's delay plus duration.
		yield return new WaitForSeconds (dt);
		FinishUINextButton();
	}

	private void makeEmeraldReward()
	{
		GameObject obj = (GameObject)Resources.Load("Result/Panel(30_FirstCleared)");
		GameObject obj_loc = GameObject.Instantiate(obj) as GameObject;
		// Each reward panel is loaded from Resources, placed under this object's grandparent at
		// local origin with unit scale, and shown with the level-up sound.
		obj_loc.transform.parent = this.transform.parent.parent;
		obj_loc.transform.localPosition = Vector3.zero;
		obj_loc.transform.localScale = Vector3.one;
		obj_loc.SetActive(true);
		SoundManager.PlaySE("playerLevelup");
	}

	private GameObject makeStackItemReward()
	{
		GameObject obj = (GameObject)Resources.Load("Result/Panel(35_GetStackItem)");
		GameObject obj_loc = GameObject.Instantiate(obj) as GameObject;
		obj_loc.transform.parent = this.transform.parent.parent;
		obj_loc.transform.localPosition = Vector3.zero;
		obj_loc.transform.localScale = Vector3.one;
		obj_loc.SetActive(true);
		// Passes the stack item id, reward and drop counts, before and after totals, and both
		// bonus rates from ResultData.
		obj_loc.GetComponent<GetStackItemManager>().SetStackItem(ResultData.Instance.StackItemId, ResultData.Instance.StackItemRewardNum, ResultData.Instance.StackItemDropNum,
		                                                         ResultData.Instance.StackItemBefore, ResultData.Instance.StackItemAfter, 
		      ResultData.Instance.StackItemBaseBonusRate, ResultData.Instance.StackItemDropBonusRate);
		SoundManager.PlaySE("playerLevelup");
		return obj_loc;
	}

	private GameObject makeMissionReward()
	{
		GameObject obj = (GameObject)Resources.Load("Result/Panel(36_MissionCleared)");
		GameObject obj_loc = GameObject.Instantiate(obj) as GameObject;
		obj_loc.transform.parent = this.transform.parent.parent;
		obj_loc.transform.localPosition = Vector3.zero;
		obj_loc.transform.localScale = Vector3.one;
		obj_loc.SetActive(true);
		// 新しいmission-tableで検索
		UserData.Mission missionData = ResultData.Instance.AchievedMissions;
		// The mission's dungeon entry supplies the description, and its mission_jobject entry at
		// MissionIdx is turned into the condition text.
		Master.DungeonData missionInfo = StageDataManager.Instance.dungeonDataDict[missionData.DungeonId];

		string miss_title = StringManager.T(
			"System:RESULT_MISSION_ACHIVED",
			missionInfo.Description,
			DfangUtil.MissionJsonToString(missionInfo.mission_jobject[missionData.MissionIdx])
		);

		string miss_mess = StringManager.T("System:RESULT_MISSION_ACHIEVED_MESSAGE");
			
		obj_loc.GetComponent<MissionClearManager>().
			SetMissionInfo(miss_title, miss_mess);
		SoundManager.PlaySE("playerLevelup");
		return obj_loc;
	}

	private GameObject makeOtherStackItem()
	{
		GameObject obj = (GameObject)Resources.Load("Result/Panel(37_GetOtherStackItem)");
		GameObject obj_loc = GameObject.Instantiate(obj) as GameObject;
		obj_loc.transform.parent = this.transform.parent.parent;
		obj_loc.transform.localPosition = Vector3.zero;
		obj_loc.transform.localScale = Vector3.one;
		obj_loc.SetActive(true);

		ResultExItemListManager list_loc = obj_loc.GetComponent<ResultExItemListManager>();
		int loc = 0;
		foreach (var item in ResultData.Instance.OtherItems)
		{
			// Each other item gets its own row index, starting at 0.
			list_loc.AddItemList(item.StackItemId, item.Num, loc);
			++loc;
		}

		SoundManager.PlaySE("playerLevelup");
		return obj_loc;
	}

	public void NextUpload()
	{
	}

	public void OnSellButton()
	{
		var dg = DialogGacha10Result.GetComponent<FangGetResultManager>();

		// Nothing happens when no icon is selected.
		if (dg.SelectedResult.Count == 0 )
			return;

		JArray fang_ids = new JArray();
		foreach (var fangId in dg.GetSelectedFangIds())
		{
			// Selected ids are matched against this result's own lists; ids not found, ids of -1
			// and protected items are dropped before confirming.
			var fang = monsterFangs.FirstOrDefault(x => x.Id == fangId);
			if (null == fang)
				continue;

			if (fang.Id == -1 || fang.Protected)
				continue;

			fang_ids.Add(fang.Id);
		}

		JArray arm_ids = new JArray();
		foreach (var armId in dg.GetSelectedItemIds())
		{
			var arm = armaments.FirstOrDefault(x => x.Id == armId);
			if (null == arm)
				continue;

			if (arm.Id == -1 || arm.Protected)
				continue;

			arm_ids.Add(arm.Id);
		}

		SellItemWithConfirm(fang_ids, arm_ids);
	}

	public void OnSellAllButton()
	{
		// 0 sells without a warning; 1 warns about rarity (a fang with rarity 5 or more, or an
		// armament with rarity 3 or more); 2 warns about an upgraded armament.
		int sellWariningMode = 0;
		foreach(var fang in monsterFangs)
		{
			if (fang.Rarity >= 5)
			{
				sellWariningMode = 1;	//レアリティSS以上のフシがいるので警告を入れて終了する
				break;	//大本が１つならばbreakできる
			}
		}
		foreach(var arm in armaments)
		{
			if (arm.Rarity >= 3)
			{
				sellWariningMode = 1;	//レアリティA以上の装備がある
				break;
			}
			// An armament with Level 0, no ability at level 2 or above and fewer than two
			// abilities is skipped; for example one level-1 ability means no warning, while two
			// abilities set mode 2.
			if (arm.Level < 1)
			{
				if (!arm.Abilities.Any(ab => ab.Level >= 2) && arm.Abilities.Count() < 2)
				{
					continue;
				}
			}
			sellWariningMode = 2;	//強化済み、もしくはLv2以上の性能か副性能を持ってれば
			break;
		}
		if (sellWariningMode == 1)
		{
			CommonDialog.Instance.Open2(StringManager.T("System:ARM_SELL_NOTICE_RARITY_TITLE"),
				StringManager.T("System:ARM_SELL_NOTICE_RARITY"), n =>
				{
					// Button index 0 is the YES choice; both warnings lead to the same
					// sell-everything confirmation.
					if (n == 0)
					{				
						SellItemWithConfirm(null, null);
					}
				},
   				"DEFAULT_YES", "DEFAULT_NO");
		}
		else if (sellWariningMode == 2)
		{
			CommonDialog.Instance.Open2(StringManager.T("System:ARM_SELL_NOTICE_LEVEL_TITLE"),
				StringManager.T("System:ARM_SELL_NOTICE_LEVEL"), n =>
				{
					if (n == 0)
					{				
						SellItemWithConfirm(null, null);
					}
				},
   				"DEFAULT_YES", "DEFAULT_NO");
		}
		else {
			SellItemWithConfirm(null, null);
		}
	}

	public void SellItemWithConfirm(JArray fang_ids = null, JArray arm_ids = null)
	{
		// Null for both arrays means every item on this result, and a different confirmation text
		// is used for that case.
		string message = fang_ids == null && arm_ids == null
			? StringManager.T("System:RESULT_ARM_FANG_SELL_CONFIRM")
			: StringManager.T("System:RESULT_ARM_FANG_SELL_ONE_CONFIRM");

		CommonDialog.Instance.Open2(
			StringManager.T("System:RESULT_ARM_FANG_SELL_CONFIRM_TITLE"),
			message,
			n =>
			{
				if (n == 0)
				{
					JObject req = new JObject();
					// The all-items lists are built when the confirmation is accepted, from the
					// current local lists, leaving out -1 ids and protected items.
					if (fang_ids == null)
					{
						fang_ids = new JArray();
						foreach (var fang in monsterFangs)
						{
							if (fang.Id == -1 || fang.Protected) 
								continue;
							fang_ids.Add(fang.Id);
						}
					}
					if (arm_ids == null)
					{
						arm_ids = new JArray();
						foreach (var arm in armaments)
						{
							if (arm.Id == -1 || arm.Protected) 
								continue;
							arm_ids.Add(arm.Id);
						}
					}
					req["fang_ids"] = fang_ids;
					req["arm_ids"] = arm_ids;

					if (false == Configure.GetBool("Result.Test", false))
					{
						WebApiManager.Instance.Request(
							"/game/sell_result",
							req,
							result =>
							{
								UserData user = UserData.Instance;
								// Sold ids come from the server reply and are removed from both
								// the player's inventory and this screen's lists.
								foreach (int sellId in (JArray)result["fang_ids"])
								{
									MonsterFang card = user.Fangs.Find(fang => fang.Id == sellId);
									FiveRocksUnity.FiveRocks.TrackEvent("fang", "sell", "" + card.CardId);
									user.Fangs.RemoveAll(fang => fang.Id == sellId);
									monsterFangs.RemoveAll(fang => fang.Id == sellId);
								}
								foreach (int sellId in (JArray)result["arm_ids"])
								{
									user.Armaments.RemoveAll(arm => arm.Id == sellId);
									armaments.RemoveAll(arm => arm.Id == sellId);
								}
								// The gain is the difference from the previous gold, for example
								// 1200 becoming 1500 reports 300.
								int gAfter = (int)result["gold"];
								int gBeforeAfter = user.Gold;
								user.Gold = gAfter;
								
								FiveRocksUnity.FiveRocks.TrackEvent("gold", "sell_fang", "", "", user.Gold - gBeforeAfter);

								CommonDialog.Instance.Open(
									StringManager.T("System:RESULT_ARM_FANG_SOLD_TITLE"),
									StringManager.T("System:RESULT_ARM_FANG_SOLD", gAfter - gBeforeAfter),
									null,
									"DEFAULT_CLOSE"
								);
								                            
								SoundManager.PlaySE("getCoin");
								SoundManager.PlaySEdeley("getCoin", 0.1f);
								SoundManager.PlaySEdeley("getCoin", 0.2f);

								// Icons are cleared for the ids that were requested, not the ones
								// in the reply, and the selection is then emptied.
								foreach (int sellId in fang_ids)
								{
									DialogGacha10Result.GetComponent<FangGetResultManager>().ClearItemFang(sellId);
								}

								foreach (int sellId in arm_ids)
								{
									DialogGacha10Result.GetComponent<FangGetResultManager>().ClearItemArm(sellId);
								}

								DialogGacha10Result.GetComponent<FangGetResultManager>().SelectedResult.Clear();
								DialogGacha10Result.GetComponent<FangGetResultManager>().UpdateSelectIcons();
								// The sell buttons stay visible only while unsold items remain.
								if (monsterFangs.Count > 0 || armaments.Count > 0)
								{
									resultUISellButton.SetActive(true);
									resultUISellAllButton.SetActive(true);
								}
								else
								{
									resultUISellButton.SetActive(false);
									resultUISellAllButton.SetActive(false);
								}
							}
						);
					}
					else
					{
						// Test mode sends no request; it shows a fixed amount and clears all
						// icons.
						CommonDialog.Instance.Open(
							StringManager.T("System:RESULT_ARM_FANG_SOLD_TITLE"),
							StringManager.T("System:RESULT_ARM_FANG_SOLD", 55555),
							null,
							"DEFAULT_CLOSE"
						);

						SoundManager.PlaySE("getCoin");
						SoundManager.PlaySEdeley("getCoin", 0.1f);
						SoundManager.PlaySEdeley("getCoin", 0.2f);
						DialogGacha10Result.GetComponent<FangGetResultManager>().ClearItem();
					}
				}
			},
			StringManager.T("System:YES"),
			StringManager.T("System:NO")
		);
		// Plays the button sound as soon as the confirmation opens, before any choice is made.
		SoundManager.PlaySE("button_on");
	}
}
