using UnityEngine;

/// <summary>
/// 結果ダイアログ。閉じるとき NeedSpecialCutin なら特別カットインがあるかを調べる。
/// </summary>
public class DialogController : MonoBehaviour
{
    public bool NeedSpecialCutin { get; set; }

    public void OpenDialog()
    {
        gameObject.SetActive(true);
        UITweener tween = GetComponent<UITweener>();
        if (tween != null)
        {
            tween.ResetToBeginning();
            tween.PlayForward();
        }
    }

    public void CloseDialog()
    {
        SoundManager.PlaySE("button_off");
        // The dialog is hidden before the cut-in check starts.
        gameObject.SetActive(false);
        if (NeedSpecialCutin)
        {
            // The flag is cleared first, so one request leads to one check.
            NeedSpecialCutin = false;
            MonoSingleton<HomeManager>.instance.StartCheckSpecialCutin();
        }
    }
}
