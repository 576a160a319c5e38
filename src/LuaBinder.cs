/*
 * Registers the wrap classes with one LuaState in the order listed; LuaManager calls Bind once,
 * right after creating the state and before running any script.
 */
using LuaInterface;

/// <summary>
/// Registers every wrap with the Lua state.
/// </summary>
public static class LuaBinder
{
    public static void Bind(LuaState L)
    {
        LuaFramework_LuaHelperWrap.Register(L);
        LuaFramework_SDKManagerWrap.Register(L);
        LuaFramework_GameManagerWrap.Register(L);
        LuaFramework_SoundManagerWrap.Register(L);
        LuaFramework_ResourceManagerWrap.Register(L);
        MeshCurveWrap.Register(L);
        MeshDataWrap.Register(L);
        DCAccountWrap.Register(L);
        DCAccountTypeWrap.Register(L);
        DCGenderWrap.Register(L);
    }
}
