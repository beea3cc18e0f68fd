/*
 * Opens a monster panel by setting a MonsterMenuBeltManager mode, and closes it by playing its
 * position tween in reverse. An optional callback is held and runs once when the object next
 * becomes disabled. Show and Hide both drop any pending callback.
 */
using UnityEngine;

public class PanelMonster : MonoBehaviour {

	public MonsterMenuBeltManager monsterMenuBeltManager = null;
	private System.Action disableAction = null;

	public MonsterMenuBeltManager.MODE Mode{
		get {
			return this.monsterMenuBeltManager.GetMode ();
		}
	}

	void OnDisable(){
		if(this.disableAction != null){
			this.disableAction ();
			// The callback is cleared after running, so it fires only once per ClosePanel.
			this.disableAction=null;
			
		}

	}

	/// <summary>
	/// 指定モードでパネルを表示
	/// </summary>
	/// <param name="mode">モード</param>
	public void Show(MonsterMenuBeltManager.MODE mode) {
		this.disableAction = null;
		if (monsterMenuBeltManager != null) {
			monsterMenuBeltManager.SetMode (mode);
		}
	}

	/// <summary>
	/// パネルを閉じる
	/// </summary>
	public void Hide() {
		disableAction = null;
		this.gameObject.SetActive (false);
	}

	/// <summary>
	/// パネルを閉じる(アニメーション付き)
	/// </summary>
	/// <param name="disableAction">アクション終了時に呼び出す処理</param>
	public void ClosePanel(System.Action disableAction=null) {
		// When the object is already inactive nothing is stored, so the callback passed in never
		// runs.
		if (this.gameObject.activeSelf) {
			this.disableAction = disableAction;
			this.GetComponent<MoveEndClose> ().isClose = true;
			this.GetComponent<TweenPosition>().PlayReverse();
		}
	}

}
