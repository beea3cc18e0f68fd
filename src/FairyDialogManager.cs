using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// 妖精ウィンドウ。ClearMessage と AddMessage で積んだセリフを Play で一つずつ見せ、
/// タップ(NextMessage)で送る。最後のセリフを送ると閉じる。
/// </summary>
public class FairyDialogManager : MonoSingletonByName<FairyDialogManager> {
	public UILabel labelMessage;
	public GameObject fairySprite;  // 妖精
	public GameObject backSprite;   // 後ろを暗くする板
	public GameObject nextSprite;   // 送りマーク
	/// <summary>自動で送るまでの秒数(タップ待ちでないとき)</summary>
	public float autoNextTime = 2f;
	public float fadeTime = 0.2f;

	private List<string> messages = new List<string>();
	private int nowMessageNo;
	private bool isWaitTap;
	private bool isAutoClose;
	private float messageTime;

	/// <summary>戦闘開始直前のチュートリアル説明かどうか</summary>
	public bool IsTutorial { get; set; }

	/// <summary>セリフを見せている間</summary>
	public bool IsRunning {
		// This is false once the index passes the last message or the object is inactive, as after
		// ForceClose or ClearMessage.
		get { return gameObject.activeSelf && nowMessageNo < messages.Count; }
	}

	public void ClearMessage() {
		messages.Clear();
		nowMessageNo = 0;
	}

	public void AddMessage(string message) {
		// 文中の "\n" は改行
		messages.Add(message.Replace("\\n", "\n"));
	}

	/// <summary>
	/// 積んだセリフを最初から見せる。
	/// </summary>
	/// <param name="showFairy">妖精を出す</param>
	/// <param name="showBack">後ろを暗くする</param>
	/// <param name="waitTap">タップで送る(でなければ autoNextTime で送る)</param>
	/// <param name="showNext">送りマークを出す</param>
	/// <param name="autoClose">最後のセリフも時間で閉じる</param>
	/// <param name="isFade">フェードインする</param>
	public void Play(bool showFairy, bool showBack, bool waitTap, bool showNext = false, bool autoClose = false, bool isFade = false) {
		// With no messages nothing shows, and the window stays as it was.
		if (messages.Count == 0) {
			return;
		}
		nowMessageNo = 0;
		isWaitTap = waitTap;
		isAutoClose = autoClose;
		if (fairySprite != null) fairySprite.SetActive(showFairy);
		if (backSprite != null) backSprite.SetActive(showBack);
		if (nextSprite != null) nextSprite.SetActive(showNext);
		gameObject.SetActive(true);
		UIWidget widget = GetComponent<UIWidget>();
		if (isFade && widget != null) {
			// Alpha is set to 0 first so the fade starts from transparent.
			widget.alpha = 0f;
			TweenAlpha.Begin(gameObject, fadeTime, 1f);
		}
		DispMessage();
	}

	/// <summary>
	/// 次のセリフへ。最後なら閉じる。
	/// </summary>
	public void NextMessage() {
		nowMessageNo++;
		// Stepping past the last message closes without the decide sound.
		if (nowMessageNo >= messages.Count) {
			ForceClose();
			return;
		}
		SoundManager.PlaySE("decide");
		DispMessage();
	}

	/// <summary>
	/// 残りのセリフを捨てて閉じる。
	/// </summary>
	public void ForceClose() {
		// Moving the index to the end makes IsRunning false, so Update stops advancing.
		nowMessageNo = messages.Count;
		if (backSprite != null) backSprite.SetActive(false);
		gameObject.SetActive(false);
	}

	void Update() {
		// In tap mode only NextMessage advances.
		if (isWaitTap || !IsRunning) {
			return;
		}
		messageTime += Time.deltaTime;
		if (messageTime < autoNextTime) {
			return;
		}
		// The last message stays until tapped unless autoClose is set.
		if (nowMessageNo + 1 >= messages.Count && !isAutoClose) {
			return;
		}
		NextMessage();
	}

	private void DispMessage() {
		// The auto-advance timer restarts with every message shown.
		messageTime = 0f;
		labelMessage.text = messages[nowMessageNo];
	}
}
