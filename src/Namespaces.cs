// Namespaces that the first-commit files name in `using` lines and that hold nothing they use.
// The protocol messages are reached everywhere: some files name them without `using net_pb`.
global using net_pb;

namespace GameMessage.Private { }
namespace LuaInterface { }
namespace GameData { }
namespace Proto30 { }
namespace Libs.LogicSystem.Util { }
namespace Libs.LogicSystem.DataType { }
namespace net.sf.json { }
namespace net.client { }
namespace net.peakgames.mobile.csharp { }
namespace mempool_system { }
namespace SWS { }
namespace UTNotifyCenter { }
namespace UnityEngine.UI { }
namespace mibelor { }
namespace Mono.Xml { }
namespace MHSZ { }
namespace Logic { }
namespace transform_h { }
namespace Google.ProtocolBuffers.Collections { }
namespace msg_error { }
namespace dataconfig { }
namespace com.quareno.googlestore { }
namespace boomlagoon.JSON { }
namespace Protocol { }
namespace KSFramework { }
namespace Ghost.Utils { }
namespace ExcelLibClient { }
namespace CellLib { }
namespace AllianceDataApi { }
namespace Hotfix_LT.Data { }
namespace UData { }
namespace proto_cmd { }
