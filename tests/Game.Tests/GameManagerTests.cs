using System.IO;
using LuaFramework;
using Xunit;

public class GameManagerTests : GameTest
{
    const string Script = @"
calls = {}
function progress(p, done, err) calls[#calls + 1] = {p = p, done = done, err = err} end
function Main() gm = LuaFramework.LuaHelper.GetGameManager() end
function Last() local c = calls[#calls] return c and c.p, c and c.done, c and c.err, #calls end";

    string Data(string name) { return Path.Combine(Util.DataPath, name); }

    void Serve(string list, params string[] files)
    {
        // Downloads read straight from files that Write puts under the test root.
        AppConst.WebUrl = "file://" + root + "/server/";
        Write("server/files.txt", list);
        // Each served file holds "new " plus its name, which the assertions read back.
        foreach (string f in files) Write("server/" + f, "new " + f);
    }

    void Local(string list)
    {
        Write(Data("files.txt"), list);
    }

    [Fact]
    public void ExtractionCopiesThePackageFiles()
    {
        StartGame(Script);
        Write("Assets/StreamingAssets/files.txt", "lua/Main.lua|m1|10|lua\nres/a.txt|m2|3|res\n");
        Write("Assets/StreamingAssets/res/a.txt", "abc");

        Do("gm:CheckExtractResource(progress)");
        Step(5);

        Assert.Equal("abc", File.ReadAllText(Data("res/a.txt")));
        Assert.True(File.Exists(Data("files.txt")));
        object[] last = Do("return Last()");
        // Extraction ends with progress 1, done true and no error.
        Assert.Equal(new object[] { 1.0, true, null }, new[] { last[0], last[1], last[2] });
        Do("gm:CheckExtractResource(progress)");
        // Once the data files exist, a second call adds exactly one progress call right away,
        // before any step.
        Assert.Equal((double)last[3] + 1, Do("return #calls")[0]);
    }

    [Fact]
    public void APackedPackageIsUnpackedByteForByte()
    {
        StartGame(Script);
        byte[] bytes = new byte[256];
        for (int i = 0; i < 256; i++) bytes[i] = (byte)i;
        Write("Assets/StreamingAssets/fb.bin", "bin/all.bytes|m1|256|bin\nres/gone.txt|m3|5|res\nres/a.txt|m2|3|res");
        File.WriteAllBytes(Write("Assets/StreamingAssets/bin/all.bytes", ""), bytes);
        Write("Assets/StreamingAssets/res/a.txt", "abc");
        Assert.True(FileHelper.GenBinary(root + "/Assets/StreamingAssets/"));
        // After GenBinary the loose res/a.txt is gone, so the extracted copy must come from the
        // packed data, and all 256 byte values must survive.
        Assert.False(File.Exists(root + "/Assets/StreamingAssets/res/a.txt"));

        Do("gm:CheckExtractResource(progress)");
        Step(3);

        Assert.Equal(bytes, File.ReadAllBytes(Data("bin/all.bytes")));
        Assert.Equal("abc", File.ReadAllText(Data("res/a.txt")));
        // a listed file missing when packing is left out of the package
        Assert.False(File.Exists(Data("res/gone.txt")));
        Assert.Equal(true, Do("return Last()")[1]);
    }

    [Fact]
    public void CheckUpdateDownloadsChangedAndNewFilesOnly()
    {
        StartGame(Script);
        Local("a.txt|old|3|res\nkeep.txt|k|1|res\n");
        Serve("a.txt|new|9|res\nb.txt|b|9|res\nkeep.txt|k|1|res\nignore/x.txt|x|9|res\ndetach/y.txt|y|9|res\n",
            "a.txt", "b.txt", "ignore/x.txt", "detach/y.txt");

        // Paths under 'ignore/' and the detached group 'extra' over 'detach/' are both left out of
        // CheckUpdate; keep.txt matches locally and is not fetched.
        Do("gm:SetPatchIgnorePaths({'ignore/'}) gm:AddDetachDic('extra', {'detach/'}) gm:CheckUpdate(progress)");
        Step(6);

        Assert.Equal("new a.txt", File.ReadAllText(Data("a.txt")));
        Assert.Equal("new b.txt", File.ReadAllText(Data("b.txt")));
        Assert.False(File.Exists(Data("ignore/x.txt")));
        Assert.False(File.Exists(Data("detach/y.txt")));
        // The rewritten list updates a.txt in place, keeps keep.txt and appends b.txt; ignored and
        // detached lines are not written.
        Assert.Equal(new[] { "a.txt|new|9|res", "keep.txt|k|1|res", "b.txt|b|9|res" }, File.ReadAllLines(Data("files.txt")));
        Assert.Equal(new object[] { 1.0, true, null, 3.0 }, Do("return Last()"));
        // The detached group is still not downloaded after the update.
        Assert.Equal(false, Do("return gm:CheckDownLoadDetachFile('extra')")[0]);

        Serve("a.txt|new|9|res\nb.txt|b|9|res\nkeep.txt|k|1|res\nnew2.txt|n|9|res\n", "new2.txt");
        Do("gm:CheckUpdate(progress)");
        Step(3);
        // A later server list that adds one file fetches only new2.txt.
        Assert.Equal("new new2.txt", File.ReadAllText(Data("new2.txt")));
    }

    [Fact]
    public void AMissingRemoteFileEndsInTheErrorCall()
    {
        StartGame(Script);
        Serve("a.txt|a|1|res\ngone.txt|g|1|res\n", "a.txt");

        Do("gm:CheckUpdate(progress)");
        Step(4);

        object[] last = Do("return Last()");
        // With one of two files missing, the last report is progress 0.5 with done true and an
        // error set.
        Assert.Equal(0.5, last[0]);
        Assert.Equal(true, last[1]);
        Assert.NotNull(last[2]);
    }

    [Fact]
    public void ADetachedGroupComesOnDemand()
    {
        StartGame(Script);
        Serve("detach/y.txt|y|9|res\ndetach/z.txt|z|9|res\n", "detach/y.txt", "detach/z.txt");

        Assert.Equal(new object[] { false, true }, Do("gm:AddDetachDic('extra', {'detach/'}) return gm:CheckDownLoadDetachFile('extra'), gm:NeedUpdateSpecific('detach/')"));
        Do("gm:DownLoadDetachFile('extra', progress)");
        Step(4);

        Assert.Equal("new detach/z.txt", File.ReadAllText(Data("detach/z.txt")));
        Assert.Equal(true, Do("return gm:CheckDownLoadDetachFile('extra')")[0]);
        // Given a function instead of a name, CheckDownLoadDetachFile calls it with the group name
        // and its state.
        Do("seen = {} gm:CheckDownLoadDetachFile(function(k, v) seen[k] = v end)");
        Assert.Equal(true, Do("return seen.extra")[0]);
    }

    [Fact]
    public void ASpecificPathIsMeasuredThenDownloaded()
    {
        StartGame(Script);
        Local("ui/a.png|a|5|res\n");
        Serve("ui/a.png|a2|7|res\nui/b.png|b|11|res\nsnd/c.mp3|c|13|res\n", "ui/a.png", "ui/b.png", "snd/c.mp3");
        Do("gm:UpdateSpecificPath('none/', progress)");
        Step(2);

        // 'ui/' needs 18 = 7 + 11, the server sizes of the changed a.png and the new b.png; the
        // local size 5 and 'snd/' are not counted.
        Assert.Equal(new object[] { true, 18.0, false }, Do("return gm:NeedUpdateSpecific('ui/'), gm:GetAllDownloadedSize('ui/'), gm:NeedUpdateSpecific('none/')"));
        Do("gm:UpdateSpecificPath('ui/', progress)");
        Step(4);

        // Updating 'ui/' alone leaves 'snd/' pending and its file unfetched.
        Assert.Equal(new object[] { false, 0.0, true }, Do("return gm:NeedUpdateSpecific('ui/'), gm:GetAllDownloadedSize('ui/'), gm:NeedUpdateSpecific('snd/')"));
        Assert.False(File.Exists(Data("snd/c.mp3")));
        Do("gm:RestDownloadState()");
        // After RestDownloadState, 'snd/' is still reported as needing update.
        Assert.Equal(true, Do("return gm:NeedUpdateSpecific('snd/')")[0]);
    }

    [Fact]
    public void VersionsAreComparedByNumber()
    {
        StartGame(Script);

        // NoNeedUpdate(a, b) is true when a is at least b part by part as numbers: 1.0.9 is below
        // 1.0.10, and 1.2 equals 1.2.0 but is below 1.2.1.
        Assert.Equal(new object[] { false, true, true, false },
            Do("return gm:NoNeedUpdate('1.0.9', '1.0.10'), gm:NoNeedUpdate('1.0.10', '1.0.9'), gm:NoNeedUpdate('1.2', '1.2.0'), gm:NoNeedUpdate('1.2', '1.2.1')"));
    }

    [Fact]
    public void GetBinFilesReadsItsOwnForm()
    {
        using (BinaryWriter w = new BinaryWriter(File.Create(Path.Combine(root, "list.bin"))))
        {
            // The list is an int count, then for each file two BinaryWriter strings and a long
            // size; 70000 does not fit in 16 bits.
            w.Write(2);
            w.Write("a.txt"); w.Write("m1"); w.Write(3L);
            w.Write("b/c.txt"); w.Write("m2"); w.Write(70000L);
        }

        FileHelper.BinFile[] files = FileHelper.GetBinFiles(Path.Combine(root, "list.bin"));

        Assert.Equal(2, files.Length);
        Assert.Equal("b/c.txt", files[1].name);
        Assert.Equal(70000L, files[1].size);
    }
}
