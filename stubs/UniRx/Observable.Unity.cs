// Stands in for UniRx's engine operators: frame counting, delays on the engine's unscaled frame time,
// and the bridges between streams and coroutines. They run on MainThreadDispatcher's coroutines.
using System;
using System.Collections;
using System.Reactive.Disposables;
using System.Runtime.ExceptionServices;
using UnityEngine;
using Rx = System.Reactive.Linq.Observable;

namespace UniRx
{
    public static partial class Observable
    {
        /// <summary>Sends the count of frames passed, once a frame, from the frame after subscription on.</summary>
        public static IObservable<long> EveryUpdate()
        {
            return Rx.Create<long>(observer =>
            {
                var cancel = new BooleanDisposable();
                MainThreadDispatcher.SendStartCoroutine(EveryUpdateCore(observer, cancel));
                return cancel;
            });
        }

        static IEnumerator EveryUpdateCore(IObserver<long> observer, BooleanDisposable cancel)
        {
            long count = 0;
            while (true)
            {
                yield return null;
                if (cancel.IsDisposed)
                {
                    yield break;
                }
                observer.OnNext(count++);
            }
        }

        /// <summary>Sends each value and the completion frameCount frames later; errors pass at once.</summary>
        public static IObservable<T> DelayFrame<T>(this IObservable<T> source, int frameCount)
        {
            return Rx.Create<T>(observer =>
            {
                var cancel = new BooleanDisposable();
                var subscription = source.Subscribe(
                    x => Later(frameCount, cancel, () => observer.OnNext(x)),
                    observer.OnError,
                    () => Later(frameCount, cancel, observer.OnCompleted));
                return StableCompositeDisposable.Create(subscription, cancel);
            });
        }

        static void Later(int frameCount, BooleanDisposable cancel, Action action)
        {
            if (frameCount <= 0)
            {
                action();
                return;
            }
            MainThreadDispatcher.SendStartCoroutine(LaterCore(frameCount, cancel, action));
        }

        static IEnumerator LaterCore(int frameCount, BooleanDisposable cancel, Action action)
        {
            for (var i = 0; i < frameCount; i++)
            {
                yield return null;
            }
            if (!cancel.IsDisposed)
            {
                action();
            }
        }

        /// <summary>Shifts each value and the completion by dueTime of the engine's unscaled frame time.</summary>
        public static IObservable<T> Delay<T>(this IObservable<T> source, TimeSpan dueTime)
        {
            return Rx.Delay(source, dueTime, MainThreadScheduler.Instance);
        }

        /// <summary>A coroutine that runs until source ends; an error is thrown in it.</summary>
        public static Coroutine StartAsCoroutine<T>(this IObservable<T> source)
        {
            return MainThreadDispatcher.SendStartCoroutine(WaitFor(source));
        }

        static IEnumerator WaitFor<T>(IObservable<T> source)
        {
            var done = false;
            Exception error = null;
            using (source.Subscribe(_ => { }, ex => { error = ex; done = true; }, () => done = true))
            {
                while (!done)
                {
                    yield return null;
                }
            }
            if (error != null)
            {
                ExceptionDispatchInfo.Capture(error).Throw();
            }
        }

        /// <summary>Runs the coroutine on subscription; sends Unit when it ends, then completes.</summary>
        public static IObservable<Unit> ToObservable(this IEnumerator coroutine)
        {
            return Rx.Create<Unit>(observer =>
            {
                var cancel = new BooleanDisposable();
                MainThreadDispatcher.SendStartCoroutine(Run(coroutine, observer, cancel));
                return cancel;
            });
        }

        static IEnumerator Run(IEnumerator coroutine, IObserver<Unit> observer, BooleanDisposable cancel)
        {
            while (!cancel.IsDisposed)
            {
                bool more;
                try
                {
                    more = coroutine.MoveNext();
                }
                catch (Exception ex)
                {
                    observer.OnError(ex);
                    yield break;
                }
                if (!more)
                {
                    observer.OnNext(Unit.Default);
                    observer.OnCompleted();
                    yield break;
                }
                yield return coroutine.Current;
            }
        }
    }
}
