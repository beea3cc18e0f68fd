using System;
using UnityEngine;
using UniRx;

/// <summary>
/// A dialog made from a prefab: its buttons carry their answer as id ("Button:1"); Open emits the
/// answer of the button clicked, then the dialog is destroyed.
/// </summary>
public class GenericDialog : MonoBehaviour
{
    private Subject<int> answered;

    public IObservable<int> Open()
    {
        answered = new Subject<int>();
        gameObject.SetActive(true);
        return answered;
    }

    /// <summary>
    /// Click handler of the dialog's buttons.
    /// </summary>
    public void OnButtonClick()
    {
        Answer(Util.GetId(UIButton.current));
    }

    public void Answer(int n)
    {
        var subject = answered;
        answered = null;
        Destroy(gameObject);
        if (subject != null)
        {
            subject.OnNext(n);
            subject.OnCompleted();
        }
    }
}
