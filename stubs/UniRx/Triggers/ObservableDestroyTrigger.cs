// Stands in for UniRx.Triggers' ObservableDestroyTrigger: the component that AddTo puts on an
// engine object to dispose its subscriptions when the object is destroyed.
using System;
using System.Reactive.Disposables;
using UnityEngine;

namespace UniRx.Triggers
{
    public sealed class ObservableDestroyTrigger : MonoBehaviour
    {
        readonly CompositeDisposable disposables = new CompositeDisposable();

        public void AddDisposableOnDestroy(IDisposable disposable)
        {
            disposables.Add(disposable);
        }

        void OnDestroy()
        {
            disposables.Dispose();
        }
    }
}
