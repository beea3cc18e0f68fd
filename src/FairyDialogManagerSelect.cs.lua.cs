using UnityEngine;

/// <summary>
/// 妖精ウィンドウ選択肢ボタン
/// </summary>
[System.Serializable]
public class FairyDialogManagerSelectButton
{
	/// <summary>
	/// ボタン
	/// </summary>
	[Tooltip("ボタン")]
	public GameObject gameObject = null;

	/// <summary>
	/// テキスト
	/// </summary>
	[Tooltip("テキスト")]
	public UILabel buttonText = null;
}
