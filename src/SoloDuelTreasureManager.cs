/*
 * Holds the reward data for a solo duel clear and the window that plays it out. Bonus lines raise
 * a treasure point total, and each box entry wraps a reward in PresentCommand2, which converts to
 * a PresentCommand. OnFrameStart takes a Param from the frame option, or builds a sample one when
 * none is given, then resets the gauge and creates one box per entry. OnFrameActivate sizes the
 * bonus list and starts StartBonusAnimation, which counts the bonuses up. Each time the total
 * passes another 100, a light flies to the next box in the shared boxes list and plays its change
 * animation. OnNextClick first opens every box through StartOpenAll and then closes the modal
 * frame on the next press.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using RenriRia.CS;
using UnityEngine;
using UniRx;
using Master;
using SLua;


/// <summary>
/// The attribute marks the class for SLua binding, so Lua scripts can use it.
/// </summary>
[CustomLuaClass]
public class TreasureBonus
{
	public string Name;
	/// <summary>
	/// Added to the running treasure total when this bonus line is animated.
	/// </summary>
	public int Point;
}

public class SoloDuelClearResult {
	public TreasureBox[] TreasureBoxes;
	public UserData.PresentCommandResult[] TreasureResults;
}


/// <summary>
/// Plain mutable mirror of PresentCommand filled by JsonUtil; the arrays start empty so keys
/// missing from the JSON still give ToPresentCommand empty ranges to add.
/// </summary>
public class PresentCommand2 {
	public int Emerald;
	public int Gold;
	public int Scale;
	public PresentCommand.Types.StackItem[] StackItems = new PresentCommand.Types.StackItem[0];
	public PresentCommand.Types.Fang[] Cards = new PresentCommand.Types.Fang[0];
	public PresentCommand.Types.Armament[] Armaments = new PresentCommand.Types.Armament[0];

	public PresentCommand ToPresentCommand() {
		return PresentCommand.CreateBuilder()
			.SetEmerald(Emerald)
			.SetGold(Gold)
			.SetScale(Scale)
			.AddRangeStackItems(StackItems)
			.AddRangeCards(Cards)
			.AddRangeArms(Armaments)
			.Build();
	}
}

public class TreasureBox
{
	/// <summary>
	/// Boxes with this set open one at a time after the others, each waiting for its own animation.
	/// </summary>
	public bool IsChange;
	/// <summary>
	/// Used as the sprite name and also to look up the atlas that holds it.
	/// </summary>
	public string BoxSprite;
	public PresentCommand2 Action;
}

public class SoloDuelTreasureManager : FrameWindowBase {
	/// <summary>
	/// Points needed per box change; the gauge shows progress inside the current block of 100.
	/// </summary>
	const int TreasurePointBorder = 100;
	public class Param {
		public Master.FriendInfo Friend;
		public int SoloDuelId;
		public TreasureBonus[] Bonuses;
		public TreasureBox[] Boxes;
		public int TreasurePoint;
		public int PlusTreasurePoint;
		public int FeverPoint;
	}

	/// <summary>
	/// Runtime record of one created box, kept in boxes in creation order.
	/// </summary>
	public class BoxInfo {
		public int Index;
		public TreasureBox Info;
		public GameObject Container;
		public GameObject Obj;
		public bool Opened;
	}

	public PoolBehavior bonusBase;
	public PoolBehavior feverPointBase;
	public UIProgressBar treasurePointGuage;
	public UILabel treasurePointLabel;
	public GameObject bonusList;
	public GameObject treasurePanel;
	public PoolBehavior treasureBoxBase;
	public PoolBehavior ownBoxContaner;
	public PoolBehavior friendBoxContaner;
	public PoolBehavior lightContainer;
	public UILabel lebelNext;
	public UIPanel scrollView;
	public UIWidget scrollPanel;

	public Param param;
	/// <summary>
	/// Starts at WaitingForOpenBox, the enum's default value.
	/// </summary>
	SoloDuelTreasureManager.Status status;

	private enum Status
	{
		WaitingForOpenBox,  // すべてのマップを開くのを待ち受けている状態
		WaitingForClose     // マップを閉じたいた場合に押すボタンの表示に切り替える
	}

	/// <summary>
	/// The k-th time the total passes a border, boxes[k] gets the change animation, so creation
	/// order decides which boxes change first.
	/// </summary>
	List<BoxInfo> boxes = new List<BoxInfo>();

	/// <summary>
	/// フレームに子フレームが追加された場合に実行される
	/// </summary>
	public override IObservable<Unit> OnFrameStart(FrameOption opt)
	{
		// A null Param is replaced by built-in sample data: 11 boxes, 3 friend fangs and bonuses
		// totalling 550 points.
		param = (Param)opt.Param;
		if (param == null)
		{
			// One instance shared by three box entries.
			var boxResult = new TreasureBox { BoxSprite = "icon_tresurebox", Action = JsonUtil.Deserialize<PresentCommand2>("{scale:100}") };

			param = new Param
			{
				Friend = new Master.FriendInfo
					{ Fangs = new[] { MonsterFang.FromCardId(11001), MonsterFang.FromCardId(11002), MonsterFang.FromCardId(11003) } },
				Bonuses = new[]
					{
						new TreasureBonus { Name = "トレジャーボーナス1", Point = TreasurePointBorder },
						new TreasureBonus { Name = "トレジャーボーナス2", Point = 50 },
						new TreasureBonus { Name = "トレジャーボーナス3", Point = TreasurePointBorder },
						new TreasureBonus { Name = "トレジャーボーナス4", Point = TreasurePointBorder },
						new TreasureBonus { Name = "トレジャーボーナス5", Point = 50 },
						new TreasureBonus { Name = "トレジャーボーナス6", Point = 50 },
						new TreasureBonus { Name = "トレジャーボーナス7", Point = 50 },
						new TreasureBonus { Name = "トレジャーボーナス8", Point = 50 },
						new TreasureBonus { Name = "トレジャーボーナス9", Point = 50 }
					},
				Boxes = new[]
					{
						// 暫定リザルト
						new TreasureBox
						{
							IsChange = true,		// ポイント加算するか

							BoxSprite = "box_bronze",		// 中(宝箱画像)
							Action = JsonUtil.Deserialize<PresentCommand2>("{emerald:1}")
						},
						new TreasureBox
						{
							IsChange = true,		// ポイント加算するか

							BoxSprite = "box_bronze",		// 中(宝箱画像)
							Action = JsonUtil.Deserialize<PresentCommand2>("{cards:[{card_id:11001, num:1}]}")
						},
						new TreasureBox
						{
							IsChange = true,		// ポイント加算するか

							BoxSprite = "box_silver",		// 中(宝箱画像)
							Action = JsonUtil.Deserialize<PresentCommand2>("{cards:[{card_id:12014, num:1}]}")
						},
						new TreasureBox
						{
							IsChange = true,		// ポイント加算するか

							BoxSprite = "box_bronze",	// 中(宝箱画像)
							Action = JsonUtil.Deserialize<PresentCommand2>("{stack_items:[{id:1001, num:1}]}")
						},
						new TreasureBox
						{
							IsChange = true,		// ポイント加算するか

							BoxSprite = "box_silver",		// 中(宝箱画像)
							Action = JsonUtil.Deserialize<PresentCommand2>("{scale:10}")
						},
						new TreasureBox
						{
							IsChange = true,		// ポイント加算するか

							BoxSprite = "box_gold",		// 中(宝箱画像)
							Action = JsonUtil.Deserialize<PresentCommand2>("{gold:10000}")
						},
						boxResult,
						boxResult,
						new TreasureBox
						{
							IsChange = true,		// ポイント加算するか

							BoxSprite = "box_silver",		// 中(宝箱画像)
							Action = JsonUtil.Deserialize<PresentCommand2>("{cards:[{card_id:15055, num:1}]}")
						},
						new TreasureBox
						{
							IsChange = true,		// ポイント加算するか

							BoxSprite = "box_bronze",		// 中(宝箱画像)
							Action = JsonUtil.Deserialize<PresentCommand2>("{cards:[{card_id:16083, num:1}]}")
						},
						boxResult
					},
				FeverPoint = 99999999
			};
		}

		// The label and gauge start at 0 before the bonus coroutine counts them up.
		SetTreasurePoint(0);

		// On first display the status is still WaitingForOpenBox, so the button shows the open
		// prompt.
		Redraw();

		// ボックスを設定
		for (int i = 0; i < param.Boxes.Length; ++i)
		{
			CreateTreasureBox(i, param.Boxes[i]);
		}

		return Observable.Return(Unit.Default);
	}



	/// <summary>
	/// フレーム遷移が完了した後に実行される
	/// </summary>
	public override IObservable<Unit> OnFrameActivate()
	{
		int boxNum = param.Bonuses.Length;
		// The bonus list panel is drawn above this window's own panel.
		scrollView.depth = GetComponent<UIPanel>().depth + 10;
		// 45 per bonus line with a floor of 260; nine bonuses give 405.
		scrollPanel.height = Math.Max(boxNum * 45, 260);
		StartCoroutine(StartBonusAnimation());
		return Observable.Return(Unit.Default);
	}

	public void Redraw() {
		switch (status)
		{
			case Status.WaitingForOpenBox:
				lebelNext.text = StringManager.T("System:SOLE_DUEL_OPEN_TREASURE");
				break;

			case Status.WaitingForClose:
				lebelNext.text = StringManager.T("System:CLOSE");
				break;
		}
	}

	/// <summary>
	/// ボーナス連演出処理
	/// </summary>
	IEnumerator StartBonusAnimation()
	{
		// Running total before the current bonus is added.
		int prepareTreasurePoint = 0;
		var waitForSeconds = new WaitForSeconds(0.1f);
		// Number of borders already animated, and so the index of the next box to change.
		int lastAdded = 0;

		for (int i = 0; i < param.Bonuses.Length; ++i )
		{
			// With the sample bonuses 100, 50, 100: 0 to 100 reaches a border and lights box 0;
			// 100 to 150 adds 50 within the block and is set at once; 150 to 250 crosses 200 and
			// lights box 1.
			var bonus = param.Bonuses[i];
			GameObject obj = CreateBonus(bonus);
			obj.transform.localPosition = bonusBase.transform.localPosition + new Vector3(0, -45 * i, 0);
			// Only the direct children of each line move to the Fade layer, since iterating a
			// Transform yields its immediate children.
			var layer = LayerMask.NameToLayer("Fade");
			foreach (Transform t in obj.transform)
			{
				t.gameObject.layer = layer;
			}

			// トレジャーポイント再計算
			// 途中でポイントが境目を超える場合は演出処理も行う
			int nextTreasurePoint = prepareTreasurePoint + bonus.Point;
			// The tween only runs when this bonus carries the points to or past the next multiple of
			// 100. From 50, a bonus of 100 gives 50+100 = 150 > 100, so it animates. From 0, a
			// bonus of 100 gives exactly 100, which reaches the border, so it also animates.
			if (prepareTreasurePoint % TreasurePointBorder + bonus.Point >= TreasurePointBorder)
			{
				// 一段ずつ加算アニメーション行う
				var id =
					LeanTween.value(gameObject, x =>
					{
						// x runs from the old total to the new one over 0.5 seconds.
						SetTreasurePoint((int) (x));
						// At most one border fires per tween update, and the cap of 8 matches the
						// eight own boxes in the grid.
						if (x >= (lastAdded+1) * TreasurePointBorder && lastAdded < 8)
						{
							// Copied so the delayed callbacks use this box and not lastAdded after
							// it is incremented.
							int boxIdx = lastAdded;
							var light = lightContainer.Create();
							light.transform.SetParent(treasurePointGuage.transform, false);
							light.SetActive(true);

							// When the light's animation ends it moves to the box's world position
							// over 0.2 seconds, and after a further 0.2 seconds the box plays its
							// change animation.
							light.GetComponent<AnimationExtension>().Finished()
								.Do(_ =>
								{
									TweenPosition.Begin(light, 0.2f, boxes[boxIdx].Obj.transform.position, true);
								})
								.Delay(0.2f)
								.Subscribe(_ =>
								{
									boxes[boxIdx].Obj.GetComponent<Animation>().Play("AnimationTreasureBoxChange");
								});
							++lastAdded;
						}
					}, prepareTreasurePoint, nextTreasurePoint, 0.5f).id;

				// After the tween's length the final value is set directly, then the loop polls
				// until LeanTween reports the tween finished.
				yield return new WaitForSeconds(0.5f);
				SetTreasurePoint(nextTreasurePoint);
				while (LeanTween.isTweening(id)) {
					yield return waitForSeconds;
				}
			}
			else
			{
				SetTreasurePoint(nextTreasurePoint);
			}

			prepareTreasurePoint = nextTreasurePoint;
			// A 0.1 second pause separates bonus lines.
			yield return waitForSeconds;
		}
	}



	/// <summary>
	/// フィーバーポイント加算
	/// </summary>
	/// <returns>生成したフィーバーポイントオブジェクト</returns>
	GameObject CreateFeverPoint()
	{
		GameObject obj = feverPointBase.Create();
		obj.transform.SetParent(bonusBase.transform.parent, false);
		// The fever point is shown as a number on a line placed under the same parent as the bonus
		// lines.
		Util.FindByName<UILabel>(obj, "#Label(FeverPoint)").text = "" + param.FeverPoint;
		obj.SetActive(true);

		return obj;
	}
	/// <summary>
	/// 加算ボーナスリストを作成する
	/// </summary>
	/// <param name="bonus">ボーナスの情報</param>
	/// <returns>生成したボーナスリストオブジェクト</returns>
	GameObject CreateBonus(TreasureBonus bonus)
	{
		GameObject obj = bonusBase.Create();
		obj.transform.SetParent(bonusBase.transform.parent, false);
		Util.FindByName<UILabel>(obj, "#Label(BonusName)").text = bonus.Name;
		// Shown with a leading plus, for example "+100".
		Util.FindByName<UILabel>(obj, "#Label(BonusPoint)").text = "+" + bonus.Point + "";
		obj.SetActive(true);

		return obj;
	}

	/// <summary>
	/// トレジャーボックスを作成する
	/// </summary>
	/// <param name="idx">ボックスのインデックス</param>
	/// <param name="info">ボックスの情報</param>
	/// <returns>生成したボックス情報</returns>
	BoxInfo CreateTreasureBox(int idx, TreasureBox info)
	{
		GameObject obj = treasureBoxBase.Create();
		// The index in the name, such as "SoloDuelTreasureBox:3", identifies the box.
		obj.name = "SoloDuelTreasureBox:" + idx;
		UISprite sprite = Util.FindByName<UISprite>(obj, "Sprite(BoxAfter)");
		sprite.atlas = MonoImortalSingleton<MapChipsIconManager>.Instance.GetAtlas(info.BoxSprite);
		sprite.spriteName = info.BoxSprite;
		// The covered state always uses the box_bag sprite, whatever the reward.
		UISprite shadowSprite = Util.FindByName<UISprite>(obj, "Sprite(BoxBefore)");
		shadowSprite.atlas = MonoImortalSingleton<MapChipsIconManager>.Instance.GetAtlas("box_bag");
		shadowSprite.spriteName = "box_bag";
		// Four boxes per row; idx 5 gives c = 1, r = 1, an offset of (120, -120).
		int c = idx / 4;
		int r = idx % 4;
		// Indexes below 8 are the player's own boxes in a 4 by 2 grid; from 8 on, each box belongs
		// to friend fang idx - 8, laid out 130 apart.
		if (idx < 8)
		{
			// 自分のトレジャー
			GameObject rotateContainer = ownBoxContaner.Create();
			rotateContainer.transform.SetParent(treasurePanel.transform, false);
			rotateContainer.SetActive(true);
			rotateContainer.transform.localPosition = ownBoxContaner.transform.localPosition + new Vector3(120 * r, -120 * c);
			obj.transform.SetParent(rotateContainer.transform, false);
			obj.transform.localPosition = Vector3.zero;
		}
		else
		{
			// 友達トレジャー
			if (param.Friend.Fangs[idx-8] != null)
			{
				GameObject rotateContainer = friendBoxContaner.Create();
				rotateContainer.transform.SetParent(treasurePanel.transform, false);
				rotateContainer.SetActive(true);
				rotateContainer.transform.localPosition = friendBoxContaner.transform.localPosition + new Vector3(130 * (idx - 8), 0);
				Util.FindByName<FangButtonManager>(rotateContainer, "Button(Monster)").fang = param.Friend.Fangs[idx - 8];
				float baseLuck = Configure.GetFloat("TreasureBase", 30f);
				float addLuck = param.Friend.Fangs[idx - 8].Luck * Configure.GetFloat("TreasureLuck", 0.5f);
				// With the default settings a fang with Luck 25 gives 30 + 12.5 = 42.5, floored to
				// 42%; the result never exceeds 100.
				double luck = Math.Min(Math.Floor(baseLuck + addLuck), 100);
				Util.FindByName<UILabel>(rotateContainer, "Label(Luck)").text = "" + luck + "%";
				obj.transform.SetParent(rotateContainer.transform, false);
				obj.transform.localPosition = Vector3.zero;
			}
		}

		// 開いていないテキストを取得
		var present = info.Action.ToPresentCommand().GetDisplayInfo();
		if (present != null)
		{
			UISprite rewardSprite = Util.FindByName<UISprite>(obj, "Sprite(Reward)");
			rewardSprite.atlas = present.atlas;
			rewardSprite.spriteName = present.spriteName;
			UISprite backRewardSprite = Util.FindByName<UISprite>(obj, "Sprite(FangBack)");
			backRewardSprite.spriteName = present.backSpriteName;
			UILabel numberLabel = Util.FindByName<UILabel>(obj, "Label(Number)");
			// Only counts above 1 get a label, such as "x3".
			if (present.num > 1)
			{
				numberLabel.text = "x" + present.num;
			}
			else
			{
				numberLabel.text = string.Empty;
			}
		}

		var box = new BoxInfo();
		box.Index = idx;
		box.Info = info;
		box.Obj = obj;
		box.Opened = false;
		boxes.Add(box);

		return box;
	}

	// トレジャーポイント
	void SetTreasurePoint(int n)
	{
		// Exact multiples show a full gauge: n = 150 gives 50, n = 200 gives 100, and n = 0 gives
		// 0.
		int p = n == 0 ? 0 : (n - 1) % TreasurePointBorder + 1;
		// From 800 on, the gauge stays full, since all eight own boxes have changed by then.
		if (n >= 800)
		{
			p = TreasurePointBorder;
		}

		// トレジャーポイントを更新
		treasurePointLabel.text = "" + n;
		treasurePointGuage.value = 1f * p / 100f;
	}


	/// <summary>
	/// 全てのマップを開く（宝箱ＧＥＴ）
	/// </summary>
	IEnumerator StartOpenAll()
	{
		// While locked, tapping the screen sets the time scale to 10, which speeds up the
		// animations and shortens the scaled waits.
		WindowManager.LockScreen(new WindowManager.LockScreenOption { OnClick = () => Time.timeScale = 10f });
		foreach (var box in boxes)
		{
			// マップの種類に応じてエフェクトの再生を変える
			if (!box.Info.IsChange)
			{
				box.Obj.GetComponent<Animation>().Play("AnimationTreasureBoxOpen");
			}
		}

		yield return new WaitForSeconds(1.5f);

		// 演出処理
		foreach (var box in boxes)
		{
			// IsChange boxes open in list order, each waiting for its animation to finish before
			// the next starts.
			if (box.Info.IsChange)
			{
				box.Obj.GetComponent<Animation>().Play("AnimationTreasureBoxOpen");
				yield return box.Obj.GetComponent<AnimationExtension>().Finished().StartAsCoroutine();
			}
		}

		WindowManager.UnlockScreen();
		// Undoes any speed-up from tapping during the lock.
		Time.timeScale = 1f;
	}

	/// <summary>
	/// 「次へ」ボタンの押下が確認された場合に処理を行う
	/// </summary>
	public void OnNextClick() {
		SoundManager.PlaySE("button_on");
		switch(status)
		{
			case Status.WaitingForOpenBox:
				// Status changes before the coroutine starts, so the Redraw below already shows
				// the close label.
				status = Status.WaitingForClose;
				StartCoroutine(StartOpenAll());
				break;

			case Status.WaitingForClose:
				// The second press closes the window.
				WindowManager.CloseModalFrame();
				break;
		}

		Redraw();
	}
}
