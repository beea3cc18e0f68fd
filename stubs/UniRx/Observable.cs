// Stands in for UniRx's Observable (creation and query operators); the work is System.Reactive's.
// The operators that run on the engine's frames are in Observable.Unity.cs.
using System;
using Rx = System.Reactive.Linq.Observable;

namespace UniRx
{
    public static partial class Observable
    {
        public static IObservable<T> Return<T>(T value)
        {
            return Rx.Return(value);
        }

        public static IObservable<Unit> ReturnUnit()
        {
            return Rx.Return(Unit.Default);
        }

        public static IObservable<T> Create<T>(Func<IObserver<T>, IDisposable> subscribe)
        {
            return Rx.Create(subscribe);
        }

        public static IObservable<TResult> Select<T, TResult>(this IObservable<T> source, Func<T, TResult> selector)
        {
            return Rx.Select(source, selector);
        }

        public static IObservable<TResult> SelectMany<T, TResult>(this IObservable<T> source, Func<T, IObservable<TResult>> selector)
        {
            return Rx.SelectMany(source, selector);
        }

        public static IObservable<TResult> SelectMany<T, TResult>(this IObservable<T> source, Func<T, int, IObservable<TResult>> selector)
        {
            return Rx.SelectMany(source, selector);
        }

        /// <summary>Subscribes to other for every value of source.</summary>
        public static IObservable<TOther> SelectMany<T, TOther>(this IObservable<T> source, IObservable<TOther> other)
        {
            return Rx.SelectMany(source, other);
        }

        public static IObservable<T> Where<T>(this IObservable<T> source, Func<T, bool> predicate)
        {
            return Rx.Where(source, predicate);
        }

        public static IObservable<T> Do<T>(this IObservable<T> source, Action<T> onNext)
        {
            return Rx.Do(source, onNext);
        }

        public static IObservable<T> Do<T>(this IObservable<T> source, Action<T> onNext, Action<Exception> onError)
        {
            return Rx.Do(source, onNext, onError);
        }

        public static IObservable<T> Take<T>(this IObservable<T> source, int count)
        {
            return Rx.Take(source, count);
        }

        public static IObservable<T> TakeWhile<T>(this IObservable<T> source, Func<T, bool> predicate)
        {
            return Rx.TakeWhile(source, predicate);
        }

        public static IObservable<T> StartWith<T>(this IObservable<T> source, T value)
        {
            return Rx.StartWith(source, value);
        }

        /// <summary>The first value, as a stream that then completes.</summary>
        public static IObservable<T> First<T>(this IObservable<T> source)
        {
            return Rx.FirstAsync(source);
        }

        /// <summary>The last value, as a stream that completes with the source.</summary>
        public static IObservable<T> Last<T>(this IObservable<T> source)
        {
            return Rx.LastAsync(source);
        }

        public static IObservable<TResult> Cast<T, TResult>(this IObservable<T> source)
        {
            return Rx.Select(source, x => (TResult)(object)x);
        }

        /// <summary>Shares one subscription to source, replaying the last bufferSize values to late subscribers.</summary>
        public static IConnectableObservable<T> Replay<T>(this IObservable<T> source, int bufferSize)
        {
            return new ConnectableObservable<T>(Rx.Replay(source, bufferSize));
        }

        public static IObservable<T> AsObservable<T>(this IObservable<T> source)
        {
            return Rx.AsObservable(source);
        }

        public static IObservable<Unit> AsUnitObservable<T>(this IObservable<T> source)
        {
            return Rx.Select(source, _ => Unit.Default);
        }
    }
}
