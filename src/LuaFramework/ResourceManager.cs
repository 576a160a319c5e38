namespace LuaFramework
{
    public class ResourceManager : Manager
    {
    }
}
