/*
 * Shows and hides a belt panel that holds a MonsterSwordManager object, and records the mode it
 * was opened in. Show stores the mode, activates the panel and the manager object, and puts the
 * manager into dialog or equip mode. Hide resets the mode to None and deactivates the panel. Most
 * forwarded calls are skipped while the mode is None.
 */
using UnityEngine;
using RenriRia.CS;
using Master;
using UniRx;

public class PanelBeltDialog : MonoBehaviour {
	/// <summary>モンスターソード管理 </summary>
	public GameObject MonsterSwordManager = null;

	private SHOW_MODE mode = SHOW_MODE.None;

	public enum SHOW_MODE {
		None = 0,
		MonsterSword = 1,
		MonsterSword_DialogMode = 2,
		MonsterSword_EquipMode = 3,
	}

	/// <summary>
	/// Gives the manager component only when IsMode groups the current mode under MonsterSword, so
	/// it is null after Hide or before Show.
	/// </summary>
	public MonsterSwordManager GetMonsterSwordManager() {
		if (IsMode(SHOW_MODE.MonsterSword)) {
			return MonsterSwordManager.GetComponent<MonsterSwordManager> ();
		} else {
			return null;
		}
	}

	/// <summary>
	/// Asking for MonsterSword matches a stored DialogMode or EquipMode, and other values must
	/// match exactly. For example, with EquipMode stored, IsMode(MonsterSword) is true and
	/// IsMode(MonsterSword_DialogMode) is false. A stored MonsterSword itself does not satisfy
	/// IsMode(MonsterSword).
	/// </summary>
	public bool IsMode(SHOW_MODE mode) {
		if (mode == SHOW_MODE.MonsterSword) {
			if (this.mode == SHOW_MODE.MonsterSword_DialogMode || this.mode == SHOW_MODE.MonsterSword_EquipMode) {
				return true;
			}
		} else if (mode == this.mode) {
			return true;
		}
		return false;
	}

	/// <summary>
	/// パネルを閉じる
	/// </summary>
	public void Hide() {
		mode = SHOW_MODE.None;
		this.gameObject.SetActive (false);
	}

	/// <summary>
	/// パネルを表示
	/// </summary>
	/// <param name="mode">モード</param>
	public void Show(SHOW_MODE mode) {
		this.mode = mode;
		SetActiveObject (mode);
		if (mode == SHOW_MODE.MonsterSword_DialogMode) {
			MonsterSwordManager.GetComponent<MonsterSwordManager>().SetDialogMode();
		} else if (mode == SHOW_MODE.MonsterSword_EquipMode) {
			MonsterSwordManager.GetComponent<MonsterSwordManager>().SetEquipMode();
			// Only equip mode forces the panel alpha to 1. Other modes leave the current alpha
			// unchanged.
			this.gameObject.GetComponent<UIPanel> ().alpha = 1f;
		}
	}

	private void SetActiveObject(SHOW_MODE mode) {
		if (!this.gameObject.activeSelf) {
			this.gameObject.SetActive (true);
		}
		// The panel is always activated, but the manager object is activated only for a mode other
		// than None.
		if (mode != SHOW_MODE.None && !MonsterSwordManager.activeSelf) {
			MonsterSwordManager.SetActive (true);
		}
	}

	/// <summary>
	/// Belt装備情報を更新（belt_set変更時に呼ぶ）
	/// </summary>
	public void UpdateFangSet() {
		// Called with mode None, this reactivates the panel but not the manager object, and still
		// forwards the refresh.
		SetActiveObject (mode);
		MonsterSwordManager.GetComponent<MonsterSwordManager>().UpdateFangSet();
	}

	/// <summary>
	/// Arms装備情報を更新（arms_set変更時に呼ぶ）
	/// </summary>
	public void UpdateArmsSet() {
		// The parameterless Subscribe starts the save and discards its result.
		Singleton<UserData>.Instance.UserArms.SaveEquipSet ()
			.Subscribe ();
	}

	#region MonsterMenuBeltManager Call
	/// <summary>
	/// 装備解除反映
	/// </summary>
	public void OnBackEquip() {
		// This and the next two forwarders do nothing before Show or after Hide, when the mode is
		// None.
		if (mode != SHOW_MODE.None) {
			MonsterSwordManager.GetComponent<MonsterSwordManager> ().OnBackEquip ();
		}
	}

	/// <summary>
	/// 牙セット設定＆反映
	/// </summary>
	public void SetCurrentSetNow() {
		if (mode != SHOW_MODE.None) {
			MonsterSwordManager.GetComponent<MonsterSwordManager> ().SetCurrentSetNow ();
		}
	}

	/// <summary>
	/// パネルを閉じる
	/// </summary>
	/// <param name="goto_home">ホームに戻るならtrue</param>
	public void ClosePanel(bool goto_home = false) {
		if (mode != SHOW_MODE.None) {
			MonsterSwordManager.GetComponent<MonsterSwordManager> ().ClosePanel (goto_home);	
		}
	}
	#endregion
}
