// Stands in for UniRx's IConnectableObservable<T>, what Replay returns; the work is System.Reactive's.
using System;

namespace UniRx
{
    public interface IConnectableObservable<T> : IObservable<T>
    {
        IDisposable Connect();
    }

    sealed class ConnectableObservable<T> : IConnectableObservable<T>
    {
        readonly System.Reactive.Subjects.IConnectableObservable<T> source;

        public ConnectableObservable(System.Reactive.Subjects.IConnectableObservable<T> source)
        {
            this.source = source;
        }

        public IDisposable Connect() { return source.Connect(); }
        public IDisposable Subscribe(IObserver<T> observer) { return source.Subscribe(observer); }
    }
}
