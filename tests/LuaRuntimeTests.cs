using System;
using LuaInterface;
using UnityEngine;
using Xunit;

// The rules the Lua bindings rest on: the class tables' inheritance chain, userdata released on unbind and
// __gc, vectors and rects crossing both ways, and lua_error from a C# callback caught by pcall.
public class LuaRuntimeTests
{
    // UILabel -> UIWidget -> UIRect -> MonoBehaviour -> Behaviour -> Component -> Object: an instance reads the
    // members of every base and the class table its statics; unknown members give nil, writing them is an error
    [Fact]
    public void ClassTablesReadThroughTheInheritanceChain()
    {
        using (GameLua lua = new GameLua())
        {
            object[] r = lua.Run(@"
                local go = GameObject.GameObject('labelgo')
                local label = go:AddComponent('UILabel')
                label.text = 'hi'
                label.width = 120
                label.enabled = false
                label.name = 'renamed'
                local other = go:AddComponent('UISprite')
                local ok1, e1 = pcall(function() label.nothing = 1 end)
                local ok2, e2 = pcall(function() label.isVisible = true end)
                local ok3 = pcall(function() UILabel.nothing = 1 end)
                return label, label.text, label.width, label.enabled, label.gameObject == nil, label.name,
                    label.nothing == nil, UILabel.nothing == nil, ok1, ok2, ok3, tostring(e2),
                    UILabel.PanelCompareFunc(label, other) ~= nil, label.transform ~= nil");
            UILabel label = (UILabel)r[0];
            Assert.Equal("hi", label.text);
            Assert.Equal(120, label.width);
            Assert.False(label.enabled);
            Assert.Equal("renamed", label.gameObject.name);
            Assert.Equal(new object[] { "hi", 120.0, false, false, "renamed", true, true, false, false, false }, r[1..11]);
            Assert.Contains("isVisible", (string)r[11]);
            Assert.Equal(new object[] { true, true }, r[12..]);
        }
    }

    // a userdata's entry in LuaStatic.objs goes on unbind, and on __gc once Lua drops the last reference
    [Fact]
    public void UserdataIsReleasedOnUnbindAndOnCollection()
    {
        using (GameLua lua = new GameLua())
        {
            lua.Run("collectgarbage()");
            int before = LuaStatic.objs.Count;
            lua.Run("kept = GameObject.GameObject('a'); gone = GameObject.GameObject('b'); gone2 = kept.transform");
            Assert.Equal(before + 3, LuaStatic.objs.Count);
            lua.Run("kept:unbind()");
            Assert.Equal(before + 2, LuaStatic.objs.Count);
            object[] r = lua.Run("return kept.isnil, pcall(function() return kept.name end)");
            lua.Run("gone = nil; gone2 = nil; collectgarbage(); collectgarbage()");
            Assert.Equal(before, LuaStatic.objs.Count);
            Assert.Equal(false, r[1]);
            Assert.NotNull(GameObject.Find("b"));
        }
    }

    // Vector2/3/4 and Rect written from Lua keep their values through a binding and come back as tables with
    // the metatables of lua/Types
    [Fact]
    public void VectorsAndRectsCrossBothWays()
    {
        using (GameLua lua = new GameLua())
        {
            object[] r = lua.Run(@"
                local go = GameObject.GameObject('v')
                go.position = Vector3.New(1.5, -2, 3)
                local panel = go:AddComponent('UIPanel')
                panel.clipOffset = Vector2.New(4, -5)
                panel.baseClipRegion = Vector4.New(6, 7, 8, 9)
                local tex = go:AddComponent('UITexture')
                tex.uvRect = Rect.New(0.25, 0.5, 0.75, 1)
                local p, o, c, u = go.position, panel.clipOffset, panel.baseClipRegion, tex.uvRect
                return go, panel, tex, getmetatable(p) == Vector3, getmetatable(o) == Vector2,
                    getmetatable(c) == Vector4, getmetatable(u) == Rect,
                    p.x, p.y, p.z, o.x, o.y, c.x, c.y, c.z, c.w, u.x, u.y, u.width, u.height");
            Assert.Equal(new Vector3(1.5f, -2f, 3f), ((GameObject)r[0]).transform.position);
            Assert.Equal(new Vector2(4f, -5f), ((UIPanel)r[1]).clipOffset);
            Assert.Equal(new Vector4(6f, 7f, 8f, 9f), ((UIPanel)r[1]).baseClipRegion);
            Assert.Equal(new UnityEngine.Rect(0.25f, 0.5f, 0.75f, 1f), ((UITexture)r[2]).uvRect);
            Assert.Equal(new object[] { true, true, true, true, 1.5, -2.0, 3.0, 4.0, -5.0, 6.0, 7.0, 8.0, 9.0, 0.25, 0.5, 0.75, 1.0 },
                r[3..]);
        }
    }

    // lua_error raised inside a C# callback, by its null check or from its catch block, unwinds to the pcall that
    // called it, thousands of times in a row, and the runtime still handles exceptions afterwards
    [Fact]
    public void LuaErrorFromCallbackIsCaughtByPcallRepeatedly()
    {
        using (GameLua lua = new GameLua())
        {
            object[] r = lua.Run(@"
                local go = GameObject.GameObject('e')
                local label = go:AddComponent('UILabel')
                label:unbind()
                local caught = 0
                for i = 1, 3000 do
                    local ok, e = pcall(label.MarkAsChanged, label)
                    local ok2, e2 = pcall(function() go.parent = 5 end)
                    if not ok and not ok2 and string.find(e, 'nullobj call') and string.find(e2, 'KeyNotFound') then
                        caught = caught + 1
                    end
                    if i % 100 == 0 then collectgarbage() end
                end
                return caught");
            Assert.Equal(3000.0, r[0]);
            Assert.Throws<FormatException>(() => int.Parse("x"));
            Assert.Equal("after", lua.Run("local go = GameObject.GameObject('after'); return go.name")[0]);
        }
    }
}
