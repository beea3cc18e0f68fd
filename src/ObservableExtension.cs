using System;
using UnityEngine;
using UniRx;
using FileManager;
using Cfs;
using ConfirmDialog;

/// <summary>
/// UniRx拡張
/// </summary>
public static class ObservableExtension
{
    /// <summary>
    /// 画面全体のタッチをブロックする
    /// 処理が終わるまでボタンを連続してタッチすると本来の意図しない挙動になることを防ぐ
    /// </summary>
    public static IObservable<T> ScreenLock<T>(this IObservable<T> observable)
    {
        // The lock is taken on subscription, so every subscriber locks the whole screen until the
        // source ends.
        return Observable.Create<T>(observer => {
            WindowManager.LockScreen();
            var unlocked = false;
            Action unlock = () =>
            {
                if (!unlocked)
                {
                    unlocked = true;
                    WindowManager.UnlockScreen();
                }
            };
            var subscription = observable.Subscribe(
                (value) =>
                {
                    observer.OnNext(value);
                },
                (ex) =>
                {
                    // The screen is unlocked before the error is passed on, so a failing source
                    // does not leave input blocked.
                    unlock();
                    observer.OnError(ex);
                },
                () =>
                {
                    unlock();
                    observer.OnCompleted();
                }
            );
            return Disposable.Create(() =>
            {
                subscription.Dispose();
                unlock();
            });
        });
    }

    /// <summary>
    /// UniRx拡張 ゲーム内での時間経過で処理するDelay
    /// </summary>
    public static IObservable<T> Delay<T>(this IObservable<T> observable, float sec)
    {
        // The real-time delay is divided by timeScale so that it follows game time; at timeScale
        // 0.5, 2 seconds becomes 4 real seconds. At timeScale 0 game time stands still, so each
        // value's delay starts once it runs again.
        if (Time.timeScale == 0f)
        {
            return observable.SelectMany(value => Observable.EveryUpdate().Where(_ => Time.timeScale != 0f).First().SelectMany(_ => Observable.Return(value).Delay(sec)));
        }
        return observable.Delay(TimeSpan.FromSeconds((double)(sec / Time.timeScale)));
    }

    public static IObservable<float> StartTween(float duration, float start = 0f, float end = 0f)
    {
        return Observable.Create<float>(observer => {
            var startTime = Time.time;
            var current = start;
            // StartWith makes the first value arrive on subscription, before the first frame
            // passes.
            return Observable.EveryUpdate().StartWith(0)
                .Do(_ =>
                {
                    // The value moves in a straight line at (end - start) / duration per second;
                    // from 0 to 1 over 2 s it rises 0.5 per second.
                    current += Time.deltaTime * (end - start) / duration;
                    // The value is clamped on whichever side end lies, so an overshoot in the last
                    // frame never passes end.
                    if (start > end)
                    {
                        if (current < end)
                        {
                            current = end;
                        }
                    }
                    else
                    {
                        if (current > end)
                        {
                            current = end;
                        }
                    }
                    observer.OnNext(current);

                    // Completion depends on elapsed Time.time, not on the value reaching end, so
                    // the stream still completes when start equals end.
                    if (Time.time >= startTime + duration)
                    {
                        observer.OnCompleted();
                    }
                }).Subscribe();
        });
    }
}
