/*
 * Hovering this gauge calls HomeManager.PushHome; moving off it closes the Popup dialog.
 */
using UnityEngine;

public class HomeLevelGauge : MonoBehaviour {

    public GeneralDialogManager Popup;

    public void Start()
    {
        // Adds a fresh UIEventTrigger at start, and its hover lists are set rather than appended.
        var listener = gameObject.AddComponent<UIEventTrigger>();
        EventDelegate.Set(listener.onHoverOver, OnHover);
        EventDelegate.Set(listener.onHoverOut, OnHoverOut);
    }

    private void OnHover()
    {
        MonoSingleton<HomeManager>.instance.PushHome();
    }

    private void OnHoverOut()
    {
        Popup.OnClose();
    }
}
