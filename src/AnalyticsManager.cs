/*
 * Collects analytics events and Unity error logs into two capped in-memory queues and posts them
 * as JSON batches to the web API from a coroutine that runs for the life of the app. Error and
 * Exception log messages come in through HandleLog and are queued by Error. The public Event
 * overload queues gameplay events. mainloop sends one whole queue per request, errors first, with
 * a cooldown between sends.
 */
using UnityEngine;
using System;
using System.Text;
using System.Collections;
using System.Collections.Generic;
using Newtonsoft.Json;
using Steamworks;

public class AnalyticsManager : MonoAutoSingleton<AnalyticsManager>
{
	readonly List<Dictionary<string, string>> eventQueue = new List<Dictionary<string, string>>();
	readonly List<Dictionary<string, string>> errorQueue = new List<Dictionary<string, string>>();

	// どうせサーバーで貯めて投げるだけだから、こちらでは "error queue のほうが eventQueueより優先" の送り方をする
	float cooldown = 5f;

	//-------------------------------------------------
	// implements
	//-------------------------------------------------
	private void Awake()
	{
		// Keeps this object across scene loads, so the coroutine and the log subscription below
		// stay alive.
		DontDestroyOnLoad(gameObject);
		StartCoroutine(mainloop());
		Application.logMessageReceived += HandleLog;
	}

	void HandleLog(string logString, string stackTrace, LogType type)
	{
		// Log writes with this prefix, and its output comes back through logMessageReceived;
		// without this check each Log call here would re-enter HandleLog without end.
		if (logString != null && logString.StartsWith("[Analytics]", StringComparison.Ordinal)) return;
		Log("HandleLog " + logString + " / " + type);
		if (type != LogType.Error && type != LogType.Exception) return;
		
		Error( logString , stackTrace );
	}
	

	//-------------------------------------------------
	// public
	//-------------------------------------------------
	void Event(string name, string data)
	{
		var dict = new Dictionary<string, string>
		{
			{"event_name", name},
			{"data", data}
		};
		eventQueue.Add( dict );
	}

	public void Event(string name, Dictionary<string, string> data)
	{
		// The check is "> 100", so up to 101 events can queue; later ones are dropped and never
		// sent.
		if(eventQueue.Count>100) return;
		Log("Event Queued (" + name + "): ");
		// Adds keys to the caller's dictionary; Add throws if the same dictionary is passed twice,
		// because steamId is already present.
		data.Add( "steamId" , SteamUser.GetSteamID().m_SteamID.ToString() );
		data.Add( "environment" , WebApiManager.WEBAPI_ENV );
		Event(name, JsonConvert.SerializeObject(data));
	}

	public void Error(string name, string data)
	{
		// Caps the queue at 11 errors, since the check is "> 10".
		if(errorQueue.Count>10) return;
		Log("Error Queued (" + name + "): ");
		var dict = new Dictionary<string, string>
		{
			{"event_name", name},
			{"data", data},
			{"steamId" , SteamUser.GetSteamID().m_SteamID.ToString() }
		};
		errorQueue.Add( dict );
		// Cuts any running wait, including the 20-second one after a send, so errors go out after
		// about a quarter second.
		cooldown = 0.25f;
	}

	public void Log(string val)
	{
		Configure.Condition( "Analytics.Debug" , () => Debug.Log("[Analytics] " + val) );
	}


	//------------------------------------------------------
	// セッション追跡
	//------------------------------------------------------
	IEnumerator trackSession()
	{
		var sessionId = Guid.NewGuid();
        var startup = Time.realtimeSinceStartup;
        var last = Time.realtimeSinceStartup;
        // For example, once length passes 300 the gap becomes 60 seconds, and past 3600 it becomes
        // 300.
        var interval = 30;

        while(true)
        {
            while((Time.realtimeSinceStartup - last) < interval)
                yield return null;

            var length = Time.realtimeSinceStartup - startup;
			Event ("session", new Dictionary<string, string>
			{
              {"sessionId", sessionId.ToString()},
              {"length", Mathf.RoundToInt(length).ToString()}
            });

            last = Time.realtimeSinceStartup;
            if(length > 3600)
                interval = 300;
            else if(length > 300)
                interval = 60;
        }
	}

	IEnumerator mainloop() { for(;;)
	{
		if (errorQueue.Count <= 0 && eventQueue.Count <= 0)
		{
			yield return null;
			continue;
		}
		// The cooldown only counts down while something is queued, so idle time does not use it
		// up.
		if (cooldown > 0)
		{
			cooldown -= Time.deltaTime;
			yield return null;
			continue;
		}

		var api = string.Empty;
		var buf = string.Empty;
		// The whole queue becomes one JSON array and is cleared before sending, so a failed send
		// is not retried, and items queued during the request go into the next batch.
		if (errorQueue.Count > 0)
		{
			api = "error";
			buf = JsonConvert.SerializeObject(errorQueue, Formatting.Indented);
			errorQueue.Clear();
		}
		else if (eventQueue.Count > 0)
		{
			api = "event";
			buf = JsonConvert.SerializeObject(eventQueue, Formatting.Indented);
			eventQueue.Clear();
		}

		if (string.IsNullOrEmpty(api))
		{
			yield return null;
			continue;
		}

        Log("Send (" + api + "): " + buf);

		// Post形式で送る
		var headers = new Dictionary<string, string>();
		headers.Add("Content-Type", "application/json; charset=utf-8");
		var data = Encoding.UTF8.GetBytes(buf);

		using (WWW www = new WWW(WebApiManager.WEBAPI_URL + "/analytics/" + api, data, headers))
		{
			float elapsedTime = 0;
			// Waits one frame at a time until HTTP_TIMEOUT seconds pass, then goes on even if the
			// request has not finished.
			while (!www.isDone)
			{
				elapsedTime += Time.deltaTime;
				if (elapsedTime >= WebApiManager.HTTP_TIMEOUT)
					break; //time out

				yield return null;
			}
			
			if (!string.IsNullOrEmpty(www.error))
			{
				Debug.LogWarning("[Analytics] Could not send event log: " + www.error);
			}

			// Set after every attempt, whether it succeeded, failed or timed out.
			cooldown = 20f;
		}

	}}
}
