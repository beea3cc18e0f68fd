/*
 * Open, close and toggle handlers for a dialog object, each playing the button sound. It also runs
 * the checks before a friend gacha panel opens: an optional location prompt, then a player-name
 * and equipped-fang check.
 */
using UnityEngine;
using CS = RenriRia.CS;

public class GeneralDialogManager : MonoBehaviour
{
    public bool IsEnableBackKey;

    public void OnClose()
    {
        SoundManager.PlaySE("button_on");
        gameObject.SetActive(false);
    }

    public void OnOpen()
    {
        SoundManager.PlaySE("button_on");
        gameObject.SetActive(true);
    }

    public void OnSwitch()
    {
        SoundManager.PlaySE("button_on");

        if (gameObject.activeSelf)
        {
            gameObject.SetActive(false);
        }
        else
        {
            gameObject.SetActive(true);
        }
    }

    public void OnSwitchDebug()
    {
        // This is the same toggle as OnSwitch, handed to Configure.Condition under the "Dev" key.
        Configure.Condition("Dev", () =>
        {
            SoundManager.PlaySE("button_on");

            if (gameObject.activeSelf)
            {
                gameObject.SetActive(false);
            }
            else
            {
                gameObject.SetActive(true);
            }
        });
    }

    /// <summary>
    /// Closes without a sound, and does nothing when the dialog is already hidden.
    /// </summary>
    public void OnCheckAndClose()
    {
        if (gameObject.activeSelf)
        {
            gameObject.SetActive(false);
        }
    }

    /// <summary>
    /// The name is checked before the fang. A missing name closes the panel without any dialog. A
    /// missing first fang shows a dialog where button 0 opens the help URL and either button closes
    /// the panel. With both present, nothing happens here.
    /// </summary>
    private void startLocation(AltarManager altarManager)
    {
        var fang = CS.Singleton<UserData>.Instance.EquipFangs[0];
        if (string.IsNullOrEmpty(CS.Singleton<UserData>.Instance.Name))
        {
            // 名前が未設定の場合は閉じる
            altarManager.CloseFriendGachaPanel();
        } 
        else if (fang == null)
        {
            // ファング未装備の場合はエラー表示
            CommonDialog.Instance.Open2(StringManager.T("System:FANG_ERROR_TITLE"), StringManager.T("System:FANG_ERROR"),
                (int n3) =>
                {
                    if (n3 == 0)
                    {
                        MonoSingleton<HomeManager>.Instance.OpenUrl(Configure.Get("Gacha.FriendGachaHelpFang", null));
                    }
                    altarManager.CloseFriendGachaPanel();
                }, StringManager.T("System:HELP"), StringManager.T("System:CLOSE"), null);
        }
    }

    public void OnCheckNameOpen(AltarManager altarManager)
    {

        SoundManager.PlaySE("button_on");
        // The prompt appears only when DeferInitLocation is on. A yes sets the flag so later calls
        // skip the prompt; a no does nothing.
        if (is_accept_location)
        {
            //　済みがあれば普通に開始する
            startLocation(altarManager);
        }
        else if(Configure.GetBool("DeferInitLocation", false))
        {
            //　済みがなければ確認ダイアログ
            CommonDialog.Instance.Open2(StringManager.T("System:LOCATION_CONFIRM_TITLE"), StringManager.T("System:LOCATION_CONFIRM"),
                (int n) =>
                {
                    if (n == 0)
                    {
                        is_accept_location = true;
                        startLocation(altarManager);
                    }
                }, StringManager.T("System:YES"), StringManager.T("System:NO"), null);
        }
        else
        {
            startLocation(altarManager);
        }
    }

    /// <summary>
    /// Held per instance and never saved, so each new instance starts without consent.
    /// </summary>
    private bool is_accept_location = false;
}
