using UnityEngine;

namespace Host
{
    /// <summary>
    /// Objects of the home scene that its manager finds by name or singleton: the URL scheme
    /// receiver (UrlSchemeManager.Instance) hands a launch link to the object "_HomeManager".
    /// </summary>
    public static class FramesC
    {
        public const string HomeManagerName = "_HomeManager";

        public static void Home()
        {
            new GameObject("UrlSchemeManager").AddComponent<UrlSchemeManager>();
        }
    }
}
