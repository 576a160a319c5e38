namespace LuaFramework
{
    public class SoundManager : Manager
    {
    }
}
