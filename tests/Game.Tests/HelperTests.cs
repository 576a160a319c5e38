/*
 * Checks small helpers. ClipBoard detects base64 and keeps copied text. LRUCompare orders avatar
 * data by use time. LuaHelper looks up types by name and hands JSON text and byte strings to Lua
 * callbacks.
 */
using System.Collections.Generic;
using Xunit;

public class HelperTests : GameTest
{
    [Fact]
    public void ClipBoardChecksBase64AndKeepsText()
    {
        Assert.True(ClipBoard.isBase64("SGVsbG8gd29ybGQ="));
        Assert.False(ClipBoard.isBase64("not base64!"));

        ClipBoard.CopyToClipboard("invite-42");
        Assert.Equal("invite-42", ClipBoard.ReadToClipborad());
    }

    [Fact]
    public void LRUCompareOrdersLeastRecentlyUsedFirst()
    {
        List<AvatarData> list = new List<AvatarData>
        {
            new AvatarData { key_base = "c", time = 7.9f },
            new AvatarData { key_base = "b", time = 7.1f },
            new AvatarData { key_base = "d", time = 8.4f },
            new AvatarData { key_base = "a", time = 6.5f },
        };

        // The sort must put the smallest time first: a (6.5), then b (7.1), c (7.9) and d (8.4).
        list.Sort(new LRUCompare());

        Assert.Equal(new[] { "a", "b", "c", "d" }, list.ConvertAll(a => a.key_base));
    }

    [Fact]
    public void LuaHelperFindsTypesAndHandsDataToLua()
    {
        StartGame(@"function Main() end
function Run()
  local H = LuaFramework.LuaHelper
  H.OnJsonCallFunc('{""a"":1}', function(d) json = d end)
  H.OnCallLuaFunc('\1\2\3', function(d) bytes = d end)
  return H.GetType('LuaFramework.GameManager') ~= nil, H.GetType('NoSuchType'), json, #bytes, bytes:byte(3)
end");

        // Lua numbers come back as doubles, so the byte count and the third byte are both 3.0; an
        // unknown type name gives nil.
        Assert.Equal(new object[] { true, null, "{\"a\":1}", 3.0, 3.0 }, Lua("Run"));
    }
}
