/*
 * Registers the framework's managers with the facade, each under a string name that lookups such
 * as GetManager<LuaManager>("LuaManager") must match exactly.
 */
using UnityEngine;
using LuaFramework;

/// <summary>
/// Adds every manager to the manager GameObject, under the names LuaHelper asks for.
/// </summary>
public class StartUpCommand : ControllerCommand
{
    public override void Execute(IMessage message)
    {
        AppFacade facade = AppFacade.Instance;
        facade.AddManager<LuaManager>("LuaManager");
        facade.AddManager<GameManager>("GameManager");
        facade.AddManager<SoundManager>("SoundManager");
        facade.AddManager<ResourceManager>("ResourceManager");
        facade.AddManager<SDKManager>("SDKManager");
        facade.AddManager<PanelManager>("PanelManager");
        facade.AddManager<AvatarManager>("AvatarManager");
        facade.AddManager<PaymentManager>("PaymentManager");
        // Registered as NetworkManager, though Lua reaches it through GetNetManager.
        facade.AddManager<NetworkManager>("NetworkManager");
        facade.AddManager<PushManager>("PushManager");
    }
}
