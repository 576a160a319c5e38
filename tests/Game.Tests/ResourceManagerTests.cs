/*
 * Tests the resource manager through Lua against fake bundles. Each bundle is a text file of asset
 * names under the data path, and the manifest lists each bundle's dependencies after a colon. The
 * constructor writes the shared bundles and starts a game whose Main stores the manager in the
 * global res.
 */
using System.IO;
using LuaFramework;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

public class ResourceManagerTests : GameTest
{
    public ResourceManagerTests()
    {
        Bundle("manifest", "ui/main: ui/common\nui/common:");
        Bundle("ui/common", "Atlas");
        Bundle("UI/Main", "Panel\nItem");
        StartGame("function Main() res = LuaFramework.LuaHelper.GetResManager() end");
    }

    void Bundle(string name, string lines)
    {
        // Hashing the lowercased name lets the file written for "UI/Main" answer a request for
        // "ui/main".
        Write(Path.Combine(Util.DataPath, Util.md5(name.ToLower())), lines);
    }

    [Fact]
    public void APrefabBundleLoadsItsDependencyFirst()
    {
        // Missing has no line in the bundle, so its slot is nil but the array keeps three entries
        // in request order. A cache count of 0 shows that loading puts nothing in the pool.
        object[] r = Do(@"
            res:Initialize('manifest', function() inited = true end)
            res:LoadPrefab('ui/main', {'Item', 'Missing', 'Panel'}, function(objs) loaded = objs end)
            return inited, loaded.Length, loaded[0].name, loaded[1] == nil, loaded[2].name, res:GetCacheCount()");

        Assert.Equal(new object[] { true, 3.0, "Item", true, "Panel", 0.0 }, r);
        string text = log.ToString();
        // The log must show the dependency ui/common loaded before ui/main.
        Assert.True(text.IndexOf("AssetBundle loaded: ui/common") < text.IndexOf("AssetBundle loaded: ui/main"));
    }

    [Fact]
    public void AMissingBundleGivesAnEmptyArray()
    {
        // A bundle without a file still calls back, with an empty array, and logs the miss.
        Assert.Equal(0.0, Do("res:LoadPrefab('ui/none', function(objs) n = objs.Length end) return n")[0]);
        Assert.Contains("AssetBundle not found: ui/none", log.ToString());
    }

    [Fact]
    public void ThePoolKeepsObjectsForReuse()
    {
        // Collecting the child pools it (count 1). The next AddPrefabChild takes that same object
        // back, active again (count 0). Passing true names a child by its index, so the second
        // child is Item1. Only the second row's listener fires, so heard ends as "2".
        object[] r = Do(@"
            parent = res:CreateUIObject('Image')
            res:LoadPrefab('ui/main', {'Item'}, function(objs) item = objs[0] end)
            res:AddPrefabChild(parent, item)
            local first = parent.transform:GetChild(0).gameObject
            res:CollectAllchild(parent)
            local kept = res:GetCacheCount()
            res:AddPrefabChild(parent, item)
            local reused = parent.transform:GetChild(0).gameObject == first
            res:AddPrefabChild(parent, item, true)
            local counted = parent.transform:GetChild(1).name
            res:CollectAllchild(parent)
            res:AddPrefabChild(parent, item, true)
            res:AddPrefabChild(parent, item, true)
            local row, list, heard = res:CreateUIObject('Image'), res:CreateUIObject('Image'), {}
            res:AddButton(row)
            for i = 1, 2 do
                res:AddButton(res:AddPrefabChild(list, row, true).gameObject).onClick:AddListener(function() heard[#heard + 1] = i end)
            end
            list.transform:GetChild(1).gameObject:GetComponent(LuaFramework.LuaHelper.GetType('UnityEngine.UI.Button')).onClick:Invoke()
            return kept, res:GetCacheCount(), reused, first.activeSelf, counted, table.concat(heard, ',')");

        Assert.Equal(new object[] { 1.0, 0.0, true, true, "Item1", "2" }, r);
    }

    [Fact]
    public void ASceneLoadsOverFramesThenFinishes()
    {
        Bundle("scenes/level1", "Assets/Scenes/Level1.unity");
        Do(@"progress = {}
            res:LoadSceneAsync('scenes/level1', function(p) progress[#progress + 1] = p end, function() finished = res.cur_scene end)");
        Assert.Null(Do("return finished")[0]);

        Step(5);

        // After five frames the callback has been called 5 times: 0 first, 0.5 third, 1 last.
        // finished stays nil until then, and cur_scene takes the name from the bundle's scene
        // path.
        Assert.Equal(new object[] { 0.0, 0.5, 1.0, 5.0, "Level1" }, Do("return progress[1], progress[3], progress[#progress], #progress, finished"));
        Assert.Equal("Level1", SceneManager.GetActiveScene().name);
    }

    [Fact]
    public void AButtonClickPlaysTheDefaultSoundAndCallsLua()
    {
        Write("Assets/Resources/sfx/click.wav", "");

        object[] r = Do(@"LuaFramework.LuaHelper.GetSoundManager().BtDefautSound = 'sfx/click'
            local go = res:CreateUIObject('Text')
            res:AddButton(go)
            res:AddButton(go).onClick:AddListener(function() clicks = (clicks or 0) + 1 end)
            local button = go:GetComponent(LuaFramework.LuaHelper.GetType('UnityEngine.UI.Button'))
            button.onClick:Invoke()
            return clicks, pcall(function() button.enabled = 'no' end)");

        // AddButton runs twice on one object, yet a click runs the listener once and logs the
        // default sound once. Assigning a string to enabled raises an error that pcall reports as
        // false.
        Assert.Equal(new object[] { 1.0, false }, new[] { r[0], r[1] });
        Assert.Single(log.ToString().Split('\n'), line => line.Contains("PlayClipAtPoint sfx/click"));
    }

    [Fact]
    public void GrayAndAlphaSetTheImageColour()
    {
        Do(@"local go = res:CreateUIObject('Image')
            local img = go:GetComponent(LuaFramework.LuaHelper.GetType('UnityEngine.UI.Image'))
            res:SetImgAlpha(img, 0.25)
            res:SetImgGray(img, 0.5)");

        Color c = GameObject.Find("Image").GetComponent<Image>().color;
        // Gray 0.5 sets r, g and b to 0.5 and keeps the alpha of 0.25 set before it.
        Assert.Equal(new[] { 0.5f, 0.5f, 0.5f, 0.25f }, new[] { c.r, c.g, c.b, c.a });
    }
}
