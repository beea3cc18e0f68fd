/*
 * Shows the user's fang sets as pages side by side in a scroll view, one FangEquipManager clone
 * per set, and keeps UserData's current set and EquipFangs in step with the page shown.
 * Initialize, called from Awake, reads the set count and builds the pages. The arrow handlers
 * clamp the new index, copy that set's three fangs into EquipFangs and scroll to the page. Edits
 * are passed to the current page's manager, then UpdateFangSet closes gaps in every set and copies
 * the current set again. Dialog and equip modes change which buttons and panels are visible and
 * are passed on to every page.
 */
using UnityEngine;
using System.Collections.Generic;

public class FangSwordManager : MonoBehaviour
{
    /// <summary>
    /// Set from configuration in Initialize and 0 until then.
    /// </summary>
    private int maxFangSetNum = 0;
    public UIScrollView scrollView;

	// 魔具メニュー整理
    public FangMenuManager _fangMenuManager;

	public GameObject dialogSubMenu;
	private bool is_dialog_mode = false;
    public GameObject buttonStart;
    public GameObject panelBelt;

    public GameObject buttonStartRec;
    public GameObject buttonStartRecNoMic;
    public GameObject labelNoRec;
    public GameObject arrowLeft;
    public GameObject arrowRight;

    public GameObject armPanel;
    public ArmamentIconManager[] armIcons;
    public UILabel labelArmamentSetNo;

    /// <summary>
    /// Captured once when the component is created; later code reads the singleton both through
    /// this field and directly.
    /// </summary>
    private UserData user = RenriRia.CS.Singleton<UserData>.Instance;

	public List<FangEquipManager> _equipManagers = new List<FangEquipManager>();
    public UILabel[] labelElementalDamage = new UILabel[5];

    /// <summary>
    /// Half the page width less 39, which is 633; page n is placed at x = -633 - 1344·n, so the
    /// second page sits at -1977.
    /// </summary>
    private int offset = 1344 / 2 - 39;
    public GameObject baseEquipManager;

    private bool IsInitialize = false;

    //魔具のページング調整

    private const float paging_fix_accel = 10f;

    private const int sword_width = 1344;

    /// <summary>
    /// Awake runs before OnEnable, so maxFangSetNum is known when OnEnable computes the scroll
    /// amount.
    /// </summary>
    void Awake()
    {
        this.Initialize();
    }

    void OnEnable()
    {
        // The scroll amount is the set index over the last index; with three sets, set 1 gives
        // 0.5.
        float amount = (float)RenriRia.CS.Singleton<UserData>.Instance.CurrentEquipFangSet / (float)(maxFangSetNum - 1);
        this.scrollView.SetDragAmount(amount, 0f, false);

        //右矢印の表示
        this.setCurrentArrow();
    }

    public void Initialize()
    {
        // Guarded so the pages are built only once even if this is called again.
        if (IsInitialize) return;
        IsInitialize = true;

        // The template stays hidden; only its clones are shown.
        this.baseEquipManager.gameObject.SetActive(false);
		panelBelt = transform.parent.gameObject;
		maxFangSetNum = Configure.GetInt("Home.MaxFangSet", 3);
		for (int i = 0; i < maxFangSetNum; i++)
        {
            FangEquipManager fangEquipMgr = this.makefangEquipManager(i);
            fangEquipMgr.Initialize();

            // Pages built after SetDialogMode start in dialog mode, and SetDialogMode also
            // switches pages that already exist.
            if (is_dialog_mode) { fangEquipMgr.SetDialogMode(); }
            else { fangEquipMgr.SetEquipMode(); }

            this._equipManagers.Add(fangEquipMgr);
        }
    }

    public void SetCurrentSetNow()
    {
        this.scrollView.SetDragAmount((float)RenriRia.CS.Singleton<UserData>.Instance.CurrentEquipFangSet / (float)(maxFangSetNum - 1), 0f, false);
    }

    public void UpdateFangSet()
    {
        // Every set is compacted, not only the current one; shifted records whether any set moved.
        bool shifted = false;
        for(int target=0; target<maxFangSetNum; target++)
        {
            //盾装備でプレゼントを取得すると、盾が削除されるが、前詰めされないため、前詰め処理
            shifted |= this.checkFangBlank(target);
        }

        int setNow = this.user.CurrentEquipFangSet;
        // EquipFangs mirrors the three slots of the current set.
        for (int i=0; i<3; i++)
        {
            user.EquipFangs[i] = user.EquipFangSets[setNow][i];
        }

        //前詰めされた場合は、メッセージを表示する。
        if (shifted) 
        {
			MonoSingleton<HomeManager>.instance.OpenResultDialog(StringManager.T("System:FANG_SHIFTED_TITLE"), StringManager.T("System:FANG_SHIFTED"), false);
            this._equipManagers[user.CurrentEquipFangSet].UpdateIcon();
        }
    }

	public void ClosePanel(bool goto_home = false)
    {
		panelBelt.GetComponent<PanelBeltDialog>().Hide();
		// In dialog mode the belt dialog is closed through HomeManager; otherwise the list mode is
		// switched off unless goto_home is set. The sets are applied in both cases.
		if (is_dialog_mode)
		{
            MonoSingleton<HomeManager>.instance.CloseBeltDialog();
		}
        else if (!goto_home)
        {
            this._fangMenuManager.SetListMode(false);
        }

        //反映させる
		this.UpdateFangSet();
    }

	public void SetDialogMode()
	{
		is_dialog_mode = true;
		buttonStart.SetActive(true);
        // armPanel may be absent here; when present, its set number label is refreshed before the
        // panel is shown.
        if (this.armPanel != null)
        {
            this.updateArmamentInfo();
            this.armPanel.SetActive(true);
        }

        foreach (FangEquipManager fem in this._equipManagers)
        {
            fem.SetDialogMode();
        }
	}

    private void updateArmamentInfo()
    {
        UserArmament userArm = RenriRia.CS.Singleton<UserData>.Instance.UserArms;
        // Shown counting from 1, so index 0 reads "No.1".
        this.labelArmamentSetNo.text = "No." + (userArm.CurrentEquipArmSet + 1);
    }

	public void SetEquipMode()
	{
		is_dialog_mode = false;
		buttonStart.SetActive(false);

        this.buttonStartRec.SetActive(false);
        this.buttonStartRecNoMic.SetActive(false);
        this.labelNoRec.SetActive(false);

        this.armPanel.SetActive(false);

		foreach (FangEquipManager fem in this._equipManagers)
		{
			fem.SetEquipMode();
		}

	}

	public void CloseSubMenu()
	{
		// The sub-menu cannot be closed this way in dialog mode.
		if (is_dialog_mode) return;
		SoundManager.PlaySE("button_on");
		dialogSubMenu.SetActive(false);
	}

    public void AutoChangeFang()
    {
		// 魔具メニュー整理
        this._equipManagers[user.CurrentEquipFangSet].AutoChangeFang();
        // After the current page's manager changes fangs, the sets are compacted and copied into
        // EquipFangs again.
        this.UpdateFangSet();
        this.updateArmamentInfo();
    }

    public void ChangeFang()
    {
		// 魔具メニュー整理
        this._equipManagers[user.CurrentEquipFangSet].ChangeFang();

        //反映させる
        this.UpdateFangSet();
    }

    public void UnequipFang()
    {
		// 魔具メニュー整理
		this._equipManagers[user.CurrentEquipFangSet].UnequipFang();
		//反映させる
		this.UpdateFangSet();
    }

    //現在使用しているセット(user.EquipFangSets)を消して、詰める
    private bool checkFangBlank(int target)
    {
        // Copies the non-null fangs forward in order, and any fang that lands at a smaller index
        // marks a shift. [A, null, B] becomes [A, B, null] and returns true; [A, B, null] or an
        // all-null set returns false and nothing is written.
        MonsterFang[] checkfang = new MonsterFang[3];
        int counter = 0;
        bool isShifted = false;
        for (int i=0; i<3; i++)
        {
            if (user.EquipFangSets[target][i] != null)
            {
                checkfang[counter] = user.EquipFangSets[target][i];
                if (counter != i) isShifted = true;
                counter++;
            }
        }
        //前にも魔具が不足している場合は、末尾から削って、前に詰めた魔具で使用状態を上書きする。
        if (counter < 3 && isShifted)
        {
            for (int i=counter; i<3; i++)
            {
                checkfang[i] = null;
            }

            for (int i=0; i<3; i++)
            {
                // All three slots of the set are written through UserData, the trailing nulls
                // included.
                this.user.UpdateEquipFangSet(target, i, checkfang[i]);
            }
        }

        //戻り値は、詰める前と後の配列に差分があったかどうかの判定
        return isShifted;
    }

    public void OnBackEquip()
    {
		// 魔具メニュー整理
        this._equipManagers[user.CurrentEquipFangSet].BackEquipMonster();
    }

    public void OnButtonRightArrow()
    {
        SoundManager.PlaySE("button_on");
        this.changeCurrentSet(1);
    }

    public void OnButtonLeftArrow()
    {
        SoundManager.PlaySE("button_on");
        this.changeCurrentSet(-1);
    }

    private void changeCurrentSet(int dir)
    {
		// 魔具メニュー整理
		int nowSetNo = RenriRia.CS.Singleton<UserData>.Instance.CurrentEquipFangSet;
		nowSetNo += dir;
        // The index is clamped to 0..maxFangSetNum-1, so the arrows cannot move past the first or
        // last page.
        if (nowSetNo < 0)
        {
            nowSetNo = 0;
        }
        else if (nowSetNo > maxFangSetNum - 1)
        {
            nowSetNo = maxFangSetNum - 1;
        }

        if (RenriRia.CS.Singleton<UserData>.Instance.CurrentEquipFangSet != nowSetNo)
        {
			RenriRia.CS.Singleton<UserData>.Instance.CurrentEquipFangSet = nowSetNo;
        }

        //矢印の表示
        this.setCurrentArrow();

        //切り替え
        for (int i = 0; i < 3; i++)
        {
            user.EquipFangs[i] = user.EquipFangSets[nowSetNo][i];
        }

        // Both the drag amount and the container position are set, which places the chosen page at
        // x = -offset - 1344·index.
        this.scrollView.SetDragAmount(RenriRia.CS.Singleton<UserData>.Instance.CurrentEquipFangSet * 1f / (maxFangSetNum - 1), 0f, false);
        this.scrollView.transform.localPosition = new Vector3(-offset + -sword_width * nowSetNo, 41f, 0f);
        
        //装備変更カウンター切り替え
        this.updateArmamentInfo();

        // The icons of the new page are refreshed and its GoFangSelect runs, then the menu
        // manager's equip mode is set up.
        this._equipManagers[user.CurrentEquipFangSet].UpdateIcon();
        this._equipManagers[user.CurrentEquipFangSet].GoFangSelect();
        this._fangMenuManager.SetUpEquipMode(true);
    }

    private void setCurrentArrow()
    {
        int currentSet = RenriRia.CS.Singleton<UserData>.Instance.CurrentEquipFangSet;
        // The left arrow is hidden on the first set and the right arrow on the last; both are
        // shown in between.
        if (currentSet == 0)
        {
            this.arrowLeft.SetActive(false);
            this.arrowRight.SetActive(true);
        }
        else if (currentSet >= maxFangSetNum - 1)
        {
            this.arrowLeft.SetActive(true);
            this.arrowRight.SetActive(false);
        }
        else
        {
            this.arrowLeft.SetActive(true);
            this.arrowRight.SetActive(true);
        }
    }

    public void changeNextCurrentArmamentsSet()
    {
        SoundManager.PlaySE("equipItem");
        UserArmament userArm = RenriRia.CS.Singleton<UserData>.Instance.UserArms;
        userArm.CurrentEquipArmSet++;
        // The armament set cycles through indices 0 to 4 and wraps, so 4 goes to 0.
        if (userArm.CurrentEquipArmSet > 4)
        {
            userArm.CurrentEquipArmSet = 0;
        }
        this.updateArmamentInfo();
        this._equipManagers[user.CurrentEquipFangSet].UpdateIcon();
    }

    private FangEquipManager makefangEquipManager(int no)
    {
        GameObject newBaseManager = GameObject.Instantiate(this.baseEquipManager) as GameObject;
        newBaseManager.name = "MonsterEquipManager" + (no + 1);
        // Pages sit under the scroll view's Container child, one page width apart; localScale is
        // reset because setting transform.parent keeps the world scale.
        newBaseManager.transform.parent = this.scrollView.gameObject.transform.FindChild("Container");
        newBaseManager.transform.localPosition = new Vector3(no * sword_width, 0f, 0f);
        newBaseManager.transform.localScale = Vector3.one;
        // Each page gets its set index before it is activated.
        newBaseManager.GetComponent<FangEquipManager>().SetEquipNo(no);
        newBaseManager.SetActive(true);

        return newBaseManager.GetComponent<FangEquipManager>();
    }

}
