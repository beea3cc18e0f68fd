using UnityEngine;

/// <summary>
/// ソロデュエルで負けたときのダイアログ。コンティニュー(エメラルド)かリタイアを選ぶ。
/// </summary>
public class DialogGameOver : MonoBehaviour
{
	public GameObject buttonContinue;
	public GameObject buttonRetire;
	public GameObject buttonNext;
	public GameObject noEmeraldDialog;

	/// <summary>
	/// 選ぶボタンを出す
	/// </summary>
	public void SetNextButton()
	{
		buttonContinue.SetActive(true);
		buttonRetire.SetActive(true);
		buttonNext.SetActive(true);
		// Showing the buttons also hides the no-emerald notice.
		noEmeraldDialog.SetActive(false);
	}

	/// <summary>
	/// エメラルドが足りないことを知らせる
	/// </summary>
	public void OpenNoEmeraldDialog()
	{
		SoundManager.PlaySE("cancel");
		noEmeraldDialog.SetActive(true);
	}

	public void CloseDialog()
	{
		// The notice is hidden too, so it does not come back with the dialog.
		noEmeraldDialog.SetActive(false);
		gameObject.SetActive(false);
	}
}
