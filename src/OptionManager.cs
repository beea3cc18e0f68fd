/*
 * Options window for volume, resolution, full screen, effects, speed, language and key bindings.
 * OnFrameActivate loads saved values into the controls and registers the slider and key handlers,
 * which OnFrameDeactivate removes. Controls stage their edits in temp fields and previous volumes,
 * and any edit sets isChanged, which enables the Save button. Volume sliders apply their levels at
 * once as a preview, and deactivating restores the saved levels. Save writes everything to
 * PlayerPrefs, applies the resolution, and on a language change rebinds the language-dependent
 * managers. The window also offers help, cache clearing and account reset.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text.RegularExpressions;
using ExitGames.Client.Photon;
using UnityEngine;
using Newtonsoft.Json.Linq;
using RenriRia.CS;
using UniRx;
using static ExcelSoundLists;
using PlayerPrefs = RenriRia.CS.PlayerPrefs;

public class OptionManager : FrameWindowBase
{
#region SaveKeys
    /// <summary>
    /// PlayerPrefs keys for the staged toggles and the speed index.
    /// </summary>
    private const string keyEffectSetting = "setting_burst_fast_attack";
    private const string keyFullScreenSetting = "setting_full_screen";
    private const string keySpeedSetting = "game_play_config_speed";

    private string keyVolumeBgm = "volumeBGM";
    /// <summary>
    /// Last audible level of each slider, restored when its checkbox turns sound back on.
    /// </summary>
    private float previousVolumeBGM;
    private string keyVolumeSe = "volumeSE";
    private float previousVolumeSe;
    private string keyVolumeVoice = "volumeVOICE";
    private float previousVolumeVoice;
#endregion

#region BindingObject
    // キーバインド
    public KeyBindingManager keyBindingManager;

    // 音量設定
    public UISlider volumeBgmSlider;
    public UISlider volumeSeSlider;
    public UISlider volumeVoiceSlider;

    // 画面表示
    public UIPopupList resolutionList;
    public UILabel resolutionLabel;
    public UIPopupList speedList;
    public UILabel speedLabel;

    // 言語設定
    public UIPopupList languageList;
    public UILabel languageLabel;

    // ユーザ名
    public UILabel UserNameLabel;
    public UILabel UserIdLabel;
    public UILabel HelpId;
    public UISprite spriteEffectOn;
    public UISprite spriteFullScreenOn;

    //音量
    public UILabel bgmLabel;
    public UILabel seLabel;
    public UILabel voiceLabel;
    public UILabel bgmOnOffText;
    public UILabel seOnOffText;
    public UILabel voiceOnOffText;
    public GameObject bgmArrow;
    public GameObject seArrow;
    public GameObject voiceArrow;
    public UILabel fullScreemOnOffLabel;
    public UILabel effectOnOffLabel;

    private bool tempEffectSetting;
    private bool tempFullScreenSetting;
    private int tempSpeedSetting;
    private string tempLanguage = string.Empty;

    private Dictionary<string, string> languageMap = new Dictionary<string, string>()
    {
        { "Japanese", "日本語" },
        { "English", "English" }
    };

    private Color redColor = new Color(255, 0, 0);
    private Color greenColor = new Color(0, 128, 0);
    private bool _isChanged;

    public UIButton SaveButton;
#endregion

    private bool isChanged
    {
        get { return _isChanged; }
        // The setter touches SaveButton only when the value really changes.
        set
        {
            if (_isChanged == value)
            {
                return;
            }
            _isChanged = value;
            SaveButton.isEnabled = value;
        }
    }

    #region Unity lifecycle
    private void Awake()
    {
        // Save stays disabled until an edit sets isChanged.
        SaveButton.isEnabled = false;
    }
    #endregion

    #region  Button Action
    /// <summary>
    /// Stages default values in the controls; nothing is written until Save.
    /// </summary>
    public void ClickReset()
    {
        isChanged = true;

        keyBindingManager.Reset();
        ResetSounds();

        tempFullScreenSetting = false;
        tempEffectSetting = true;
        tempSpeedSetting = 0;

        spriteFullScreenOn.gameObject.SetActive(tempFullScreenSetting);
        spriteEffectOn.gameObject.SetActive(tempEffectSetting);
        effectOnOffLabel.text = tempEffectSetting ? "On" : "Off";
        fullScreemOnOffLabel.text = tempFullScreenSetting ? "On" : "Off";
        effectOnOffLabel.color = tempEffectSetting ? greenColor : redColor;
        fullScreemOnOffLabel.color = tempFullScreenSetting ? greenColor : redColor;
        MonoSingleton<HomeManager>.Instance.homeBackground.HomeHover.Refresh();
    }
    #endregion

    /// <summary>
    /// Restores the saved volumes, or the defaults when none are saved, so unsaved slider previews
    /// are dropped when the window closes.
    /// </summary>
    public override System.IObservable<UniRx.Unit> OnFrameDeactivate()
    {
        float volumeBgm = PlayerPrefs.GetFloat(keyVolumeBgm, SoundManager.Instance.DefaultVolumes[VOLUME_TYPE.BGM]);
        float volumeSeSlider = PlayerPrefs.GetFloat(keyVolumeSe, SoundManager.Instance.DefaultVolumes[VOLUME_TYPE.SE]);
        float volumeVoiceSlider = PlayerPrefs.GetFloat(keyVolumeVoice, SoundManager.Instance.DefaultVolumes[VOLUME_TYPE.VOICE]);

        SoundManager.SetVolumeBGM(volumeBgm);
        SoundManager.SetVolumeSE(volumeSeSlider);
        SoundManager.SetVolumeVOICE(volumeVoiceSlider);
        UnregisterEvents();
        return null;
    }

	private void ResetSounds()
	{
        volumeBgmSlider.value = SoundManager.Instance.DefaultVolumes[VOLUME_TYPE.BGM];
        volumeSeSlider.value = SoundManager.Instance.DefaultVolumes[VOLUME_TYPE.SE];
        volumeVoiceSlider.value = SoundManager.Instance.DefaultVolumes[VOLUME_TYPE.VOICE];
	}

    /// <summary>
    /// isChanged is cleared first so the Save button starts disabled. The current language must be
    /// a key of languageMap, or the lookup throws.
    /// </summary>
    public override System.IObservable<UniRx.Unit> OnFrameActivate()
    {
        // setting init
        this.isChanged = false;
        string currentLanguage = I2.Loc.LocalizationManager.CurrentLanguage;

        //language
        this.languageLabel.text = this.languageMap[currentLanguage];
        this.languageList.items = this.languageMap.Values.ToList<string>();

        this.UserNameLabel.text = Steamworks.SteamFriends.GetPersonaName();
        this.UserIdLabel.text = Singleton<UserData>.Instance.Id.ToString();
        this.HelpId.text = Singleton<UserData>.Instance.SecretCode;

        //フルスクリーン
        tempFullScreenSetting = PlayerPrefs.GetBool(keyFullScreenSetting, true);
        tempLanguage = I2.Loc.LocalizationManager.CurrentLanguage;
        tempEffectSetting = PlayerPrefs.GetBool(keyEffectSetting, false);

        spriteFullScreenOn.gameObject.SetActive(tempFullScreenSetting);
        spriteEffectOn.gameObject.SetActive(tempEffectSetting);
        effectOnOffLabel.text = tempEffectSetting ? "On" : "Off";
        fullScreemOnOffLabel.text = tempFullScreenSetting ? "On" : "Off";
        effectOnOffLabel.color = tempEffectSetting ? greenColor : redColor;
        fullScreemOnOffLabel.color = tempFullScreenSetting ? greenColor : redColor;

        keyBindingManager.SetUp();
        RegisterEvents();
        InitializeVolumePanel();
        InitializeInputResolutionList();
        InitializeInputSpeedList();
        return null;
    }

    /// <summary>
    /// Paired with UnregisterEvents so each activation adds the handlers only once.
    /// </summary>
    private void RegisterEvents()
    {
        EventDelegate.Add(volumeBgmSlider.onChange, ChangeBGMVolume);
        EventDelegate.Add(volumeSeSlider.onChange, ChangeSEVolume);
        EventDelegate.Add(volumeVoiceSlider.onChange, ChangeVOICEVolume);
        keyBindingManager.OnKeyChange += OnKeyChanged;
    }

    private void UnregisterEvents()
    {
        EventDelegate.Remove(volumeBgmSlider.onChange, ChangeBGMVolume);
        EventDelegate.Remove(volumeSeSlider.onChange, ChangeSEVolume);
        EventDelegate.Remove(volumeVoiceSlider.onChange, ChangeVOICEVolume);
        keyBindingManager.OnKeyChange -= OnKeyChanged;
    }

    #region VolumeFunctions
    /// <summary>
    /// Seeds the previous volumes and the On/Off labels from the live SoundManager levels; any
    /// level above 0 shows On.
    /// </summary>
    private void InitializeVolumePanel()
    {
        float tempBgm = SoundManager.Instance.VolumeBgm;
        float tempSe = SoundManager.Instance.VolumeSe;
        float tempVoice = SoundManager.Instance.VolumeVoice;
        previousVolumeBGM = tempBgm;

        bool bgmOn = previousVolumeBGM > 0;
        volumeBgmSlider.value = previousVolumeBGM;
        bgmOnOffText.text = bgmOn ? "On" : "Off";
        bgmOnOffText.color = bgmOn ? greenColor : redColor;

        previousVolumeSe = tempSe;
        bool seOn = previousVolumeSe > 0;
        volumeSeSlider.value = previousVolumeSe;
        seOnOffText.text = seOn ? "On" : "Off";
        seOnOffText.color = seOn ? greenColor : redColor;

        previousVolumeVoice = tempVoice;
        bool voiceOn = previousVolumeVoice > 0;
        volumeVoiceSlider.value = previousVolumeVoice;
        voiceOnOffText.text = voiceOn ? "On" : "Off";
        voiceOnOffText.color = voiceOn ? greenColor : redColor;

    }

    public void ChangeBGMVolume()
    {
        ChangeVolume(volumeBgmSlider.value, ref previousVolumeBGM, ref bgmLabel, ref bgmOnOffText, ref bgmArrow, OVERLAP_TYPE.BGM);
    }

    public void ChangeSEVolume()
    {
        ChangeVolume(volumeSeSlider.value, ref previousVolumeSe, ref seLabel, ref seOnOffText, ref seArrow, OVERLAP_TYPE.SE);
    }

    public void ChangeVOICEVolume()
    {
        ChangeVolume(volumeVoiceSlider.value, ref previousVolumeVoice, ref voiceLabel, ref voiceOnOffText, ref voiceArrow, OVERLAP_TYPE.VOICE);
    }

    /// <summary>
    /// Shared by the three sliders. The volume counts as on only if its whole percent is above 0:
    /// 0.456 shows 45 and On, while 0.009 shows 0 and Off. previousVolume is updated only for
    /// audible values, so the checkbox can bring back the last audible level. The level is applied
    /// live but saved only by Save.
    /// </summary>
    private void ChangeVolume(float sliderValue, ref float previousVolume, ref UILabel valueLabel, ref UILabel onOffLabel, ref GameObject checkMark, OVERLAP_TYPE ot)
    {
        if (sliderValue != previousVolume)
        {
            isChanged = true;
        }

        // Casting to decimal before truncating gives a whole percent for the label and the on
        // check.
        bool volumeOn = Math.Truncate((decimal)sliderValue * 100) > 0;
        if (volumeOn)
        {
            previousVolume = sliderValue;
        }

        valueLabel.text = Math.Truncate((decimal)sliderValue * 100).ToString();
        onOffLabel.text = volumeOn ? "On" : "Off";
        onOffLabel.color = volumeOn ? greenColor : redColor;
        checkMark.SetActive(volumeOn);

        SoundManager.SetVolume(sliderValue, ot);
    }
    #endregion

    private void OnKeyChanged(KeyCode keycode)
    {
        isChanged = true;
    }

    public void OpenHelp()
    {
        SoundManager.PlaySE("button_home");

        HomeManager homeManager = MonoSingleton<HomeManager>.instance;
        string url = Configure.Get("Url.WebPortal", string.Empty) + "/help/";
        // The help URL is the configured web portal plus "/help/".
        homeManager.OpenWebView(url, StringManager.T("System:HELP", new object[0]));
    }

    public void ClickBgmCheckBox()
    {
		ClickSoundCheckBox(VOLUME_TYPE.BGM);
    }

    public void ClickSeCheckBox()
    {
		ClickSoundCheckBox(VOLUME_TYPE.SE);
    }

    public void ClickVoiceCheckBox()
    {
		ClickSoundCheckBox(VOLUME_TYPE.VOICE);
    }

	/// <summary>
	/// Toggles a channel: above 0 it mutes to 0; otherwise it restores the last audible level, or
	/// the default level if none was recorded.
	/// </summary>
	private void ClickSoundCheckBox(VOLUME_TYPE vt)
	{
		switch (vt)
		{
			case VOLUME_TYPE.BGM:
                bool bgmOn = volumeBgmSlider.value > 0;
				volumeBgmSlider.value = bgmOn ? 0 : (previousVolumeBGM > 0 ? previousVolumeBGM : SoundManager.Instance.DefaultVolumes[VOLUME_TYPE.BGM]);
				break;

			case VOLUME_TYPE.SE:
                bool seOn = volumeSeSlider.value > 0;
				volumeSeSlider.value = seOn ? 0 : (previousVolumeSe > 0 ? previousVolumeSe : SoundManager.Instance.DefaultVolumes[VOLUME_TYPE.SE]);
				break;

			case VOLUME_TYPE.VOICE:
				bool voiceOn = volumeVoiceSlider.value > 0;
				volumeVoiceSlider.value = voiceOn ? 0 : (previousVolumeVoice > 0 ? previousVolumeVoice : SoundManager.Instance.DefaultVolumes[VOLUME_TYPE.VOICE]);
				break;
		}
	}
    	
    /// <summary>
    /// Clears the cache, locks the screen, then unlocks and reboots after one second.
    /// </summary>
    public void DeleteCacheData()
    {
        _G.Cfs.ClearCache();
        WindowManager.LockScreen();

        Observable.ReturnUnit().Delay(TimeSpan.FromSeconds(1.0)).Subscribe(_ =>
        {
            WindowManager.UnlockScreen();
            SceneChanger.instance.Reboot();
        });
    }

    #region 言語設定
    /// <summary>
    /// Only stages the choice; any selection other than English is staged as Japanese, and Save
    /// applies it.
    /// </summary>
    public void OnLanguageValueChanged()
    {
        if (languageList.value == languageMap[tempLanguage])
        {
            return;
        }

        isChanged = true;
        string selectedLaguage = languageList.value;
        languageLabel.text = selectedLaguage;
        if (selectedLaguage == "English")
        {
            tempLanguage = "English";
        }
        else
        {
            tempLanguage = "Japanese";
        }
    }

    public void OnSpeedValueChanged()
    {
        // The item's position is the stored speed setting: the first item is 0 and the second is
        // 1.
        int selectedIndex = speedList.items.FindIndex(x => x == speedList.value);
        if (selectedIndex == tempSpeedSetting)
        {
            return;
        }

        isChanged = true;
        speedLabel.text = speedList.value;
        tempSpeedSetting = selectedIndex;
    }

    /// <summary>
    /// These switch the language at once; Save calls them after staging.
    /// </summary>
    public void SelectJP()
    {
        I2.Loc.LocalizationManager.CurrentLanguage = "Japanese";
    }

    public void SelectEN()
    {
        I2.Loc.LocalizationManager.CurrentLanguage = "English";
    }
    #endregion


    #region 画面表示設定
    public void InitializeInputResolutionList()
    {
        // Each W x H entry comes from Screen.resolutions, so one size can repeat for different
        // refresh rates.
        Resolution[] rr = Screen.resolutions;

        resolutionList.items.Clear();
        foreach (var r in rr)
        {
            resolutionList.items.Add(r.width + " x " + r.height);
        }

        // Selects the current window size, which may not be one of the listed entries.
        resolutionList.value = Screen.width + " x " + Screen.height;
        resolutionLabel.text = resolutionList.value;

    }

    public void InitializeInputSpeedList()
    {
        speedList.items.Clear();
        speedList.items.Add(I2.Loc.LocalizationManager.GetTranslation("1008_Game_Options_Speed_Standard"));
        speedList.items.Add(I2.Loc.LocalizationManager.GetTranslation("1009_Game_Options_Speed_Fast"));
        // The saved index selects the item, so it must be 0 or 1.
        int speed = PlayerPrefs.GetInt(keySpeedSetting, 0);
        tempSpeedSetting = speed;
        speedList.value = speedList.items[speed];
        speedLabel.text = speedList.value;
    }

    public void OnScreenValueChanged()
    {
        Resolution resolution = new Resolution();
        resolution.width = Screen.width;
        resolution.height = Screen.height;

        // resolutionLabel holds the last shown choice, so reselecting it does nothing.
        if (resolutionList.value == resolutionLabel.text)
        {
            return;
        }
        resolutionLabel.text = resolutionList.value;
        var preSetting = string.Format("{0} x {1}", resolution.width, resolution.height);
        // Assigns rather than sets, so a choice equal to the current screen size sets isChanged to
        // false.
        isChanged = resolutionList.value != preSetting;
    }

    public void ClickEffect()
    {
        isChanged = true;
        tempEffectSetting = !tempEffectSetting;
        spriteEffectOn.gameObject.SetActive(tempEffectSetting);
        effectOnOffLabel.text = tempEffectSetting ? "On" : "Off";
        effectOnOffLabel.color = tempEffectSetting ? greenColor : redColor;
    }

    /// <summary>
    /// The button passes in its own check mark to show or hide.
    /// </summary>
    public void OnClickFullScreen(GameObject clickedUi)
    {
        isChanged = true;
        tempFullScreenSetting = !tempFullScreenSetting;
        clickedUi.SetActive(tempFullScreenSetting);
        fullScreemOnOffLabel.text = tempFullScreenSetting ? "On" : "Off";
        fullScreemOnOffLabel.color = tempFullScreenSetting ? greenColor : redColor;
    }
    #endregion

    public void ClickBack()
    {
        MonoSingleton<HomeManager>.instance.panelManager.Hill.ClickBack();
    }

    public void ResetAccount()
    {
        // Account age is measured in UTC from the creation time.
        TimeSpan span = DateTime.UtcNow - Singleton<UserData>.Instance.CreatedAt.ToUniversalTime();
        int resetMinTotalDay = Configure.GetInt("account_reset_days", 1);

        if (span.TotalDays < resetMinTotalDay)
        {
            // Hours left until reset is allowed, e.g. with 1 day and an age of 5.5 hours: 24 - 5 =
            // 19.
            int totalHour = (resetMinTotalDay * 24) - (int)span.TotalHours;
            CommonDialog.Instance.Open(
                StringManager.T("System:ERROR"),
                string.Format(StringManager.T("System:USER_RESET_UNABLE_MESSAGE"), totalHour),
                delegate(int n) { },
                "DEFAULT_CLOSE");
            return;
        }

        CommonDialog.Instance.Open2(
            StringManager.T("System:USER_RESET_ACCOUNT_TITLE"),
            StringManager.T("System:USER_RESET_ACCOUNT_MESSAGE"),
            delegate(int n)
            {
                // Button 0 confirms; the reset request is sent with an empty body, and closing the
                // done dialog reboots.
                if (n == 0)
                {
                    JObject request = new JObject();
                    WebApiManager.GetInstance().Request("/user/reset_user", request, (JToken response) =>
                    {
                        CommonDialog.Instance.Open(
                        StringManager.T("System:USER_RESET_DONE_TITLE"),
                        StringManager.T("System:USER_RESET_DONE_MESSAGE"),
                        delegate(int n2)
                        {
                            SceneChanger.instance.Reboot();
                        },
                        "DEFAULT_CLOSE");
                    }, null);
                }
            },
            StringManager.T("System:CONFIRM"),
            "DEFAULT_NO",
            null);
    }

    #region 各種保存
    /// <summary>
    /// Does nothing unless a setting has changed.
    /// </summary>
    public void Save()
    {
        if (!isChanged)
        {
            return; // 設定未変更
        }

        // 音量設定保存
        PlayerPrefs.SetFloat(keyVolumeBgm, volumeBgmSlider.value);
        PlayerPrefs.SetFloat(keyVolumeSe, volumeSeSlider.value);
        PlayerPrefs.SetFloat(keyVolumeVoice, volumeVoiceSlider.value);

        SoundManager.SetVolumeBGM(volumeBgmSlider.value);
        SoundManager.SetVolumeSE(volumeSeSlider.value);
        SoundManager.SetVolumeVOICE(volumeVoiceSlider.value);

        //画面解像度フルスクリーン設定保存
        Regex remove_space = new Regex("\\s+");
        // Collapses whitespace and splits on 'x', e.g. "1920 x 1080" gives "1920 " and " 1080",
        // which int.Parse accepts with their surrounding spaces.
        var resolutionValue = remove_space.Replace(resolutionList.value, " ");
        var resolutionArray = resolutionValue.Split('x');
        int width = int.Parse(resolutionArray[0]);
        int height = int.Parse(resolutionArray[1]);
        // Applies the staged full screen choice with a 60 Hz refresh rate.
        Screen.SetResolution(width, height, tempFullScreenSetting, 60);

        QualitySettings.vSyncCount = 1;

        //キーバインド保存
        keyBindingManager.Save();
        PlayerPrefs.SetBool(keyFullScreenSetting, tempFullScreenSetting);
        PlayerPrefs.SetInt(keySpeedSetting, tempSpeedSetting);
        PlayerPrefs.SetBool(keyEffectSetting, tempEffectSetting);
        // Writes all queued preferences, including the volumes above.
        PlayerPrefs.Flush();

        //言語設定
        if (I2.Loc.LocalizationManager.CurrentLanguage != tempLanguage)
        {
            if (tempLanguage == "Japanese")
            {
                SelectJP();
            }
            else
            {
                SelectEN();
            }

            // 再バインド
            SoundManager.Instance.Bind();
            MasterDataManager.Instance.Bind();
            ExcelDataManager.Instance.Bind();
            StageDataManager.Instance.Bind();
            StringManager.Instance.Bind();
            ScriptMachine.Instance.LoadFile(Language.GetFilename("all.lua"));
            ScriptMachine.Instance.ExecuteSafe("MasterLoading");
            FangIconManager.Instance.Bind();

            keyBindingManager.Refresh();

            // マスターデータリロード
			WebApiManager.GetInstance().GetAll(() => { });

            //HOMEリフレッシュ
            MonoSingleton<HomeManager>.Instance.homeBackground.HomeHover.Refresh();
            MonoSingleton<HomeManager>.Instance.RefreshInfoBar();

            // The speed items are translated, so the list is rebuilt in the new language from the
            // index just saved.
            InitializeInputSpeedList();
        }
    }
    #endregion
}
