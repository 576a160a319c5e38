/*
 * Drives the sound manager from Lua, with clip files written under Resources so that names like
 * music/bgm resolve. Music reads the AudioSource on GameManager that plays background music. Sound
 * effects show up as PlayClipAtPoint lines in the captured console.
 */
using UnityEngine;
using Xunit;

public class SoundManagerTests : GameTest
{
    AudioSource Music { get { return GameObject.Find("GameManager").GetComponent<AudioSource>(); } }

    public SoundManagerTests()
    {
        Write("Assets/Resources/music/bgm.mp3", "");
        Write("Assets/Resources/sfx/hit.wav", "");
        StartGame("function Main() snd = LuaFramework.LuaHelper.GetSoundManager() end");
    }

    [Fact]
    public void MusicOffStopsTheBackgroundMusicAndOnBringsItBack()
    {
        Do("snd:PlayBGM('music/bgm')");
        Assert.True(Music.isPlaying);
        Assert.Equal("music/bgm", Music.clip.name);

        Do("snd:SetPlayBackSound(false)");
        Assert.False(Music.isPlaying);
        Assert.Equal(false, Do("return snd:CanPlayBackSound()")[0]);

        // Turning music back on resumes the same clip, looping. The off state can be read through
        // CanPlayBackSound.
        Do("snd:SetPlayBackSound(true)");
        Assert.True(Music.isPlaying);
        Assert.True(Music.loop);
    }

    [Fact]
    public void EffectsOffSilencesPlay()
    {
        Do("snd:SetPlaySoundEffect(false) snd:Play('sfx/hit')");
        Assert.DoesNotContain("PlayClipAtPoint", log.ToString());

        Do("snd:SetPlaySoundEffect(true) snd:Play('sfx/hit', {x = 1, y = 2, z = 0})");
        Assert.Contains("PlayClipAtPoint sfx/hit (1.00, 2.00, 0.00)", log.ToString());
    }

    [Fact]
    public void AnInstanceStartsAndStops()
    {
        // AddInstance returns the same source for a repeated name and does not start it.
        // PlayInstance moves that source to the given position and plays it, and StopInstance
        // stops it.
        Assert.Equal(new object[] { true, false }, Do(@"
            local src = snd:AddInstance('sfx/hit')
            return src == snd:AddInstance('sfx/hit'), src.isPlaying"));

        Assert.Equal(new object[] { true, 3.0 }, Do(@"
            snd:PlayInstance('sfx/hit', {x = 3, y = 0, z = 0})
            local src = snd:AddInstance('sfx/hit')
            return src.isPlaying, src.transform.position.x"));
        Assert.Equal(false, Do("snd:StopInstance('sfx/hit') return snd:AddInstance('sfx/hit').isPlaying")[0]);
    }

    [Fact]
    public void AnUnknownClipIsNilAndANumberIsNoClip()
    {
        Assert.Null(Do("return snd:LoadAudioClip('music/none')")[0]);
        Do("snd:Play('sfx/none')");
        Assert.DoesNotContain("PlayClipAtPoint", log.ToString());

        // A number in place of a clip name raises an invalid-arguments error instead of silently
        // playing nothing.
        object[] r = Do("return pcall(snd.Play, snd, 42)");
        Assert.Equal(false, r[0]);
        Assert.Contains("invalid arguments", (string)r[1]);
    }
}
