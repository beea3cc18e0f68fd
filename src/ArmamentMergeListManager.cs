/*
 * Lists the user's armaments that can be merged into the base armament named by "baseid", narrowed
 * by a filter stored in PlayerPrefs. Redraw computes a fixed position for every candidate in
 * listItems. LateUpdate then creates pooled row objects only for items near the visible area and
 * releases the others. Tapping an allowed row asks for confirmation and posts the merge to the
 * server. It then shows the effect frame in powerup mode and rebuilds the list around the upgraded
 * base.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using System.Linq;
using RenriRia.CS;
using UniRx;
using Newtonsoft.Json.Linq;

public class ArmamentMergeListManager : FrameWindowBase
{
	public PoolBehavior    itemBase;
    public UIScrollView     scrollView;
    public UIWidget         scrollPanel;
    public UILabel          itemCountLabel;
    public GameObject       noArmLabel;

    public ArmamentDescManager baseArmDesc;
	[NonSerialized] public bool firstActivate = true;

    ArmamentMergeFilterKey filterKey;
    Armament baseArm;

	[NonSerialized] private Subject<Armament> onItemSelect = new Subject<Armament>();
    [NonSerialized] public ScrollListItem[] listItems;

	public IObservable<Armament> OnItemSelect {
		get { return onItemSelect.AsObservable(); }
	}

	override public IObservable<Unit> OnFrameStart(FrameOption opt)
	{
		opt.Background    = "armament";
		opt.HeaderTitle   = StringManager.T("System:ARMAMENT_MERGE_LIST_TITLE");
		opt.HeaderDesc    = StringManager.T("System:ARMAMENT_MERGE_LIST_INFO");

		long baseId = long.Parse(opt.urlParam.Get("baseid", "0"));
		// baseid must name an armament in UserData.Instance.Armaments, because Redraw and MergeArm
		// use baseArm without checks.
		baseArm = UserData.Instance.Armaments.Find(i => i.Id == baseId);
        // 31 is used only when no filter has been saved under this key. OnFilterClick writes to
        // the same key.
        filterKey = (ArmamentMergeFilterKey)RenriRia.CS.PlayerPrefs.GetInt("armement_merge_fiter_key", 31);
        Redraw();
        return base.OnFrameStart(opt);
	}

	public void Redraw()
	{
        baseArmDesc.item = baseArm;
        // A candidate must be allowed by GetPowerupInfo for this base and also pass Filter.
        var armaments = UserData.Instance.Armaments
            .Where(i => Armament.GetPowerupInfo(baseArm, i).Enable)
            .Where(i => Filter(i))
            .ToArray();

		// 既存アイテム破棄
		if (listItems != null) {
			// Rows go back to the pool with their item cleared before the list is rebuilt, so no
			// pooled object keeps pointing at an old armament.
			foreach (ScrollListItem item in listItems) {
				if (item.GameObj != null) {
                    item.GameObj.GetComponent<ArmamentDescManager>().item = null;
					itemBase.Release(item.GameObj);
					item.GameObj = null;
				}
			}
		}

        // 高さ
        int space = 180;
        int y = 0;
        int h = -60;
        int sameArmCount = 0;
        // Items are spaced 180 apart from -140: -140, -320, -500 and so on. Only non-stone
        // candidates are counted. Ascending OrderBy on y leaves listItems in the reverse of the
        // filtered order, but their positions stay the same.
        listItems = armaments
            .Select(item => {  h = -140 - (y * space);
                               ++y;
                               if (item.ArmKind != ArmKind.Stone)
                               {
                                    ++sameArmCount;
                               }
                               return new ScrollListItem() { Obj = item, Position = new Vector3(0, h) }; 
                               }
                    )
			.OrderBy(item => item.Position.y)
			.ToArray();

        itemCountLabel.text = string.Empty + sameArmCount;

		// h holds the last item's y, or -60 when the list is empty. Three items give -(-500)+120 =
		// 620, raised to 704. Five items give 980.
		int height = System.Math.Max(-h+120, 704);

        scrollPanel.transform.localPosition = new Vector3(0, 0);
        
        
        scrollPanel.height = height;
		BoxCollider bcol = scrollPanel.GetComponent<Collider>() as BoxCollider;
        bcol.size = new Vector3(640, height);
        // Centering at -height/2 makes the collider extend downward from the panel's top edge.
        bcol.center = new Vector3(0, -height / 2);
        scrollView.RestrictWithinBounds(this);

        // 最初に表示するときは初回判定を行った上でResetPosition
        if (firstActivate) {
            firstActivate = false;
            // This happens only after the first Redraw. Later Redraws keep the scroll position
            // unless OnFilterClick resets it.
            Observable.Return(Unit.Default)
                .DelayFrame(1)
                .Subscribe(_ =>
                {
                    scrollView.ResetPosition();
                });
        }
    }

    private bool Filter(Armament a)
    {
        // Stones pass by their rarity flag for 1 to 4, and any other rarity is excluded.
        // Non-stones pass only when the Same flag is set.
        if(a.ArmKind == ArmKind.Stone)
        {
            switch(a.Rarity)
            {
                case 1: return (filterKey & ArmamentMergeFilterKey.Star1) != 0;
                case 2: return (filterKey & ArmamentMergeFilterKey.Star2) != 0;
                case 3: return (filterKey & ArmamentMergeFilterKey.Star3) != 0;
                case 4: return (filterKey & ArmamentMergeFilterKey.Star4) != 0;
                default: return false;
            }
        }
        else
        {
            return (filterKey & ArmamentMergeFilterKey.Same) != 0;
        }
    }

    public void RedrawAllItems()
    {
        var panelPos = scrollView.GetComponent<UIPanel>();
        // Rows exist only for items within 800 units of the clip offset. This runs every
        // LateUpdate, so scrolling creates and releases rows.
        float gameObjRangeMinY = panelPos.clipOffset.y - 800;
        float gameObjRangeMaxY = panelPos.clipOffset.y + 800;

        foreach (ScrollListItem item in listItems)
        {
            if (gameObjRangeMinY <= item.Position.y && item.Position.y < gameObjRangeMaxY)
            {
                // オブジェクトが必要な状態
                if (item.GameObj == null)
                {
                    item.GameObj = itemBase.Create();
                    RedrawItem(item);
                }
            }
            else
            {
                // オブジェクトを解放(メモリを解放したいので、active = false では駄目)
                if (item.GameObj != null)
                {
                    itemBase.Release(item.GameObj);
                    item.GameObj = null;
                }
            }
        }

        // Empty candidates show the noArmLabel instead of rows.
        if (listItems.Count() == 0)
        {
            noArmLabel.SetActive(true);
        }
        else
        {
            noArmLabel.SetActive(false);
        }
    }

    public void RedrawExisting()
    {
        foreach (ScrollListItem item in listItems)
        {
            if (item.GameObj != null)
            {
                RedrawItem(item);
            }
        }
    }

    /// 指定された ListItem 要素の内容で GameObj を書き換えます.
    public void RedrawItem(ScrollListItem item)
    {
        Armament arm = (Armament)item.Obj;
        item.GameObj.transform.SetParent(scrollPanel.transform, false);
        item.GameObj.transform.localPosition = item.Position;
        item.GameObj.transform.localScale = new Vector3(0.9f, 0.9f);
        item.GameObj.name = "Armament:" + arm.Id;
        item.GameObj.SetActive(true);

        ArmamentDescManager armDesc = item.GameObj.GetComponent<ArmamentDescManager>();
		armDesc.item = arm;
		// A long tap on the icon rebuilds the whole list.
		armDesc.icon.OnLongtap = (_) => Redraw();


        // 装備中かどうかのチェック
        bool isEquiped = UserData.Instance.UserArms.IsEquip(arm);
        // Protected or equipped armaments keep their row but get the unable frame. OnItemClick
        // rejects them with a dialog.
        bool canRegister = !(arm.Protected || isEquiped);
        UIButton button = armDesc.GetComponent<UIButton>();

        // 編成中／保護なら選択不可にしておく
        item.GameObj.FindByName("Sprite(Equip)").SetActive(isEquiped);
        item.GameObj.FindByName("Sprite(Lock)").SetActive(arm.Protected);

        if (canRegister)
        {
            button.GetComponent<UISprite>().spriteName = "frame_armament";
        }
        else
        {
            button.GetComponent<UISprite>().spriteName = "frame_armament_unable";
        }

        // 強化パターン
        UILabel labelNum = item.GameObj.FindByName("Label(Number)").GetComponent<UILabel>();
        var powerupInfo = Armament.GetPowerupInfo(baseArm, arm);
        // The number label shows the Rate from the same GetPowerupInfo check that made this
        // armament a candidate.
        labelNum.text = string.Empty + powerupInfo.Rate;
    }

    public void LateUpdate()
    {
        RedrawAllItems();
    }

    public void OnFilterClick() { SoundManager.PlaySE("button_on");
        WindowManager.ShowModalFrame(
                "ArmamentMergeFilter?val=" + (int)filterKey).Subscribe(panel => {
                    filterKey = (panel as ArmamentMergeFilterManager).FilterKey;
                    RenriRia.CS.PlayerPrefs.SetInt("armement_merge_fiter_key", (int)filterKey);
                    RenriRia.CS.PlayerPrefs.Flush();

					// 選択リストは先頭からに表示し直し
					scrollView.ResetPosition();
                    Redraw();
                });
    }

    public void OnItemClick()
    {
        SoundManager.PlaySE("button_on");
        // The tapped button's id is matched against Armament.Id to find the selected armament.
        int id = UIButton.current.GetId();
        Armament selectedItem = UserData.Instance.Armaments.FirstOrDefault(f => f.Id == id);
        
        // 編成で使用している場合はダメ
        if(selectedItem.Protected) {
			CommonDialog.Instance.Open(StringManager.T("System:ARM_PROTECTED_TITLE"),
			                           StringManager.T("System:ARM_PROTECTED"), null, "DEFAULT_CLOSE");
			return;
		}
		else if(UserData.Instance.UserArms.IsEquip(selectedItem)) {
			CommonDialog.Instance.Open(StringManager.T("System:ARM_EQUIPED_TITLE"),
			                           StringManager.T("System:ARM_EQUIPED"), null, "DEFAULT_CLOSE");
            return;
        }

		CommonDialog.Instance.Open2(StringManager.T("System:ARM_POWERUP_CONFIRM_TITLE"),
		                            StringManager.T("System:ARM_POWERUP_CONFIRM"),
		                            n => {
			// Index 0 is the first button, DEFAULT_YES, so only confirming starts the merge.
			if (n == 0) MergeArm(selectedItem);
		}, "DEFAULT_YES", "DEFAULT_NO", null);
	}

	public void MergeArm(Armament arm) {
		// The request sends one material id in merge_ids, merged into base_id.
		var sendObj = new JObject {
            { "base_id", baseArm.Id },
            { "merge_ids", new JArray(arm.Id) }
        };

        WebApiManager.Request("armament/upgrade_arm", sendObj)
            .Subscribe(res => {
                // The response's "arm" is the upgraded base. It replaces the stored copy, and the
                // consumed material is removed from the local list.
                var armAfter = JsonUtil.Deserialize<Armament>(res["arm"]);
                UserData user = UserData.Instance;
                user.UserArms.UpdateArmament(armAfter);
                user.Armaments.Remove(arm);

                var opt = WindowManager.GetDefaultOption();
				opt.Param = new ArmamentMergeEffectManager.Option() {
					Item = baseArm, AfterItem = armAfter, MergeItem = arm
				};
                // The effect frame gets the old baseArm as Item and the server result as
                // AfterItem, so its powerup and fail choice compares them.
                WindowManager.ShowModalFrame("ArmamentMergeEffect?mode=powerup", opt).Subscribe(panzor => {
                    // Candidates depend on the base, so the list is rebuilt around the upgraded
                    // armament. Reaching MaxLevel shows a dialog whose close leaves this frame.
                    baseArm = armAfter;
					Redraw();
					if(baseArm.Level >= baseArm.MaxLevel) {
						CommonDialog.Instance.Open(StringManager.T("System:ARM_MADE_MAX_LEVEL_TITLE"), 
                                                   StringManager.T("System:ARM_MADE_MAX_LEVEL"),
						                           n => WindowManager.PopFrame(), "DEFAULT_CLOSE");
					}
				});
            });
    }
}
