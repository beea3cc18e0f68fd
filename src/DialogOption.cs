using UnityEngine;
using Extensions;
using VoiceLib;

/*---------------------------------------*/
// 共通で使うデータクラス
// ダイアログ関係
/*---------------------------------------*/
[SLua.CustomLuaClass]
/// <summary> ダイアログのオプションを決める </summary>
public class DialogOption
{
    /// <summary> ダイアログのモードを変えられる </summary>
    public DialogMode Mode;
    /// <summary> 閉じるボタンのテキスト </summary>
    public string CloseText = StringManager.T("System:CLOSE");
    /// <summary> OKボタンのテキスト </summary>
    public string OkText = StringManager.T("System:YES");
    /// <summary> CANCELボタンのテキスト </summary>
    public string CancelText = StringManager.T("System:NO");
    /// <summary> ダイアログのデフォルト設定 </summary>
    public static DialogOption Default { get { return new DialogOption(); } }
}
