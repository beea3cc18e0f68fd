// Stand-in for the Unity engine's Instantiate and serialized-field handling: deep copies of hierarchies,
// and blank placeholders for the art and scene content that is not in the repository.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
    internal static class Serialized
    {
        static readonly Dictionary<Type, List<FieldInfo>> fieldCache = new Dictionary<Type, List<FieldInfo>>();

        // The fields the engine serializes: public or [SerializeField], not static, readonly, const or [NonSerialized].
        internal static List<FieldInfo> Fields(Type type)
        {
            if (fieldCache.TryGetValue(type, out List<FieldInfo> list)) return list;
            list = new List<FieldInfo>();
            for (Type t = type; t != null && t.Namespace != "UnityEngine"; t = t.BaseType)
                foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    if (f.IsInitOnly || f.IsNotSerialized) continue;
                    if (!f.IsPublic && !f.IsDefined(typeof(SerializeField), true)) continue;
                    if (IsSerializable(f.FieldType)) list.Add(f);
                }
            fieldCache[type] = list;
            return list;
        }

        internal static bool IsSerializable(Type t)
        {
            if (t.IsPrimitive || t.IsEnum || t == typeof(string) || typeof(Object).IsAssignableFrom(t)) return true;
            if (t.IsArray) return t.GetArrayRank() == 1 && !t.GetElementType().IsArray && IsSerializable(t.GetElementType());
            if (t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>)) return IsSerializable(t.GetGenericArguments()[0]);
            if (t.IsGenericType || t.IsAbstract || t.IsInterface || typeof(Delegate).IsAssignableFrom(t)) return false;
            if (t.Namespace == "UnityEngine" && t.IsValueType) return true;
            return t.IsDefined(typeof(SerializableAttribute), false) && (t.IsValueType || t.GetConstructor(Type.EmptyTypes) != null);
        }
    }

    internal static class Placeholders
    {
        const int MaxDepth = 2;

        internal static GameObject BlankChild(Transform parent, string name)
        {
            var go = new GameObject(name, parent.owner.isAsset);
            go.isBlank = true;
            go.blankDepth = parent.owner.blankDepth + 1;
            go.transform.SetParentRaw(parent);
            return go;
        }

        internal static GameObject BlankPrefab(string name)
        {
            var go = new GameObject(name, true);
            go.isBlank = true;
            go.blankDepth = 1;
            return go;
        }

        // Gives each serialized field still null what the engine would have loaded: engine objects become
        // blank placeholders named after the field (down to MaxDepth), arrays and lists empty, strings "",
        // serializable classes new.
        internal static void FillFields(Component c)
        {
            if (!(c is MonoBehaviour)) return;
            foreach (FieldInfo f in Serialized.Fields(c.GetType()))
            {
                if (f.GetValue(c) != null) continue;
                if (c.owner.blankDepth >= MaxDepth && typeof(Object).IsAssignableFrom(f.FieldType)) continue;
                object value = Default(f.FieldType, f.Name, c.owner);
                if (value != null) f.SetValue(c, value);
            }
        }

        static object Default(Type t, string name, GameObject owner)
        {
            if (t == typeof(string)) return "";
            if (t.IsArray) return Array.CreateInstance(t.GetElementType(), 0);
            if (t.IsGenericType) return Activator.CreateInstance(t);
            // Unity leaves an unassigned object reference null, but here it gets a blank child
            // object named after the field.
            if (t == typeof(GameObject)) return BlankChild(owner.transform, name);
            if (typeof(Component).IsAssignableFrom(t))
            {
                GameObject go = BlankChild(owner.transform, name);
                if (t == typeof(Transform) || t.IsAbstract) return t.IsInstanceOfType(go.transform) ? go.transform : null;
                return go.AddComponent(t);
            }
            if (typeof(Object).IsAssignableFrom(t))
            {
                if (t.IsAbstract) return null;
                var asset = (Object)Activator.CreateInstance(t, true);
                asset.name = name;
                return asset;
            }
            if (!t.IsValueType) return Activator.CreateInstance(t);
            return null;
        }
    }

    internal static class Instantiation
    {
        internal static Object Clone(Object original, Transform parent, Vector3? position, Quaternion? rotation)
        {
            if (original == null) throw new ArgumentException("The Object you want to instantiate is null.");
            GameObject source = original as GameObject ?? (original as Component)?.owner;
            if (source == null)
            {
                Object copy = original.CopyObject();
                copy.name = original.name + "(Clone)";
                return copy;
            }
            var map = new Dictionary<Object, Object>();
            GameObject root = CopyTree(source, map);
            root.name = source.name + "(Clone)";
            Transform rt = root.transform;
            if (parent != null) rt.SetParentRaw(parent);
            if (position.HasValue) rt.position = position.Value;
            if (rotation.HasValue) rt.rotation = rotation.Value;
            foreach (var pair in map)
                if (pair.Key is MonoBehaviour) CopyFields(pair.Key, pair.Value, map);
            if (root.activeInHierarchy) Lifecycle.HierarchyActiveChanged(root, true);
            return map[original];
        }

        static GameObject CopyTree(GameObject source, Dictionary<Object, Object> map)
        {
            var go = new GameObject(source.name, false);
            go.activeSelfFlag = source.activeSelfFlag;
            go.layer = source.layer;
            go.isBlank = source.isBlank;
            go.blankDepth = source.blankDepth;
            map[source] = go;
            Transform st = source.transform, gt = go.transform;
            gt.localPosition = st.localPosition;
            gt.localRotation = st.localRotation;
            gt.localScale = st.localScale;
            map[st] = gt;
            foreach (Component c in source.components)
            {
                if (c is Transform || c.destroyed) continue;
                Component copy = c.CopyComponent();
                copy.owner = go;
                go.components.Add(copy);
                map[c] = copy;
            }
            foreach (Transform child in st.children)
                CopyTree(child.owner, map).transform.SetParentRaw(gt);
            return go;
        }

        static void CopyFields(object from, object to, Dictionary<Object, Object> map)
        {
            foreach (FieldInfo f in Serialized.Fields(from.GetType()))
                f.SetValue(to, CopyValue(f.GetValue(from), map, 0));
        }

        static object CopyValue(object value, Dictionary<Object, Object> map, int depth)
        {
            if (value == null || value is string || value.GetType().IsPrimitive || value.GetType().IsEnum) return value;
            if (value is Object o) return map.TryGetValue(o, out Object mapped) ? mapped : o;
            if (depth > 7) return value;
            if (value is Array array)
            {
                Array copy = Array.CreateInstance(array.GetType().GetElementType(), array.Length);
                for (int i = 0; i < array.Length; i++) copy.SetValue(CopyValue(array.GetValue(i), map, depth + 1), i);
                return copy;
            }
            if (value is IList list && value.GetType().IsGenericType)
            {
                var copy = (IList)Activator.CreateInstance(value.GetType());
                foreach (object item in list) copy.Add(CopyValue(item, map, depth + 1));
                return copy;
            }
            if (value.GetType().IsValueType && value.GetType().Namespace == "UnityEngine") return value;
            object clone = value.GetType().IsValueType ? value : Activator.CreateInstance(value.GetType(), true);
            foreach (FieldInfo f in Serialized.Fields(value.GetType()))
                f.SetValue(clone, CopyValue(f.GetValue(value), map, depth + 1));
            return clone;
        }
    }
}
