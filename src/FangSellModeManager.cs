/*
 * Collects up to ten fangs for sale in ten slot widgets, totals their gold value and sends them in
 * one sell request. Selected ids live in targetSellFangs, where -1 marks an empty slot.
 * AddSellMonster toggles an id in or out, and ResetFang and Remove clear a slot; each of these
 * paths rebuilds totalGold and selectNum before updateUI refreshes the labels and the sell button.
 * Update pulses the highlight on the slot that targetNo points at. OpenConfirm checks every chosen
 * fang before it opens the dialog. StartMonsterSell posts the ids, applies the gold and removed
 * ids from the reply, then clears the selection.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using RenriRia.CS;

using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using Newtonsoft.Json.Converters;


public class FangSellModeManager :MonoBehaviour
{
	// 魔具メニュー整理
    public FangMenuManager _fangMenuManager;

    public UILabel labelGold;      	//所持ゴールド
    public UILabel labelSelect;	   	//選択数
    public UILabel labelTotal; 		//合計金額

    public GameObject dialogConfirm;
    public UILabel labelDialogSelect;      	//選択数
    public UILabel labelDialogTotal; 		//合計金額

    /// <summary>
    /// Ten slot widgets, indexed in step with targetSellFangs; Start reads the back sprite of slot
    /// 0 as the default for every emptied slot.
    /// </summary>
    public SellFang[] sellFangs;
    public UIButton     button;
    private int      nowGold;   //所持金
    private int      totalGold; //売却した魔具の合計
    private int      selectNum; //選択した魔具の数

	/// <summary>
	/// When positive at SetUp, this id is selected straight after the slots are cleared.
	/// </summary>
	public long auto_add_id;

	// デフォルトスプライト
	private string defaultSpriteName;
	private UIAtlas backIconDefaultAtlas;
	private int targetSelectAlphaNo;
	/// <summary>
	/// Phase of the highlight pulse; at 3π/2 sin is -1, so a newly targeted slot starts fully
	/// transparent.
	/// </summary>
	private float alphaAmount = Mathf.PI * 3f / 2f;

	// 次に追加/変更される対象の場所
	private int targetNo = 0;

	/// <summary>
	/// isSellRequest is polled by waitSellRequest and busy blocks a second StartMonsterSell; both
	/// are cleared at the end of the request's success callback.
	/// </summary>
	private bool isSellRequest;
	private bool busy;
	
	// 売却対象魔具のリスト
	private long[] targetSellFangs = new long[10];

    // Use this for initialization
    void Start()
    {
		// Captured before any slot is reset, because ResetMonsterSprite restores these values;
		// slot 0 must still show the unselected back sprite when Start runs.
		SellFang sf = sellFangs[0];
		this.defaultSpriteName = sf.backSprite.spriteName;
		this.backIconDefaultAtlas = sf.backSprite.atlas;
    }

    public void SetUp()
    {
        // ResetData only clears slots that hold neither -1 nor 0, so on a first call, while the
        // array still holds its default zeros, it clears nothing; the loop below then marks every
        // slot empty.
        this.ResetData();
		this.targetSelectAlphaNo = 0;
		this.targetNo = 0;
        for (int i = 0; i < 10; i++)
		{
			this.targetSellFangs[i] = -1;
		}
        updateUI();

		if (this.auto_add_id > 0)
		{
			this.AddSellMonster(this.auto_add_id);
		}

		// 表示をリセット
		foreach (SellFang sf in this.sellFangs)
		{
			// Hides every highlight; Update then fades in only the slot named by
			// targetSelectAlphaNo.
			sf.selectedSprite.alpha = 0;
		}

    }

    void Update()
    {
		// When the target slot moves, the old slot's highlight is blanked and the phase restarts,
		// so the new slot fades in from zero.
		if (this.targetNo != this.targetSelectAlphaNo)
		{
			UISprite oldSprite = this.sellFangs[this.targetSelectAlphaNo].selectedSprite;
			oldSprite.alpha = 0;

			this.targetSelectAlphaNo = this.targetNo;
			this.alphaAmount = Mathf.PI * 3f / 2f;
		}

		UISprite sprite = this.sellFangs[this.targetSelectAlphaNo].selectedSprite;
		// Maps sin from -1..1 to an alpha of 0..1. The phase grows by 2 per second, so one full
		// pulse takes π seconds and a fade from 0 to 1 takes about 1.57 seconds.
		sprite.alpha = (1 + Mathf.Sin(alphaAmount)) * 0.5f;
		alphaAmount += Time.deltaTime * 2;
    }

    public void ResetData()
    {
		// 売却対象リストを空に
		for (int i = 0; i < 10; i++)
		{
			// Skips empty slots (-1) and the zeros of an array that SetUp has not yet filled;
			// ResetFang also unsets the list mark and rebuilds the totals.
			if (this.targetSellFangs[i] != -1 && this.targetSellFangs[i] != 0)
			{
                this.ResetFang(i);
			}
		}

		updateUI();
    }

	public void AddSellMonster(long uid)
	{
		// Works as a toggle: an id already in a slot is removed, otherwise it goes into the first
		// empty slot. With all ten slots full a new id is not added, but the totals below are
		// still rebuilt.
		bool is_add = true;

		// すでに存在すれば、削除する
		for (int i = 0; i < 10; i++)
		{
			if (this.targetSellFangs[i] == uid)
			{
                ResetFang(i);
                is_add = false;
                // After a removal the next target is the first empty slot, which may be the slot
                // just freed or an earlier gap.
                this.targetNo = this.GetNextTargetNo();
                break;
			}
		}

		if (is_add)
		{
			// 追加する
			for (int i = 0; i < 10; i++)
			{
				 if (this.targetSellFangs[i] == -1)
				{
					this.targetSellFangs[i] = uid;
					this.selectNum ++;
					SoundManager.PlaySE("systemCursor");

					//すでに選択されていたら、その魔具に選択カーソルを表示する。
					this._fangMenuManager.SetSelectedMonsterMark(i, this.targetSellFangs[i], true);

					// SetFang only draws the icon when an atlas exists for the card, so a slot can
					// keep its placeholder while still counted as selected.
					MonsterFang nowFang = RenriRia.CS.Singleton<UserData>.Instance.FindFangById(uid);
					this.SetFang(nowFang, i);

					this.targetNo = this.GetNextTargetNo();

					break;
				}
			}
		}

		// The sum is rebuilt over all slots rather than adjusted by one price, so the add and
		// remove paths give the same result; fangs worth 100 and 250 give 350.
		int sum = 0;
		//値段計算 & 売却ボタンの有効化
		for (int i = 0; i < 10; i++)
		{
			if (this.targetSellFangs[i] > -1)
			{
				MonsterFang nowFang = RenriRia.CS.Singleton<UserData>.Instance.FindFangById(this.targetSellFangs[i]);
				sum += nowFang.Gold;
			}
		}
		
		//売却ボタンを有効に
		totalGold = sum;
		
		this.updateUI();
	}

	// 次にセットする場所を取得
	private int GetNextTargetNo()
	{
		for (int i = 0; i < 10; i++)
		{
			if (this.targetSellFangs[i] == -1)
			{
				return i;
			}
		}

		// With no empty slot left, the highlight stays on the slot already shown.
		return this.targetSelectAlphaNo;
	}

    // 魔具をセットする
	public void SetFang(MonsterFang fang, int index)
	{
        // The icon is looked up by card id, the back frame by property and rarity.
        string iconName = "fang_icon_" + fang.CardId;
        UIAtlas monAtlas = MonoImortalSingleton<FangIconManager>.Instance.GetAtlas(iconName);

        string backName = MonoImortalSingleton<FangIconManager>.Instance.GetFangBackSpriteName(fang.Property,fang.Rarity);
        UIAtlas backAtlas = MonoImortalSingleton<FangIconManager>.Instance.GetAtlas(backName);

		// If no atlas holds the icon, nothing in the slot changes, not even the back frame or the
		// add-text hint.
		if (monAtlas != null)
		{
            SellFang sf = this.sellFangs[index];
            sf.monsterSprite.atlas = monAtlas;
            sf.monsterSprite.spriteName = iconName;
            sf.backSprite.atlas = backAtlas;
            sf.backSprite.spriteName = backName;
            sf.addTxtContainer.SetActive(false);
        }
    }
	
	// 魔具をリセットする
	public void ResetFang(int index)
	{
		// Read before Remove sets the slot to -1, because the list mark is unset by this id.
		long uid = this.targetSellFangs[index];
		this.Remove(uid);
		this._fangMenuManager.UnsetSelectedMonsterMark(uid);
		SoundManager.PlaySE("systemCursor");
		this.ResetMonsterSprite(index);
	}

    /// <summary>
    /// Returns a slot to its empty look: placeholder sprite, the default back frame captured in
    /// Start, an enabled button and the add text shown. It leaves targetSellFangs and the counts
    /// untouched.
    /// </summary>
    private void ResetMonsterSprite(int index)
    {
		SellFang sf = this.sellFangs[index];
        sf.monsterSprite.spriteName = "enemy";
        sf.backSprite.atlas = this.backIconDefaultAtlas;
        sf.backSprite.spriteName = this.defaultSpriteName;
        sf.button.isEnabled = true;
        sf.button.normalSprite = "enemy";
        sf.button.disabledSprite = "enemy";
        sf.button.disabledSprite = "enemy";
        sf.plusLabelContainer.SetActive(false);
        sf.addTxtContainer.SetActive(true);
    }

    public void ClickFang()
    {
        string buttonName = UIButton.current.name;
        // The slot index comes from the last two characters of the clicked button's name, counted
        // from 1, so a name ending in "03" gives index 2; int.Parse throws if those characters are
        // not digits.
        string no = buttonName.Substring(buttonName.Length - 2, 2);
        int numberNo = int.Parse(no) - 1;

        if (this.targetSellFangs[numberNo] == -1)
        {
            //未設定の魔具をクリックした場合は何もしない。
            return;
        }

        //売却予定の魔具を解除する。
        this.ResetFang(numberNo);
        // Moves the highlight to the clicked slot; AddSellMonster still fills the first empty
        // slot, whichever slot is highlighted.
        this.targetNo = numberNo;

        updateUI();

		this._fangMenuManager.UpdateFangListInSortOrder();
    }

    //UIの更新
    void updateUI()
    {
        //所持ゴールド
        this.nowGold = RenriRia.CS.Singleton<UserData>.Instance.Gold;
        this.labelGold.text = string.Empty + this.nowGold + "G";

        //合計金額
        this.labelTotal.text = string.Empty + this.totalGold + "G";

        //選択数
        this.labelSelect.text = string.Empty + this.selectNum + "/10";
        // The sell button is enabled only while at least one fang is selected.
        this.button.isEnabled = (this.selectNum != 0);
    }

    //魔具の売却開始 (APIを叩いちゃって、魔具を無くします。)
    public void StartMonsterSell()
    {
        // Stops a second tap from sending another request while one is pending.
        if (busy) return;
        busy = true;
        var param = new JObject();
        // Only filled slots are sent, as an "ids" array in the request body.
        var sells = targetSellFangs.Where(id => id != -1);
        var sellIds = new JArray(sells);
        param["ids"] = sellIds;

        isSellRequest = true;

        MonoAutoSingleton<WebApiManager>.Instance.Request("fangs/sell", param,
            result =>
            {
                var user = RenriRia.CS.Singleton<UserData>.Instance;

				// トラッキング登録
				foreach (JToken fang_id in result["ids"])
				{
					int sellId = (int)fang_id;
					// Each id in the reply is looked up for tracking before it is removed from the
					// user's fang list, so the lookup has to come first.
					MonsterFang sellFang = user.Fangs.Find(fang => fang.Id == sellId);
                    FiveRocksUnity.FiveRocks.TrackEvent("fang", "sell", sellFang.CardId.ToString(), "", -1);

					user.Fangs.RemoveAll(fang => fang.Id == sellId);
				}

				// The reply's gold is the new balance, and its difference from the old balance is
				// the amount gained, used for tracking and the result message; 1200 after 1000
				// reports 200.
				int last_gold = (int)result["gold"];
                int old_gold = user.Gold;
				user.Gold = last_gold;
				user.OnChange.OnNext(UniRx.Unit.Default);

                FiveRocksUnity.FiveRocks.TrackEvent("gold", "sell_fang", "", "", user.Gold - old_gold);

				// Slots and totals are cleared before the list is rebuilt, so no sold id stays
				// selected.
				this.ClearSellData();
				this._fangMenuManager.UpdateMonsterList(true);
				this._fangMenuManager.UpdateEquippedMonster(false);
				// Clearing this lets waitSellRequest finish and restore the back button.
				this.isSellRequest = false;

				this.dialogConfirm.SetActive(false);

				MonoSingleton<HomeManager>.instance.OpenResultDialog(StringManager.T("System:FNAG_SOLD_TITLE"), StringManager.T("System:FNAG_SOLD", last_gold - old_gold), true);
                MonoSingleton<HomeManager>.instance.UpdateUserAllForce(null);

				SoundManager.PlaySE("getCoin");
                SoundManager.PlaySEdeley("getCoin",0.1f);
                SoundManager.PlaySEdeley("getCoin",0.2f);

				// The highlight returns to the first slot, since every slot is now empty.
				targetNo = 0;
				busy = false;
		}, null);

        // Started after the request is issued; the coroutine checks once per frame until the
        // success callback clears isSellRequest.
        this.StartCoroutine(this.waitSellRequest());
    }

    //売却リクエスト待ち
    IEnumerator waitSellRequest()
    {
        while (isSellRequest)
        {
            yield return 0;
        }

        //戻るボタン制御処理 (ブロックを戻す)
        MonoSingleton<HomeManager>.instance.SetBackButton(true);

		// スタミナ更新
		MonoSingleton<HomeManager>.instance.updateStaminaInfo(true);
    }

    //売却対象の魔具を空にする。
    public void ClearSellData()
    {
        //売却対象の魔具を空にする。
        for (int i = 0; i < 10; i++)
        {
            // Unlike ResetFang, this neither unsets list marks nor calls Remove, so the counts are
            // zeroed directly below.
            this.targetSellFangs[i] = -1;

            //魔具の表示を消す。
            this.ResetMonsterSprite(i);
        }

        //合計金額の初期化
        this.totalGold = 0;
        this.selectNum = 0;
        updateUI();
    }

    //売却予定の魔具にマークを付ける
	public void SetNowSellMark()
    {
        // Re-applies the list mark for each filled slot, passing the slot index and id.
        for (int i = 0; i < 10; i++)
		{
			if (this.targetSellFangs[i] > -1)
			{
				//すでに選択されていたら、その魔具に選択カーソルを表示する。
				this._fangMenuManager.SetSelectedMonsterMark(i, this.targetSellFangs[i], true);
			}
		}
    }

    //魔具を売却確認ダイアログを開いて売却確認する。
    public void OpenConfirm()
    {
        // Does nothing when no fang is selected.
        if (this.selectNum == 0) return;
        SoundManager.PlaySE("button_on");

        //装備中か
        foreach (int fangId in targetSellFangs)
        {
            // Fangs are checked in slot order, and the first protected or equipped fang shows its
            // error and stops; the dialog opens only when every selected fang passes.
            if (fangId == -1) continue;

            if (RenriRia.CS.Singleton<UserData>.Instance.FindFangById(fangId).Protected)
            {
                MonoSingleton<HomeManager>.instance.OpenResultDialog(StringManager.T("System:MONSTER_BOX_MERGE_ERROR_PROTECT_TITLE"), StringManager.T("System:MONSTER_BOX_MERGE_ERROR_PROTECT"), false);
                return;
            }

            if (RenriRia.CS.Singleton<UserData>.Instance.IsFangEquiped(fangId))
			{
                MonoSingleton<HomeManager>.instance.OpenResultDialog(StringManager.T("System:FANG_SELL_ERROR_TITLE"), StringManager.T("System:FANG_SELL_ERROR_EQUIPED"), false);
                return;
			}
			else if (RenriRia.CS.Singleton<UserData>.Instance.IsPVPFangEquiped(fangId))
			{
                MonoSingleton<HomeManager>.instance.OpenResultDialog(StringManager.T("System:FANG_SELL_ERROR_TITLE"), StringManager.T("System:FANG_SELL_ERROR_EQUIPED_DUEL"), false);
                busy = false;
                return;
			}
			else if (RenriRia.CS.Singleton<UserData>.Instance.IsFriendFangEquiped(fangId))
			{
                MonoSingleton<HomeManager>.instance.OpenResultDialog(StringManager.T("System:FANG_SELL_ERROR_TITLE"), StringManager.T("System:FANG_SELL_ERROR_EQUIPED_FRIEND"), false);
                return;
			}
        }

        // The dialog text is filled from the current count and total just before the dialog is
        // shown.
        this.labelDialogSelect.text = StringManager.T("System:FANG_SELL_CONFIRM", selectNum);
        this.labelDialogTotal.text = StringManager.T("System:FANG_SELL_TOTAL_GOLD", totalGold);
        dialogConfirm.SetActive(true);
        // The back button stays blocked while the dialog is open; CloseConfirm or the finished
        // sell request restores it.
        MonoSingleton<HomeManager>.instance.SetBackButton(false);
    }

    //確認ダイアログを閉じる
    public void CloseConfirm()
    {
        SoundManager.PlaySE("button_on");
        dialogConfirm.SetActive(false);

        //戻るボタン制御処理 (ブロックを戻す)
        MonoSingleton<HomeManager>.instance.SetBackButton(true);
    }

	// リストからの削除
	public void Remove(long uid)
	{
		// Clears only the first slot that holds uid; an id that is not present leaves the counts
		// and labels unchanged.
		bool isFind = false;
		// 存在すれば、削除する
		for (int i = 0; i < 10; i++)
		{
		    if (this.targetSellFangs[i] == uid)
			{
				this.targetSellFangs[i] = -1;
				this.selectNum--;
                isFind = true;
               	break;
			}
			
		}

		if (!isFind)
		{
			// 選択中魔具IDではなかったら何もしない
			return;
		}

		// Totals are rebuilt over the remaining slots, as in AddSellMonster.
		int sum = 0;
		//値段計算 & 売却ボタンの有効化
		for (int i = 0; i < 10; i++)
		{
			if (this.targetSellFangs[i] > -1)
			{
			    MonsterFang nowFang = RenriRia.CS.Singleton<UserData>.Instance.FindFangById(this.targetSellFangs[i]);
				sum += nowFang.Gold;
			}
		}
		
		//売却ボタンを有効に
		totalGold = sum;
		
		this.updateUI();
	}

}
