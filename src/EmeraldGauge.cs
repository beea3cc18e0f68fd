/*
 * Adds a UIEventTrigger at Start so that hovering calls HomeManager.PushEmerald and moving off
 * closes the Popup dialog.
 */
using UnityEngine;

public class EmeraldGauge : MonoBehaviour {

    public GeneralDialogManager Popup;

    public void Start()
    {
        UIEventTrigger trigger = this.gameObject.AddComponent<UIEventTrigger>();

        EventDelegate.Set(trigger.onHoverOver, new EventDelegate.Callback(this.OnHover));
        EventDelegate.Set(trigger.onHoverOut, new EventDelegate.Callback(this.OnHoverOut));
    }

    private void OnHover()
    {
        MonoSingleton<HomeManager>.instance.PushEmerald();
    }

    private void OnHoverOut()
    {
        Popup.OnClose();
    }
}
