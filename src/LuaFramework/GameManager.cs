namespace LuaFramework
{
    public class GameManager : Manager
    {
    }
}
