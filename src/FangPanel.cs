/*
 * Opens the parent manager's dialog while the pointer hovers this panel and closes it when the
 * pointer leaves.
 */
using UnityEngine;

public class FangPanel : MonoBehaviour
{
    /// <summary>
    /// 親のマネージャー
    /// </summary>
    public FangListManager manager;

	// Use this for initialization
	void Start ()
	{
        var eventTrigger = gameObject.AddComponent<UIEventTrigger>();
        EventDelegate.Set(eventTrigger.onHoverOver, () =>
        {
            manager.OpenDialog();
        });
        EventDelegate.Set(eventTrigger.onHoverOut, () =>
        {
            manager.CloseDialog();
        });

	}
}
