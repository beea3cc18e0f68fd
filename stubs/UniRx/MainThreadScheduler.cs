// Stands in for UniRx's main-thread scheduler: System.Reactive's time-based operators (Delay)
// wait on the engine's unscaled frame time (Time.unscaledTime) in coroutines of the main loop, not
// on timers; the game's own Delay(float) divides by Time.timeScale to follow game time.
using System;
using System.Collections;
using System.Reactive.Concurrency;
using System.Reactive.Disposables;
using UnityEngine;

namespace UniRx
{
    sealed class MainThreadScheduler : IScheduler
    {
        public static readonly MainThreadScheduler Instance = new MainThreadScheduler();

        public DateTimeOffset Now
        {
            get { return DateTimeOffset.UnixEpoch + TimeSpan.FromSeconds(Time.unscaledTime); }
        }

        public IDisposable Schedule<TState>(TState state, Func<IScheduler, TState, IDisposable> action)
        {
            return Schedule(state, TimeSpan.Zero, action);
        }

        public IDisposable Schedule<TState>(TState state, DateTimeOffset dueTime, Func<IScheduler, TState, IDisposable> action)
        {
            return Schedule(state, dueTime - Now, action);
        }

        /// <summary>Runs action on the first frame at which dueTime of unscaled time has passed; at once if nothing is left to wait.</summary>
        public IDisposable Schedule<TState>(TState state, TimeSpan dueTime, Func<IScheduler, TState, IDisposable> action)
        {
            if (dueTime <= TimeSpan.Zero)
            {
                return action(this, state);
            }
            var cancel = new BooleanDisposable();
            var result = new SingleAssignmentDisposable();
            MainThreadDispatcher.SendStartCoroutine(Wait(Time.unscaledTime + (float)dueTime.TotalSeconds, cancel, () => result.Disposable = action(this, state)));
            return StableCompositeDisposable.Create(cancel, result);
        }

        static IEnumerator Wait(float until, BooleanDisposable cancel, Action action)
        {
            do
            {
                yield return null;
            }
            while (Time.unscaledTime < until && !cancel.IsDisposed);
            if (!cancel.IsDisposed)
            {
                action();
            }
        }
    }
}
