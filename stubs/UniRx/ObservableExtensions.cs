// Stands in for UniRx's ObservableExtensions (Subscribe with delegates); the work is System.Reactive's.
using System;

namespace UniRx
{
    public static class ObservableExtensions
    {
        public static IDisposable Subscribe<T>(this IObservable<T> source)
        {
            return System.ObservableExtensions.Subscribe(source);
        }

        public static IDisposable Subscribe<T>(this IObservable<T> source, Action<T> onNext)
        {
            return System.ObservableExtensions.Subscribe(source, onNext);
        }

        public static IDisposable Subscribe<T>(this IObservable<T> source, Action<T> onNext, Action<Exception> onError)
        {
            return System.ObservableExtensions.Subscribe(source, onNext, onError);
        }

        public static IDisposable Subscribe<T>(this IObservable<T> source, Action<T> onNext, Action<Exception> onError, Action onCompleted)
        {
            return System.ObservableExtensions.Subscribe(source, onNext, onError, onCompleted);
        }
    }
}
