// Stand-in for the engine's namespaces that the game's files name only in using lines (UnityEngine.UI,
// Events, EventSystems, Rendering): nothing in them is used, so each holds one internal marker class
// (an empty namespace is not written into the assembly, and the game's files could not see it).
namespace UnityEngine.UI { internal static class NamespaceMarker { } }
namespace UnityEngine.Events { internal static class NamespaceMarker { } }
namespace UnityEngine.EventSystems { internal static class NamespaceMarker { } }
namespace UnityEngine.Rendering { internal static class NamespaceMarker { } }
