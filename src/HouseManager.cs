/*
 * Drives a house display made of named child containers. On press every child UISprite tweens to
 * grey over 0.2 seconds, and on release back to white; any running sequence is killed first so the
 * two tweens never fight over a color. SetNowHouse shows only the child whose name matches the
 * stored previous image. SetChangeHouseDemo instead shows the level-up container, starts its
 * animation and sets its two sprites, and IsDemo reports whether that animation is still playing.
 */
using RenriRia.CS;
using UnityEngine;
using DG.Tweening;
using System.Collections.Generic;

/// <summary>
/// ハウス管理クラス
/// </summary>
public class HouseManager : MonoBehaviour
{
	private GameObject changeAnime;

	#region フィールド変数
	Sequence seq;
	/// <summary>
	/// Starts at -1 so the first SetNowHouse call differs from the stored image, unless that is
	/// also -1. Later calls skip the child loop when the id is unchanged.
	/// </summary>
	private int house_image_id = -1;
	#endregion

	#region プライベート変数
	/// <summary>
	/// Event Trigger
	/// </summary>
	UIEventTrigger eventTrigger;
	#endregion

	/// <summary>
	/// 初期化
	/// </summary>
	void Start()
	{
		eventTrigger = GetComponent<UIEventTrigger>();
		EventDelegate.Add (eventTrigger.onPress, OnPress);
		EventDelegate.Add (eventTrigger.onRelease, OnRelease);
	}

	void OnDestroy()
	{
		// ハンドラ削除
		EventDelegate.Remove (eventTrigger.onPress, OnPress);
		EventDelegate.Remove (eventTrigger.onRelease, OnRelease);
	}

	void OnPress()
	{
		// 子のspriteを取得し、灰色にする
		Component[] sprites = gameObject.GetComponentsInChildren(typeof(UISprite));
		if (seq != null) {
			seq.Kill(false);
		}
		seq = DOTween.Sequence();
		foreach (UISprite sprite in sprites) {
			// Each getter and setter pair closes over its own sprite, so every joined tween
			// targets a different widget.
			var spr = sprite;
			seq.Join (DOTween.To(()=> spr.color, x=> spr.color = x, Color.grey, 0.2f));
		}
		seq.Play ();
	}

	/// <summary>
	/// クリック時元のイメージに戻す
	/// </summary>
	void OnRelease()
	{
		Component[] sprites = gameObject.GetComponentsInChildren(typeof(UISprite));
		if (seq != null) {
			seq.Kill(false);
		}
		seq = DOTween.Sequence();
		foreach (UISprite sprite in sprites) {
			var spr = sprite;
			seq.Join (DOTween.To(()=> spr.color, x=> spr.color = x, Color.white, 0.2f));
		}
		seq.Play ();
	}

	public void SetNowHouse()
	{
		int hi = UserData.Instance.HouseImagePrev;
		if (hi != house_image_id) {
			house_image_id = hi;
			// For example, hi = 3 gives "Container(House_03)", and every other child, including
			// the level-up container, is deactivated.
			var txt = string.Format ("Container(House_{0:D2})", hi);
			foreach (Transform child in transform) {
				child.gameObject.SetActive (child.name == txt);
			}
		}
	}

	public void SetChangeHouseDemo()
	{
		const string txt = "Container(HouseLevelUp)";
		int hi_next = UserData.Instance.HouseImage;
		// Copying the new image into the previous slot makes a later SetNowHouse target the
		// upgraded house.
		UserData.Instance.HouseImagePrev = UserData.Instance.HouseImage;
		// The outgoing house is taken as one below the new one: next 5 shows house_05 as Next and
		// house_04 as Current.
		int hi_cur = hi_next -1;
		foreach (Transform child in transform) {
			if (child.name == txt) {
				child.gameObject.SetActive (true);
				child.gameObject.GetComponent<Animation> ().Play ();
				// Kept so IsDemo can poll this animation after the demo starts.
				changeAnime = child.gameObject;
				changeAnime.transform.FindChild ("Container(Next)/Sprite(Next)").gameObject.GetComponent<UISprite>().spriteName = "house_" + hi_next.ToString("D2");
				changeAnime.transform.FindChild ("Container(Current)/Sprite(Current)").gameObject.GetComponent<UISprite>().spriteName = "house_" + hi_cur.ToString("D2");
			} else {
				child.gameObject.SetActive (false);
			}
		}
	}

	public bool IsDemo()
	{
		// Before any demo has run, there is nothing to poll, so it reports false.
		if (changeAnime != null) {
			return changeAnime.GetComponent<Animation> ().isPlaying;
		}
		return false;
	}

	/// <summary>
	/// ハウスクリック時武器・防具画面に移動
	/// </summary>
	public void OnClick()
	{
		// 家の画面なら移動しない
		if (HomeManager.instance.panelManager.CurrentPanel.Name == "Fang") {
			return;
		}
		// 武器・防具画面に移動
		HomeManager.instance.OpenArmamentMenu(null);
	}

}
