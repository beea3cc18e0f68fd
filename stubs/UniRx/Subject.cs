// Stands in for UniRx's Subject<T> and AsyncSubject<T>; the work is System.Reactive's subjects.
using System;

namespace UniRx
{
    public sealed class Subject<T> : IObserver<T>, IObservable<T>
    {
        readonly System.Reactive.Subjects.Subject<T> subject = new System.Reactive.Subjects.Subject<T>();

        public void OnNext(T value) { subject.OnNext(value); }
        public void OnError(Exception error) { subject.OnError(error); }
        public void OnCompleted() { subject.OnCompleted(); }
        public IDisposable Subscribe(IObserver<T> observer) { return subject.Subscribe(observer); }
    }

    /// <summary>Keeps the last value and hands it to every subscriber once completed.</summary>
    public sealed class AsyncSubject<T> : IObserver<T>, IObservable<T>
    {
        readonly System.Reactive.Subjects.AsyncSubject<T> subject = new System.Reactive.Subjects.AsyncSubject<T>();

        public void OnNext(T value) { subject.OnNext(value); }
        public void OnError(Exception error) { subject.OnError(error); }
        public void OnCompleted() { subject.OnCompleted(); }
        public IDisposable Subscribe(IObserver<T> observer) { return subject.Subscribe(observer); }
    }
}
