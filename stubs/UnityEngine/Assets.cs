// Stand-in for the asset types of UnityEngine (Unity engine): textures, materials, clips, text and scriptable objects.
// The art is not in the repository; these carry names and the values the scripts set on them.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public class ScriptableObject : Object
    {
        public static ScriptableObject CreateInstance(Type type) { return (ScriptableObject)Activator.CreateInstance(type, true); }
        public static T CreateInstance<T>() where T : ScriptableObject { return (T)CreateInstance(typeof(T)); }
    }

    public class Texture : Object
    {
        public virtual int width { get; set; }
        public virtual int height { get; set; }
    }

    public class Texture2D : Texture
    {
        public Texture2D(int width, int height) { this.width = width; this.height = height; }
        internal Texture2D() { }
    }

    public class RenderTexture : Texture
    {
        public RenderTexture(int width, int height, int depth) { this.width = width; this.height = height; }
        internal RenderTexture() { }
    }

    public class Shader : Object
    {
        public static Shader Find(string name) { return new Shader { name = name }; }
    }

    public class Material : Object
    {
        Dictionary<string, object> properties = new Dictionary<string, object>();

        public Material(Material source) { name = source.name; shader = source.shader; properties = new Dictionary<string, object>(source.properties); }
        public Material(Shader shader) { this.shader = shader; }
        internal Material() { }

        internal override void Copied() { properties = new Dictionary<string, object>(properties); }

        public Shader shader { get; set; }
        public Color color { get { return GetColor("_Color"); } set { SetColor("_Color", value); } }
        public Texture mainTexture { get { return properties.TryGetValue("_MainTex", out object t) ? (Texture)t : null; } set { properties["_MainTex"] = value; } }

        // Without the shader source every property a script has set counts as present.
        public bool HasProperty(string propertyName) { return properties.ContainsKey(propertyName); }
        public void SetColor(string propertyName, Color color) { properties[propertyName] = color; }
        public Color GetColor(string propertyName) { return properties.TryGetValue(propertyName, out object c) ? (Color)c : Color.white; }
        public void SetVector(string propertyName, Vector4 vector) { properties[propertyName] = vector; }
        public Vector4 GetVector(string propertyName) { return properties.TryGetValue(propertyName, out object v) ? (Vector4)v : Vector4.zero; }
        public void SetFloat(string propertyName, float value) { properties[propertyName] = value; }
        public float GetFloat(string propertyName) { return properties.TryGetValue(propertyName, out object f) ? (float)f : 0f; }
        public void SetTexture(string propertyName, Texture texture) { properties[propertyName] = texture; }
    }

    public class AudioClip : Object
    {
        public float length { get; set; }
    }

    public class AnimationClip : Object
    {
        public float length { get; set; }
    }

    public class TextAsset : Object
    {
        public TextAsset() { text = ""; bytes = new byte[0]; }
        public string text { get; set; }
        public byte[] bytes { get; set; }
        public override string ToString() { return text; }
    }

    public class Font : Object { }

    public class Sprite : Object { }
}
