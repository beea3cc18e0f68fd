/*
 * Stores play settings (speed, fairy button, reverse direction, auto attack, the auto-play preset
 * and its five custom flags) in PlayerPrefs and applies them to game state. Each setting has an
 * OnChange handler wired to a menu toggle. The handler reads UIToggle.current, writes the
 * preference and calls the matching Update method. The Update methods read the preference back and
 * set public fields or GameManagerParam.SpeedMode. When initial is true, they also push the stored
 * value into the menu toggles, found under objMenu by hierarchy path, so calling them with true
 * brings the menu in line with saved values.
 */
using UnityEngine;


using RogueLib;



/** セーブデータ（PlayerPrefs) で管理する系統の実装を行う
 * 
 * 
 */
public class PlayConfigManager : MonoSingleton<PlayConfigManager>
{
    /// <summary>
    /// Stored 0 means normal speed and any other value high speed; this key is written and read
    /// through RenriRia.CS.PlayerPrefs rather than plain PlayerPrefs.
    /// </summary>
    private const string ppname_speed        = "game_play_config_speed";

    private const string ppname_fairybutton  = "game_play_config_fairybutton";
    private const string ppname_reverse      = "game_play_config_reverse";
    private const string ppname_autoattack   = "game_play_config_autoattack";
    /// <summary>
    /// Holds the auto-play preset index: 0 for Button (1_ON), 1 for Button (2_OFF), 2 for Button
    /// (3_Custom).
    /// </summary>
    private const string ppname_autoset      = "game_play_config_autoset";

    /// <summary> 設定UIのGameObject  objectMenuから取得する </summary>
    public UnityEngine.GameObject objMenu;
    public ActionButtonManager mgrActionButton;

    /// <summary>
    /// When true, each change handler that checks it plays the button_on sound effect before
    /// storing the setting.
    /// </summary>
    public bool IsPlaySound;

    public bool game_play_config_fairybutton;           // 3.1.3 フェアリーボタンON/OFF
    public bool game_play_config_autoattack;            // 3.5.3 自動攻撃の有効/無効

    /// <summary>
    /// These five flags mirror the PlayerPrefs keys of the same names and are refreshed only by
    /// UpdateAutoPlaySetting.
    /// </summary>
    public bool game_autoplay_config_move;              // 周囲30マスのオートプレイ
    public bool game_autoplay_config_enemy;             // 敵が見えていたら何もせず待機する
    public bool game_autoplay_config_item;              // 周囲30マスのアイテム拾得
    public bool game_autoplay_config_autostair;         // 到達できた場合は次の階段へ移動する
    public bool game_autoplay_config_demoskip;


    /// <summary> 速度設定の変更ボタン動作 </summary>
    public void OnChangeSpeedSetting()
    {
        // Toggle events are dropped while the main loop flag is off, so nothing is stored or
        // applied then.
        if (!GameManager.Instance.IsRunMainLoopFlag) return;
            
        if (IsPlaySound) SoundManager.PlaySE("button_on");  // <=== デバッグサウンド

        // An active toggle stores 0 and an inactive one stores 1; UpdateSpeedSetting then maps 0
        // to NORMAL and anything else to HISPEED.
        RenriRia.CS.PlayerPrefs.SetInt(ppname_speed, UIToggle.current.value ? 0 : 1);
        UpdateSpeedSetting();
    }
    /// <summary> 速度設定の即反映 </summary>
    public void UpdateSpeedSetting(bool initial = false)
    {
        GameManagerParam gmParam = RenriRia.CS.Singleton<GameManagerParam>.Instance;

        bool val = RenriRia.CS.PlayerPrefs.GetInt(ppname_speed) == 0;
        if (val) {
            gmParam.SpeedMode = GameManagerParam.SPEED_MODE.NORMAL;
        }
        else {
            gmParam.SpeedMode = GameManagerParam.SPEED_MODE.HISPEED;
        }

        if (initial) {
            // Only on initial load is the ON/OFF pair set: ON gets val and OFF its inverse, so
            // normal speed shows as ON.
            objMenu.transform.FindChild("Container(1_Speed)/Button (1_ON)").gameObject.GetComponent<UIToggle>().value = val;
            objMenu.transform.FindChild("Container(1_Speed)/Button (2_OFF)").gameObject.GetComponent<UIToggle>().value = !val;
        }
    }


    /// <summary> フェアリーボタン有効化の変更ボタン動作 </summary>
    public void OnChangeFairyButtonSetting()
    {
        if (!GameManager.Instance.IsRunMainLoopFlag) return;
            
        if (IsPlaySound) SoundManager.PlaySE("button_on");  // <=== デバッグサウンド

        PlayerPrefs.SetInt(ppname_fairybutton, UIToggle.current.value ? 1 : 0);
        UpdateFairyButtonSetting();
    }
    /// <summary> フェアリーボタン有効化の即反映 </summary>
    public void UpdateFairyButtonSetting(bool initial = false)
    {
    }


    /// <summary> 移動方向逆転の変更ボタン動作 </summary>
    public void OnChangeReverseSetting()
    {
        if (!GameManager.Instance.IsRunMainLoopFlag) return;

        if (IsPlaySound) SoundManager.PlaySE("button_on");  // <=== デバッグサウンド

        PlayerPrefs.SetInt(ppname_reverse, UIToggle.current.value ? 1 : 0);
        UpdateReverseSetting();
    }
    /// <summary> 移動方向逆転の即反映 </summary>
    public void UpdateReverseSetting(bool initial = false)
    {
        // Any positive stored value counts as on.
        bool val = PlayerPrefs.GetInt(ppname_reverse) > 0 ? true : false;

        // On initial load only the ON toggle of the reverse pair is set from the stored value.
        if (initial)
            objMenu.transform.FindChild("Container(3_Reverse)/Button (1_ON)").gameObject.GetComponent<UIToggle>().value = val;
    }


    /// <summary> 自動攻撃の変更ボタン動作 </summary>
    public void OnChangeAutoAttackSetting()
    {
        if (!GameManager.Instance.IsRunMainLoopFlag) return;

        if (IsPlaySound) SoundManager.PlaySE("button_on");  // <=== デバッグサウンド

        PlayerPrefs.SetInt(ppname_autoattack, UIToggle.current.value ? 1 : 0);
        UpdateAutoAttackSetting();
    }
    /// <summary> 自動攻撃の即反映 </summary>
    public void UpdateAutoAttackSetting(bool initial = false)
    {
        // The stored value is mirrored into the public game_play_config_autoattack field on every
        // call, not only on initial load.
        bool val = PlayerPrefs.GetInt(ppname_autoattack) > 0 ? true : false;
        if (val) {
            game_play_config_autoattack = true;
        }
        else {
            game_play_config_autoattack = false;
        }

        if (initial)
            objMenu.transform.FindChild("Container(4_AutoAttack)/Button (1_ON)").gameObject.GetComponent<UIToggle>().value = val;
    }

    /// <summary> オート行動の設定を選択するボタン動作 </summary>
    public void OnChangeAutoPlaySetSetting()
    {
        if (!GameManager.Instance.IsRunMainLoopFlag) return;
            
        if (IsPlaySound) SoundManager.PlaySE("button_on");  // <=== デバッグサウンド

        // num stays 0 when the event comes from a toggle turning off or from an unrecognised
        // toggle name, so preset 0 is stored then.
        int num = 0;
        if (UIToggle.current.value) {
            switch (UIToggle.current.name) {
                // Preset 0 turns move, enemy and item on with autostair and demoskip off; preset 1
                // turns all five on; Custom leaves the individual keys as they are.
                case "Button (1_ON)" :
                    num = 0;
                    PlayerPrefs.SetInt("game_autoplay_config_move",      1);
                    PlayerPrefs.SetInt("game_autoplay_config_enemy",     1);
                    PlayerPrefs.SetInt("game_autoplay_config_item",      1);
                    PlayerPrefs.SetInt("game_autoplay_config_autostair", 0);
                    PlayerPrefs.SetInt("game_autoplay_config_demoskip",  0);
                    break;
                case "Button (2_OFF)" :
                    num = 1;
                    PlayerPrefs.SetInt("game_autoplay_config_move",      1);
                    PlayerPrefs.SetInt("game_autoplay_config_enemy",     1);
                    PlayerPrefs.SetInt("game_autoplay_config_item",      1);
                    PlayerPrefs.SetInt("game_autoplay_config_autostair", 1);
                    PlayerPrefs.SetInt("game_autoplay_config_demoskip",  1);
                    break;
                case "Button (3_Custom)" :
                    num = 2;
                    break;
                default :
                    break;
            }
        }

        // Stores the preset first so that the two Update calls below read the new value.
        PlayerPrefs.SetInt(ppname_autoset, num);
        UpdateAutoPlaySetSetting();
        // Rereads the five keys just written and pushes them into the custom checkboxes, so those
        // show the chosen preset.
        UpdateAutoPlaySetting(true);
    }

    /// <summary> オート行動の設定を選択するボタン動作を設定に反映 </summary>
    public void UpdateAutoPlaySetSetting(bool initial = false)
    {
        int val = PlayerPrefs.GetInt(ppname_autoset);

        switch (val)
        {
            case 0:
                break;
            case 1:
                break;
            case 2:
                break;
        }
        

        // On initial load exactly one of the three preset toggles is set true; a stored value
        // outside 0 to 2 leaves all three untouched.
        if (initial) {
            switch (val) {
                case 0 :
                    objMenu.transform.FindChild("Container(5_AutoConfig)/Button (1_ON)").gameObject.GetComponent<UIToggle>().value = true;
                    objMenu.transform.FindChild("Container(5_AutoConfig)/Button (2_OFF)").gameObject.GetComponent<UIToggle>().value = false;
                    objMenu.transform.FindChild("Container(5_AutoConfig)/Button (3_Custom)").gameObject.GetComponent<UIToggle>().value = false;
                    break;
                case 1 :
                    objMenu.transform.FindChild("Container(5_AutoConfig)/Button (1_ON)").gameObject.GetComponent<UIToggle>().value = false;
                    objMenu.transform.FindChild("Container(5_AutoConfig)/Button (2_OFF)").gameObject.GetComponent<UIToggle>().value = true;
                    objMenu.transform.FindChild("Container(5_AutoConfig)/Button (3_Custom)").gameObject.GetComponent<UIToggle>().value = false;
                    break;
                case 2 :
                    objMenu.transform.FindChild("Container(5_AutoConfig)/Button (1_ON)").gameObject.GetComponent<UIToggle>().value = false;
                    objMenu.transform.FindChild("Container(5_AutoConfig)/Button (2_OFF)").gameObject.GetComponent<UIToggle>().value = false;
                    objMenu.transform.FindChild("Container(5_AutoConfig)/Button (3_Custom)").gameObject.GetComponent<UIToggle>().value = true;
                    break;
            }
        }
        
    }


    /// <summary> オート行動の設定ボタン動作 </summary>
    public void OnChangeAutoPlaySetting()
    {
        // <=== デバッグサウンド
        if (IsPlaySound) SoundManager.PlaySE("button_on");

        // The toggle's GameObject name is used directly as the PlayerPrefs key, so each custom
        // toggle must be named like game_autoplay_config_move for UpdateAutoPlaySetting to read it
        // back.
        string name = UIToggle.current.name;

        if (UIToggle.current.value) {
            PlayerPrefs.SetInt(name, 1);
        }
        else {
            PlayerPrefs.SetInt(name, 0);
        }

        UpdateAutoPlaySetting();
    }

    /// <summary> オート行動の設定を反映 </summary>
    public void UpdateAutoPlaySetting(bool initial = false)
    {
        // Looked up before any branch, so this hierarchy path must exist even when initial is
        // false.
        GameObject obj = objMenu.transform.FindChild("Container(5_AutoConfig)/Button (3_Custom)/Background(ON)/Container(6_AutoCustom)").gameObject;

        // A read of 0 on this flag writes the default flags: move, enemy and item on, autostair
        // and demoskip off, the same as preset 0. It then sets the flag to 1 so the defaults are
        // written only once.
        if(PlayerPrefs.GetInt("game_autoplay_config")==0)
        {
            PlayerPrefs.SetInt("game_autoplay_config", 1);         // 設定初期化済みフラグ

            PlayerPrefs.SetInt   ("game_autoplay_config_move",       1);
            PlayerPrefs.SetInt   ("game_autoplay_config_enemy",      1);
            PlayerPrefs.SetInt   ("game_autoplay_config_item",       1);
            PlayerPrefs.SetInt   ("game_autoplay_config_autostair",  0);
            PlayerPrefs.SetInt   ("game_autoplay_config_demoskip" ,  0);
        }
        
        // Any positive stored value counts as enabled.
        game_autoplay_config_move      = PlayerPrefs.GetInt("game_autoplay_config_move"     ) > 0 ? true : false;
        game_autoplay_config_enemy     = PlayerPrefs.GetInt("game_autoplay_config_enemy"    ) > 0 ? true : false;
        game_autoplay_config_item      = PlayerPrefs.GetInt("game_autoplay_config_item"     ) > 0 ? true : false;
        game_autoplay_config_autostair = PlayerPrefs.GetInt("game_autoplay_config_autostair") > 0 ? true : false;
        game_autoplay_config_demoskip  = PlayerPrefs.GetInt("game_autoplay_config_demoskip" ) > 0 ? true : false;

        if (initial) {
            // The child names are the same strings used as preference keys, matching how
            // OnChangeAutoPlaySetting writes them.
            obj.transform.FindChild("game_autoplay_config_move"     ).gameObject.GetComponent<UIToggle>().value = game_autoplay_config_move;
            obj.transform.FindChild("game_autoplay_config_enemy"    ).gameObject.GetComponent<UIToggle>().value = game_autoplay_config_enemy;
            obj.transform.FindChild("game_autoplay_config_item"     ).gameObject.GetComponent<UIToggle>().value = game_autoplay_config_item;
            obj.transform.FindChild("game_autoplay_config_autostair").gameObject.GetComponent<UIToggle>().value = game_autoplay_config_autostair;
            obj.transform.FindChild("game_autoplay_config_demoskip" ).gameObject.GetComponent<UIToggle>().value = game_autoplay_config_demoskip;
        }
    }


}
