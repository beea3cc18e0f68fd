// Stand-in for UnityEngine.GameObject (Unity engine): a named node holding components; active state drives the life cycle.
using System;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
    public sealed class GameObject : Object
    {
        internal readonly List<Component> components = new List<Component>();
        internal bool activeSelfFlag = true;
        internal bool keptOnLoad;
        // Blank placeholders stand for art and scene content that is not in the repository.
        internal bool isBlank;
        internal int blankDepth;
        // An asset (a loaded prefab) is not part of the scene: its scripts don't run.
        internal bool isAsset;

        public int layer { get; set; }
        public string tag { get; set; } = "Untagged";

        public GameObject() : this("New Game Object") { }

        public GameObject(string name) : this(name, false) { }

        public GameObject(string name, params Type[] components) : this(name, false)
        {
            foreach (Type t in components) AddComponent(t);
        }

        internal GameObject(string name, bool asset)
        {
            this.name = name;
            isAsset = asset;
            var tr = new Transform();
            tr.owner = this;
            components.Add(tr);
            if (!asset) Engine.Register(this);
        }

        public GameObject gameObject { get { return this; } }

        public Transform transform { get { return (Transform)components[0]; } }

        public bool activeSelf { get { return activeSelfFlag; } }

        public bool activeInHierarchy
        {
            get
            {
                if (destroyed || isAsset) return false;
                for (Transform t = transform; t != null; t = t.parentTransform)
                    if (!t.owner.activeSelfFlag) return false;
                return true;
            }
        }

        public void SetActive(bool value)
        {
            if (activeSelfFlag == value || destroyed) return;
            bool wasActive = activeInHierarchy;
            activeSelfFlag = value;
            bool nowActive = activeInHierarchy;
            if (wasActive != nowActive) Lifecycle.HierarchyActiveChanged(this, nowActive);
        }

        public Component AddComponent(Type componentType)
        {
            if (componentType == typeof(Transform)) return transform;
            foreach (RequireComponent r in componentType.GetCustomAttributes(typeof(RequireComponent), true))
                foreach (Type required in new[] { r.m_Type0, r.m_Type1, r.m_Type2 })
                    if (required != null && GetComponent(required) == null) AddComponent(required);
            var c = (Component)Activator.CreateInstance(componentType, true);
            c.owner = this;
            components.Add(c);
            Placeholders.FillFields(c);
            if (activeInHierarchy) Lifecycle.Awaken(c);
            return c;
        }

        public T AddComponent<T>() where T : Component { return (T)AddComponent(typeof(T)); }

        public Component GetComponent(Type type)
        {
            foreach (Component c in components)
                if (type.IsInstanceOfType(c) && !c.destroyed) return c;
            if (isBlank && typeof(Component).IsAssignableFrom(type) && !type.IsAbstract)
                return AddComponent(type);
            return null;
        }

        public T GetComponent<T>() { return (T)(object)GetComponent(typeof(T)); }

        public Component GetComponent(string type)
        {
            foreach (Component c in components)
                if (c.GetType().Name == type && !c.destroyed) return c;
            return null;
        }

        public Component[] GetComponents(Type type)
        {
            var list = new List<Component>();
            foreach (Component c in components)
                if (type.IsInstanceOfType(c) && !c.destroyed) list.Add(c);
            return list.ToArray();
        }

        public T[] GetComponents<T>() { return Array.ConvertAll(GetComponents(typeof(T)), c => (T)(object)c); }

        public Component GetComponentInChildren(Type type) { return GetComponentInChildren(type, false); }

        public Component GetComponentInChildren(Type type, bool includeInactive)
        {
            if (!includeInactive && !activeInHierarchy && !isAsset) return null;
            if (!includeInactive && !activeSelfFlag) return null;
            foreach (Component c in components)
                if (type.IsInstanceOfType(c) && !c.destroyed) return c;
            foreach (Transform child in transform.children)
            {
                Component found = child.owner.GetComponentInChildren(type, includeInactive);
                if (found != null) return found;
            }
            return null;
        }

        public T GetComponentInChildren<T>() { return (T)(object)GetComponentInChildren(typeof(T), false); }
        public T GetComponentInChildren<T>(bool includeInactive) { return (T)(object)GetComponentInChildren(typeof(T), includeInactive); }

        public Component[] GetComponentsInChildren(Type type, bool includeInactive)
        {
            var list = new List<Component>();
            CollectInChildren(type, includeInactive, list);
            return list.ToArray();
        }

        void CollectInChildren(Type type, bool includeInactive, List<Component> list)
        {
            if (!includeInactive && !activeSelfFlag) return;
            foreach (Component c in components)
                if (type.IsInstanceOfType(c) && !c.destroyed) list.Add(c);
            foreach (Transform child in transform.children)
                child.owner.CollectInChildren(type, includeInactive, list);
        }

        public Component[] GetComponentsInChildren(Type type) { return GetComponentsInChildren(type, false); }
        public T[] GetComponentsInChildren<T>() { return GetComponentsInChildren<T>(false); }
        public T[] GetComponentsInChildren<T>(bool includeInactive) { return Array.ConvertAll(GetComponentsInChildren(typeof(T), includeInactive), c => (T)(object)c); }

        public Component GetComponentInParent(Type type)
        {
            for (Transform t = transform; t != null; t = t.parentTransform)
            {
                if (!t.owner.activeInHierarchy && !t.owner.isAsset) continue;
                foreach (Component c in t.owner.components)
                    if (type.IsInstanceOfType(c) && !c.destroyed) return c;
            }
            return null;
        }

        public T GetComponentInParent<T>() { return (T)(object)GetComponentInParent(typeof(T)); }

        public T[] GetComponentsInParent<T>(bool includeInactive = false)
        {
            var list = new List<T>();
            for (Transform t = transform; t != null; t = t.parentTransform)
            {
                if (!includeInactive && !t.owner.activeInHierarchy) continue;
                foreach (Component c in t.owner.components)
                    if (c is T tc && !c.destroyed) list.Add(tc);
            }
            return list.ToArray();
        }

        // Finds an active object by name, or by a path of names from a root ("A/B/C").
        public static GameObject Find(string name)
        {
            if (string.IsNullOrEmpty(name)) return null;
            string path = name.TrimStart('/');
            int slash = path.IndexOf('/');
            foreach (GameObject go in Engine.SceneObjects())
            {
                if (!go.activeInHierarchy) continue;
                if (slash < 0)
                {
                    if (go.name == path) return go;
                }
                else if (go.transform.parentTransform == null && go.name == path.Substring(0, slash))
                {
                    Transform t = go.transform.FindPath(path.Substring(slash + 1), false);
                    if (t != null && t.owner.activeInHierarchy) return t.owner;
                }
            }
            return null;
        }

        public bool CompareTag(string tag) { return this.tag == tag; }

        public void SendMessage(string methodName) { SendMessage(methodName, null, SendMessageOptions.RequireReceiver); }
        public void SendMessage(string methodName, object value) { SendMessage(methodName, value, SendMessageOptions.RequireReceiver); }
        public void SendMessage(string methodName, SendMessageOptions options) { SendMessage(methodName, null, options); }

        // Calls the named method on every script of this object (not on disabled objects' children).
        public void SendMessage(string methodName, object value, SendMessageOptions options)
        {
            bool received = false;
            foreach (Component c in components.ToArray())
            {
                if (!(c is MonoBehaviour mb) || c.destroyed) continue;
                if (Lifecycle.CallByName(mb, methodName, value, true)) received = true;
            }
            if (!received && options == SendMessageOptions.RequireReceiver)
                Debug.LogError("SendMessage " + methodName + " has no receiver!");
        }

        public void BroadcastMessage(string methodName, object parameter = null, SendMessageOptions options = SendMessageOptions.RequireReceiver)
        {
            if (!activeInHierarchy) return;
            SendMessage(methodName, parameter, SendMessageOptions.DontRequireReceiver);
            foreach (Transform child in transform.children.ToArray())
                child.owner.BroadcastMessage(methodName, parameter, options);
        }

        internal override void DestroyNow()
        {
            if (destroyed) return;
            foreach (Transform child in transform.children.ToArray()) child.owner.DestroyNow();
            foreach (Component c in components.ToArray())
                if (c is MonoBehaviour mb) Lifecycle.Disable(mb);
            foreach (Component c in components.ToArray())
                if (c is MonoBehaviour mb && mb.awoken) Lifecycle.Call(mb, "OnDestroy");
            foreach (Component c in components) { c.destroyed = true; (c as MonoBehaviour)?.StopAllCoroutines(); }
            transform.SetParentRaw(null);
            destroyed = true;
            Engine.Unregister(this);
        }
    }

    public enum SendMessageOptions
    {
        RequireReceiver = 0,
        DontRequireReceiver = 1
    }
}
