// Stands in for UniRx's Disposable helpers; the work is System.Reactive's.
using System;

namespace UniRx
{
    public static class Disposable
    {
        public static readonly IDisposable Empty = System.Reactive.Disposables.Disposable.Empty;

        public static IDisposable Create(Action dispose)
        {
            return System.Reactive.Disposables.Disposable.Create(dispose);
        }
    }
}
