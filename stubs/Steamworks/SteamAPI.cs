// Stands in for Steamworks.NET's SteamAPI: Steam can't be had, so Init always succeeds for the one
// local user (SteamStandIn), and RunCallbacks hands the results that the stand-in's calls queued, and
// what the lobby service told the user, to the registered Callback<T> and CallResult<T> objects, in
// the order they were queued.
using System;
using System.Collections.Generic;

namespace Steamworks
{
    public static class SteamAPI
    {
        private static readonly Queue<Action> pending = new Queue<Action>();
        private static ulong lastCallHandle;

        public static bool Init()
        {
            return true;
        }

        /// <summary>
        /// Dispatches what was queued before this call; what the handlers queue waits for the next call.
        /// </summary>
        public static void RunCallbacks()
        {
            SteamMatchmaking.FetchCallbacks();
            for (int count = pending.Count; count > 0; --count)
            {
                pending.Dequeue()();
            }
        }

        /// <summary>
        /// Queues a callback for every Callback&lt;T&gt; registered when it is dispatched; given
        /// recipients, only while the local user is one of them (each Steam client hears its own).
        /// </summary>
        internal static void Post<T>(T data, params CSteamID[] recipients) where T : struct
        {
            pending.Enqueue(() =>
            {
                if (recipients.Length == 0 || Array.IndexOf(recipients, SteamUser.GetSteamID()) >= 0)
                {
                    Callback<T>.Dispatch(data);
                }
            });
        }

        /// <summary>Queues the result of an API call for the CallResult&lt;T&gt; set to the returned handle.</summary>
        internal static SteamAPICall_t PostCallResult<T>(T data) where T : struct
        {
            SteamAPICall_t handle = new SteamAPICall_t(++lastCallHandle);
            pending.Enqueue(() => CallResult<T>.Dispatch(handle, data));
            return handle;
        }
    }

    public sealed class Callback<T> where T : struct
    {
        public delegate void DispatchDelegate(T param);

        private static readonly List<Callback<T>> registered = new List<Callback<T>>();
        private readonly DispatchDelegate func;

        private Callback(DispatchDelegate func)
        {
            this.func = func;
        }

        public static Callback<T> Create(DispatchDelegate func)
        {
            Callback<T> callback = new Callback<T>(func);
            registered.Add(callback);
            return callback;
        }

        public void Unregister()
        {
            registered.Remove(this);
        }

        internal static void Dispatch(T data)
        {
            foreach (Callback<T> callback in registered.ToArray())
            {
                callback.func(data);
            }
        }
    }

    public sealed class CallResult<T> where T : struct
    {
        public delegate void APIDispatchDelegate(T param, bool bIOFailure);

        private static readonly List<CallResult<T>> waiting = new List<CallResult<T>>();
        private readonly APIDispatchDelegate func;
        private SteamAPICall_t handle;

        private CallResult(APIDispatchDelegate func)
        {
            this.func = func;
        }

        public static CallResult<T> Create(APIDispatchDelegate func)
        {
            return new CallResult<T>(func);
        }

        /// <summary>Waits for the result of the given call; a result it was waiting for before is dropped.</summary>
        public void Set(SteamAPICall_t hAPICall)
        {
            handle = hAPICall;
            if (!waiting.Contains(this))
            {
                waiting.Add(this);
            }
        }

        internal static void Dispatch(SteamAPICall_t call, T data)
        {
            foreach (CallResult<T> result in waiting.ToArray())
            {
                if (result.handle.m_SteamAPICall == call.m_SteamAPICall)
                {
                    waiting.Remove(result);
                    result.func(data, false);
                }
            }
        }
    }
}
