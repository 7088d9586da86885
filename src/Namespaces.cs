// Namespaces that the first-commit files name in `using` lines and that hold nothing they use.
namespace GameMessage.Private { }
namespace LuaInterface { }
namespace GameData { }
namespace Proto30 { }
namespace Libs.LogicSystem.Util { }
namespace Libs.LogicSystem.DataType { }
namespace net.sf.json { }
namespace mempool_system { }
namespace SWS { }
namespace UTNotifyCenter { }
namespace UnityEngine.UI { }
