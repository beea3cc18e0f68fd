using UnityEngine;


/// <summary>
/// Closing this dialog quits the application, with no path back into the game.
/// </summary>
public class AccountLockDialogManager : MonoBehaviour
{
    /// <summary>
    /// ダイアログ開始
    /// </summary>
    public void startDialog()
    {
        // 有効化する
        this.gameObject.SetActive(true);
    }

    /// <summary>
    /// ゲーム終了
    /// </summary>
    public void OnClose()
    {
        Application.Quit();
    }
}
