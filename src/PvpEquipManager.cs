/*
 * Lets the player arrange the fangs of five parties held in UserData.Instance.Pvp.Parties. Start
 * clones the template party view five times, 640 units apart, and subscribes to each clone's fang
 * clicks. Dragging or the arrow buttons change currentPartyNo, which is written to the Pvp data
 * and animated into view. The "mode" URL parameter only decides whether that number is stored as
 * CurrentParty or CurrentSoloDuelParty. Edits go straight into the parties array and set changed,
 * and checkPartyChanged later compacts and saves every party once when the frame finishes.
 */
using System.IO;
using System.Linq;
using UnityEngine;
using Pellevo;
using RenriRia.CS;
using System;
using UniRx;

public class PvpEquipManager : FrameWindowBase
{
	enum Mode
	{
		Pvp,
		SoloDuel,
	}

	public PvpEquipPartyManager pvpEquipPartyBase;
	public UIScrollView scrollView;
	public GameObject scrollPanel;
	public UIButton leftButton;
	public UIButton rightButton;

	int currentPartyNo;
	bool changed;
	PvpEquipPartyManager[] parties;
	bool prevDragging;
	/// <summary>
	/// Stays Pvp unless OnFrameStart sees mode=solo_duel, and it picks which current-party field
	/// receives the selected number.
	/// </summary>
	Mode mode = Mode.Pvp;

	public void Start()
	{
		// 5個のパーティ用オブジェクトを作る
		parties = Enumerable.Range(0, 5).Select(i => {
			// Each clone shares the template's parent and is placed at x = 640*i, so moving the
			// scroll view to -640*i brings party i into view.
			var obj = Instantiate(pvpEquipPartyBase.gameObject) as GameObject;
			obj.transform.parent = pvpEquipPartyBase.gameObject.transform.parent;
			obj.transform.localPosition = new Vector3(640 * i, 0);
			obj.transform.localScale = Vector3.one;

			var partyMgr = obj.GetComponent<PvpEquipPartyManager>();
			partyMgr.partyNo = i;
			partyMgr.onFangClick.Subscribe(OnFangClick).AddTo(gameObject);

			return partyMgr;
		}).ToArray();
		// The template is hidden once the clones exist, so only the five clones show.
		pvpEquipPartyBase.gameObject.SetActive(false);


		// dragできる範囲を設定する
		var scrollCollider = scrollPanel.GetComponent<Collider>() as BoxCollider;
		// The collider spans all five pages: center x = 640*5/2 = 1600 and y = -360, size 3200 by
		// 720, so a drag can start anywhere on the strip.
		scrollCollider.center = new Vector3(640 * 5 / 2, -720 / 2, 0);
		scrollCollider.size = new Vector3(640 * 5, 720, 0);

		Redraw();
	}

    public override IObservable<Unit> OnFrameStart(FrameOption opt)
	{
		// URLからpvpかsolo_duelかを判断する
		var modeName = opt.urlParam.Get ("mode", "pvp");

		if (modeName == "solo_duel") {
			mode = Mode.SoloDuel;
		}

		// SetCurrentPartyNo also sets changed, so opening this frame is enough for
		// checkPartyChanged to save on finish.
		if(mode == Mode.Pvp)
		{
			// UserPvpからpvpのpartyをもらう
			SetCurrentPartyNo(UserData.Instance.Pvp.CurrentParty);
		}else{
			// UserPvpからsolo_duelのpartyをもらう
			SetCurrentPartyNo(UserData.Instance.Pvp.CurrentSoloDuelParty);
		}
		return Observable.Return(Unit.Default);
	}

	public override IObservable<Unit> OnFrameActivate()
	{

		var homeMgr = HomeManager.instance;
		homeMgr.SetBackButton(true);

		Redraw();
		return Observable.Return(Unit.Default);
	}

	public override IObservable<Unit> OnFrameFinish()
	{
		// checkPartyChanged clears changed after saving, so calling it here and from
		// BeforeFrameFinish saves at most once.
		checkPartyChanged();
		return Observable.Return(Unit.Default);
	}

	public void BeforeFrameFinish()
	{
		checkPartyChanged();
	}

	public void BeforeFrameDeactive()
	{
	}

	/// <summary>
	/// Moves empty slots (id 0) to the end of each party and keeps the order of the filled ones,
	/// since OrderBy is a stable sort on the key 0 for filled and 1 for empty. For example {0, 12,
	/// 0, 7, 3} becomes {12, 7, 3, 0, 0}. Only changed parties are replaced in the passed array,
	/// and the result tells whether any party moved.
	/// </summary>
	public bool SortFangs(long[][] parties)
	{
		var replaced = false;

		for(var i = 0; i < parties.Length; i++)
		{
			var original = parties[i];
			var shifted = original.OrderBy(f => f == 0 ? 1 : 0).ToArray();
			if(!original.SequenceEqual(shifted))
			{
				replaced = true;
				parties[i] = shifted;
			}
		}

		return replaced;
	}

	void Update()
	{
		// Runs only on the frame a drag ends and picks the page to snap to from position and
		// momentum. With x = -700, x/640 = -1.09: with no momentum it rounds to -1, momentum above
		// 0.03 gives Floor(-1.09)+1 = -1, and momentum below -0.03 gives -2. The sign is flipped
		// because page i sits at x = -640*i, giving party 1 or 2.
		if(prevDragging && !scrollView.isDragging)
		{
			// 現在位置を解析
			var scrollCenter = scrollView.transform.localPosition;
			var scrollSpeed = scrollView.currentMomentum.x;
			var nextIndex = Mathf.RoundToInt(scrollCenter.x / 640);
			if(scrollSpeed > 0.03f)
			{
				nextIndex = Mathf.FloorToInt(scrollCenter.x / 640) + 1;
			}
			else if(scrollSpeed < -0.03f)
			{
				nextIndex = Mathf.FloorToInt(scrollCenter.x / 640);
			}

			SetCurrentPartyNo(-nextIndex);
		}

		prevDragging = scrollView.isDragging;
	}

	void SetCurrentPartyNo(int val)
	{
		// The clamp lets the arrow buttons and drag snapping pass -1 or 5 and still land on party
		// 0 or 4.
		currentPartyNo = Mathf.Max(Mathf.Min(val, 4), 0);



		if(mode == Mode.Pvp)
		{
			UserData.Instance.Pvp.CurrentParty = currentPartyNo;
		}else{
			UserData.Instance.Pvp.CurrentSoloDuelParty = currentPartyNo;
		}
		changed = true;
		Redraw();

		// スクロールバーのアニメーションする
		var time = 0f;
		var animePeriod = 0.1f;
		var from = scrollView.gameObject.transform.localPosition.x;
		var to = -currentPartyNo * 640;
		Observable.EveryUpdate().TakeWhile(_ =>
		{
			time += Time.deltaTime;
			if(time > animePeriod) time = animePeriod;
			var scrollX = Mathf.Lerp(from, to, time / animePeriod);

			scrollView.gameObject.transform.localPosition = new Vector3(scrollX, scrollView.gameObject.transform.localPosition.y);
			scrollView.panel.clipOffset = new Vector2(-scrollX, scrollView.panel.clipOffset.y);

			return time < animePeriod;
		}).Subscribe(_ => {}).AddTo(gameObject);
		// Clearing momentum keeps the scroll view from drifting on after the snap.
		scrollView.currentMomentum = Vector3.zero;
	}

	void Redraw()
	{
		// 各partyは自分のことは自分で判断する
		if(parties != null)
		{
			foreach(var party in parties)
			{
				// Assigning the same value still runs the setter, which marks each party view
				// dirty so it redraws from UserData in its own next Update.
				party.partyNo = party.partyNo;
			}
		}

		// 左右ボタンの有効無効制御
		leftButton.gameObject.SetActive(currentPartyNo > 0);
		rightButton.gameObject.SetActive(currentPartyNo < 4);
	}

	// クリックされた際の処理を捌くコールバック
	public void OnFangClick(int[] info)
	{

		// info arrives from PvpEquipPartyManager as {partyNo, slot}.
		var partyNo = info[0];
		var fangNo = info[1];
		var fang = UserData.Instance.Pvp.Parties[partyNo][fangNo];


		// An empty slot (id 0) goes straight to fang selection. A filled slot opens a menu whose
		// result index picks the action.
		if (fang == 0) {
			SoundManager.PlaySE("button_on");
			OpenEquip(partyNo, fangNo);
		} else {
			SoundManager.PlaySE("button_on");
			ResourceCache.Create<GameObject>("DialogFangMenu").Subscribe(obj => {
				obj.GetComponent<GenericDialog>().Open().Subscribe(n => {
					switch (n) {
					case 0: // DoNothing
						break;
					case 1: // Equip
						OpenEquip(partyNo, fangNo);
						break;
					case 2: // Remove
						// Removing can leave a 0 in the middle of a party; SortFangs closes such
						// gaps when the frame finishes.
						UserData.Instance.Pvp.Parties[partyNo][fangNo] = 0;
						changed = true;
						Redraw();
						break;
					case 3: // Detail
						var f = UserData.Instance.Pvp.GetParty(partyNo)[fangNo];
						var detailManager = HomeManager.instance._monsterManager._detailManager;
						detailManager.Open(f, 5, false, null);
						break;
					}
				});
			});
		}
	}

	private void OpenEquip(int partyNo, int fangNo)
	{
		var homeMgr = HomeManager.instance;
		var pvp = UserData.Instance.Pvp;
		// Runs when a fang is picked in the monster menu. If that fang already sits in another
		// slot of this party, the two slots swap so it never appears twice: party {5, 8, 0, 0, 0}
		// with fangNo 0 and fang 8 picked gives {8, 5, 0, 0, 0}. A null pick leaves the party
		// unchanged.
		homeMgr._monsterManager.onFangSelected = (f) => {
			if (f != null) {
				for (int i = 0; i < 5; i++) {
					if (pvp.Parties[partyNo][i] == f.Id) {
						pvp.Parties[partyNo][i] = pvp.Parties [partyNo] [fangNo];
						break;
					}
				}
				pvp.Parties[partyNo][fangNo] = f.Id;
				changed = true;
				SoundManager.PlaySE("equipItem");
				Redraw();
			}
		};
		homeMgr.panelMonsterMenu.SetActive(true);
		homeMgr._monsterManager.Initialize();
		homeMgr._monsterManager.SetPvPEquipMode(pvp.GetParty(partyNo));
		WindowManager.PushFrame(homeMgr.panelMonsterMenu, new FrameOption() {
			DontDestroy = true,
			BasePosition = new Vector3(0, -568),
			BackgroundColor = Color.gray,
		});
	}

	public void OnLeftClick()
	{
		SoundManager.PlaySE("button_on");
		SetCurrentPartyNo(currentPartyNo - 1);
	}

	public void OnRightClick()
	{
		SoundManager.PlaySE("button_on");
		SetCurrentPartyNo(currentPartyNo + 1);
	}

	/// <summary>
	/// Raises the auto equip click event.
	/// 総合値(HP+攻撃+防御)の高い順に5体を現在のパーティに装備する
	/// </summary>
	public void OnAutoEquipClick()
	{
		SoundManager.PlaySE("equipItem");
		var nonEquippedFangs = UserData.Instance.Fangs;
		// Ranks every fang in UserData.Instance.Fangs by HP + attack + defense, highest first, and
		// keeps at most five.
		var assignedFangs = nonEquippedFangs.OrderBy(f => -(f.Hp + f.Attack + f.Defense)).Take(5);
		// Appending five nulls and taking five pads short lists, so three fangs give {a, b, c, 0,
		// 0} once nulls map to id 0.
		assignedFangs = assignedFangs.Concat(new MonsterFang[5]).Take(5); // fillwith(null)
		UserData.Instance.Pvp.Parties[currentPartyNo] = assignedFangs.Select(f => f == null ? 0 : f.Id).ToArray();
		Redraw();
	}

	void checkPartyChanged()
	{
		// Runs only after an edit or a selection. It compacts every party, not just the current
		// one, and tells the player if any slot moved. It then stores the selected number for the
		// mode and starts SaveParty with its result ignored.
		if(changed)
		{
			var pvp = UserData.Instance.Pvp;
			var replaced = SortFangs(pvp.Parties);
			if(replaced)
			{
				CommonDialog.Instance.Open(StringManager.T ("System:FANG_SHIFTED_TITLE"), StringManager.T ("System:FANG_SHIFTED"));
			}
			if(mode == Mode.Pvp)
			{
				pvp.CurrentParty = currentPartyNo;
			}else{
				pvp.CurrentSoloDuelParty = currentPartyNo;
			}
			pvp.SaveParty().Subscribe();

			changed = false;
		}
	}
}
