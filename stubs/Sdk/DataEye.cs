// Stand-in for the DataEye analytics SDK (DCAgent, DCAccount): logs the start and keeps the channel
// and the account id; nothing is sent anywhere.
using UnityEngine;

public enum DCAccountType { DC_Anonymous, DC_Registered, DC_QQ, DC_WeiXin, DC_Type1 }
public enum DCGender { UNKNOWN, MALE, FEMALE }

public class DCAgent
{
    static DCAgent instance;
    public string channelId { get; private set; }

    public static DCAgent getInstance() { return instance ?? (instance = new DCAgent()); }

    public void initWithAppIdAndChannelId(string appId, string channelId)
    {
        this.channelId = channelId;
        Debug.Log("DCAgent.init " + appId + " " + channelId);
    }
}

public class DCAccount
{
    static string accountId;

    public static void login(string accountId) { DCAccount.accountId = accountId; }
    /// <summary>
    /// gameServer is ignored; only the account id is kept.
    /// </summary>
    public static void login(string accountId, string gameServer) { login(accountId); }
    public static void logout() { accountId = null; }
    public static string getAccountId() { return accountId; }
    /// <summary>
    /// Empty bodies: unlike the real SDK, nothing is recorded or reported.
    /// </summary>
    public static void setAccountType(DCAccountType type) { }
    public static void setLevel(int value) { }
    public static void setGender(DCGender value) { }
    public static void setAge(int value) { }
    public static void setGameServer(string value) { }
    public static void addTag(string tag, string subTag) { }
    public static void removeTag(string tag, string subTag) { }
}
