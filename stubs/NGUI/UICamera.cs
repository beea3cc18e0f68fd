// Stand-in for NGUI's UICamera: the camera that delivers UI events. Notify sends an event (OnClick,
// OnHover, OnPress, ...) to an object's scripts by name, as a touch or the mouse does; the host and
// tests send clicks through it.
using System.Collections.Generic;
using UnityEngine;

public class UICamera : MonoBehaviour
{
    static readonly List<UICamera> list = new List<UICamera>();

    // The camera of the UICamera that delivered the last event.
    public static Camera currentCamera;

    void OnEnable()
    {
        list.Add(this);
    }

    void OnDisable()
    {
        list.Remove(this);
    }

    // Calls funcName on every script of go (with obj as its argument when there is one).
    public static void Notify(GameObject go, string funcName, object obj)
    {
        if (go == null || !go.activeInHierarchy) return;
        if (list.Count > 0) currentCamera = list[0].GetComponent<Camera>();
        if (obj == null) go.SendMessage(funcName, SendMessageOptions.DontRequireReceiver);
        else go.SendMessage(funcName, obj, SendMessageOptions.DontRequireReceiver);
    }
}
