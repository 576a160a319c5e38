// Stand-in for the DataEye analytics SDK (DCAgent, DCAccount): keeps what it is given and logs it;
// nothing is sent anywhere.
using System.Collections.Generic;
using UnityEngine;

public enum DCAccountType { DC_Anonymous, DC_Registered, DC_QQ, DC_WeiXin, DC_Type1 }
public enum DCGender { UNKNOWN, MALE, FEMALE }

public class DCAgent
{
    static DCAgent instance;
    public string appId { get; private set; }
    public string channelId { get; private set; }

    public static DCAgent getInstance() { return instance ?? (instance = new DCAgent()); }

    public void initWithAppIdAndChannelId(string appId, string channelId)
    {
        this.appId = appId;
        this.channelId = channelId;
        Debug.Log("DCAgent.init " + appId + " " + channelId);
    }
}

public class DCAccount
{
    static string accountId;
    public static DCAccountType accountType { get; private set; }
    public static int level { get; private set; }
    public static DCGender gender { get; private set; }
    public static int age { get; private set; }
    public static string gameServer { get; private set; }
    public static readonly Dictionary<string, string> tags = new Dictionary<string, string>();

    public static void login(string accountId) { DCAccount.accountId = accountId; }
    public static void login(string accountId, string gameServer) { login(accountId); DCAccount.gameServer = gameServer; }
    public static void logout() { accountId = null; }
    public static string getAccountId() { return accountId; }
    public static void setAccountType(DCAccountType type) { accountType = type; }
    public static void setLevel(int value) { level = value; }
    public static void setGender(DCGender value) { gender = value; }
    public static void setAge(int value) { age = value; }
    public static void setGameServer(string value) { gameServer = value; }
    public static void addTag(string tag, string subTag) { tags[tag] = subTag; }
    public static void removeTag(string tag, string subTag) { tags.Remove(tag); }
}
