using UnityEngine;

/// <summary>
/// 魔神商店。トップメニューと、エメラルドメニュー(エメラルドの購入か、エメラルドで買うアイテム)を切り替える。
/// </summary>
public class NewShopManager : MonoBehaviour
{
    public GameObject topMenu;
    public GameObject emeraldMenu;
    public GameObject moneyPage;   // エメラルドの購入
    public GameObject itemPage;    // エメラルドで買うアイテム

    /// <summary>エメラルドメニューを開いているか</summary>
    public bool is_emerald_open
    {
        // Read from the menu's own active state, so there is no separate flag to keep in step.
        get { return emeraldMenu.activeSelf; }
    }

    public void OpenEmeraldMenu(ShopMode mode)
    {
        topMenu.SetActive(false);
        emeraldMenu.SetActive(true);
        // Money or Item shows exactly one page; any other mode hides both.
        moneyPage.SetActive(mode == ShopMode.Money);
        itemPage.SetActive(mode == ShopMode.Item);
    }

    /// <summary>
    /// トップメニューに戻る
    /// </summary>
    public void SetTopMenuMode()
    {
        SoundManager.PlaySE("button_off");
        emeraldMenu.SetActive(false);
        topMenu.SetActive(true);
    }
}
