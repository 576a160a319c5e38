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

    local sound = LuaFramework.LuaHelper.GetSoundManager()
    sound:PlayBGM("music/bgm")
    local music = sound.gameObject:GetComponent(LuaFramework.LuaHelper.GetType("UnityEngine.AudioSource"))
    print("Main: background music " .. music.clip.name .. " playing: " .. tostring(music.isPlaying))

    local game = LuaFramework.LuaHelper.GetGameManager()
    game:CheckExtractResource(function(progress, done)
        if done then
            print("Main: the package is extracted to the data folder")
            local res = LuaFramework.LuaHelper.GetResManager()
            res:LoadPrefab("prefabs/hero", function(objs)
                for i = 0, objs.Length - 1 do
                    print("Main: loaded prefab " .. objs[i].name)
                end
            end)
        end
    end)
end
