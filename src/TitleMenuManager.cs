/*
 * Handles the title menu buttons. Clearing the cache asks for confirmation, then clears it and
 * reboots through the scene changer. Position adjustment pushes the MovingConfirm frame.
 */
using UnityEngine;
using UnityEngine.UI;
using UIExtension;
using Pellevo;
using Pellevo.ModelV2;
using MessagePack;
using RogueLib;
using RogueEntity;
using UniRx;
using System;
using RenriRia.CS;
using ReduxRx;
using L = LocalizeExternal;
using RogueCore;
using Master;

/// <summary>
/// タイトルメニューマネージャ
/// </summary>
public class TitleMenuManager : FrameWindowBase
{
    #region キャッシュクリック処理


    // クリック処理
    public void OnClearCacheClick()
    {
        // ダイアログを開く
        CommonDialog.Instance.Open2(
            StringManager.T("System:TILE_MENU_CLEAR_CACHE_CONFIRM_TITLE"),
            StringManager.T("System:TILE_MENU_CLEAR_CACHE_CONFIRM"),
            (idx) =>
            {
                // idx 0 is the DEFAULT_YES button, and any other choice closes without action. The
                // screen stays locked for one second after clearing, then is unlocked just before
                // the reboot.
                if (idx == 0)
                {
                    // キャッシュクリア
                    _G.Cfs.ClearCache();

                    // ロックする
                    WindowManager.LockScreen();

                    // 1秒後
                    Observable.ReturnUnit().Delay(TimeSpan.FromSeconds(1)).Subscribe(_ =>
                    {
                        // ロック解除
                        WindowManager.UnlockScreen();

                        // リブート
                        MonoImortalSingleton<SceneChanger>.instance.Reboot();
                    });
                }
            }
            , "DEFAULT_YES", "DEFAULT_NO");
    }


    #endregion


    #region 位置調整ボタンイベント


    /// <summary>
    /// 位置調整ボタンをクリック
    /// </summary>
    public void OnMovingClick()
    {
        // 位置調整ウィンドウを開く
        WindowManager.PushFrame("MovingConfirm");

    }


    #endregion
}
