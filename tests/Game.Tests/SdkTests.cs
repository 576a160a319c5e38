/*
 * Runs SDK manager calls from a Lua script whose Main initialises the SDKs. The tests check that
 * event pairs reach AppsFlyer, that rewarded-video failures call back into SDKSystem, that
 * Facebook calls reach the Java bridge log, and that pause and destroy reach the SDKs.
 */
using LuaFramework;
using UnityEngine;
using Xunit;

public class SdkTests : GameTest
{
    const string Script = @"
SDKSystem = {}
function SDKSystem.RewardedVideoAdShowFailedEvent() failed = (failed or 0) + 1 end
function Main() LuaFramework.LuaHelper.GetSDKManager():InitSdk() end
function Run(...) LuaFramework.LuaHelper.GetSDKManager():Call(...) end
function Single(...) LuaFramework.LuaHelper.GetSDKManager():CallSingle(...) end
function Failed() return failed end";

    [Fact]
    public void CallReachesAppsFlyerWithItsPairs()
    {
        StartGame(Script);
        // Clearing after start-up drops anything tracked while starting, so index 0 is the buy
        // event.
        AppsFlyer.trackedEvents.Clear();

        // Arguments after the event name are read as key/value pairs, and the number 3 is stored
        // as the string "3".
        Lua("Run", "buy", "item", "sword", "count", 3);

        Assert.Equal("buy", AppsFlyer.trackedEvents[0].Key);
        Assert.Equal("sword", AppsFlyer.trackedEvents[0].Value["item"]);
        Assert.Equal("3", AppsFlyer.trackedEvents[0].Value["count"]);
    }

    [Fact]
    public void ARewardedVideoWithNoFillReachesSdkSystem()
    {
        StartGame(Script);

        // Both calls, with and without a placement name, reach the failure callback, so failed
        // becomes 2.
        Lua("Single", "IronSource", "showRewardedVideo", "DefaultRewardedVideo");
        Lua("Single", "IronSource", "showRewardedVideo");

        Assert.Equal(2.0, Lua("Failed")[0]);
        Assert.Contains("IronSource.init YOUR_IRONSOURCE_APP_KEY rewardedvideo,interstitial,offerwall", log.ToString());
    }

    [Fact]
    public void FacebookCallsReachTheJavaBridge()
    {
        StartGame(Script);

        Lua("Single", "Facebook", "logAchieveLevelEvent", "7");
        Lua("Single", "Facebook", "fb_mobile_tutorial_completion");

        Assert.Contains("com.dalvarix.facebook.FacebookEvent.Init(", log.ToString());
        Assert.Contains("com.dalvarix.facebook.FacebookEvent.logAchieveLevelEvent(7)", log.ToString());
        Assert.Contains("com.dalvarix.facebook.FacebookEvent.Event(fb_mobile_tutorial_completion)", log.ToString());
    }

    [Fact]
    public void PauseReachesTheSdksAndDestroyClearsThem()
    {
        StartGame(Script);
        GameObject managers = GameObject.Find("GameManager");

        managers.SendMessage("OnApplicationPause", true);
        // Once the component is destroyed, looking up IronSource gives null.
        Object.DestroyImmediate(managers.GetComponent<SDKManager>());

        Assert.Contains("IronSource.onApplicationPause True", log.ToString());
        Assert.Null(LuaHelper.GetSDKManager().Get("IronSource"));
    }

    [Fact]
    public void DataEyeStartsWithTheChannelAndKeepsTheAccount()
    {
        // The DataEye component sits on its own object before the game starts.
        new GameObject("Main").AddComponent<DataEyeManager>();
        StartGame(@"
function Main() end
function Login(id) DCAccount.login(id) return DCAccount.getAccountId() end");

        Assert.Equal(AppConst.Channel, DCAgent.getInstance().channelId);
        Assert.Equal("player-1", Lua("Login", "player-1")[0]);
    }
}
