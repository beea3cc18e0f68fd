// Stand-in for UnityEngine.JsonUtility (Unity engine): JSON of an object's serialized fields (public or [SerializeField]).
using System.Reflection;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace UnityEngine
{
    public static class JsonUtility
    {
        public static string ToJson(object obj) { return ToJson(obj, false); }

        public static string ToJson(object obj, bool prettyPrint)
        {
            if (obj == null) return "";
            return ToToken(obj, 0).ToString(prettyPrint ? Formatting.Indented : Formatting.None);
        }

        static JToken ToToken(object value, int depth)
        {
            if (value == null) return JValue.CreateNull();
            if (value is Object o) return new JObject(new JProperty("instanceID", o.GetInstanceID()));
            if (value is string || value.GetType().IsPrimitive) return new JValue(value);
            if (value.GetType().IsEnum) return new JValue(System.Convert.ToInt64(value));
            if (value is System.Collections.IList list)
            {
                var array = new JArray();
                foreach (object item in list) array.Add(ToToken(item, depth + 1));
                return array;
            }
            var result = new JObject();
            if (depth > 10) return result;
            var fields = value.GetType().Namespace == "UnityEngine"
                ? new System.Collections.Generic.List<FieldInfo>(value.GetType().GetFields(BindingFlags.Instance | BindingFlags.Public))
                : Serialized.Fields(value.GetType());
            foreach (FieldInfo f in fields)
                result[f.Name] = ToToken(f.GetValue(value), depth + 1);
            return result;
        }
    }
}
