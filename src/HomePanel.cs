using AssetBundles;
using Newtonsoft.Json.Linq;
using UnityEngine;
using RenriRia.CS;
using System;
using DG.Tweening;
using UniRx;

[System.Serializable]
public class HomeTransition
{
    public string Name;
    public GameObject Panel;

    /// <summary>
    /// Looks the component up on every access. This yields null when Panel carries no
    /// IPanelAnimation.
    /// </summary>
    public IPanelAnimation Transition
    {
        get
        {
            return this.Panel.GetComponent<IPanelAnimation>();
        }
    }
}

[System.Serializable]
public class HomePanelBackground
{
    public string Name;
    public GameObject GameObject;
}

/// <summary>
/// Per-screen settings. HillManager reads HillMode from it, and a null panel there means Home.
/// </summary>
[System.Serializable]
public class HomePanel
{
    public string Name;

    /// <summary>
    /// 自動消滅フラグです。
    /// true だった時、非表示になったら自動で消滅する。
    /// </summary>
    public bool AutoDestroy {get;set;}

    /// <summary>
    /// インアニメーションスキップするためのフラグです。
    /// </summary>
    public bool SkipInAnimation { get; set; }

    /// <summary>
    /// 主に UIPanel
    /// </summary>
    public UIPanel Panel;

    /// <summary>
    /// ヘッダの調整値
    /// </summary>
    public HeaderMode ShowHeader;

    /// <summary>
    /// 戦士の位置調整
    /// </summary>
    public HillMode HillMode;

    /// <summary>
    /// 精霊の位置調整
    /// </summary>
    public FairyPosition Fairy;

    /// <summary>
    /// 追加通信を行わない場合に SE を指定する
    /// </summary>
    public string SoundEffect = "decide";

    /// <summary>
    /// 使用するトランジション(アニメーション)
    /// </summary>
    public string Transition = "default";

    /// <summary>
    /// 背景
    /// </summary>
    public string Background = string.Empty;
}
