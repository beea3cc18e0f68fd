using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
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

    /// <summary>urlをGETして、成功したら本文をonSuccessに渡す(StartCoroutineで回す)</summary>
    public static IEnumerator HttpRequestInCoroutine(string url, Action<string> onSuccess)
    {
        var www = new WWW(url, null, null);
        yield return www;
        // On failure it only logs. onSuccess is not called, and the caller is not told.
        if (!string.IsNullOrEmpty(www.error))
        {
            Debug.LogError("HttpRequest failed: " + url + " : " + www.error);
            yield break;
        }
        onSuccess(www.text);
    }

    /// <summary>"?a=1&amp;b=2"をキーと値に分ける(値はURLデコードしない)</summary>
    public static Dictionary<string, string> ParseQueryString(string query)
    {
        var result = new Dictionary<string, string>();
        if (string.IsNullOrEmpty(query)) return result;
        // The leading '?' is removed and empty pieces from "&&" are skipped. A key without '='
        // maps to an empty string, and a repeated key keeps its last value.
        foreach (var pair in query.TrimStart('?').Split('&'))
        {
            if (pair.Length == 0) continue;
            int eq = pair.IndexOf('=');
            if (eq < 0) result[pair] = string.Empty;
            else result[pair.Substring(0, eq)] = pair.Substring(eq + 1);
        }
        return result;
    }

    /// <summary>外部サイト(ポータル)をブラウザで開く。開けたかどうかをcallbackに返す</summary>
    public static void OpenOutgoingLink(Action<bool> callback)
    {
        // If Url.WebPortal is missing or empty, the result is false and nothing is opened.
        var url = Configure.Get("Url.WebPortal", null);
        if (string.IsNullOrEmpty(url))
        {
            callback(false);
            return;
        }
        Application.OpenURL(url);
        // true means only that OpenURL was called.
        callback(true);
    }

    /// <summary>Resourcesのプレハブを複製してparentの下に置く</summary>
    public static GameObject CreateObjectFromResource(string path, GameObject parent)
    {
        var prefab = Resources.Load<GameObject>(path);
        var obj = (GameObject)UnityEngine.Object.Instantiate(prefab);
        if (parent != null)
        {
            // With worldPositionStays false, the prefab keeps its own local position, rotation and
            // scale under the parent.
            obj.transform.SetParent(parent.transform, false);
        }
        return obj;
    }

    /// <summary>日時を"yyyy/MM/dd HH:mm"にする</summary>
    public static string DateToHumanReadable(DateTime date)
    {
        // In .NET, '/' in a custom format is the current culture's date separator, so it is not
        // always a slash.
        return date.ToString("yyyy/MM/dd HH:mm");
    }
}
