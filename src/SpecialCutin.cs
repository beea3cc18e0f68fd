/*
 * Shows a modal cut-in with a title, a message and a fairy bust-up in a chosen pose, and reports
 * through an observable when it is closed. Open loads the prefab under a screen lock, shows it as
 * a modal and calls Init with an AsyncSubject, which Open returns at once. CloseFromDialogManager
 * later emits and completes that subject. OpenL exposes the same result as an object stream for
 * Lua.
 */
using UnityEngine;
using System;
using UniRx;
using SLua;
using Master;

/// <summary>
/// スペシャルカットイン
/// </summary>
[CustomLuaClass]
public class SpecialCutin : MonoBehaviour {
    // 各種ラベルUI
    public UILabel titleLabel;
    public UILabel messageLabel;
    public GameObject fairyContainer;
    public GameObject finishEffect;

    // 選択肢
    private Master.SpecialCutinOption option;

    // 終了通知
    private AsyncSubject<Unit> onFinished;

    public static IObservable<Unit> Open(Master.SpecialCutinOption opt)
    {
        // An AsyncSubject delivers its value only on completion, and to late subscribers as well,
        // so callers may subscribe before or after the close.
        var subject = new AsyncSubject<Unit>();

        ResourceCache.CreateAsComponent<SpecialCutin>("SpecialCutin")
            .ScreenLock()
            .Subscribe(cutin =>
            {
                WindowManager.ShowModal(cutin.gameObject);
                cutin.Init(opt, subject);
            });
        return subject;
    }

    public static IObservable<object> OpenL(Master.SpecialCutinOption opt)
    {
        return Open(opt).Cast<Unit, object>();
    }
    public void Init(Master.SpecialCutinOption opt, AsyncSubject<Unit> subject)
    {
        option = opt;
        onFinished = subject;

        // Hidden until the bust-up has loaded, so the cut-in appears complete in one frame.
        gameObject.SetActive(false);

        titleLabel.text = opt.Title;
        // Turns literal backslash-n sequences in the master text into line breaks.
        messageLabel.text = opt.Message.Replace("\\n", "\n");

        // フェアリーのバストアップを生成
        ResourceCache.Create<GameObject>("Bustup0000")
            .Subscribe(bustup =>
            {
                // 生成したオブジェクトを設定、アクティブにする
                bustup.transform.SetParent(fairyContainer.transform);
                bustup.transform.localScale = Vector3.one;
                bustup.transform.localPosition = Vector3.zero;
                bustup.SetActive(true);

                GameObject fairyAnimation = bustup.transform.FindChild("Bustup0000").gameObject;
                fairyAnimation.SetActive(true);

                GameObject fairy = fairyAnimation.transform.FindChild("Bustup0000").gameObject;
                fairy.SetActive(true);

                // opt.Pose のポーズを表示
                GameObject pose = fairy.transform.FindChild(string.Format("{0:00}", opt.Pose)).gameObject;
                // The pose child is named by Pose as two digits, e.g. Pose 3 selects "03".
                pose.SetActive(true);
            
                gameObject.SetActive(true);
            });
    }

    public void CloseFromDialogManager()
    {
        onFinished.OnNext(Unit.Default);
        onFinished.OnCompleted();
    }

    /// <summary>
    /// ×ボタンクリック
    /// </summary>
    public void OnCloseClick()
    {
        SoundManager.PlaySE("button_on");

        // アニメーション
        string animationName = (string.IsNullOrEmpty(option.MoveTo)) ? "SpecialCutinClose2Animation" : "SpecialCutinCloseAnimation";
        GetComponent<Animation>().Play(animationName);
        DialogManager.Close();
    }
}
