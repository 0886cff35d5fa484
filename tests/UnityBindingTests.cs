using UnityEngine;
using Xunit;

public class UnityBindingTests
{
    // a scene built from Lua (parent, move, a collider the ray finds), a turned object moved along its own axes,
    // then a call on a destroyed object
    [Fact]
    public void LuaBuildsASceneAndIsStoppedOnADestroyedObject()
    {
        using (GameLua lua = new GameLua())
        {
            object[] r = lua.Run(@"
                root = GameObject.GameObject('root')
                child = GameObject.GameObject('child')
                child.parent = root
                root.transform.position = Vector3.New(10, 0, 0)
                child.localPosition = Vector3.New(0, 0, 5)
                local box = child:AddComponent('BoxCollider')
                box.size = Vector3.New(2, 2, 2)
                box.isTrigger = true
                local hit, info = Physics.RayCastByVec(Vector3.New(10, 0, -10), Vector3.New(0, 0, 1), 100, -1)
                local p = child.transform.position
                return root.childCount, p.x, p.z, child.parent.name, box.gameObject.name, child:GetComponent('BoxCollider'), hit, info.distance");
            GameObject child = GameObject.Find("child");
            Assert.Equal(new object[] { 1.0, 10.0, 5.0, "root", "child", child.GetComponent<BoxCollider>(), true, 14.0 }, r);
            Assert.True(child.GetComponent<BoxCollider>().isTrigger);
            Assert.Equal(new Vector3(10, 0, 5), child.transform.position);

            r = lua.Run(@"
                local turned = GameObject.GameObject('turned')
                turned.localEulerAngles = Vector3.New(0, 90, 0)
                turned:Translate(Vector3.New(0, 0, 1))
                turned.transform:Translate(Vector3.New(0, 0, 1))
                local p = turned.transform.position
                return p.x, p.z");
            Assert.Equal(2.0, (double)r[0], 3);
            Assert.Equal(0.0, (double)r[1], 3);

            lua.Run("Object.Destroy(child)");
            FrameDriver.Step();
            r = lua.Run(@"
                local ok, err = pcall(function() return child.transform end)
                return ok, err, root.transform.childCount");
            Assert.Equal(false, r[0]);
            Assert.Contains("nullobj call", (string)r[1]);
            Assert.Equal(0.0, r[2]);
            Assert.True(child == null);
        }
    }

    // a rotation made by Quaternion.Euler turns a transform and a vector, a collider's bounds grow, a color
    // and a rect go on a camera; a nil multiplied by a quaternion is refused
    [Fact]
    public void LuaComputesWithValueTypesAndRefusesANilOperand()
    {
        using (GameLua lua = new GameLua())
        {
            object[] r = lua.Run(@"
                local go = GameObject.GameObject('v')
                local q = Quaternion.Euler(Vector3.New(0, 90, 0))
                go.transform.rotation = q * Quaternion.identity
                local f = q * Vector3.New(0, 0, 1)
                local box = go:AddComponent('BoxCollider')
                box.size = Vector3.New(2, 4, 2)
                local b = box.bounds
                b:Encapsulate(Vector3.New(5, 0, 0))
                local c = Color.Color(1, 0.5, 0)
                c.a = 0.25
                local cam = go:AddComponent('Camera')
                cam.backgroundColor = c
                cam.rect = Rect.New(0, 0.5, 0.5, 0.5)
                local ok, err = pcall(function() return q * nil end)
                local rect = cam.rect
                return math.floor(f.x + 0.5), b.max.x, b.size.y, b:Contains(Vector3.New(4, 1.5, 0)), rect.y + rect.width, ok, err");
            Assert.Equal(new object[] { 1.0, 5.0, 4.0, true, 1.0, false }, r[..6]);
            Assert.Contains("must be Quaternion or table", (string)r[6]);
            Transform t = GameObject.Find("v").transform;
            Assert.True(Vector3.Distance(new Vector3(1, 0, 0), t.forward) < 1e-5f);
            Camera cam = t.GetComponent<Camera>();
            Assert.Equal(new Color(1, 0.5f, 0, 0.25f), cam.backgroundColor);
            Assert.Equal(new Rect(0, 0.5f, 0.5f, 0.5f), cam.rect);
        }
    }

    // a camera renders into a texture; a mesh in a skinned renderer with a material and a line renderer;
    // the fog of the render settings; a released texture no longer answers
    [Fact]
    public void LuaSetsUpRenderingAndIsStoppedOnADestroyedTexture()
    {
        float fog = RenderSettings.fogDensity;
        try
        {
            using (GameLua lua = new GameLua())
            {
                object[] r = lua.Run(@"
                    local cam = GameObject.GameObject('cam'):AddComponent('Camera')
                    local rt = RenderTexture.RenderTexture(256, 128, 16)
                    cam.targetTexture = rt
                    local shape = GameObject.GameObject('shape')
                    shape.transform.position = Vector3.New(0, 0, 10)
                    local mesh = Mesh.Mesh()
                    mesh.vertices = { Vector3.New(-1, 0, 0), Vector3.New(1, 0, 0), Vector3.New(0, 4, 0) }
                    mesh.triangles = { 0, 1, 2 }
                    mesh:SetTriangles({ 2, 1, 0 }, 1)
                    mesh:RecalculateBounds()
                    local skin = shape:AddComponent('SkinnedMeshRenderer')
                    skin.sharedMesh = mesh
                    local mat = Material.Material(Shader.Find('Unlit/Texture'))
                    mat.mainTexture = rt
                    mat:SetColor('_Color', Color.red)
                    skin.sharedMaterial = mat
                    local line = shape:AddComponent('LineRenderer')
                    line:SetVertexCount(2)
                    line:SetPosition(1, Vector3.New(3, 4, 5))
                    line.enabled = false
                    RenderSettings.fogDensity = 0.5
                    Object.DestroyImmediate(rt)
                    local ok, err = pcall(function() return rt.width end)
                    return skin.bounds.size.y, skin.isVisible, mesh.vertexCount, skin.sharedMaterial.shader.name, ok, err, cam.fieldOfView,
                        mesh.subMeshCount, mesh:GetTriangles(1)[1]");
                Assert.Equal(new object[] { 4.0, true, 3.0, "Unlit/Texture", false }, r[..5]);
                Assert.Contains("nullobj call", (string)r[5]);
                Assert.Equal(new object[] { 60.0, 2.0, 2.0 }, r[6..]);
                GameObject shape = GameObject.Find("shape");
                Material mat = shape.GetComponent<SkinnedMeshRenderer>().sharedMaterial;
                Assert.Equal(Color.red, mat.GetColor("_Color"));
                Assert.Same(GameObject.Find("cam").GetComponent<Camera>().targetTexture, mat.mainTexture);
                LineRenderer line = shape.GetComponent<LineRenderer>();
                Assert.Equal(new Vector3(3, 4, 5), line.GetPosition(1));
                Assert.False(line.enabled);
                Assert.Equal(0.5f, RenderSettings.fogDensity);
            }
        }
        finally
        {
            RenderSettings.fogDensity = fog;
        }
    }

    // a clip cut from frames with an event plays through ActiveAnimation at double speed; the event reaches
    // the Lua table given to AnimEvent; an Animator keeps its parameters; a nil message table is refused
    [Fact]
    public void LuaPlaysAnAnimationWhoseEventReachesLua()
    {
        using (GameLua lua = new GameLua())
        {
            object[] r = lua.Run(@"
                local go = GameObject.GameObject('hero')
                anim = go:AddComponent('Animation')
                local clip = AnimationClip.AnimationClip()
                local ev = AnimationEvent.AnimationEvent()
                ev.functionName = 'Event_Common'
                ev.stringParameter = 'hit'
                ev.time = 0.1
                clip:AddEvent(ev)
                anim:AddClip_3(clip, 'attack', 0, 30)
                hits = {}
                local handler = go:AddComponent('AnimEvent')
                local ok, err = pcall(function() handler:SetMsgTable(nil, hits) end)
                handler:SetMsgTable({ Event_Common = function(self, p) table.insert(self, p) end }, hits)
                local animator = go:AddComponent('Animator')
                animator:SetFloat('speed', 1.5)
                animator:SetTrigger('attack')
                active = ActiveAnimation.Play(anim, 'attack', 1)
                local state = anim:State('attack')
                state.speed = 2
                return ok, err, active.isPlaying, anim:IsPlaying('attack'), state.length, animator:GetFloat('speed')");
            Assert.Equal(false, r[0]);
            Assert.Contains("SetMsgTable #2 must be a table", (string)r[1]);
            Assert.Equal(new object[] { true, true, 0.5, 1.5 }, r[2..]);
            GameObject hero = GameObject.Find("hero");
            Assert.True(hero.GetComponent<Animator>().GetBool("attack"));

            for (int i = 0; i < 10; ++i)
                FrameDriver.Step();
            r = lua.Run("return #hits, hits[1], anim.isPlaying, active.isPlaying, active.enabled");
            Assert.Equal(new object[] { 1.0, "hit", false, false, false }, r);
            Assert.False(hero.GetComponent<Animation>()["attack"].enabled);
        }
    }
}
