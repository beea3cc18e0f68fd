// Stand-in for NGUI's UICamera: the camera that delivers UI events. Notify sends an event (OnClick,
// OnHover, OnPress, ...) to an object's scripts by name, as a touch or the mouse does; the host and
// tests send clicks through it. Raycast finds the collider under a screen point.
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

    // The object the last raycast found under the point.
    public static GameObject hoveredObject;

    // Finds the collider under the screen point, as the first camera sees it: of the active box colliders whose box (in
    // their object's space) holds the point, the one whose widget draws on top. False (and no object) where none is.
    public static bool Raycast(Vector3 inPos)
    {
        hoveredObject = null;
        if (list.Count == 0) return false;
        Vector3 world = list[0].GetComponent<Camera>().ScreenToWorldPoint(inPos);
        int top = int.MinValue;
        foreach (BoxCollider box in Object.FindObjectsOfType<BoxCollider>())
        {
            Vector3 p = box.transform.InverseTransformPoint(world) - box.center;
            if (!box.enabled || Mathf.Abs(p.x) > box.size.x / 2f || Mathf.Abs(p.y) > box.size.y / 2f) continue;
            UIWidget[] widgets = box.GetComponents<UIWidget>();
            int depth = widgets.Length > 0 ? widgets[0].depth : 0;
            if (depth <= top) continue;
            top = depth;
            hoveredObject = box.gameObject;
        }
        return hoveredObject != null;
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
