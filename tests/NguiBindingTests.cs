using LuaInterface;
using UnityEngine;
using Xunit;

// Lua on sound and on NGUI widgets, tweens and interaction, through the global class tables.
public class NguiBindingTests
{
    // a SoundOne played from Lua on a clip ends by itself and calls back; SoundCacheMan mutes a sound type
    [Fact]
    public void SoundPlaysToItsEndAndCallsBack()
    {
        using (GameLua lua = new GameLua())
        {
            LuaStatic.addGameObject2Lua(lua.State.L, AudioClip.Create("beep", 4410, 1, 44100, false), "AudioClip");
            LuaDLL.lua_setglobal(lua.State.L, "clip");
            object[] r = lua.Run(@"
                local go = GameObject.GameObject('snd')
                snd = go:AddComponent('SoundOne')
                go.audio.clip = clip
                snd.volume = 0.5
                snd:Play(0, false, function(over) ended = over end)
                SoundCacheMan.Instance:SetMute('ui', true, false)
                return go.audio, go.audio.isPlaying, clip.length, SoundCacheMan.Instance:GetMute('ui')");
            AudioSource source = (AudioSource)r[0];
            Assert.Equal(new object[] { true, 0.1, true }, new[] { r[1], System.Math.Round((double)r[2], 3), r[3] });
            Assert.Equal(0.5f, source.volume);
            Assert.True(FrameDriver.RunUntil(() => !source.isPlaying, 10));
            FrameDriver.Step();
            r = lua.Run(@"
                local alive = snd.IsPlaying
                Object.DestroyImmediate(snd.gameObject)
                local ok, err = pcall(function() snd:Stop(0) end)
                return ended, alive, ok, err");
            Assert.Equal(true, r[0]);
            Assert.Equal(false, r[1]);
            Assert.Equal(false, r[2]);
            Assert.Contains("nullobj call", (string)r[3]);
            Object.DestroyImmediate(SoundCacheMan.Instance.gameObject);
        }
    }

    // a label's text and size, a sprite's name and depth set from Lua; NGUIText strips the colour codes
    [Fact]
    public void WidgetsTakeWhatLuaSets()
    {
        using (GameLua lua = new GameLua())
        {
            object[] r = lua.Run(@"
                local go = GameObject.GameObject('w')
                local label = go:AddComponent('UILabel')
                label.text = '[ff0000]Hi[-]'
                label.width = 120
                label.height = 30
                local sprite = GameObject.GameObject('s'):AddComponent('UISprite')
                sprite.spriteName = 'icon'
                sprite.depth = 7
                sprite:SetDimensions(40, 20)
                Object.DestroyImmediate(go)
                local ok, err = pcall(function() label.text = 'x' end)
                return label, sprite, NGUIText.StripSymbols('[ff0000]Hi[-]'), sprite.width, ok, err");
            UILabel label = (UILabel)r[0];
            UISprite sprite = (UISprite)r[1];
            Assert.Equal("[ff0000]Hi[-]", label.text);
            Assert.Equal(new Vector2(120, 30), new Vector2(label.width, label.height));
            Assert.Equal("icon", sprite.spriteName);
            Assert.Equal(7, sprite.depth);
            Assert.Equal(20, sprite.height);
            Assert.Equal("Hi", r[2]);
            Assert.Equal(40.0, r[3]);
            Assert.Equal(false, r[4]);
            Assert.Contains("nullobj call", (string)r[5]);
        }
    }

    // TweenPosition.Begin moves the object over the frames and its finish reaches the Lua handler;
    // SpringPosition.Begin draws another to its target
    [Fact]
    public void TweenAndSpringMoveAndFinish()
    {
        using (GameLua lua = new GameLua())
        {
            object[] r = lua.Run(@"
                local go = GameObject.GameObject('t')
                tween = TweenPosition.Begin(go, 0.2, Vector3.New(10, 0, 0))
                go:AddUIEventHandler('onTweenerFinish', function(g, tw, id) finished = g.name end)
                local spring = SpringPosition.Begin(GameObject.GameObject('s'), Vector3.New(0, 5, 0), 20)
                return go, spring.gameObject, tween.duration");
            GameObject go = (GameObject)r[0];
            GameObject sprung = (GameObject)r[1];
            Assert.Equal(0.2, System.Math.Round((double)r[2], 3));
            FrameDriver.Step();
            FrameDriver.Step();
            Assert.InRange(go.transform.localPosition.x, 0.1f, 9.9f);
            for (int i = 0; i < 60; ++i)
                FrameDriver.Step();
            Assert.Equal(new Vector3(10, 0, 0), go.transform.localPosition);
            Assert.True(Vector3.Distance(new Vector3(0, 5, 0), sprung.transform.localPosition) < 0.01f);
            r = lua.Run(@"
                Object.DestroyImmediate(tween)
                local ok, err = pcall(function() tween:PlayForward() end)
                return finished, ok, err");
            Assert.Equal("t", r[0]);
            Assert.Equal(false, r[1]);
            Assert.Contains("nullobj call", (string)r[2]);
        }
    }

    // a toggle set from Lua, an input's value, a grid's Reposition and a button's click through UICamera.Notify
    // reach the Lua handlers registered with AddUIEventHandler; a handler added again after its removal runs once, and
    // a tooltip reaches Lua and leaves nothing on the stack
    [Fact]
    public void InteractionReachesLuaHandlers()
    {
        using (GameLua lua = new GameLua())
        {
            object[] r = lua.Run(@"
                local go = GameObject.GameObject('opt')
                toggle = go:AddComponent('UIToggle')
                go:AddUIEventHandler('onToggleChange', function(g, t, v) toggled = v end)
                button = GameObject.GameObject('ok'):AddComponent('UIButton')
                button.gameObject:AddUIEventHandler('onClick', function(g) clicked = g.name end)
                input = GameObject.GameObject('in'):AddComponent('UIInput')
                grid = GameObject.GameObject('grid'):AddComponent('UIGrid')
                grid.cellWidth = 50
                for i = 1, 3 do GameObject.GameObject('c' .. i).transform.parent = grid.transform end
                return go, grid");
            GameObject go = (GameObject)r[0];
            UIGrid grid = (UIGrid)r[1];
            FrameDriver.Step();
            r = lua.Run(@"
                toggle.value = true
                input.value = 'abc'
                grid:Reposition()
                UICamera.Notify(button.gameObject, 'OnClick', nil)
                local ok, err = pcall(function() button.gameObject:AddUIEventHandler('onClick', nil) end)
                return toggled, clicked, input.value, ok, err");
            Assert.True(go.GetComponent<UIToggle>().value);
            Assert.Equal(true, r[0]);
            Assert.Equal("ok", r[1]);
            Assert.Equal("abc", r[2]);
            Assert.Equal(false, r[3]);
            Assert.Contains("need function", (string)r[4]);
            Assert.Equal(new Vector3(100, 0, 0), grid.transform.GetChild(2).localPosition);

            r = lua.Run(@"
                clicks = 0
                local function count() clicks = clicks + 1 end
                local go = button.gameObject
                go:AddUIEventHandler('onDoubleClick', count)
                go:RemoveUIEventHandler('onDoubleClick', count)
                UICamera.Notify(go, 'OnDoubleClick', nil)
                go:AddUIEventHandler('onDoubleClick', count)
                UICamera.Notify(go, 'OnDoubleClick', nil)
                go:AddUIEventHandler('onTooltip', function(g, show) tooltip = show end)
                return clicks, go");
            Assert.Equal(1.0, r[0]);
            int top = LuaDLL.lua_gettop(lua.State.L);
            UICamera.Notify((GameObject)r[1], "OnTooltip", true);
            Assert.Equal(top, LuaDLL.lua_gettop(lua.State.L));
            Assert.Equal(true, lua.Run("return tooltip")[0]);
        }
    }
}
