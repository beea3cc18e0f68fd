// Stand-in for the asset types of UnityEngine (Unity engine): textures, materials, clips and scriptable objects.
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
        internal Texture2D() { }
    }

    public class RenderTexture : Texture
    {
        internal RenderTexture() { }
    }

    public class Material : Object
    {
        Dictionary<string, object> properties = new Dictionary<string, object>();

        internal Material() { }

        internal override void Copied() { properties = new Dictionary<string, object>(properties); }


        public Texture mainTexture { get; set; }

        // Without the shader source every property a script has set counts as present.
        public bool HasProperty(string propertyName) { return properties.ContainsKey(propertyName); }
        public void SetColor(string propertyName, Color color) { properties[propertyName] = color; }
        public void SetVector(string propertyName, Vector4 vector) { properties[propertyName] = vector; }
    }

    public class AudioClip : Object
    {
        public float length { get; set; }
    }

    public class AnimationClip : Object
    {
        public float length { get; set; }
    }

}
