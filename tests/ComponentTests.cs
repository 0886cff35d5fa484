using System;
using System.IO;
using System.Linq;
using LuaInterface;
using UnityEngine;
using Xunit;

// Voice messages, HTML text in labels and the game's own UI components, from Lua.
public class ComponentTests
{
    // a sine is compressed by AudioCode from Lua, saved and read back through SpeechChat, decoded to the
    // same length with much the same energy, and played; a message whose file is missing comes back nil
    [Fact]
    public void VoiceMessageIsCompressedSavedDecodedAndPlayed()
    {
        byte[] pcm = new byte[3200 * 2];
        for (int i = 0; i < 3200; ++i)
            BitConverter.TryWriteBytes(new Span<byte>(pcm, i * 2, 2), (short)(8000 * Math.Sin(2 * Math.PI * 440 * i / 16000)));
        string dir = Directory.CreateTempSubdirectory().FullName;
        using (GameLua lua = new GameLua())
        {
            LuaStatic.addGameObject2Lua(lua.State.L, new ByteArray(pcm), "ByteArray");
            LuaDLL.lua_setglobal(lua.State.L, "pcm");
            object[] r = lua.Run(@"
                local opus = AudioCode.opus_Compress_PCM(pcm, 320, 1)
                local saved = SpeechChat.WriteFile(opus, '" + dir + @"/msg.opus')
                local decoded = SpeechChat.opus_ReadSoundData('" + dir + @"/msg.opus', 320, 1)
                local chat = GameObject.GameObject('voice'):AddComponent('SpeechChat')
                local seconds = chat:PlayAudio(decoded, 16000, 1)
                return opus, saved, decoded, seconds, chat:isPlaying(), SpeechChat.opus_ReadSoundData('" + dir + @"/none.opus', 320, 1)");
            byte[] decoded = ((ByteArray)r[2]).bytes;
            Assert.True(((ByteArray)r[0]).bytes.Length < pcm.Length / 4);
            Assert.Equal(pcm.Length, decoded.Length);
            Assert.InRange(Energy(decoded) / Energy(pcm), 0.7, 1.3);
            Assert.Equal(new object[] { true, 0.2, true, null }, new object[] { r[1], Math.Round((double)r[3], 3), r[4], r[5] });
        }
    }

    static double Energy(byte[] pcm)
    {
        double sum = 0;
        for (int i = 0; i < pcm.Length; i += 2)
            sum += Math.Pow(BitConverter.ToInt16(pcm, i), 2);
        return sum;
    }

    // a coloured, larger run and a plain one share a line, <br> starts the next, which wraps at the line
    // width; unclosed tags keep their style to the end and a lone '<' is text
    [Fact]
    public void HtmlLaysOutStyledRunsInLines()
    {
        using (GameLua lua = new GameLua())
        {
            object[] r = lua.Run(@"
                html = GameObject.GameObject('html'):AddComponent('NGUIHTML')
                html.maxLineWidth = 100
                html:ForceHtmlText('<font color=""#ff0000"" size=""30"">Red</font>plain<br>next line goes on')
                return html, html:TotalWidth(), html:TotlaHeight()");
            Assert.Equal(new object[] { 100.0, 70.0 }, r[1..]);
            UILabel[] labels = ((NGUIHTML)r[0]).GetComponentsInChildren<UILabel>();
            Assert.Equal(new[] { "Red", "plain", "next line ", "goes on" }, labels.Select(l => l.text));
            Assert.Equal(new[] { Color.red, Color.white }, labels.Take(2).Select(l => l.color));
            Assert.Equal(new[] { new Vector3(0, 0), new Vector3(45, -10), new Vector3(0, -30), new Vector3(0, -50) },
                labels.Select(l => l.transform.localPosition));

            lua.Run("html:ForceHtmlText('<b>bo<font color=#00ff00>ld <i')");
            labels = ((NGUIHTML)r[0]).GetComponentsInChildren<UILabel>();
            Assert.Equal(new[] { "bo", "ld <i" }, labels.Select(l => l.text));
            Assert.Equal(new[] { UnityEngine.FontStyle.Bold, UnityEngine.FontStyle.Bold }, labels.Select(l => l.fontStyle));
            Assert.Equal(Color.green, labels[1].color);
        }
    }

    // a dab in the middle of a 20x20 scratch card, then a stroke to the right, scratch away the share of
    // pixels the brush covers; the destroyed card refuses the next call
    [Fact]
    public void ScratchCardCountsWhatIsScratchedAndRefusesWhenDestroyed()
    {
        using (GameLua lua = new GameLua())
        {
            object[] r = lua.Run(@"
                local card = GameObject.GameObject('card')
                local tex = card:AddComponent('UITexture')
                tex.width = 100
                tex.height = 100
                local g = card:AddComponent('GuaGuaLe')
                g.targetObj = card
                g:SetUpperTexture(Texture2D.Texture2D(20, 20))
                g:PaintAt(Vector3.New(-25, 0, 0), Vector2.New(4, 4), false)
                local dab = g.removedRate
                g:PaintAt(Vector3.New(25, 0, 0), Vector2.New(4, 4), true)
                local stroke = g.removedRate
                Object.DestroyImmediate(g)
                local ok, err = pcall(function() g:PaintAt(Vector3.New(0, 0, 0), Vector2.New(4, 4), false) end)
                return dab, stroke, ok, err");
            Assert.Equal(new object[] { 0.03, 0.13, false }, new object[] { Math.Round((double)r[0], 4), Math.Round((double)r[1], 4), r[2] });
            Assert.Contains("nullobj call", (string)r[3]);
        }
    }
}
