using System;
using System.Collections.Generic;
using UnityEngine;
using UniRx;

/// <summary>
/// Loads prefabs and assets by name and keeps loaded bundles while something references them.
/// A name "asset#bundle" names an asset in a bundle; a bundle's assets are found under the
/// bundle's name.
/// </summary>
public static class ResourceCache
{
    /// <summary>
    /// A loaded bundle, kept in the cache while its count of references is above zero.
    /// </summary>
    public class Resource
    {
        public readonly string Name;
        private int refCount;

        public Resource(string name)
        {
            Name = name;
        }

        public void IncRef()
        {
            refCount++;
        }

        public void DecRef()
        {
            refCount--;
            if (refCount <= 0)
            {
                bundles.Remove(Name);
            }
        }

        public UnityEngine.Object FindObject(string name, Type type)
        {
            return Resources.Load(Name + "/" + name, type);
        }

        /// <summary>
        /// The T on the bundle's main object.
        /// </summary>
        public T FindComponent<T>() where T : Component
        {
            return Resources.Load<GameObject>(Name).GetComponent<T>();
        }
    }

    private static Dictionary<string, Resource> bundles = new Dictionary<string, Resource>();

    /// <summary>
    /// The folder of this platform's asset bundles in the content store.
    /// </summary>
    public static string PlatformDir()
    {
        return "StandaloneWindows";
    }

    public static IObservable<Resource> LoadBundle(string name)
    {
        Resource resource;
        if (!bundles.TryGetValue(name, out resource))
        {
            resource = new Resource(name);
            bundles[name] = resource;
        }
        return Observable.Return(resource);
    }

    /// <summary>
    /// Loads the asset; its bundle stays loaded as long as owner lives.
    /// </summary>
    public static IObservable<T> LoadAndRefCount<T>(string name, GameObject owner) where T : UnityEngine.Object
    {
        int sharp = name.IndexOf('#');
        string asset = sharp < 0 ? name : name.Substring(0, sharp);
        string bundle = sharp < 0 ? name : name.Substring(sharp + 1);
        return LoadBundle(bundle).Select(resource =>
        {
            owner.AddComponent<ResourceRefcountBehaviour>().SetTargetResource(resource);
            return (T)resource.FindObject(asset, typeof(T));
        });
    }

    public static IObservable<T> LoadAndRefCountAsComponent<T>(string name, GameObject owner) where T : Component
    {
        return LoadAndRefCount<GameObject>(name, owner).Select(go => go.GetComponent<T>());
    }

    /// <summary>
    /// A new copy of the prefab (or asset) at path.
    /// </summary>
    public static IObservable<T> Create<T>(string path) where T : UnityEngine.Object
    {
        return Observable.Return((T)UnityEngine.Object.Instantiate(Resources.Load(path, typeof(T))));
    }

    public static IObservable<T> CreateAsComponent<T>(string path) where T : Component
    {
        return Create<GameObject>(path).Select(go => go.GetComponent<T>());
    }

    /// <summary>
    /// Forgets every loaded bundle.
    /// </summary>
    public static void ClearCache()
    {
        bundles.Clear();
    }
}
