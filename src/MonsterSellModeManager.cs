/*
 * Lets the player pick up to ten fangs to sell, shows the count and gold totals, confirms, and
 * sends the sale to the server. Chosen ids live in a ten-slot array where -1 means empty.
 * AddSellMonster toggles an id in or out, Remove only takes one out, and both rebuild totalGold
 * from UserData before refreshing the labels. StartMonsterSell refuses fangs that are equipped, in
 * the duel team or set as a friend fang, then posts the ids. On the reply it removes the sold
 * fangs, stores the new gold and clears the selection, while waitSellRequest waits on the shared
 * isSellRequest flag.
 */
using UnityEngine;
using System.Collections;
using Newtonsoft.Json.Linq;
using RenriRia.CS;

/// <summary>
/// 売却機能に関係するクラス
/// </summary>
public class MonsterSellModeManager : MonoBehaviour {
    /// <summary>
    /// リスト表示を操るMonsterモンスターマネージャー
    /// </summary>
    public MonsterManager _monsterManager;

    /// <summary>
    /// お金表示Label
    /// </summary>
    public UILabel labelGold;

    /// <summary>
    /// 選択数表示Label
    /// </summary>
    public UILabel labelSelect;

    /// <summary>
    /// 合計表示Label
    /// </summary>
    public UILabel labelTotal;

    /// <summary>
    /// 売却確認ダイアログ
    /// </summary>
    public GameObject dialogConfirm;

    /// <summary>
    /// 売却確認ダイアログ用選択数表示Label
    /// </summary>
    public UILabel labelDialogSelect;

    /// <summary>
    /// 売却確認ダイアログ用合計表示Label
    /// </summary>
    public UILabel labelDialogTotal;

    /// <summary>
    /// プレイヤーの所持お金
    /// </summary>
    private int nowGold;

    /// <summary>
    /// 選択モンスターの売却額合計
    /// </summary>
    private int totalGold = 0;

    /// <summary>
    /// 現在選択数
    /// </summary>
    private int selectNum = 0;

    // 売却リスト
    private long[] targetSellMonsters = new long[10];

    // 自動でいれるIDの指定
    public long auto_add_id = 0;

    // 売却リクエスト中か
    private bool isSellRequest = false;

    // Use this for initialization
    void Start() {
        // The slots must start as -1 before auto_add_id is added, because the add loop looks for
        // -1 to find a free slot and the array otherwise holds zeros.
        for (int i = 0; i < 10; i++) {
            targetSellMonsters[i] = -1;
        }
        updateLabel();
        // An auto_add_id of 0 or less means nothing is preselected.
        if (auto_add_id > 0)
        {
            AddSellMonster(auto_add_id);
        }
    }

    // Update is called once per frame
    void Update() {
    }

    /// <summary>
    /// Re-reads the player's gold from UserData each time the object is enabled again.
    /// </summary>
    void OnEnable() {
        updateLabel();
    }

    /// <summary>
    /// Works as a toggle. A uid already in a slot is unmarked and cleared. Otherwise the uid goes
    /// into the first free slot and is marked with that slot index. When all ten slots are full, a
    /// new uid is ignored with no sound, but the total is still rebuilt.
    /// </summary>
    public void AddSellMonster(long uid) {

        bool removeFlag = true;

        for (int i = 0; i < 10; i++) {
            if (targetSellMonsters[i] == uid) {
                _monsterManager.UnsetSelectedMonsterMark(targetSellMonsters[i]);
                targetSellMonsters[i] = -1;
                selectNum--;
                SoundManager.PlaySE("systemCursor");
                removeFlag = false;
                break;
            }
        }

        if (removeFlag) {
            for (int ii = 0; ii < 10; ii++) {
                if (targetSellMonsters[ii] == -1) {
                    targetSellMonsters[ii] = uid;
                    selectNum++;
                    SoundManager.PlaySE("systemCursor");
                    _monsterManager.SetSelectedMonsterMark(ii, targetSellMonsters[ii], true);
                    break;
                }
            }
        }

        // The total is rebuilt from scratch from each chosen fang's Gold rather than adjusted, so
        // fangs worth 100 and 250 give 350 whatever order they were picked in.
        int tmpSum = 0;
        for (int t = 0; t < 10; t++) {
            if (targetSellMonsters[t] > -1) {
                var fang =  Singleton<UserData>.Instance.FindFangById(targetSellMonsters[t]) ;
                tmpSum += fang.Gold;
            }
        }
        totalGold = tmpSum;

        updateLabel();
    }

    /// <summary>
    /// 各種Label更新
    /// </summary>
    private void updateLabel() {

        nowGold = Singleton<UserData>.Instance.Gold;
		// Prefixing string.Empty makes + concatenate text, so 1200 gold shows as "1200G" and three
		// picks show as "3/10".
		labelGold.text = string.Empty + nowGold + "G";
		labelTotal.text = string.Empty + totalGold + "G";
		labelSelect.text = string.Empty + selectNum + "/10";
    }


    /// <summary>
    /// 売却の実行
    /// </summary>
    public void StartMonsterSell() {

        // Builds a JSON body of the form {"ids":[...]} from the non-empty slots. If any chosen
        // fang is equipped, in the duel team or set as a friend fang, an error dialog opens and
        // the method returns before any request is sent.
        var param = new JObject();

        var ids = new JArray();
        foreach (int sellId in targetSellMonsters)
        {
            if (sellId == -1)
            {
                continue;
            }
            ids.Add(sellId);
            
            //装備中＆PvPチーム＆フレンド枠に設定されているファングを売却できない
            if (Singleton<UserData>.Instance.IsFangEquiped(sellId))
            {
                MonoSingleton<HomeManager>.instance.OpenResultDialog(StringManager.T("System:FANG_SELL_ERROR_TITLE"), StringManager.T("System:FANG_SELL_ERROR_EQUIPED"), false);
                return;
            }
            if (Singleton<UserData>.Instance.IsPVPFangEquiped(sellId))
            {
                MonoSingleton<HomeManager>.instance.OpenResultDialog(StringManager.T("System:FANG_SELL_ERROR_TITLE"), StringManager.T("System:FANG_SELL_ERROR_EQUIPED_DUEL"), false);
                return;
            }
            if (Singleton<UserData>.Instance.IsFriendFangEquiped(sellId))
            {
                MonoSingleton<HomeManager>.instance.OpenResultDialog(StringManager.T("System:FANG_SELL_ERROR_TITLE"), StringManager.T("System:FANG_SELL_ERROR_EQUIPED_FRIEND"), false);
                return;
            }
        }

        param["ids"] = ids;

        // Set before the request so that the coroutine started below keeps waiting until the reply
        // handler clears it.
        isSellRequest = true;

        MonoAutoSingleton<WebApiManager>.Instance.Request("fangs/sell", param, (result) => {
            var userData = Singleton<UserData>.Instance;

            // The reply lists the sold ids and the player's new gold. Each sold fang is looked up
            // to log an analytics event with its card id, then dropped from the local fang list.
            foreach (var JsonSellId in result["ids"])
            {
                int sellId = (int)JsonSellId;
                var target = userData.Fangs.Find((fang) => { return fang.Id == sellId; });

                FiveRocksUnity.FiveRocks.TrackEvent("fang", "sell", target.CardId.ToString(), string.Empty, -1);

                userData.Fangs.RemoveAll((fang) => { return fang.Id == sellId; });
            }

            // The server's gold replaces the local value, and the difference is what the sale
            // earned. For example, 1500 after 1200 reports 300 both to analytics and in the result
            // dialog.
            int newGold = (int)result["gold"];
            int oldGold = userData.Gold;
            userData.Gold = newGold;
            FiveRocksUnity.FiveRocks.TrackEvent("gold", "sell_fang", string.Empty, string.Empty, userData.Gold - oldGold);

            // Clearing resets the slots, totals and labels, so the gold label now reads the value
            // just stored.
            ClearSellData();

            _monsterManager.UpdateMonsterList(true);
            _monsterManager.UpdateEquipedMonster(false);

            isSellRequest = false;
            dialogConfirm.SetActive(false);

            MonoSingleton<HomeManager>.instance.OpenResultDialog(StringManager.T("System:FNAG_SOLD_TITLE"), StringManager.T("System:FNAG_SOLD", newGold - oldGold), true);
            MonoSingleton<HomeManager>.instance.UpdateUserAllForce(null);

            //SE再生
            SoundManager.PlaySE("getCoin");
            SoundManager.PlaySEdeley("getCoin", 0.1f);
            SoundManager.PlaySEdeley("getCoin", 0.2f);
        }, null);



        StartCoroutine(waitSellRequest());
    }


    /// <summary>
    /// Polls once per frame until the reply handler sets isSellRequest to false, then turns the
    /// back button on again and refreshes the stamina info. OpenConfirm had turned the back button
    /// off.
    /// </summary>
    IEnumerator waitSellRequest() {
        while (isSellRequest) {
            yield return 0;
        }
        MonoSingleton<HomeManager>.instance.SetBackButton(true);
        MonoSingleton<HomeManager>.instance.updateStaminaInfo(true);
    }

    /// <summary>
    /// 選択状態を元に戻して選択をクリアする
    /// </summary>
    public void ClearSellData() {
        for (int i = 0; i < 10; i++) {
            targetSellMonsters[i] = -1;
        }

        totalGold = 0;
        selectNum = 0;

        updateLabel();
    }

    /// <summary>
    /// 売却対象に選択されているモンスターに選択済みマークを付ける
    /// </summary>
    public void SetNowSellMark() {
        // Uses the same slot index and flag as AddSellMonster, so the marks match the slot array.
        for (int i = 0; i < 10; i++) {
            if (targetSellMonsters[i] > -1) {
				_monsterManager.SetSelectedMonsterMark(i, targetSellMonsters[i], true);
            }
        }
    }

    /// <summary>
    /// 売却確認ダイアログを開く
    /// </summary>
    public void OpenConfirm() {

        // With nothing selected, no sound plays and no dialog opens.
        if (selectNum == 0) {
            return;
        }

        SoundManager.PlaySE("button_on");

        labelDialogSelect.text = StringManager.T("System:FANG_SELL_CONFIRM", selectNum);
        labelDialogTotal.text = StringManager.T("System:FANG_SELL_TOTAL_GOLD", totalGold);

        dialogConfirm.SetActive(true);

        // The back button stays off until CloseConfirm, or waitSellRequest after a sale, turns it
        // back on.
        MonoSingleton<HomeManager>.instance.SetBackButton(false);
    }

    /// <summary>
    /// 売却確認ダイアログを閉じる
    /// </summary>
    public void CloseConfirm() {

        SoundManager.PlaySE("button_on");

        dialogConfirm.SetActive(false);
        MonoSingleton<HomeManager>.instance.SetBackButton(true);
    }

    /// <summary>
    /// Unlike AddSellMonster, this only removes. An unknown uid returns with no change, and it
    /// touches no list mark and plays no sound.
    /// </summary>
    public void Remove(long uid) {
        bool removeFlag = false;

        for (int i = 0; i < 10; i++) {
            if (targetSellMonsters[i] == uid) {
                targetSellMonsters[i] = -1;
                selectNum--;
                removeFlag = true;
                break;
            }
        }

        if (!removeFlag) {
            return;
        }

        int SellGold = 0;
        for (int t = 0; t < 10; t++) {
            if (targetSellMonsters[t] > -1) {
                var fang = Singleton<UserData>.Instance.FindFangById(targetSellMonsters[t]);
                SellGold += fang.Gold;
            }
        }

        totalGold = SellGold;

        updateLabel();
    }
}
