/*
 * Drives the equipment panel that shows several fang sets side by side in a scroll view, one
 * cloned MonsterEquipManager per set, and switches between an equip mode and a pre-dungeon dialog
 * mode. OnEnable rebuilds the per-set managers from a hidden template and scrolls to UserData's
 * current set; the arrow buttons step between sets and copy the chosen set into
 * UserData.EquipFangs. Fang actions from child objects are forwarded to the manager of the current
 * set. UpdateFangSet compacts every set, syncs the equipped fangs and calls the save API when a
 * slot changed.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Linq;
using UniRx;
using RenriRia.CS;
using DG.Tweening;

public class MonsterSwordManager : MonoBehaviour {
	/// <summary>
	/// Horizontal distance between neighbouring sets, used both when placing each cloned manager
	/// and when positioning the scroll view.
	/// </summary>
	private const int sword_width = 640;
	public UIScrollView scrollView;
	public MonsterManager _monsterManager;
	public GameObject dialogSubMenu;

	/// <summary>
	/// Read by OnEnable, so calling SetDialogMode before the panel is enabled makes the rebuilt
	/// managers start in dialog mode.
	/// </summary>
	bool is_dialog_mode = false;

	public GameObject buttonStart;
	public GameObject panelBelt;

	public GameObject buttonStartRec;
	public GameObject buttonStartRecNoMic;
	public GameObject labelNoRec;
	public GameObject arrowLeft;
	public GameObject arrowRight;

	//御守りセット決まっている
	int maxFangSetNum = 3;

	//UserDataを持っておく
	UserData user = UserData.Instance;
	
	//MonsterEquipManager
	public List<MonsterEquipManager> _equipManagers = new List<MonsterEquipManager>();
	public GameObject armPanel;
	public ArmamentIconManager[] armIcons;
	public UILabel labelArmamentSetNo;

	public UILabel staminaLabel;
	public UILabel staminaDungeonLabel;
	public UILabel staminaRestLabel;
	public UIProgressBar staminaBar;

	public UISprite autoSuperSprite;

	public UILabel[] labelElementalDamage = new UILabel[5];

	public GameObject baseEquipManager;

	/// <summary>
	/// Extra horizontal shift subtracted from the scroll position: 370 in equip mode, 0 in dialog
	/// mode.
	/// </summary>
	int offset = 370;

	void OnEnable () {
		_equipManagers.Clear();
		// Removes all previously built set managers; DestroyImmediate empties the container at
		// once, so the new clones are not mixed with old ones still pending destruction.
		var sv_table = scrollView.gameObject.transform.FindChild("Container");
		for(int i=sv_table.transform.childCount-1; i>=0; --i)
		{
			DestroyImmediate(sv_table.transform.GetChild(i).gameObject);
		}

		// The template stays hidden; only its clones are shown.
		baseEquipManager.SetActive(false);

		panelBelt = transform.parent.gameObject;

		// The configured set count overrides the field's default of 3 and controls how many
		// managers are built and how far the arrows can go.
		maxFangSetNum = Configure.GetInt("Home.MaxFangSet", 3);

		for(int i=0; i<maxFangSetNum; i++){
			var menager = makeMonsterEquipManager(i);
			if(is_dialog_mode)
				menager.SetDialogMode();
			else
				menager.SetEquipMode();
			_equipManagers.Add(menager);
		}

		//コンテナの位置調整
		float dragAmountH = UserData.Instance.CurrentEquipFangSet / (float)(maxFangSetNum - 1);
		// Drag amount is the set index over the last index, so with 3 sets, set 0 gives 0, set 1
		// gives 0.5 and set 2 gives 1.
		scrollView.SetDragAmount(dragAmountH,0,false);

		//矢印の調整
		setCurrentArrow();

		UpdateStaminaUI();
	}

	public void SetCurrentSetNow()
	{
		scrollView.SetDragAmount(UserData.Instance.CurrentEquipFangSet / (float)(maxFangSetNum - 1), 0, false);
	}

	/// <summary>
	/// Compacts every set, copies the current set into the equipped slots, tells the user if any
	/// set was compacted and calls the equip API only when a slot changed and no backup is active.
	/// </summary>
	public void UpdateFangSet()
	{
		bool f = false;
		for (int i = 0; i < maxFangSetNum; i++)
		{
			// Uses |= rather than a short-circuit OR so checkFangBlank runs on every set even
			// after one has already shifted.
			f |= checkFangBlank(i);
		}

		int tg = user.CurrentEquipFangSet;

		int equipCount = 0;
		for (int i = 0; i < 3; i++) {
			// Counts only slots whose fang differs, so re-selecting an unchanged set makes no API
			// call.
			if (user.EquipFangs[i] == user.EquipFangSets[tg][i]) continue;
			user.EquipFangs[i] = user.EquipFangSets[tg][i];
			equipCount++;
		}

		if (f)
		{
			HomeManager.instance.OpenResultDialog(StringManager.T("System:FANG_SHIFTED_TITLE"), StringManager.T("System:FANG_SHIFTED"), false);
		}

		if (!FangBackupData.Instance.EquipBackuped && equipCount > 0) {
			UserData.Instance.CallSetEquipFangsApi();
		}
	}

	/// <summary>
	/// goto_home skips switching the monster manager back out of list mode; the fang sets are
	/// synced whichever way the panel closes.
	/// </summary>
	public void ClosePanel(bool goto_home = false){
		panelBelt.GetComponent<PanelBeltDialog>().Hide();
		if(is_dialog_mode){
			HomeManager.instance.CloseBeltDialog();
		}
		else{
            if(!goto_home)
			    _monsterManager.SetListMode(false);
		}
		UpdateFangSet();
	}

	/// <summary>
	/// Turns on the start button and armament panel, switches every set manager to dialog mode and
	/// shows the auto-super button only when some owned fang counts as an event super fang for the
	/// current dungeon's area.
	/// </summary>
	public void SetDialogMode(){
		is_dialog_mode = true;
		offset = 0;
		buttonStart.SetActive(true);
		if(armPanel != null){
			updateArmamentInfo();
			armPanel.SetActive(true);
		}

		//setting dialog mode
		foreach(var m in _equipManagers){
			m.SetDialogMode();
		}

		var dungeonId = HomeManager.Instance.DungeonId;
		var dungeonData = StageDataManager.Instance.dungeonDataDict [dungeonId];
		var areaId = dungeonData.area.Id;
		var exchangeId = dungeonData.area.ExchangeId;
		autoSuperSprite.gameObject.SetActive(this.HasSuperFang(areaId, exchangeId));
		autoSuperSprite.GetComponentInParent<UIGrid>().enabled = true;
	}

	/// <summary>
	/// Scans all owned fangs and stops at the first one whose IsEventSuper check passes for the
	/// given area and exchange item; returns false for an empty collection.
	/// </summary>
	private bool HasSuperFang(int areaId, int stackItemId)
	{
		foreach (var fang in RenriRia.CS.Singleton<UserData>.Instance.Fangs)
		{
			if (fang.IsEventSuper(areaId, stackItemId))
			{
				return true;
			}
		}
		return false;
	}

    /// <summary>
    /// Starts at -1 so the first frame with ready user data normally differs and triggers a
    /// refresh.
    /// </summary>
    int lastStaminaCount = -1;
    /// <summary>
    /// Redraws stamina only when the remaining seconds change, not every frame.
    /// </summary>
    void Update()
    {
        if (!UserData.Instance.IsReady)
            return;
        
        int newStaminaCount = user.StaminaRestSeconds;
        if (newStaminaCount == lastStaminaCount)
            return;
        
        this.UpdateStaminaUI();
        lastStaminaCount = newStaminaCount;
    }

    void UpdateStaminaUI()
    {
		// Only staminaLabel is checked; when it is assigned, the other stamina widgets are used
		// without checks.
		if (staminaLabel == null)
			return;

		var dungeonId = HomeManager.Instance.DungeonId;
		var dungeonData = StageDataManager.Instance.dungeonDataDict [dungeonId];

		// コストの表示
		staminaLabel.text = user.StaminaNow + "/" + user.StaminaMax;
		staminaDungeonLabel.text = StringManager.T("System:CONSUMING_STAMINA") + " " + dungeonData.Stamina;
		staminaBar.value = user.StaminaNow / (float)user.StaminaMax;
		
		// 回復
		var restSeconds = user.StaminaRestSeconds;
		// Formats minutes and zero-padded seconds, for example 125 seconds gives "2" and "05"; at
		// zero or below the label is cleared.
		if (restSeconds > 0) {
			staminaRestLabel.text = StringManager.T("System:AFTER_TIME_MINUTE_SECOND", (restSeconds / 60).ToString("0"), (restSeconds % 60).ToString("00"));
		}
		else {
			staminaRestLabel.text = string.Empty;
		}
    }

	/// <summary>
	/// Shows the two items of the current armament set, its number counted from 1, and the player's
	/// five elemental values built from the current elements.
	/// </summary>
	private void updateArmamentInfo()
	{
		var userArm = UserData.Instance.UserArms;
		armIcons[0].item = userArm.GetCurrentArmamentSet()[0];
		armIcons[1].item = userArm.GetCurrentArmamentSet()[1];

		labelArmamentSetNo.text = "No." + (userArm.CurrentEquipArmSet + 1);

		var player = Master.PlayerElementInfo.CreateByCurrentElements();
		labelElementalDamage[0].text = string.Empty + player.fire;
		labelElementalDamage[1].text = string.Empty + player.water;
		labelElementalDamage[2].text = string.Empty + player.tree;
		labelElementalDamage[3].text = string.Empty + player.light;
		labelElementalDamage[4].text = string.Empty + player.dark;
	}

	/// <summary>
	/// Hides all dialog-only buttons and restores the 370 scroll offset before switching every set
	/// manager to equip mode.
	/// </summary>
	public void SetEquipMode(){
		is_dialog_mode = false;
		buttonStart.SetActive(false);
		buttonStartRec.SetActive(false);
		buttonStartRecNoMic.SetActive(false);
		labelNoRec.SetActive(false);
		armPanel.SetActive(false);

		offset = 370;

		//setting equip mode
		foreach(var m in _equipManagers){
			m.SetEquipMode();
		}
	}

	public void CloseSubMenu(){
		if (is_dialog_mode) return;
		SoundManager.PlaySE("button_on");
		dialogSubMenu.SetActive(false);
	}

	/// <summary>
	/// Lets the current set's manager pick fangs, then replaces weapon and shield only when a
	/// better candidate differs from what is equipped, saves, syncs the equipped fangs and
	/// refreshes the icons.
	/// </summary>
	public void AutoChangeFang(int areaId, int stackItemId, FangEquipAutoMode mode)
	{
		_equipManagers[user.CurrentEquipFangSet].AutoChangeFang(areaId, stackItemId, mode);

		var userArm = UserData.Instance.UserArms;
		var list = userArm.GetCurrentArmamentSet();
		var weapon = this.CalculateAutoArmaments(ArmKind.Weapon, mode);
		var shield = this.CalculateAutoArmaments(ArmKind.Shield, mode);
		// Slot 0 of the armament set holds the weapon and slot 1 the shield.
		if (weapon != null && list[0] != weapon)
		{
			userArm.UpdateEquipArmIds(userArm.CurrentEquipArmSet, 0, weapon.Id);
		}
		if (shield != null && list[1] != shield)
		{
			userArm.UpdateEquipArmIds(userArm.CurrentEquipArmSet, 1, shield.Id);
		}
		// Subscribe is called with no handlers, so the outcome of the save is not acted on here.
		UserData.Instance.UserArms.SaveEquipSet().Subscribe();

		UpdateFangSet();
		updateArmamentInfo();

		_equipManagers[user.CurrentEquipFangSet].updateIcon();
	}

	public void ClickAutoButton(GameObject arg)
	{
		var dungeonId = HomeManager.Instance.DungeonId;
		var dungeonData = StageDataManager.Instance.dungeonDataDict [dungeonId];
		var areaId = dungeonData.area.Id;
		var exchangeId = dungeonData.area.ExchangeId;
		// The mode comes from the clicked button's object name; any other name does nothing.
		switch (arg.name)
		{
			case "AutoStrongest":
				this.AutoChangeFang(areaId, exchangeId, FangEquipAutoMode.Strongest);
				break;
			case "AutoFire":
				this.AutoChangeFang(areaId, exchangeId, FangEquipAutoMode.Fire);
				break;
			case "AutoWater":
				this.AutoChangeFang(areaId, exchangeId, FangEquipAutoMode.Water);
				break;
			case "AutoWood":
				this.AutoChangeFang(areaId, exchangeId, FangEquipAutoMode.Wood);
				break;
			case "AutoLight":
				this.AutoChangeFang(areaId, exchangeId, FangEquipAutoMode.Light);
				break;
			case "AutoDark":
				this.AutoChangeFang(areaId, exchangeId, FangEquipAutoMode.Dark);
				break;
			case "AutoSuper":
				this.AutoChangeFang(areaId, exchangeId, FangEquipAutoMode.Super);
				break;
		}
	}

	/// <summary>
	/// Scores every owned armament of the given kind as Attack + Defense + Rarity × 0.1 and doubles
	/// and rounds the score when its element matches the mode; for example 10 + 5 + 3 × 0.1 = 15.3
	/// becomes 31 for a fire item in Fire mode. Strongest and Super modes never double. Returns the
	/// highest scorer, the first in list order on a tie, or null when none exist.
	/// </summary>
	private Armament CalculateAutoArmaments(ArmKind type, FangEquipAutoMode mode)
	{
		var arm = UserData.Instance.Armaments
			.Where(x => x.ArmKind == type)
			.Select(x => new ArmParam
			{
				arm = x,
				value = x.Attack + x.Defense + x.Rarity * 0.1f
			})
			.Select(x =>
			{
				if (x.arm.Property == "FIRE" && mode == FangEquipAutoMode.Fire) x.value = Mathf.RoundToInt(x.value * 2);
				if (x.arm.Property == "WATER" && mode == FangEquipAutoMode.Water) x.value = Mathf.RoundToInt(x.value * 2);
				if (x.arm.Property == "TREE" && mode == FangEquipAutoMode.Wood) x.value = Mathf.RoundToInt(x.value * 2);
				if (x.arm.Property == "LIGHT" && mode == FangEquipAutoMode.Light) x.value = Mathf.RoundToInt(x.value * 2);
				if (x.arm.Property == "DARK" && mode == FangEquipAutoMode.Dark) x.value = Mathf.RoundToInt(x.value * 2);
				return x;
			})
			.OrderByDescending(x => x.value)
			.FirstOrDefault();
		if (arm == null) return null;
		return arm.arm;
	}
	
	// Call From MonsterEquip
	public void ChangeFang(){
		_equipManagers[user.CurrentEquipFangSet].ChangeFang();
	}
	public void UnequipFang(){
		_equipManagers[user.CurrentEquipFangSet].UnequipFang();
	}
	public void OpenDetail(){
		_equipManagers[user.CurrentEquipFangSet].OpenDetail();
	}

	/// <summary>
	/// Moves the non-empty fangs of one set to the front while keeping their order and returns
	/// whether any fang moved; for example [A, null, B] becomes [A, B, null] and returns true. When
	/// a move happens, fewer than 3 fangs are present, so the write-back always runs then.
	/// </summary>
	private bool checkFangBlank(int target)
	{
		MonsterFang[] srcFangs = new MonsterFang[3];

		int dstIndex = 0;
		bool flag = false;

		for (int i = 0; i < 3; i++)
		{
			if (user.EquipFangSets[target][i] != null)
			{
				srcFangs[dstIndex] = user.EquipFangSets[target][i];
				if (dstIndex != i)
				{
					flag = true;
				}
				dstIndex++;
			}
		}

		if (dstIndex < 3 && flag)
		{
			for (int i = dstIndex; i < 3; i++)
			{
				srcFangs[i] = null;
			}
			for (int i = 0; i < 3; i++)
			{
				user.EquipFangSets[target][i] = srcFangs[i];
			}
		}

		return flag;
	}

	public void OnBackEquip()
	{
		_equipManagers[user.CurrentEquipFangSet].BackEquipMonster();
	}

	public void OnButtonRightArrow()
	{
		SoundManager.PlaySE ("button_on");
		changeCurrentSet (1);
	}

	public void OnButtonLeftArrow()
	{
		SoundManager.PlaySE ("button_on");
		changeCurrentSet (-1);
	}

	/// <summary>
	/// Clamps the new index to 0…maxFangSetNum-1; at either end the index does not change, but the
	/// armament info and the current set's icons are still refreshed and fang selection is
	/// reopened.
	/// </summary>
	void changeCurrentSet(int dir){
		int tmp = UserData.Instance.CurrentEquipFangSet;
		tmp += dir;

		if(tmp < 0)
			tmp = 0;
		else if(tmp > maxFangSetNum-1)
			tmp = (maxFangSetNum-1);

		if(UserData.Instance.CurrentEquipFangSet != tmp){
			UserData.Instance.CurrentEquipFangSet = tmp;
			setCurrentArrow();
			// Only the three slots are copied into EquipFangs here; nothing is sent to the server
			// until UpdateFangSet runs.
			for(int i = 0; i<3; i++)
				user.EquipFangs[i] = user.EquipFangSets[tmp][i];
			scrollView.SetDragAmount(UserData.Instance.CurrentEquipFangSet * 1f / (maxFangSetNum - 1), 0, false);
			// For example, set 2 in dialog mode (offset 0) gives x = -1280, and set 1 in equip
			// mode gives -370 - 640 = -1010.
			scrollView.transform.localPosition = new Vector3(-offset + sword_width * -tmp, 0f, 0f);
		}
		updateArmamentInfo();
		_equipManagers[user.CurrentEquipFangSet].updateIcon();
		_equipManagers[user.CurrentEquipFangSet].GoFangSelect();
	}

	/// <summary>
	/// Hides the left arrow on the first set and the right arrow on the last set.
	/// </summary>
	void setCurrentArrow(){
		if(UserData.Instance.CurrentEquipFangSet == 0 ){
			arrowLeft.SetActive(false);
			arrowRight.SetActive(true);
		}
		else if(UserData.Instance.CurrentEquipFangSet >= maxFangSetNum-1){
			arrowLeft.SetActive(true);
			arrowRight.SetActive(false);
		}
		else{
			arrowLeft.SetActive(true);
			arrowRight.SetActive(true);
		}
	}

	public void changeNextCurrentArmamentsSet()
	{
		SoundManager.PlaySE ("equipItem");
		var userArm = UserData.Instance.UserArms;
		userArm.CurrentEquipArmSet++;
		// Cycles through armament sets 0 to 4 and wraps back to 0 after 4.
		if (userArm.CurrentEquipArmSet > 4) userArm.CurrentEquipArmSet = 0;
		updateArmamentInfo();
		_equipManagers[user.CurrentEquipFangSet].updateIcon();
	}

	/// <summary>
	/// Clones the template into the scroll container at x = 640 × no, names it by its number
	/// counted from 1 and tells it which set it shows.
	/// </summary>
	MonsterEquipManager makeMonsterEquipManager(int no){
		GameObject obj = Object.Instantiate(baseEquipManager);
		obj.name = "MonsterEquipManager" + (no+1);
		obj.transform.parent = scrollView.gameObject.transform.FindChild ("Container");
		obj.transform.localPosition = new Vector3(sword_width * no, 0f, 0f);
		// Assigning transform.parent keeps the world transform, so the local scale is reset
		// afterwards.
		obj.transform.localScale = Vector3.one;
		obj.GetComponent<MonsterEquipManager>().SetEquipNo(no);
		obj.SetActive(true);

		return obj.GetComponent<MonsterEquipManager>();
	}

	/// <summary>
	/// Pairs an armament with its auto-equip score while the candidates are ranked.
	/// </summary>
	private class ArmParam
	{
		public Armament arm;
		public float value;
	}
}
