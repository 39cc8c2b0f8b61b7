// Stand-in for EasyTouch: LuaHelper only names its namespace, so the namespace is declared empty.
namespace HedgehogTeam.EasyTouch
{
}
