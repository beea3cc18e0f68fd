using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// お知らせのウェブビュー。ページを重ねて開き、戻ると一つ前のページに戻る。
/// 開いたアドレスはログに出す。
/// </summary>
public class InfoWebView : MonoBehaviour
{
    private List<string> history = new List<string>();
    private int marginLeft;
    private int marginTop;
    private bool visible;

    /// <summary>
    /// 履歴を捨てる
    /// </summary>
    public void ResetObject()
    {
        history.Clear();
        visible = false;
    }

    /// <summary>
    /// 画面の端からの余白
    /// </summary>
    public void SetMarginPosition(int left, int top)
    {
        marginLeft = left;
        marginTop = top;
    }

    public void Load(string url)
    {
        // Every load is pushed, even a repeat of the address already on top, so each one costs a
        // separate step back.
        history.Add(url);
        Debug.Log("InfoWebView: load " + url + " (margin " + marginLeft + "," + marginTop + ")");
    }

    public void Show()
    {
        visible = true;
    }

    public void Hide()
    {
        visible = false;
    }

    /// <summary>
    /// 前のページがあれば戻って false、なければ隠して true。
    /// </summary>
    public bool HideOrBack()
    {
        // The last entry is the page on screen, so going back needs at least two; with one or none
        // the view hides and keeps its history.
        if (history.Count > 1)
        {
            history.RemoveAt(history.Count - 1);
            Debug.Log("InfoWebView: back to " + history[history.Count - 1]);
            return false;
        }
        Hide();
        return true;
    }
}
