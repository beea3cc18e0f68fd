using System;
using System.Collections.Generic;
using Master;
using RenriRia.CS;
using UniRx;
using UnityEngine;

/// <summary>
/// 報酬ダイアログ。PresentAction の中身(エメラルド、ゴールド、アイテム、牙、武具)を並べ、
/// 閉じるまで待てる。
/// </summary>
public class PresentRewardManager : MonoSingleton<PresentRewardManager>
{
    public UILabel labelTitle;
    public GameObject baseReward;
    public GameObject rewardContainer;
    public UIGrid uiGrid;

    private AsyncSubject<Unit> closed;

    /// <summary>
    /// 報酬を見せ、閉じられたら終わる。
    /// </summary>
    public static IObservable<Unit> Open(string title, PresentAction action)
    {
        return instance.OpenDialog(title, action.GetDisplayInfoList());
    }

    /// <summary>
    /// actionJson は PresentAction の JSON。
    /// </summary>
    public static IObservable<Unit> Open(string title, string actionJson)
    {
        return Open(title, JsonUtil.Deserialize<PresentAction>(actionJson));
    }

    private IObservable<Unit> OpenDialog(string title, List<PresentAction.DisplayInfo> info)
    {
        labelTitle.text = title;
        // Walks backwards because DestroyImmediate removes each child at once, which shifts the
        // later indices.
        for (int i = rewardContainer.transform.childCount - 1; i >= 0; i--)
        {
            DestroyImmediate(rewardContainer.transform.GetChild(i).gameObject);
        }
        foreach (var item in info)
        {
            var obj = Instantiate(baseReward, rewardContainer.transform, false);
            obj.transform.GetComponent<UISprite>().atlas = item.atlas;
            obj.transform.GetComponent<UISprite>().spriteName = item.spriteName;
            // A count of 1 shows no label; 5 shows "x5".
            obj.transform.FindChild("Text").GetComponent<UILabel>().text = item.num == 1 ? string.Empty : "x" + item.num;
            obj.transform.FindChild("BackGround").GetComponent<UISprite>().spriteName = item.backSpriteName;
            obj.SetActive(true);
        }
        baseReward.SetActive(false);
        gameObject.SetActive(true);
        uiGrid.Reposition();
        // Each open makes a new subject; reopening before a close leaves earlier subscribers
        // without a signal.
        closed = new AsyncSubject<Unit>();
        return closed;
    }

    public void OnClose()
    {
        SoundManager.PlaySE("button_on");
        gameObject.SetActive(false);
        if (closed != null)
        {
            // Cleared before signalling, so a subscriber that reopens the dialog keeps its new
            // subject.
            var subject = closed;
            closed = null;
            subject.OnNext(Unit.Default);
            subject.OnCompleted();
        }
    }
}
