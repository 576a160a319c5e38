-- The game's Lua entry, called by LuaManager once every manager is in place.

SDKSystem = {}

function SDKSystem.RewardedVideoAdShowFailedEvent()
    print("SDKSystem.RewardedVideoAdShowFailedEvent: no rewarded video to show")
end

function Main()
    print("Main: the managers are ready")
    local sdk = LuaFramework.LuaHelper.GetSDKManager()
    sdk:InitSdk()
    print("Main: asking IronSource for a rewarded video")
    sdk:CallSingle("IronSource", "showRewardedVideo", "DefaultRewardedVideo")
end
