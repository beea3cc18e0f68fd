using UnityEngine.SceneManagement;

/// <summary>
/// 共通の便利関数(MilerenUtilと呼んでいた呼び出しもここに寄せた)。
/// 画面側の関数は同じ部分クラスに足す。
/// </summary>
public static partial class DfangUtil
{
    /// <summary>今のシーン名("03_Game"、"05_Pvp"など)</summary>
    public static string GetSceneName()
    {
        return SceneManager.GetActiveScene().name;
    }
}
