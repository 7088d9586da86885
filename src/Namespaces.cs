// Namespaces that the first-commit files name in `using` lines and that hold nothing they use.
namespace GameMessage.Private { }
namespace LuaInterface { }
namespace GameData { }
