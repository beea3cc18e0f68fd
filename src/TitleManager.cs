/*
 * Drives the title screen. Start locks input, binds managers, refreshes server data, clears
 * dungeon unlock flags that lie beyond the user's progress, plays the title BGM, shows the title
 * asset and unlocks once its closing animation ends. A separate user/update_all request stores its
 * response in userData asynchronously; GoToGame and GoToHomeCoroutine poll that field each frame
 * and apply it to UserData before changing scene. A tap runs OnTouched, which either goes home or
 * offers to resume a saved game or solo duel. The is_auto_load preference records that this choice
 * was already made, so GotoHome then skips its own resume checks.
 */
using UnityEngine;
using System.Collections;
using Newtonsoft.Json.Linq;
using System.Collections.Generic;
using Master;

using UIExtension;
using RogueEntity;
using RenriRia.CS;
using ReduxRx;
using RogueCore;
using Pellevo;
using Pellevo.ModelV2;

using System;
using RogueLib;
using UniRx;

using PlayerPrefs = RenriRia.CS.PlayerPrefs;



/// <summary>
/// タイトルマネージャ
/// </summary>
public class TitleManager : MonoBehaviour
{
	// 設定ボタン
	public GameObject optionButton;

	// 設定：戻るボタン
	public UIButton backButton;

	// ヘッダ
	public UILabel windowTitle;

	// ウィンドウ
	public GameObject windowRoot;

    // ウェブからもってきたユーザデータ
    Newtonsoft.Json.Linq.JToken userData = null;

    // ダイアログ確認
    public GameObject dialogConfirm;

    // ルートオブジェクト
    public GameObject rootObject;

	/// <summary>
	/// 開始
	/// </summary>
	IEnumerator Start()
	{
        // ロック
        WindowManager.LockScreen();

        // 次のフレームまで待つ
        yield return null;

        // データのロード
        yield return Managers.Instance.Bind().StartAsCoroutine();

        // 最新の情報を取得する
        yield return WebApiManager.Instance.GetAll(null, PlayerPrefs.GetBool("boot_sequence"));

        // 最新の情報を取得する
        WebApiManager.Instance.Request("user/update_all", new JObject(), result =>
        {
            // ユーザデータ
            userData = result;
        });

        // 敵テンプレートのロード
        yield return null;
        // Nothing waits on the update_all request, so its response may still be pending at this
        // point.
        EnemyManager.LoadTemplate();

        // マスターデータに存在しないダンジョン進捗を修正する
        // ※ タイトル開始前に確認したかったがマスターデータがないと厳しいのでここで
        {
            // Set when any dungeon flag is cleared, so that the last unlocked position is written
            // once after the loop.
            bool viewUpdated = false;

            foreach (KeyValuePair<int, Master.DungeonData> entry in StageDataManager.Instance.dungeonDataDict)
            {
                // A zero or missing flag means the dungeon is not marked unlocked, so there is
                // nothing to clear.
                int view = PlayerPrefs.GetInt("dungeon_info_" + entry.Value.Id, 0);
                if (view == 0)
                    continue;

                // Dungeons in areas of any kind other than NORMAL are never compared with the
                // user's progress.
                if (entry.Value.area.Kind != "NORMAL")
                    continue;

                // 滞在エリアより大きいエリアは処理しなくていい
                if (entry.Value.area.AreaNo < Singleton<UserData>.Instance.AreaNo)
                    continue;

                // 滞在ダンジョンより大きいダンジョンは処理しなくていい（同エリア）
                if (entry.Value.area.AreaNo == Singleton<UserData>.Instance.AreaNo
                    && entry.Value.DungeonNo <= Singleton<UserData>.Instance.DungeonNo)
                    continue;

                // Reaching here means the dungeon lies past the user's position: with the user at
                // 2:3, dungeons 2:5 and 3:1 are reset, while 2:3, 2:1 and 1:9 are kept.
                Debug.LogWarning("Fix unusual unlocked dungeon: " + entry.Value.Description
                    + " (" + entry.Value.area.AreaNo + ":" + entry.Value.DungeonNo + " > "
                    + Singleton<UserData>.Instance.AreaNo + ":" + Singleton<UserData>.Instance.DungeonNo + ")");

                PlayerPrefs.SetInt("dungeon_info_" + entry.Value.Id, 0);
                viewUpdated = true;
            }

            if (viewUpdated)
            {
                // The position is stored under keys suffixed with the Steam ID string, so each
                // Steam account keeps its own value; Flush persists every change from the loop at
                // once.
                string steamid = Steamworks.SteamUser.GetSteamID().ToString();
                PlayerPrefs.SetInt("last_unlocked_area" + steamid, Singleton<UserData>.Instance.AreaNo);
                PlayerPrefs.SetInt("last_unlocked_dungeon" + steamid, Singleton<UserData>.Instance.DungeonNo);
                PlayerPrefs.Flush();
            }
        }

        // BGMの再生
        SoundManager.PlayBGM("bgm_title");

        // タイトルアセットアウト
        yield return ShowTitleAsset().StartAsCoroutine();

        // ロック解除
        WindowManager.UnlockScreen();
	}


    /// <summary>
    /// タイトルアセットを表示する
    /// </summary>
	/// <returns>完了通知</returns>
    public IObservable<Unit> ShowTitleAsset()
    {
        // アセットの名前
        string assetName;

        // 初回起動動作ならFirst、それ以外ならNormal
        if (PlayerPrefs.GetBool("first_boot", true))
        {
            // first_boot defaults to true, so a fresh install uses the first-boot key; both keys
            // fall back to the same TitleAssets name.
            assetName = Configure.Get("Title.assetFirst", "TitleAssets");
        }
        else
        {
            assetName = Configure.Get("Title.assetNormal", "TitleAssets");
        }

        // The returned stream emits one Unit, after the loaded object is instantiated and its
        // Panel(MainTitleFull) animation first finishes; Start waits on it before unlocking the
        // screen.
        return ResourceCache.LoadAndRefCount<GameObject>(assetName + "#TitleAssets", gameObject).SelectMany(assetObject =>
        {
            // ロード成功
            GameObject root = Instantiate(assetObject, Vector3.zero, Quaternion.identity) as GameObject;
            // Local position and scale are reset after parenting, so the asset sits at
            // rootObject's origin at unit scale.
            root.transform.parent = rootObject.transform;
            root.transform.localPosition = Vector3.zero;
            root.transform.localScale = Vector3.one;

            // Lua実行
            ScriptMachine.Instance.ExecuteSafe("Title.Start", gameObject);

            // 終了アニメーションの取得
            AnimationExtension animEx = Util.FindByName(root, "Panel(MainTitleFull)").GetComponent<AnimationExtension>();

            // 終了を検出するコールバック
            return animEx.OnFinished.AsObservable().Take(1);
        });
    }


	/// <summary>
	/// セーブデータを削除する
	/// </summary>
	public void DeleteSaveData()
	{
		// 保存データを消去する
		GetComponent<LoadSaveManager>().Delete();

        // Runs after the local save is deleted; when no solo duel is in progress (id 0), nothing
        // else happens.
        UserData userData = Singleton<UserData>.Instance;

        // 対人戦の削除
        if (userData.SoloDuelPlaying != 0)
        {
            // ※ 通信が切れている間に遊ぶ可能性があるので予約記入
            WebApiManager.Request("/solo_duel/retire", new JObject
            {
                { "id", userData.SoloDuelPlaying }
            }).Subscribe(_ =>
            {
                
            });

            // The retire response is ignored by the empty subscriber, and the id is cleared
            // locally right away, so later checks find no duel in progress.
            userData.SoloDuelPlaying = 0;
        }
	}

    /// <summary>
    /// タイトル画面がクリックされた
    /// </summary>
	public void OnTouched()
	{
        // ログインボーナス確認が必要ならばホーム
        if (PlayerPrefs.GetBool("check_login_bonus", true))
        {
            // Setting is_auto_load before calling GotoHome makes it skip its resume checks, so a
            // pending login bonus check goes straight home, and GotoHome deletes any saved game
            // state.
            PlayerPrefs.SetBool("is_auto_load", true);
            PlayerPrefs.Flush();

            SoundManager.PlaySE("button_home");
            GotoHome();

            return;
        }

        string TITLE = StringManager.T("System:RESTORE_CONFIRM_TITLE");
        string MSG = StringManager.T("System:RESTORE_CONFIRM");

        // When configuration disables state loading, any saved game is not offered, and GotoHome
        // deletes it.
        if (!Configure.GetBool("Game.DisableStateLoad", false))
        {
            if (GetComponent<LoadSaveManager>().Check())
            {
                // is_auto_load is set before asking, so GotoHome will not ask again whatever the
                // answer; choosing no goes home and discards the saved game.
                PlayerPrefs.SetBool("is_auto_load", true);
                PlayerPrefs.Flush();

                SoundManager.PlaySE("button_home");

                CommonDialog.Instance.Open2(TITLE, MSG, (idx) =>
                {
                    // Index 0 is the first button, labelled DEFAULT_YES.
                    if (idx == 0)
                    {
                        RecoveryToGame();
                    }
                    else
                    {
                        GotoHome();
                    }
                }, "DEFAULT_YES", "DEFAULT_NO");
            }
            else if (Singleton<UserData>.Instance.SoloDuelPlaying != 0)
            {
                // This path offers a duel resume without checking Resume.Tower; choosing no goes
                // home, where DeleteSaveData sends the retire request.
                PlayerPrefs.SetBool("is_auto_load", true);
                PlayerPrefs.Flush();

                SoundManager.PlaySE("button_home");

                CommonDialog.Instance.Open2(TITLE, MSG, (idx) =>
                {
                    if (idx == 0)
                    {
                        RecoveryToPvp();
                    }
                    else
                    {
                        GotoHome();
                    }
                }, "DEFAULT_YES", "DEFAULT_NO");
            }
            else
            {
                GotoHome();
            }
        }
        else
        {
            GotoHome();
        }
    }

    /// <summary>
    /// 復帰を試みてゲーム画面に向かう
    /// </summary>
    void RecoveryToGame()
	{
		// 決定音
		SoundManager.PlaySE("button_home");

		// 自動ロードフラグをオンにしておく
		PlayerPrefs.SetBool("is_auto_load", true);
		// boot_sequence set to false is what the next Start passes to GetAll.
		PlayerPrefs.SetBool("boot_sequence", false);
		PlayerPrefs.Flush();

        // ロードを通してからゲームシーンへ
        StartCoroutine(GoToGame());
    }


    /// <summary>
    /// ゲームシーンに向かう
    /// </summary>
    IEnumerator GoToGame()
    {
        // ユーザーデータが読み込まれるのを待機
        while (userData == null)
        {
            // Polls once per frame until the update_all callback started in Start fills userData.
            yield return null;
        }

        // ユーザデータのアップデート
        Singleton<UserData>.Instance.Update(userData);

        // ゲームシーンへ
        MonoImortalSingleton<SceneChanger>.instance.ChangeScene("03_Game").Subscribe();
    }


    /// <summary>
    /// PVPへの復帰を試みる
    /// </summary>
    private void RecoveryToPvp()
    {
        // 履歴取得
        JObject req = new JObject
        {
            { "id", Singleton<UserData>.Instance.SoloDuelPlaying },
        };
        // The scene change waits for the restore response but not for userData, and the duel
        // history is read from the response's solo_duel field.
        WebApiManager.instance.Request("solo_duel/restore", req, res =>
        {
            // シーン移行データを作る
            PVPManagerParam pvpParam = Singleton<PVPManagerParam>.Instance;
            pvpParam.PlayMode = PVPManagerParamMode.SoloDuelPlay;
            pvpParam.SoloDuelHistory = JsonUtil.Deserialize<SoloDuelHistory>(res["solo_duel"]);
            pvpParam.RecordMode = PVPManagerParamRecordMode.None;

            // アプリ復帰なので強制フラグを立てる
            pvpParam.RecoveryFlag = true;

            // シーン移行
            MonoImortalSingleton<SceneChanger>.instance.ChangeScene("05_Pvp").Subscribe();
        });
    }


    /// <summary>
    /// ホームに向かう
    /// </summary>
    public void GotoHome()
    {
		// The resume checks below run only when no earlier choice set is_auto_load, state loading
		// is enabled and Managers.AutoLoadFlag is set; a saved game takes priority over a solo
		// duel.
		SoundManager.PlaySE("button_home");

		// 自動読み込みが抑止されていない場合
		if (!PlayerPrefs.GetBool("is_auto_load", false)
			&& !Configure.GetBool("Game.DisableStateLoad", false)
			&& Managers.AutoLoadFlag)
		{
			// 復帰チェック
			if (GetComponent<LoadSaveManager>().Check())
			{
				// 自動読み込みフラグを立てる
				PlayerPrefs.SetBool("is_auto_load", true);
				PlayerPrefs.Flush();

				// ゲーム画面に復帰
				RecoveryToGame();

				// Returning skips the save deletion and the home transition below.
				return;
			}

			// 復帰対象PVPがある場合
			if (Configure.GetBool("Resume.Tower", false)
				&& Singleton<UserData>.Instance.SoloDuelPlaying != 0)
			{
				// 自動読み込みフラグを立てる
				PlayerPrefs.SetBool("is_auto_load", true);
				PlayerPrefs.Flush();

				// PVPに復帰
				RecoveryToPvp();

				return;
			}
		}

        // 初回起動フラグを下ろす
        if (PlayerPrefs.GetBool("first_boot", true))
        {
            // Cleared here so that the next Start shows the normal title asset instead of the
            // first-boot one.
            PlayerPrefs.SetBool("first_boot", false);
            PlayerPrefs.Flush();
        }

        // ヒント表示フラグを上げる
        PlayerPrefs.SetBool("is_view_info", true);
        PlayerPrefs.Flush();

        // 画面をロックする
        WindowManager.LockScreen();

        // ゲームデータがあったら削除
        DeleteSaveData();

        // ホームに飛ぶ
        StartCoroutine(GoToHomeCoroutine());
    }


    /// <summary>
    /// ホーム画面に向かう
    /// </summary>
    IEnumerator GoToHomeCoroutine()
    {
        // ユーザーデータが読み込まれるのを待機
        while (userData == null)
        {
            // Same wait as GoToGame: the scene cannot change before the update_all response is
            // applied.
            yield return null;
        }

        // ユーザデータのアップデート
        Singleton<UserData>.Instance.Update(userData);

        // ホームシーンへ
        IObservable<Unit> result = MonoImortalSingleton<SceneChanger>.instance.ChangeScene("02_Home", new SceneChangerOption
        {
            // アイキャッチ無効
            NoEyeCatch = true
        });

        // シーン移行完了後
        result.Subscribe(_ =>
        {
            // ステータスの更新
            if (HomeManager.HasInstance)
            {
                // HomeManager may not exist when the scene change completes, so the stamina
                // refresh is guarded.
                HomeManager.Instance.updateStaminaInfo(true);
            }
        });
    }

    /// <summary>
    /// ゲームキー削除の確認ダイアログのokボタンを押した際の処理
    /// </summary>
    public void GotoHomeWithDelete()
    {
        // DeleteSaveData runs here and again inside GotoHome; the first call resets
        // SoloDuelPlaying to 0, so GotoHome's duel resume check finds no duel.
        dialogConfirm.SetActive(false);
        optionButton.SetActive(false);
        DeleteSaveData();
        int id = PlayerPrefs.GetInt("dungeon_id", 0);
        // Records an analytics event with the stored dungeon_id, or 0 if none is stored, before
        // leaving.
        FiveRocksUnity.FiveRocks.TrackEvent("error", "delete_state", "" + id, null, 0);
        GotoHome();
    }

    #region 設定ボタン押したら

	// 設定ボタンを押した
	public void OnSettingClick()
	{
		// ウィンドウを有効化する
		windowRoot.SetActive(true);

		// フレームを積む
		WindowManager.PushFrame("TitleMenu");
	}

	// 戻るボタン押したら
	public void OnBackClick()
	{
		// No pop is attempted when the stack is empty, and windowRoot is hidden once the last
		// frame, such as the TitleMenu frame pushed by OnSettingClick, is removed.
		if (WindowManager.HasFrame())
		{
			// フレームを引っペがす
			WindowManager.PopFrame();

			// ポップのフレームが終わった場合
			if (!WindowManager.HasFrame())
			{
				// ウィンドウを無効化する
				windowRoot.SetActive(false);
			}
		}
	}

    #endregion
}
