namespace LuaFramework
{
    // Managers that StartUpCommand adds and LuaHelper hands out; nothing calls a member of one.
    public class PanelManager : Manager { }
    public class AvatarManager : Manager { }
    public class PaymentManager : Manager { }
    public class NetworkManager : Manager { }
    public class PushManager : Manager { }
}
