/*
 * Checks start-up: Main runs once every manager can be reached through LuaHelper. Also checks that
 * AppFacade routes a message to its command and views, and that wrong argument types from Lua
 * raise errors pcall can catch.
 */
using System;
using LuaFramework;
using UnityEngine;
using Xunit;

public class StartTests : GameTest
{
    [Fact]
    public void MainLuaRunsOnceTheManagersAreInPlace()
    {
        StartGame(@"
function Main()
  local H = LuaFramework.LuaHelper
  found = H.GetSDKManager() ~= nil and H.GetGameManager() ~= nil and H.GetResManager() ~= nil
    and H.GetSoundManager() ~= nil and H.GetPanelManager() ~= nil and H.GetPushManager() ~= nil
end
function Result() return found end");

        Assert.Equal(true, Lua("Result")[0]);
        Assert.NotNull(GameObject.Find("GameManager").GetComponent<SDKManager>());
    }

    /// <summary>
    /// runs is static, so it sums message bodies across command instances.
    /// </summary>
    class Counter : ControllerCommand
    {
        public static int runs;
        public override void Execute(IMessage message) { runs += (int)message.Body; }
    }

    class Listener : IView
    {
        public string heard;
        public void OnMessage(IMessage message) { heard = message.Name + ":" + message.Body; }
    }

    [Fact]
    public void AppFacadeSendsAMessageToItsCommandAndViews()
    {
        Listener view = new Listener();
        AppFacade.Instance.RegisterCommand("Add", typeof(Counter));
        AppFacade.Instance.RegisterView(view, "Add");

        AppFacade.Instance.SendMessageCommand("Add", 2);
        AppFacade.Instance.SendMessageCommand("Add", 3);

        // Both sends reach the command (2 + 3 = 5), and the view keeps only the last message.
        Assert.Equal(5, Counter.runs);
        Assert.Equal("Add:3", view.heard);
    }

    [Fact]
    public void WrongArgumentsRaiseALuaErrorThatPcallCatches()
    {
        StartGame(@"
function Main() end
function Try()
  local sdk = LuaFramework.LuaHelper.GetSDKManager()
  local ok1, e1 = pcall(sdk.Get, sdk, {})
  local ok2, e2 = pcall(DCAccount.setGender, 3)
  return ok1, e1, ok2, e2
end");

        object[] r = Lua("Try");

        Assert.Equal(false, r[0]);
        Assert.Contains("string expected", (string)r[1]);
        Assert.Equal(false, r[2]);
        Assert.Contains("DCGender", (string)r[3]);
        // A second call fails the same way, so the error leaves the Lua state usable.
        Assert.Equal(false, Lua("Try")[0]);
    }
}
