using UnityEngine;

/// <summary>
/// どの画面からも開けるエメラルドの購入ダイアログ(エメラルドが足りないときなど)。
/// </summary>
public class PortableEmeraldShopManager : MonoSingleton<PortableEmeraldShopManager>
{
    public GameObject dialog;
    public GameObject backPanel;   // 後ろの画面を触れなくする板

    /// <summary>
    /// 開く。withBack なら後ろの画面を塞ぐ。
    /// </summary>
    public void Open(bool withBack)
    {
        SoundManager.PlaySE("button_on");
        // Set on every open, so a blocker left by an earlier open does not stay on.
        backPanel.SetActive(withBack);
        dialog.SetActive(true);
    }

    public void Close()
    {
        SoundManager.PlaySE("button_off");
        dialog.SetActive(false);
        // Closing always removes the blocker, whatever Open was given.
        backPanel.SetActive(false);
    }
}
