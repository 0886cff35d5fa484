using System;
using System.IO;
using System.Reflection;
using System.Xml;
using LuaInterface;
using MapEditor;
using UnityEngine;
using Xunit;

// Voice chat on its SDK stand-in, map editor regions, skills loaded from XML.
public class SystemTests
{
    // Lua joins a voice room and quits it through the GVoice table; the callbacks come from GVoice.Update,
    // which ECChatEntry calls once a frame as EntryPoint sets it up
    [Fact]
    public void VoiceChatJoinsARoomGetsItsCallbacksAndQuits()
    {
        using (GameLua lua = new GameLua())
        {
            LuaGVoice.Register(lua.State.L);
            ECChatEntry.Init();
            object[] r = lua.Run(@"
                events = {}
                GVoice.SetJoinRoomHandler(function(code, room, id) table.insert(events, 'join ' .. code .. ' ' .. room) end)
                GVoice.SetQuitRoomHandler(function(code, room, id) table.insert(events, 'quit ' .. code .. ' ' .. room) end)
                return GVoice.SetOpenId('app', 'key', 'player'), GVoice.AnchorJoinRoom('guild'), GVoice.AnchorJoinRoom('guild')");
            Assert.Equal(new object[] { 0.0, 0.0, 14.0 }, r);
            Assert.True(FrameDriver.RunUntil(() => (double)lua.Run("return #events")[0] == 1, 10));
            var engine = (gcloud_voice.GCloudVoiceEngine)typeof(GVoice).GetField("m_voiceengine", BindingFlags.NonPublic | BindingFlags.Static).GetValue(null);
            Assert.True(engine.MicOpen && engine.SpeakerOpen);
            Assert.Equal(gcloud_voice.GCloudVoiceRole.ANCHOR, engine.Rooms["guild"]);

            Assert.Equal(0.0, lua.Run("return GVoice.QuitRoom()")[0]);
            Assert.True(FrameDriver.RunUntil(() => (double)lua.Run("return #events")[0] == 2, 10));
            r = lua.Run("GVoice.SetJoinRoomHandler(nil); GVoice.SetQuitRoomHandler(nil); return events[1], events[2], GVoice.QuitRoom()");
            Assert.Equal(new object[] { "join 1 guild", "quit 6 guild", 3.0 }, r);
            Assert.Empty(engine.Rooms);
            Assert.False(engine.MicOpen);

            // with no join handler, a quit asked for while joining is done once: the next join stays
            Assert.Equal(new object[] { 0.0, 17.0 }, lua.Run("return GVoice.AnchorJoinRoom('guild'), GVoice.QuitRoom()"));
            for (int i = 0; i < 20; ++i)
                FrameDriver.Step();
            Assert.Empty(engine.Rooms);
            Assert.Equal(0.0, lua.Run("return GVoice.AnchorJoinRoom('team')")[0]);
            for (int i = 0; i < 20; ++i)
                FrameDriver.Step();
            Assert.True(engine.Rooms.ContainsKey("team"));
        }
    }

    // a region group with a circle and a polygon region, kept as Unity keeps scene objects (a copy of the
    // object tree) and loaded back by the group's Reset; a region node of the exported XML names a region
    [Fact]
    public void RegionGroupIsSavedAndLoadedBackEqual()
    {
        FrameDriver.Reset();
        GameObject go = new GameObject("Regions");
        RegionGroup group = go.AddComponent<RegionGroup>();
        RegionViewer circle = group.CreateRegionViewer(new Vector3(1, 0, 2), REGION_FUNCTION_TYPE.Buff);
        circle.shapeType = REGION_SHAPE_TYPE.Circle;
        ((Circle)circle.shape).radius = 7.5f;
        circle.shape.center = new Vector3(1, 0, 2);
        RegionViewer polygon = group.CreateRegionViewer(new Vector3(3, 0, 4), REGION_FUNCTION_TYPE.Buff);
        polygon.shapeType = REGION_SHAPE_TYPE.Polygon;
        polygon.shape.center = new Vector3(3, 0, 4);
        ((BuffRegionData)polygon.regionData).m_SkillEnter = 42;

        RegionGroup loaded = UnityEngine.Object.Instantiate(go).GetComponent<RegionGroup>();
        RegionViewer[] viewers = loaded.GetViewerWithFunctionType(REGION_FUNCTION_TYPE.Buff).ToArray();
        Assert.Equal(2, viewers.Length);
        Assert.Equal(new[] { 1, 2 }, Array.ConvertAll(viewers, v => v.regionID));
        Assert.Equal(REGION_SHAPE_TYPE.Circle, viewers[0].shapeType);
        Assert.Equal(7.5f, ((Circle)viewers[0].shape).radius);
        Assert.Equal(new Vector3(1, 0, 2), viewers[0].shape.center);
        Assert.Equal(REGION_SHAPE_TYPE.Polygon, viewers[1].shapeType);
        Assert.Equal(new Vector3(3, 0, 4), viewers[1].shape.center);
        Assert.Equal(42, ((BuffRegionData)viewers[1].regionData).m_SkillEnter);
        Assert.Single(loaded.GetViewerWithShapeType(REGION_SHAPE_TYPE.Polygon));

        XmlDocument doc = new XmlDocument();
        doc.LoadXml("<region region_id=\"2\" name=\"gate\" display_name=\"Gate\" />");
        viewers[1].ParseRegionViewerData(doc.DocumentElement);
        Assert.Equal("Buff2: gate", viewers[1].gameObject.name);
        Assert.Equal("Gate", viewers[1].regionDisplayName);
        FrameDriver.Reset();
    }

    // Lua has ECSkillManager read the skill files of Configs/ and reads a skill and its performs back;
    // an unreadable file comes back as a Lua error
    [Fact]
    public void SkillManagerLoadsSkillsFromXml()
    {
        string dir = Directory.CreateTempSubdirectory().FullName;
        Directory.CreateDirectory(Path.Combine(dir, "Configs"));
        string perform = "<Perform ID=\"{0}\" Type=\"1\" Time=\"{1}\" AnmName=\"attack{0}\" SkillGfxID1=\"9\" Force=\"{2}\" />";
        File.WriteAllText(Path.Combine(dir, "Configs/SkillData_1.xml"), "<Skills><Skill ID=\"101\" Type=\"1\" Name=\"Slash\" Rank=\"2\" "
            + "CtrlRank=\"3\" Move=\"1\" MinDistance=\"0.5\" MaxDistance=\"4\">" + string.Format(perform, 11, 0.5, "push")
            + string.Format(perform, 12, 0.25, "") + "<MoveJumpInfo Type=\"1\" PerformIdx=\"1\" /></Skill></Skills>");
        File.WriteAllText(Path.Combine(dir, "Configs/SkillData_2.xml"), "<Skills><Skill ID=\"102\" Type=\"3\" Name=\"Heal\">"
            + string.Format(perform, 11, 0.5, "") + "</Skill></Skills>");
        File.WriteAllText(Path.Combine(dir, "Configs/SkillGfxData.xml"), "<Gfx><SkillGfx ID=\"9\" FilePath=\"fx/slash\" Pos_y=\"1.5\" AsChild=\"true\" /></Gfx>");
        File.WriteAllText(Path.Combine(dir, "Configs/SubObjectSkillData_1.xml"), "<Sub><SubObject ID=\"7\"><Perform ID=\"71\" GfxID=\"9\" /></SubObject></Sub>");
        string previewDir = AFileWrapper.PreviewDir;
        AFileWrapper.PreviewDir = dir;
        try
        {
            using (GameLua lua = new GameLua())
            {
                object[] r = lua.Run(@"
                    skills = ECSkillManager.Create()
                    local ok = skills:Init()
                    local s = skills:GetSkill(101)
                    return ok, skills, s, s.Name, s.PerformCount, s.TTL, s.CanPushMove, s:GetPerform(1).AnmName, skills:GetSkill(102).PerformCount,
                        skills:HasSkillGfx(9), skills:GetSkill(103) == nil, s:HasMoveJumpInfo(1)");
                Assert.Equal(new object[] { true, "Slash", 2.0, 0.75, true, "attack12", 1.0, true, true, true }, new object[] { r[0], r[3], r[4], r[5], r[6], r[7], r[8], r[9], r[10], r[11] });
                ECSkill skill = (ECSkill)r[2];
                Assert.Same(((ECSkillManager)r[1]).PerformMap[11], skill.PerformList[0]);
                Assert.Equal(new[] { "push" }, skill.ForceParams.ToArray());
                Assert.Equal(1.5f, ((ECSkillManager)r[1]).GetSkillGfx(9).Pos.y);

                File.WriteAllText(Path.Combine(dir, "Configs/SkillData_2.xml"), "<Skills><Skill ID=\"102\"></Skills>");
                r = lua.Run("local ok, e = pcall(skills.Init, skills); return ok, e, skills:GetSkill(101) ~= nil");
                Assert.Equal(false, r[0]);
                Assert.Contains("Skill", (string)r[1]);
                Assert.Equal(true, r[2]);
            }
        }
        finally
        {
            AFileWrapper.PreviewDir = previewDir;
            Directory.Delete(dir, true);
        }
    }
}
