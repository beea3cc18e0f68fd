/*
 * Lists PvP battle history and starts replays. OnFrameStart fetches the histories from the web
 * API. Redraw turns each history into a row built from a pooled clone of itemBase and sizes the
 * scroll area to the list. OnReplayClick finds the clicked history by the id encoded in the button
 * name. Rows are never destroyed: each redraw deactivates all of them onto a stack and reuses
 * them.
 */
using System.Collections.Generic;
using System.Linq;
using Newtonsoft.Json.Linq;
using Pellevo;
using RenriRia.CS;
using UnityEngine;
using System;
using UniRx;

public class PvpHistoryManager : FrameWindowBase
{
	public UIScrollView scrollView;
	public UIWidget scrollPanel;
	public PvpHistoryItemManager itemBase;
	public GameObject itemNotFound;

	IEnumerable<PvpHistory> items;
	List<PvpHistoryItemManager> itemManagers = new List<PvpHistoryItemManager>();
	/// <summary>
	/// Holds inactive rows waiting to be reused.
	/// </summary>
	Stack<GameObject> cache = new Stack<GameObject>();

	bool isDebugMode;

	public override IObservable<Unit> OnFrameStart(FrameOption opt)
	{
		// Debug mode is on whenever the URL has a debug key, whatever its value.
		isDebugMode = opt.urlParam.ContainsKey("debug");

		// Hiding the template keeps it off screen and makes its clones start inactive.
		itemBase.gameObject.SetActive(false);
		items = new List<PvpHistory>();

		// In debug mode the frame start returns at once, and rows appear when the query callback
		// fires. With a query parameter, an input dialog also asks for an id and reloads the list
		// filtered by id_eq.
		if (isDebugMode) {
			MonoAutoSingleton<WebApiManager>.instance.Request("query/pvp_history", null,
			                                  (JToken res) => {
				items = JsonUtil.Deserialize<List<PvpHistory>>(res["histories"]).ToList();
				PvpHistory.Cache.Add(items);
				Redraw();
				scrollView.ResetPosition();
			});
			if (opt.urlParam.ContainsKey("query")) {
				DfangUtil.ShowInputDialog(StringManager.T("System:PVP_HISTORY_INPUT_ID_TITLE"),
				                          StringManager.T ("System:PVP_HISTORY_INPUT_ID"),
				                          (bool ok, string str) => {
					if (ok) {
						var jo = new JObject();
						jo["q"] = new JObject{ {"id_eq", int.Parse (str)} };
						MonoAutoSingleton<WebApiManager>.instance.Request("query/pvp_history", jo,
						                                  (JToken res) => {
							items = JsonUtil.Deserialize<List<PvpHistory>>(res["histories"]).ToList();
							PvpHistory.Cache.Add(items);
							Redraw();
							scrollView.ResetPosition();
						});
					}
				},
				                          null, null);
			}
			return Observable.Return(Unit.Default);
		}
		// Outside debug mode the frame start completes only after the pvp/histories response has
		// been parsed and drawn.
		return WebApiManager.Request("pvp/histories", null)
			.Do((JToken res) => {
				items = JsonUtil.Deserialize<List<PvpHistory>>(res["histories"]).ToList();
				Redraw();
				scrollView.ResetPosition();
			})
			.AsUnitObservable();
	}

	public override IObservable<Unit> OnFrameActivate()
	{		
				HomeManager homeMgr = HomeManager.instance;
				homeMgr.PlayBgm ("bgm_pvp_home01");
				Redraw ();
				return null;
	}

	private void Redraw()
	{
		// 一度すべてのオブジェクトをキャッシュに送る
		foreach(var item in this.itemManagers)
		{
			ReleaseCachedObject(item.gameObject);
		}
		this.itemManagers.Clear();

		// アイテム分のオブジェクトを作る
		int i = 0;
		// Rows are stacked 120 units apart from y = -160, so row 0 is at -160 and row 2 at -400.
		foreach(var hist in this.items)
		{
			var instance = CreateCachedObject();
			instance.transform.parent = scrollPanel.transform;
			instance.transform.localScale = Vector3.one;
			instance.transform.localPosition = new Vector3(0, -160 - i * 120);
			instance.gameObject.SetActive(true);
			var itemManager = instance.GetComponent<PvpHistoryItemManager>();
			itemManager.item = hist;
			this.itemManagers.Add(itemManager);
			i++;
		}

		// データがなければnot foundを表示する
		if(items.Count() == 0)
		{
			itemNotFound.SetActive(true);
		}else{
			itemNotFound.SetActive(false);
		}

		// dragできる範囲を設定する
		var height = System.Math.Max(items.Count() * 120 + 160, 704);
		scrollPanel.transform.localPosition = new Vector3(0, -height / 2);
		scrollPanel.height = height; 
		var scrollCollider = scrollPanel.GetComponent<Collider>() as BoxCollider;
		scrollCollider.size = new Vector3(640, height);
		scrollCollider.center = new Vector3(0, -height / 2);
	}

	/// <summary>
	/// Reuses an inactive row if one is pooled; otherwise it clones the hidden template.
	/// </summary>
	GameObject CreateCachedObject()
	{
		if(cache.Count > 0)
		{
			return cache.Pop();
		}

		return Instantiate(itemBase.gameObject) as GameObject;
	}

	void ReleaseCachedObject(GameObject obj)
	{
		obj.SetActive(false);
		cache.Push(obj);
	}

	public void OnReplayClick()
	{
		SoundManager.PlaySE("button_on");
		// The history id is the part after ':' in the button name set by PvpHistoryItemManager.
		var itemId = int.Parse(UIButton.current.name.Split(':')[1]);
		var target = items.First(item => item.Id == itemId);

		// Only histories whose data version is at least the configured pvp_version can be
		// replayed. Older ones show an error dialog instead.
		if (target.Data.Version >= Configure.GetInt("pvp_version")) {
			WindowManager.PushFrame("PvpReady?mode=replay", new FrameOption() {
				Param = new PvpReadyManager.Option() { History = target }
			});
		} else {
			CommonDialog.Instance.Open(StringManager.T("System:ERROR"), StringManager.T("System:CANNOT_REPLAY_PVP_HISTORY"));
		}
	}

	public void OnItemClick()
	{
	}
}
