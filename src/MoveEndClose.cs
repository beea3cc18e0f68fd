using UnityEngine;

/// <summary>
/// isClose のとき、移動のトゥイーンが終わったらこのオブジェクトを閉じる(逆再生で引っ込めて閉じる)。
/// </summary>
public class MoveEndClose : MonoBehaviour
{
    public bool isClose;

    void Start()
    {
        GetComponent<TweenPosition>().onFinished.Add(new EventDelegate(OnMoveEnd));
    }

    void OnMoveEnd()
    {
        if (isClose)
        {
            // Cleared so only one finished move closes the object; set isClose again to repeat.
            isClose = false;
            gameObject.SetActive(false);
        }
    }
}
