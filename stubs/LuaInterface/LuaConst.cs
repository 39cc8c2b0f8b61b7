// Stand-in for tolua's LuaConst: the script folders LuaFileUtils searches when not in zip mode.
using UnityEngine;

public static class LuaConst
{
    public static string luaDir = Application.dataPath + "/Lua";
    public static string toluaDir = Application.dataPath + "/ToLua/Lua";
    public static bool openZbsDebugger = false;
}
