// Stands in for outside namespaces that the game's files name only in using lines: the libraries
// behind them are not used, so each is an empty namespace that lets those using lines resolve.
namespace AssetBundles { }
namespace Beltelio { }
namespace esa.pvp { }
namespace Excel { }
namespace Gu { }
namespace LocalizeExternal { }
namespace Neko { }
namespace PandoraLib { }
namespace Pellevo.Data { }
namespace Pellevo.ES2 { }
namespace Pellevo.HQ.MasterProto { }
namespace Pellevo.ModelV2 { }
namespace Pellevo.Stepper.Modules { }
namespace Pellevo.Stepper.RogueCore { }
namespace PellevoUI { }
namespace Promise { }
namespace ProtocolBuffers { }
namespace Quavoro { }
namespace ReduxRx { }
namespace TmxFileSystem.LoadSave { }
namespace TmxFileSystem.Logging { }
namespace UIExtension { }
namespace yukar { }
