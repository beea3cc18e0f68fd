// Stands in for outside namespaces that the game's files name only in using lines: the libraries
// behind them are not used, so each namespace is empty but for one internal marker class (an empty
// namespace is not written into the assembly, and the game's files could not see it).
namespace AssetBundles { internal static class NamespaceMarker { } }
namespace Beltelio { internal static class NamespaceMarker { } }
namespace BestHTTP.JSON { internal static class NamespaceMarker { } }
namespace CodeStage.AdvancedFPSCounter.CountersData { internal static class NamespaceMarker { } }
namespace Crosstales.FB { internal static class NamespaceMarker { } }
namespace DarkTonic.MasterAudio { internal static class NamespaceMarker { } }
namespace esa.pvp { internal static class NamespaceMarker { } }
namespace Excel { internal static class NamespaceMarker { } }
namespace ExitGames.Client.Photon { internal static class NamespaceMarker { } }
namespace FairyGUI { internal static class NamespaceMarker { } }
namespace Gu { internal static class NamespaceMarker { } }
namespace HutongGames.PlayMaker { internal static class NamespaceMarker { } }
namespace LocalizeExternal { internal static class NamespaceMarker { } }
namespace Neko { internal static class NamespaceMarker { } }
namespace PandoraLib { internal static class NamespaceMarker { } }
namespace Pellevo.Data { internal static class NamespaceMarker { } }
namespace Pellevo.ES2 { internal static class NamespaceMarker { } }
namespace Pellevo.HQ.MasterProto { internal static class NamespaceMarker { } }
namespace Pellevo.ModelV2 { internal static class NamespaceMarker { } }
namespace Pellevo.Stepper.Modules { internal static class NamespaceMarker { } }
namespace Pellevo.Stepper.RogueCore { internal static class NamespaceMarker { } }
namespace PellevoUI { internal static class NamespaceMarker { } }
namespace Pixelplacement { internal static class NamespaceMarker { } }
namespace Promise { internal static class NamespaceMarker { } }
namespace ProtocolBuffers { internal static class NamespaceMarker { } }
namespace Quavoro { internal static class NamespaceMarker { } }
namespace ReduxRx { internal static class NamespaceMarker { } }
namespace TmxFileSystem.LoadSave { internal static class NamespaceMarker { } }
namespace TmxFileSystem.Logging { internal static class NamespaceMarker { } }
namespace UIExtension { internal static class NamespaceMarker { } }
namespace yukar { internal static class NamespaceMarker { } }
