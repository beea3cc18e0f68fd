using System;
using System.Collections;
using System.Collections.Generic;
using Newtonsoft.Json.Linq;
using UnityEngine;
using RenriRia.CS;

/// <summary>
/// ダンジョン・バトルの表示
/// </summary>
public static partial class DfangUtil
{
    /// <summary>文字入力ダイアログ。OK(答え0)ならtrueと入力された文字列を返す</summary>
    public static void ShowInputDialog(string title, string message, Action<bool, string> callback, string key1, string key2)
    {
        var dialog = CommonDialog.Instance;
        // An existing "Input" child is reused. One is made only when missing, so repeated calls
        // share the same field.
        var field = dialog.transform.Find("Input");
        var input = field != null ? field.GetComponent<UIInput>() : null;
        if (input == null)
        {
            var go = new GameObject("Input");
            go.transform.parent = dialog.transform;
            input = go.AddComponent<UIInput>();
        }
        // The field is cleared so the previous answer does not show.
        input.value = "";
        // input.value is read when the answer comes, so the callback gets the text typed by then.
        // Only answer 0 gives true.
        dialog.Open2(title, message, n => callback(n == 0, input.value), key1, key2);
    }

    /// <summary>属性の文字色と縁取り色(属性の色はファング詳細の魔法陣と同じ)</summary>
    public static Color[] GetElementFontColors(RogueLib.ELEMENT.TYPE element)
    {
        Color color;
        switch (element)
        {
            case RogueLib.ELEMENT.TYPE.FIRE:
                // The colors are written as 0–255 and divided by 255f: 200/255f is about 0.784.
                color = new Color(200 / 255f, 60 / 255f, 0 / 255f, 1f);
                break;
            case RogueLib.ELEMENT.TYPE.WATER:
                color = new Color(0 / 255f, 100 / 255f, 255 / 255f, 1f);
                break;
            case RogueLib.ELEMENT.TYPE.TREE:
                color = new Color(40 / 255f, 150 / 255f, 0 / 255f, 1f);
                break;
            case RogueLib.ELEMENT.TYPE.LIGHT:
                color = new Color(100 / 255f, 100 / 255f, 0 / 255f, 1f);
                break;
            case RogueLib.ELEMENT.TYPE.DARK:
                color = new Color(60 / 255f, 0 / 255f, 230 / 255f, 1f);
                break;
            default:
                color = Color.white;
                break;
        }
        // Index 0 is the text color and index 1 is the outline, which is always black. An unknown
        // element gives white text.
        return new[] { color, Color.black };
    }

    /// <summary>ミッション条件({"type":..,"val":..})の文("System:MISSION_"+type、valを埋める)</summary>
    public static string MissionJsonToString(JObject mission)
    {
        // A missing type gives the key "System:MISSION_". The type is uppercased invariantly, so
        // "kill" gives "System:MISSION_KILL".
        var type = mission.GetOrDefault<string>("type", string.Empty);
        return StringManager.T("System:MISSION_" + type.ToUpperInvariant(), mission.GetOrDefault<string>("val", string.Empty));
    }

    static readonly Dictionary<string, Texture2D> httpImages = new Dictionary<string, Texture2D>();

    /// <summary>
    /// urlの画像を読んでtextureに貼り、onLoadedを呼ぶ(StartCoroutineで回す)。
    /// useCacheなら一度読んだ画像をもう読まない。読めなければ何もしない
    /// </summary>
    public static IEnumerator LoadHttpImage(string url, UITexture texture, bool useCache, Action onLoaded)
    {
        Texture2D image;
        // Without useCache the cache is neither read nor filled. With it, a loaded image stays in
        // the static dictionary for good.
        if (!useCache || !httpImages.TryGetValue(url, out image))
        {
            var www = new WWW(url, null, null);
            yield return www;
            // On an error the texture is left as it was and onLoaded is not called.
            if (!string.IsNullOrEmpty(www.error))
            {
                Debug.LogError("LoadHttpImage failed: " + url + " : " + www.error);
                yield break;
            }
            image = www.texture;
            if (useCache) httpImages[url] = image;
        }
        // A UITexture destroyed during the wait compares equal to null. The image is still cached,
        // but onLoaded is skipped.
        if (texture == null) yield break;
        texture.mainTexture = image;
        if (onLoaded != null) onLoaded();
    }
}
