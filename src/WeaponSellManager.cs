/*
 * Runs a sell panel with up to ten weapon slots. The equip list reports the current selection
 * through OnMultipleWeaponUpdated, which arrives in MultipleWeaponClicked; UpdateSellWeapon then
 * redraws the slots, the count and the gold total. Icon clicks and ClickFang remove one id through
 * Remove and send the slot array back with UpdateMultiSelectItems. OnSellClick runs the protection
 * and rarity/level checks and the confirmation dialogs before SellItems posts the ids and updates
 * the local user data. Initialize must run before SetUp or any click, because those paths call
 * equipListManager. StartMonsterSell is a separate sell path that posts the slot array and uses
 * isSellRequest with a waiting coroutine.
 */
using System;
using UnityEngine;
using FiveRocksUnity;
using Newtonsoft.Json.Linq;
using System.Collections;
using RenriRia.CS;
using System.Linq;
using System.Collections.Generic;
using UniRx;

public class WeaponSellManager : MonoBehaviour
{
	public UILabel labelGold;
	public UILabel labelSelect;
	public UILabel labelTotal;
	
	public GameObject dialogConfirm;
	public UILabel labelDialogSelect;
	public UILabel labelDialogTotal;
	
	public WeaponIconManager[] weaponIcons;
	public UISprite[] selectedWeaponSprite;
	public UIButton sellButton;
	
	int nowGold;
	int totalGold;
	int selectNum;
	/// <summary>
	/// Set while the StartMonsterSell request is in flight; waitSellRequest polls it every frame
	/// until the callback clears it.
	/// </summary>
	bool isSellRequest = false;
	/// <summary>
	/// Ten sell slots holding armament ids, where -1 marks an empty slot. The loops read indexes 0
	/// to 9, so any array assigned here needs at least ten entries.
	/// </summary>
	long[] targetSellWeapons = new long[10];
	
	/// <summary>
	/// The selected ids with the -1 markers removed; the protection check, the confirmation and
	/// SellItems all read this list rather than the slots.
	/// </summary>
	List<long> multiSelectItems = new List<long>();
	WeaponEquipListManager equipListManager;
	
	void Start() {
		Reset ();
		
		foreach (WeaponIconManager icon in weaponIcons) {
			// A right-click opens the info view for the icon holding that id and ignores its
			// result; a left-click drops the id from the selection and syncs the list.
			icon.OnClicked = (id, isRightClick) =>
			{
				if (isRightClick) {
					var target = weaponIcons.Where(icons => icons.item != null && icons.item.Id == id).FirstOrDefault();

					ArmamentInfoManager.Open(target.item, false, false)
					.Subscribe(_ =>
					{
						//何もしない
					});
				} else {
					Remove(id);
					equipListManager.UpdateMultiSelectItems(targetSellWeapons);
				}
			};
		}
	}
	
	public void Initialize(WeaponEquipListManager listManager)
	{
		equipListManager = listManager;
	}
	
	public void SetUp()
	{
		Reset ();
		UpdateUI ();
		
		var info = new WeaponEquipListInfo(Mode.Sell, string.Empty, string.Empty, false, null, null, null);
		equipListManager.SetData(info);
		
		// Each call to SetUp adds this handler again, so two SetUp calls with no OnDisable between
		// them subscribe it twice.
		equipListManager.OnMultipleWeaponUpdated += MultipleWeaponClicked;
		
		sellButton.isEnabled = false;
	}
	
	private void MultipleWeaponClicked(long[] ids)
	{
		multiSelectItems = ids.Where(id => id != -1).ToList();
		// Keeps the same array object the event passed, so -1 writes from ResetWeapon and Remove
		// also change that array.
		targetSellWeapons = ids;
		UpdateSellWeapon ();
	}
	
	public void OnSellClick() {
		var user = Singleton<UserData>.Instance;

		// If any selected armament is protected, the sale stops here with a dialog.
		bool matchProtected = multiSelectItems.Select(id => user.Armaments.FirstOrDefault(a => a.Id == id)).Any(f => f.Protected);
		if (matchProtected) {
			//アイテムプロテクト
			CommonDialog.Instance.Open (
				StringManager.T ("System:ARM_PROTECTED_TITLE"),
				StringManager.T ("System:ARM_PROTECTED"),
				null,
				"DEFAULT_CLOSE"
			);
			return;
		}

		// Only the first item that is not skipped decides the flag. Rarity 3 or more gives 1;
		// otherwise level 1 or more, or an ability at level 2 or above, or two or more abilities,
		// gives 2. Only a level-0 item with neither ability condition is skipped. Example: [level
		// 5 rarity 1, rarity 4] gives 2, because the loop breaks before the rarity-4 item.
		int conditionFlag = 0;
		foreach (long targetId in multiSelectItems) {
			var target = user.Armaments.FirstOrDefault(a => a.Id == targetId);
			if (target.Rarity >= 3) {
				//レア度3以上だった場合
				conditionFlag = 1;
				break;
			}
			if (target.Level < 1) {
				//レベル1未満の場合はアビリティ 2以上 + アビリティ数 2以上か確認
				if (!target.Abilities.Any(ab => ab.Level >= 2) &&
				    target.Abilities.Count () < 2) {
					continue;
				}
			}
			conditionFlag = 2;
			break;
		}
		// Flag 0 means every item was skipped, so the flow goes straight to the count-and-total
		// confirmation.
		switch (conditionFlag) {
		case 1:
			//確認ダイアログ表示
			CommonDialog.Instance.Open2 (
				StringManager.T ("System:ARM_SELL_NOTICE_RARITY_TITLE"),
				StringManager.T ("System:ARM_SELL_NOTICE_RARITY"),
				n => {
				// Only a result of 0 continues to the final confirmation; any other result closes
				// without selling.
				if (n == 0) {
					//販売実行
					SellItemWithConfirm();
				}
			},"DEFAULT_YES",
				"DEFAULT_NO",
				null
			);
			break;
		case 2:
			//確認ダイアログ表示
			CommonDialog.Instance.Open2 (
				StringManager.T ("System:ARM_SELL_NOTICE_LEVEL_TITLE"),
				StringManager.T ("System:ARM_SELL_NOTICE_LEVEL"), 
				n => {
				if (n == 0) {
					//販売実行
					SellItemWithConfirm();
				}
			},"DEFAULT_YES",
				"DEFAULT_NO",
				null
			);
			break;
		default:
			SellItemWithConfirm();
			break;
		}

	}

	private void SellItemWithConfirm() {
		var user = Singleton<UserData>.Instance;

		int num = multiSelectItems.Count;
		// The dialog receives the count and the summed sell price; for example, three items worth
		// 100, 200 and 50 give num 3 and sum 350.
		int sum = multiSelectItems.Select(id => user.Armaments.Find(a => a.Id == id).Gold).Sum();

		CommonDialog.Instance.Open2(
			StringManager.T ("System:ARM_SELL_CONFIRM_TITLE"), 
			StringManager.T ("System:ARM_SELL_CONFIRM", new object[] {num, sum}), 
			n => {
				if (n == 0) {
					//販売実行
					SellItems();
				}
			}, "DEFAULT_YES", 
			"DEFAULT_NO", 
			null
		);
	}

	private void SellItems() {
		var user = Singleton<UserData>.Instance;
		var parameters = new JObject {
			{"ids", new JArray(multiSelectItems)},
		};
		
		WebApiManager.Request("armament/sell", parameters)
		.Subscribe(res => {
			// The response carries the new gold balance, which replaces the old one instead of
			// being added to it.
			int gold = (int)res["gold"];
			
			user.Gold = gold;
			
			//所有アイテムの更新
			foreach (var id in multiSelectItems) {
				// Removes the sold armaments from the local list so the redraw no longer shows
				// them.
				user.Armaments.Remove(user.Armaments.FirstOrDefault(a => a.Id == id));
			}
			user.OnChange.OnNext(Unit.Default);
			
			Reset();
			equipListManager.Redraw();
			
			HomeManager.instance.updateStaminaInfo(true);
			SoundManager.PlaySE("getCoin");
			// Three coin sounds play at 0, 0.1 and 0.2 seconds.
			SoundManager.PlaySEdeley("getCoin", 0.1f);
			SoundManager.PlaySEdeley("getCoin", 0.2f);
			
			//結果表示
			CommonDialog.Instance.Open (
				StringManager.T("System:ARM_SOLD_TITLE"),
				StringManager.T("System:ARM_SOLD"),
				n => 
				{
					// Closing the result dialog rebuilds the equip list in sell mode.
					var info = new WeaponEquipListInfo(Mode.Sell, string.Empty, string.Empty, false, null, null, null);
					equipListManager.SetData(info);
				},
				"DEFAULT_CLOSE"
			);
		});
	}

	/// <summary>
	/// Empties all ten slots, zeroes the count and the total, and refreshes the labels and the
	/// button.
	/// </summary>
	void Reset(){
		for (int i=0; i < 10; i++) {
			ResetWeapon(i);		
		}
		totalGold = 0;
		selectNum = 0;
		UpdateUI();
	}
	
	/// <summary>
	/// Recounts the slots from scratch. Example: slots [12, -1, 40, -1, ...] with sell prices 100
	/// and 250 give selectNum 2 and totalGold 350, and the sell button is enabled.
	/// </summary>
	void UpdateSellWeapon () {
		selectNum = 0;
		for (int i=0; i < 10; i++) {
			if (targetSellWeapons[i] == -1) {
				ResetWeapon(i);
			} else {
				selectNum++;
				SetWeapon(i, Singleton<UserData>.Instance.Armaments.Find(a => a.Id == targetSellWeapons[i]));
			}
		}
		
		int tmpGold = 0;
		for (int i=0; i < 10; i++) {
			if (targetSellWeapons[i] > -1) {
				var target = Singleton<UserData>.Instance.Armaments.Find(a => a.Id == targetSellWeapons[i]);
				tmpGold += target.Gold;
			}
			totalGold = tmpGold;
			UpdateUI();	
		}
		//ボタンの有効状態を設定
		sellButton.isEnabled = selectNum != 0;
	}
	

	void OnDisable () {
		if(equipListManager != null) {
			equipListManager.OnMultipleWeaponUpdated -= MultipleWeaponClicked;
		}
	}
	
	public void SetWeapon(int index, Armament weapon){
		weaponIcons[index].item = weapon;
	}
	
	public void ResetWeapon(int index){
		targetSellWeapons[index] = -1;
		ResetMonsterSprite(index);
	}
	
	private void ResetMonsterSprite(int index) {
		weaponIcons[index].item = null;
	}
	
	public void ClickFang(){
		string nameStr = UIButton.current.name;
		
		// The button name must end in a two-digit, 1-based slot number; a name ending in "03" maps
		// to index 2.
		int index = int.Parse(nameStr.Substring(nameStr.Length - 2, 2)) - 1;
		if(targetSellWeapons[index] == -1){
			return;
		}
		
		Remove(targetSellWeapons[index]);
		equipListManager.UpdateMultiSelectItems(targetSellWeapons);
	}
	
	void UpdateUI() {
		nowGold = Singleton<UserData>.Instance.Gold;
		labelGold.text = string.Empty + nowGold + "G";
		labelTotal.text = string.Empty + totalGold + "G";
		labelSelect.text = string.Empty + selectNum + "/10";
		
		sellButton.isEnabled = selectNum != 0;
	}
	
	public void StartMonsterSell(){
		JObject requestParam = new JObject();
		JArray targetMonsterIDs = new JArray();
		// The first selected weapon equipped in any of the three checked contexts aborts the whole
		// request with a dialog, before anything is sent.
		foreach(int targetUid in targetSellWeapons){
			if(targetUid != -1){
				targetMonsterIDs.Add((JToken)targetUid);
				
				//連携
				if(Singleton<UserData>.Instance.IsFangEquiped(targetUid)){
					HomeManager.instance.OpenResultDialog(StringManager.T("System:FANG_SELL_ERROR_TITLE"), StringManager.T("System:FANG_SELL_ERROR_EQUIPED"));
					return;
				}
				//PvP
				if(Singleton<UserData>.Instance.IsPVPFangEquiped(targetUid)){
					HomeManager.instance.OpenResultDialog(StringManager.T("System:FANG_SELL_ERROR_TITLE"), StringManager.T("System:FANG_SELL_ERROR_EQUIPED_DUEL"));
					return;
				}
				//フレンドルーム
				if(Singleton<UserData>.Instance.IsFriendFangEquiped(targetUid)){
					HomeManager.instance.OpenResultDialog(StringManager.T("System:FANG_SELL_ERROR_TITLE"), StringManager.T("System:FANG_SELL_ERROR_EQUIPED_FRIEND"));
					return;
				}
			}	
		}
		
		// With no occupied slot, nothing is sent.
		if(targetMonsterIDs.Count == 0){
			Debug.LogWarning("Item count is 0");
			return;
		}
		
		requestParam["ids"] = targetMonsterIDs;
		isSellRequest = true;
		MonoAutoSingleton<WebApiManager>.Instance.Request("Weapons/sell", requestParam, delegate(JToken result) {
			var userData = Singleton<UserData>.Instance;
			
			int newGold = (int)result["gold"];
			int oldGold = userData.Gold;			
			
			userData.Gold = newGold;
			userData.OnChange.OnNext(Unit.Default);
			
			// The tracked and displayed amount is the change in gold; for example, 1000 before and
			// 1600 after gives 600.
			FiveRocks.TrackEvent("gold", "sell_fang", string.Empty, string.Empty, userData.Gold - oldGold);
			ClearSellData();
			
			isSellRequest = false;
			dialogConfirm.SetActive(false);
			HomeManager.instance.OpenResultDialog(StringManager.T("System:FNAG_SOLD_TITLE"), StringManager.T("System:FNAG_SOLD", newGold - oldGold), true);
			
			HomeManager.instance.UpdateUserAllForce();
			
			SoundManager.PlaySE("getCoin");
			SoundManager.PlaySEdeley("getCoin", 0.1f);
			SoundManager.PlaySEdeley("getCoin", 0.2f);
		});
		
		StartCoroutine(waitSellRequest());
	}
	
	IEnumerator waitSellRequest(){
		// Yields each frame until the request callback clears the flag, then restores the back
		// button and refreshes the stamina display.
		while(isSellRequest){
			yield return 0;
		}
		HomeManager.instance.SetBackButton(true);
		HomeManager.instance.updateStaminaInfo(true);
	}
	
	public void ClearSellData()
	{
		for(int i = 0; i < 10; ++i){
			targetSellWeapons[i] = -1;
			ResetMonsterSprite(i);
		}	
		totalGold = 0;
		selectNum = 0;
		UpdateUI();
	}
	
	/// <summary>
	/// Clears only the first slot holding the id. If no slot holds it, the method returns without a
	/// redraw; otherwise UpdateSellWeapon recounts selectNum and the total.
	/// </summary>
	public void Remove(long uid)
	{
		multiSelectItems.Remove(uid);

		bool isReset = false;
		for(int i = 0; i < 10; ++i) { 
			if (targetSellWeapons[i] == uid) {
				targetSellWeapons[i] = -1;
				--selectNum;
				isReset = true;
				break;
			}
		}
		
		if (!isReset) return;
		
		UpdateSellWeapon();
	}
}
