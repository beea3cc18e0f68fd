using System;
using System.Collections;
using System.Collections.Generic;
using Newtonsoft.Json.Linq;
using UnityEngine;

/// <summary>
/// Web API paths posted outside WebApiManager's queue.
/// </summary>
public static class Const
{
    public const string API_DUNGEON_CLEAR2 = "game/clear_helheim";
}

/// <summary>
/// Posts one request to the web API at once, carrying the device's id, and answers with the reply.
/// </summary>
public class HttpSender : MonoAutoSingleton<HttpSender>
{
    public static Dictionary<string, string> mkAuthHeader()
    {
        return new Dictionary<string, string>
        {
            { "Content-Type", "application/json; charset=utf-8" },
            { "X-Device-Id", WebApiManager.DeviceId },
        };
    }

    public void PostAuth(string api, Dictionary<string, string> header, Action<JToken> callback)
    {
        StartCoroutine(post(api, header, callback));
    }

    private IEnumerator post(string api, Dictionary<string, string> header, Action<JToken> callback)
    {
        using (var www = new WWW(WebApiManager.WEBAPI_URL + "/" + api, System.Text.Encoding.UTF8.GetBytes("{}"), header))
        {
            yield return www;
            if (!string.IsNullOrEmpty(www.error))
            {
                Debug.LogWarning("HttpSender error " + www.error + " API:" + api);
                callback(new JObject { { "result", "error" }, { "message", www.error } });
                yield break;
            }
            callback(JToken.Parse(www.text));
        }
    }
}
