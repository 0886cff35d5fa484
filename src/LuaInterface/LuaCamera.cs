/*
 * Exposes UnityEngine.Camera to Lua as static C callbacks that share one stack protocol. Slot 1
 * holds the camera handle, which Funcs.GetObj resolves and which raises a Lua error when it is not
 * a Camera; later slots hold arguments, and the returned int tells Lua how many results were
 * pushed. Getters push one converted value, setters read slot 2 and push nothing, and method
 * wrappers convert vectors, rects and matrices through LuaStatic helpers. Register gathers every
 * callback into a function table published as global mtCamera, plus a proxy mtpCamera whose
 * __index points at it. SetMtLink must run after Register, and after mtpBehaviour exists, to chain
 * mtCamera onto it and to publish the global Camera table built by the Lua function createcstable.
 */
using UnityEngine;
namespace LuaInterface
{
    /// <summary>
    /// Holds no instance state: every callback is static and works only on the Lua state passed to
    /// it, so the public constructor yields an empty object.
    /// </summary>
    public class LuaCamera
    {
        public LuaCamera() { }
        /// <summary>
        /// Refers to the same dictionary instance as LuaStatic.objs, since Dictionary is a
        /// reference type, so any change made through LuaStatic.objs is visible here; get_isnil
        /// looks up userdata addresses in it.
        /// </summary>
        public static readonly System.Collections.Generic.Dictionary<long, object> objs = LuaStatic.objs;
        /// <summary>
        /// MonoPInvokeCallback lets native code call this static method under AOT compilation such
        /// as IL2CPP, where Lua reaches it through the delegate created in Register; every callback
        /// must stay static and match the LuaCSFunction signature.
        /// </summary>
        [MonoPInvokeCallback(typeof(LuaCSFunction))]
        public static int get_allCameras(System.IntPtr L)
        {
            // n is the 1-based Lua array index, incremented before use, so the first camera lands
            // at key 1 as Lua's length operator and ipairs expect.
            int n = 0;
            
            
            // The result table is created first and stays just below each element while the loop
            // runs, which the -3 index in lua_settable relies on.
            LuaDLL.lua_newtable(L);
            // Camera.allCameras is read once at call time, so the Lua table is a snapshot; with no
            // enabled camera the loop is skipped and an empty table is returned.
            foreach (var obj in UnityEngine.Camera.allCameras)
            {
                // A null entry still goes through the helper and still advances n, so the cameras
                // after it keep their position-based indices.
                if (obj == null)
                {
                    LuaStatic.addGameObject2Lua(L, null, string.Empty);
                }
                else
                {
                    LuaStatic.addGameObject2Lua(L, obj, "Camera");
                }
                n += 1;
                // Stack trace for the second camera: [table, cam2] → push 2 gives [table, cam2, 2]
                // → lua_insert gives [table, 2, cam2] → lua_settable stores table[2] = cam2 and
                // pops both, leaving only the table for the single result.
                LuaDLL.lua_pushnumber(L, n);
                LuaDLL.lua_insert(L, -2);
                LuaDLL.lua_settable(L, -3);
            }
            return 1;
        }
        [MonoPInvokeCallback(typeof(LuaCSFunction))]
        public static int get_current(System.IntPtr L)
        {
            
            // Camera.current only refers to a camera while Unity is rendering with it, so outside
            // render callbacks this getter usually takes the null branch.
            if (UnityEngine.Camera.current == null)
            {
                LuaStatic.addGameObject2Lua(L, null, string.Empty);
            }
            else
            {
                LuaStatic.addGameObject2Lua(L, UnityEngine.Camera.current, "Camera");
            }
            return 1;
        }
        [MonoPInvokeCallback(typeof(LuaCSFunction))]
        public static int get_main(System.IntPtr L)
        {
            
            // Camera.main is read twice, once for the test and once for the push; Unity's
            // overloaded == also counts a destroyed camera as null, which sends that case down the
            // first branch.
            if (UnityEngine.Camera.main == null)
            {
                LuaStatic.addGameObject2Lua(L, null, string.Empty);
            }
            else
            {
                LuaStatic.addGameObject2Lua(L, UnityEngine.Camera.main, "Camera");
            }
            return 1;
        }
        [MonoPInvokeCallback(typeof(LuaCSFunction))]
        public static int get_actualRenderingPath(System.IntPtr L)
        {
            // The as cast turns any slot-1 value that Funcs.GetObj does not resolve to a Camera,
            // including nil or a different component, into null instead of throwing.
            UnityEngine.Camera o = Funcs.GetObj(L, 1) as UnityEngine.Camera;
            // Because o is typed as Camera, this test uses Unity's overloaded ==, so a destroyed
            // Camera fails it just like a missing or non-Camera value.
            if (o == null)
            {
                // Every accessor below repeats this guard. In standard Lua, lua_error does not
                // return, so the return 1 after it only completes the method for the C# compiler.
                LuaStatic.traceback(L, "nullobj call");
                LuaDLL.lua_error(L);
                return 1;
            }
            
            // Enums cross to Lua as their underlying integers. actualRenderingPath has no setter
            // because Unity reports it read-only: it is the path actually used, which can differ
            // from the requested renderingPath.
            LuaDLL.lua_pushinteger(L, (int)o.actualRenderingPath);
            return 1;
        }
        [MonoPInvokeCallback(typeof(LuaCSFunction))]
        public static int get_aspect(System.IntPtr L)
        {
            UnityEngine.Camera o = Funcs.GetObj(L, 1) as UnityEngine.Camera;
            if (o == null)
            {
                LuaStatic.traceback(L, "nullobj call");
                LuaDLL.lua_error(L);
                return 1;
            }
            
            // aspect is width divided by height, so a full-screen 1920x1080 camera reports about
            // 1.778; the float widens to a Lua double without loss.
            LuaDLL.lua_pushnumber(L, o.aspect);
            return 1;
        }
		
        [MonoPInvokeCallback(typeof(LuaCSFunction))]
        public static int set_aspect(System.IntPtr L)
        {
            UnityEngine.Camera o = Funcs.GetObj(L, 1) as UnityEngine.Camera;
            if (o == null)
            {
                LuaStatic.traceback(L, "nullobj call");
                LuaDLL.lua_error(L);
                return 1;
            }
            // lua_tonumber gives 0 for a value it cannot convert, so a missing or non-numeric
            // argument writes aspect = 0 rather than raising an error; ResetAspect returns aspect
            // to the screen's ratio.
            o.aspect = (float)LuaDLL.lua_tonumber(L, 2);
            return 0;
        }
		
        [MonoPInvokeCallback(typeof(LuaCSFunction))]
        public static int get_backgroundColor(System.IntPtr L)
        {
            UnityEngine.Camera o = Funcs.GetObj(L, 1) as UnityEngine.Camera;
            if (o == null)
            {
                LuaStatic.traceback(L, "nullobj call");
                LuaDLL.lua_error(L);
                return 1;
            }
            
            // Color is a struct, so the helper receives a boxed copy; changing what Lua receives
            // cannot reach the camera until it is passed back through set_backgroundColor.
            LuaStatic.addGameObject2Lua(L, o.backgroundColor, "Color");
            return 1;
        }
		
        [MonoPInvokeCallback(typeof(LuaCSFunction))]
        public static int set_backgroundColor(System.IntPtr L)
        {
            UnityEngine.Camera o = Funcs.GetObj(L, 1) as UnityEngine.Camera;
            if (o == null)
            {
                LuaStatic.traceback(L, "nullobj call");
                LuaDLL.lua_error(L);
                return 1;
            }
            // A nil argument is not ignored: it assigns default(Color), which is (0, 0, 0, 0),
            // fully transparent black.
            if (!LuaDLL.lua_isnil(L, 2))
            {
                // The explicit cast unboxes slot 2, so Funcs.GetObj must return a boxed
                // UnityEngine.Color; any other object type throws InvalidCastException instead of
                // the nullobj Lua error.
                o.backgroundColor = (UnityEngine.Color)Funcs.GetObj(L, 2);
            }
            else
            {
                o.backgroundColor = new UnityEngine.Color();
            }
            return 0;
        }
        [MonoPInvokeCallback(typeof(LuaCSFunction))]
        public static int get_cameraToWorldMatrix(System.IntPtr L)
        {
            UnityEngine.Camera o = Funcs.GetObj(L, 1) as UnityEngine.Camera;
            if (o == null)
            {
                LuaStatic.traceback(L, "nullobj call");
                LuaDLL.lua_error(L);
                return 1;
            }
            
            // cameraToWorldMatrix has no setter here because Unity makes it read-only; the boxed
            // snapshot is tagged with the type name Matrix4x4.
            LuaStatic.addGameObject2Lua(L, o.cameraToWorldMatrix, "Matrix4x4");
            return 1;
        }
        [MonoPInvokeCallback(typeof(LuaCSFunction))]
        public static int get_clearFlags(System.IntPtr L)
        {
            UnityEngine.Camera o = Funcs.GetObj(L, 1) as UnityEngine.Camera;
            if (o == null)
            {
                LuaStatic.traceback(L, "nullobj call");
                LuaDLL.lua_error(L);
                return 1;
            }
            
            // clearFlags follows the same enum-as-integer rule as actualRenderingPath.
            LuaDLL.lua_pushinteger(L, (int)o.clearFlags);
            return 1;
        }
		
        [MonoPInvokeCallback(typeof(LuaCSFunction))]
        public static int set_clearFlags(System.IntPtr L)
        {
            UnityEngine.Camera o = Funcs.GetObj(L, 1) as UnityEngine.Camera;
            if (o == null)
            {
                LuaStatic.traceback(L, "nullobj call");
                LuaDLL.lua_error(L);
                return 1;
            }
            // The integer is cast to CameraClearFlags without a range check; C# allows enum values
            // with no named member, so any integer Lua sends is stored as is, and nil or a
            // non-number becomes 0.
            o.clearFlags = (UnityEngine.CameraClearFlags)LuaDLL.lua_tointeger(L, 2);
            return 0;
        }
		
        [MonoPInvokeCallback(typeof(LuaCSFunction))]
        public static int get_cullingMask(System.IntPtr L)
        {
            UnityEngine.Camera o = Funcs.GetObj(L, 1) as UnityEngine.Camera;
            if (o == null)
            {
                LuaStatic.traceback(L, "nullobj call");
                LuaDLL.lua_error(L);
                return 1;
            }
            
            // cullingMask holds one bit per layer: a camera that draws only layers 0 and 8 reports
            // 1 + 256 = 257, and -1 means all 32 bits are set.
            LuaDLL.lua_pushinteger(L, o.cullingMask);
            return 1;
        }
		
        [MonoPInvokeCallback(typeof(LuaCSFunction))]
        public static int set_cullingMask(System.IntPtr L)
        {
            UnityEngine.Camera o = Funcs.GetObj(L, 1) as UnityEngine.Camera;
            if (o == null)
            {
                LuaStatic.traceback(L, "nullobj call");
                LuaDLL.lua_error(L);
                return 1;
            }
            // The whole mask is replaced in one assignment; to add one layer, a script reads the
            // mask, ORs in the bit and writes the result back.
            o.cullingMask = LuaDLL.lua_tointeger(L, 2);
            return 0;
        }
		
        [MonoPInvokeCallback(typeof(LuaCSFunction))]
        public static int get_depth(System.IntPtr L)
        {
            UnityEngine.Camera o = Funcs.GetObj(L, 1) as UnityEngine.Camera;
            if (o == null)
            {
                LuaStatic.traceback(L, "nullobj call");
                LuaDLL.lua_error(L);
                return 1;
            }
            
            // depth orders cameras: lower values render first, so a camera at depth 1 draws over
            // one at depth 0.
            LuaDLL.lua_pushnumber(L, o.depth);
            return 1;
        }
		
        [MonoPInvokeCallback(typeof(LuaCSFunction))]
        public static int set_depth(System.IntPtr L)
        {
            UnityEngine.Camera o = Funcs.GetObj(L, 1) as UnityEngine.Camera;
            if (o == null)
            {
                LuaStatic.traceback(L, "nullobj call");
                LuaDLL.lua_error(L);
                return 1;
            }
            // A missing argument writes depth 0, which can silently change the draw order among
            // cameras.
            o.depth = (float)LuaDLL.lua_tonumber(L, 2);
            return 0;
        }
		
        [MonoPInvokeCallback(typeof(LuaCSFunction))]
        public static int get_depthTextureMode(System.IntPtr L)
        {
            UnityEngine.Camera o = Funcs.GetObj(L, 1) as UnityEngine.Camera;
            if (o == null)
            {
                LuaStatic.traceback(L, "nullobj call");
                LuaDLL.lua_error(L);
                return 1;
            }
            
            // DepthTextureMode is a flags enum, so the integer can carry several flags ORed
            // together and passes through unchanged in both directions.
            LuaDLL.lua_pushinteger(L, (int)o.depthTextureMode);
            return 1;
        }
		
        [MonoPInvokeCallback(typeof(LuaCSFunction))]
        public static int set_depthTextureMode(System.IntPtr L)
        {
            UnityEngine.Camera o = Funcs.GetObj(L, 1) as UnityEngine.Camera;
            if (o == null)
            {
                LuaStatic.traceback(L, "nullobj call");
                LuaDLL.lua_error(L);
                return 1;
            }
            // Same unchecked cast as clearFlags; combined flag values survive because the cast
            // keeps every bit.
            o.depthTextureMode = (UnityEngine.DepthTextureMode)LuaDLL.lua_tointeger(L, 2);
            return 0;
        }
		
        [MonoPInvokeCallback(typeof(LuaCSFunction))]
        public static int get_eventMask(System.IntPtr L)
        {
            UnityEngine.Camera o = Funcs.GetObj(L, 1) as UnityEngine.Camera;
            if (o == null)
            {
                LuaStatic.traceback(L, "nullobj call");
                LuaDLL.lua_error(L);
                return 1;
            }
            
            // eventMask uses the same one-bit-per-layer layout as cullingMask and selects which
            // layers can trigger events through this camera.
            LuaDLL.lua_pushinteger(L, o.eventMask);
            return 1;
        }
		
        [MonoPInvokeCallback(typeof(LuaCSFunction))]
        public static int set_eventMask(System.IntPtr L)
        {
            UnityEngine.Camera o = Funcs.GetObj(L, 1) as UnityEngine.Camera;
            if (o == null)
            {
                LuaStatic.traceback(L, "nullobj call");
                LuaDLL.lua_error(L);
                return 1;
            }
            // As with cullingMask, the mask is replaced whole; nil or a non-number clears every
            // bit.
            o.eventMask = LuaDLL.lua_tointeger(L, 2);
            return 0;
        }
		
        [MonoPInvokeCallback(typeof(LuaCSFunction))]
        public static int get_farClipPlane(System.IntPtr L)
        {
            UnityEngine.Camera o = Funcs.GetObj(L, 1) as UnityEngine.Camera;
            if (o == null)
            {
                LuaStatic.traceback(L, "nullobj call");
                LuaDLL.lua_error(L);
                return 1;
            }
            
            // Clip distances are floats in world units measured from the camera along its view
            // direction.
            LuaDLL.lua_pushnumber(L, o.farClipPlane);
            return 1;
        }
		
        [MonoPInvokeCallback(typeof(LuaCSFunction))]
        public static int set_farClipPlane(System.IntPtr L)
        {
            UnityEngine.Camera o = Funcs.GetObj(L, 1) as UnityEngine.Camera;
            if (o == null)
            {
                LuaStatic.traceback(L, "nullobj call");
                LuaDLL.lua_error(L);
                return 1;
            }
            // Nothing here checks that nearClipPlane stays below farClipPlane, so Lua can write
            // any pair, one value per call.
            o.farClipPlane = (float)LuaDLL.lua_tonumber(L, 2);
            return 0;
        }
		
        [MonoPInvokeCallback(typeof(LuaCSFunction))]
        public static int get_fieldOfView(System.IntPtr L)
        {
            UnityEngine.Camera o = Funcs.GetObj(L, 1) as UnityEngine.Camera;
            if (o == null)
            {
                LuaStatic.traceback(L, "nullobj call");
                LuaDLL.lua_error(L);
                return 1;
            }
            
            // fieldOfView is the vertical view angle in degrees and only shapes perspective
            // cameras; a value of 60 gives a 60 degree vertical view.
            LuaDLL.lua_pushnumber(L, o.fieldOfView);
            return 1;
        }
		
        [MonoPInvokeCallback(typeof(LuaCSFunction))]
        public static int set_fieldOfView(System.IntPtr L)
        {
            UnityEngine.Camera o = Funcs.GetObj(L, 1) as UnityEngine.Camera;
            if (o == null)
            {
                LuaStatic.traceback(L, "nullobj call");
                LuaDLL.lua_error(L);
                return 1;
            }
            // Writing fieldOfView has no visible effect while a custom projection matrix set
            // through set_projectionMatrix is in force.
            o.fieldOfView = (float)LuaDLL.lua_tonumber(L, 2);
            return 0;
        }
		
        [MonoPInvokeCallback(typeof(LuaCSFunction))]
        public static int get_hdr(System.IntPtr L)
        {
            UnityEngine.Camera o = Funcs.GetObj(L, 1) as UnityEngine.Camera;
            if (o == null)
            {
                LuaStatic.traceback(L, "nullobj call");
                LuaDLL.lua_error(L);
                return 1;
            }
            
            // The C# bool maps directly onto a Lua boolean.
            LuaDLL.lua_pushboolean(L, o.hdr);
            return 1;
        }
		
        [MonoPInvokeCallback(typeof(LuaCSFunction))]
        public static int set_hdr(System.IntPtr L)
        {
            UnityEngine.Camera o = Funcs.GetObj(L, 1) as UnityEngine.Camera;
            if (o == null)
            {
                LuaStatic.traceback(L, "nullobj call");
                LuaDLL.lua_error(L);
                return 1;
            }
            // lua_toboolean follows Lua truthiness: only nil and false give false, so a script
            // passing the number 0 turns hdr on.
            o.hdr = LuaDLL.lua_toboolean(L, 2);
            return 0;
        }
		
        [MonoPInvokeCallback(typeof(LuaCSFunction))]
        public static int get_layerCullDistances(System.IntPtr L)
        {
            UnityEngine.Camera o = Funcs.GetObj(L, 1) as UnityEngine.Camera;
            if (o == null)
            {
                LuaStatic.traceback(L, "nullobj call");
                LuaDLL.lua_error(L);
                return 1;
            }
            
            // The float array is copied into a fresh 1-based Lua table; editing that table later
            // does not touch the camera, which changes only through set_layerCullDistances.
            int n = 0;
            LuaDLL.lua_newtable(L);
            // Unity keeps one distance per layer, 32 in all, where 0 means the layer uses
            // farClipPlane; a camera left at defaults yields a table of 32 zeros.
            foreach (var obj in o.layerCullDistances)
            {
                float tmpobj = obj;
                LuaDLL.lua_pushnumber(L, tmpobj);
                n += 1;
                // Same key/value shuffle as get_allCameras: the index is pushed after the value
                // and moved below it, so lua_settable(L, -3) stores table[n] = distance.
                LuaDLL.lua_pushnumber(L, n);
                LuaDLL.lua_insert(L, -2);
                LuaDLL.lua_settable(L, -3);
            }
            return 1;
        }
		
        [MonoPInvokeCallback(typeof(LuaCSFunction))]
        public static int set_layerCullDistances(System.IntPtr L)
        {
            UnityEngine.Camera o = Funcs.GetObj(L, 1) as UnityEngine.Camera;
            if (o == null)
            {
                LuaStatic.traceback(L, "nullobj call");
                LuaDLL.lua_error(L);
                return 1;
            }
            // Values are gathered in a List and turned into an array only at the end, so the
            // camera receives one assignment however long the table is.
            System.Collections.Generic.List<float> tmpobj = new System.Collections.Generic.List<float>();
            // lua_objlen returns the table's border length: {100, 200, 0} gives 3, while an empty
            // table or a non-table value gives 0 and assigns an empty array.
            int len = LuaDLL.lua_objlen(L, 2);
            for (int i = 0; i < len; i++)
            {
                float tmpitem = 0;
                // Index -2 is the slot just under the key being pushed, which is slot 2 only when
                // the table is the top of the stack, so this reads the table only when the setter
                // gets exactly two values, the camera and the table.
                LuaDLL.lua_pushinteger(L, i + 1);
                LuaDLL.lua_gettable(L, -2);
                // Entries that are not numbers become 0, and each looked-up value is popped so the
                // stack returns to its starting height before the next pass.
                tmpitem = (float)LuaDLL.lua_tonumber(L, -1);
                LuaDLL.lua_pop(L, 1);
                tmpobj.Add(tmpitem);
            }
            o.layerCullDistances = tmpobj.ToArray();
            return 0;
        }
		
        [MonoPInvokeCallback(typeof(LuaCSFunction))]
        public static int get_layerCullSpherical(System.IntPtr L)
        {
            UnityEngine.Camera o = Funcs.GetObj(L, 1) as UnityEngine.Camera;
            if (o == null)
            {
                LuaStatic.traceback(L, "nullobj call");
                LuaDLL.lua_error(L);
                return 1;
            }
            
            // layerCullSpherical switches per-layer culling from distance along the view direction
            // to straight-line distance from the camera.
            LuaDLL.lua_pushboolean(L, o.layerCullSpherical);
            return 1;
        }
		
        [MonoPInvokeCallback(typeof(LuaCSFunction))]
        public static int set_layerCullSpherical(System.IntPtr L)
        {
            UnityEngine.Camera o = Funcs.GetObj(L, 1) as UnityEngine.Camera;
            if (o == null)
            {
                LuaStatic.traceback(L, "nullobj call");
                LuaDLL.lua_error(L);
                return 1;
            }
            // Same truthiness rule as set_hdr: any value other than nil or false enables spherical
            // culling.
            o.layerCullSpherical = LuaDLL.lua_toboolean(L, 2);
            return 0;
        }
		
        [MonoPInvokeCallback(typeof(LuaCSFunction))]
        public static int get_nearClipPlane(System.IntPtr L)
        {
            UnityEngine.Camera o = Funcs.GetObj(L, 1) as UnityEngine.Camera;
            if (o == null)
            {
                LuaStatic.traceback(L, "nullobj call");
                LuaDLL.lua_error(L);
                return 1;
            }
            
            // Values near zero here reduce depth precision for everything the camera draws.
            LuaDLL.lua_pushnumber(L, o.nearClipPlane);
            return 1;
        }
		
        [MonoPInvokeCallback(typeof(LuaCSFunction))]
        public static int set_nearClipPlane(System.IntPtr L)
        {
            UnityEngine.Camera o = Funcs.GetObj(L, 1) as UnityEngine.Camera;
            if (o == null)
            {
                LuaStatic.traceback(L, "nullobj call");
                LuaDLL.lua_error(L);
                return 1;
            }
            // A missing argument writes 0 through lua_tonumber rather than keeping the current
            // value.
            o.nearClipPlane = (float)LuaDLL.lua_tonumber(L, 2);
            return 0;
        }
		
        [MonoPInvokeCallback(typeof(LuaCSFunction))]
        public static int get_orthographic(System.IntPtr L)
        {
            UnityEngine.Camera o = Funcs.GetObj(L, 1) as UnityEngine.Camera;
            if (o == null)
            {
                LuaStatic.traceback(L, "nullobj call");
                LuaDLL.lua_error(L);
                return 1;
            }
            
            // The flag decides which size property matters: orthographicSize when true,
            // fieldOfView when false.
            LuaDLL.lua_pushboolean(L, o.orthographic);
            return 1;
        }
		
        [MonoPInvokeCallback(typeof(LuaCSFunction))]
        public static int set_orthographic(System.IntPtr L)
        {
            UnityEngine.Camera o = Funcs.GetObj(L, 1) as UnityEngine.Camera;
            if (o == null)
            {
                LuaStatic.traceback(L, "nullobj call");
                LuaDLL.lua_error(L);
                return 1;
            }
            // Switching mode takes effect through the camera's projection unless a custom
            // projection matrix is in force.
            o.orthographic = LuaDLL.lua_toboolean(L, 2);
            return 0;
        }
		
        [MonoPInvokeCallback(typeof(LuaCSFunction))]
        public static int get_orthographicSize(System.IntPtr L)
        {
            UnityEngine.Camera o = Funcs.GetObj(L, 1) as UnityEngine.Camera;
            if (o == null)
            {
                LuaStatic.traceback(L, "nullobj call");
                LuaDLL.lua_error(L);
                return 1;
            }
            
            // orthographicSize is half the vertical view height in world units: size 5 shows 10
            // units top to bottom and, on a 16:9 view, about 17.8 units across.
            LuaDLL.lua_pushnumber(L, o.orthographicSize);
            return 1;
        }
		
        [MonoPInvokeCallback(typeof(LuaCSFunction))]
        public static int set_orthographicSize(System.IntPtr L)
        {
            UnityEngine.Camera o = Funcs.GetObj(L, 1) as UnityEngine.Camera;
            if (o == null)
            {
                LuaStatic.traceback(L, "nullobj call");
                LuaDLL.lua_error(L);
                return 1;
            }
            // Only orthographic cameras use this value; on a perspective camera the write is kept
            // but has no visible effect.
            o.orthographicSize = (float)LuaDLL.lua_tonumber(L, 2);
            return 0;
        }
		
        [MonoPInvokeCallback(typeof(LuaCSFunction))]
        public static int get_pixelHeight(System.IntPtr L)
        {
            UnityEngine.Camera o = Funcs.GetObj(L, 1) as UnityEngine.Camera;
            if (o == null)
            {
                LuaStatic.traceback(L, "nullobj call");
                LuaDLL.lua_error(L);
                return 1;
            }
            
            // pixelHeight is an int in Unity but reaches Lua as a number such as 1080; there is no
            // setter because it follows rect and the render target size.
            LuaDLL.lua_pushnumber(L, o.pixelHeight);
            return 1;
        }
        [MonoPInvokeCallback(typeof(LuaCSFunction))]
        public static int get_pixelRect(System.IntPtr L)
        {
            UnityEngine.Camera o = Funcs.GetObj(L, 1) as UnityEngine.Camera;
            if (o == null)
            {
                LuaStatic.traceback(L, "nullobj call");
                LuaDLL.lua_error(L);
                return 1;
            }
            
            // Rects use the dedicated WriteRectToLua helper rather than the boxed-object helper
            // used for Color and Matrix4x4, so the Lua form is whatever that helper writes, and
            // ReadRectFromLua is its counterpart for setters.
            LuaStatic.WriteRectToLua(L, o.pixelRect);
            return 1;
        }
		
        [MonoPInvokeCallback(typeof(LuaCSFunction))]
        public static int set_pixelRect(System.IntPtr L)
        {
            UnityEngine.Camera o = Funcs.GetObj(L, 1) as UnityEngine.Camera;
            if (o == null)
            {
                LuaStatic.traceback(L, "nullobj call");
                LuaDLL.lua_error(L);
                return 1;
            }
            // The default Rect is overwritten at once; the camera gets exactly what
            // ReadRectFromLua returns for slot 2, in pixels.
            UnityEngine.Rect tmpobj = new UnityEngine.Rect();
            tmpobj = LuaStatic.ReadRectFromLua(L, 2);
            o.pixelRect = tmpobj;
            return 0;
        }
        [MonoPInvokeCallback(typeof(LuaCSFunction))]
        public static int get_pixelWidth(System.IntPtr L)
        {
            UnityEngine.Camera o = Funcs.GetObj(L, 1) as UnityEngine.Camera;
            if (o == null)
            {
                LuaStatic.traceback(L, "nullobj call");
                LuaDLL.lua_error(L);
                return 1;
            }
            
            // Width in pixels of the camera's viewport: a rect of (0, 0, 0.5, 1) on a 1920x1080
            // screen gives 960.
            LuaDLL.lua_pushnumber(L, o.pixelWidth);
            return 1;
        }
		
        [MonoPInvokeCallback(typeof(LuaCSFunction))]
        public static int get_projectionMatrix(System.IntPtr L)
        {
            UnityEngine.Camera o = Funcs.GetObj(L, 1) as UnityEngine.Camera;
            if (o == null)
            {
                LuaStatic.traceback(L, "nullobj call");
                LuaDLL.lua_error(L);
                return 1;
            }
            
            // Once a script assigns a projection matrix, Unity stops deriving it from fieldOfView,
            // clip planes and aspect until ResetProjectionMatrix is called.
            LuaStatic.addGameObject2Lua(L, o.projectionMatrix, "Matrix4x4");
            return 1;
        }
		
        [MonoPInvokeCallback(typeof(LuaCSFunction))]
        public static int set_projectionMatrix(System.IntPtr L)
        {
            UnityEngine.Camera o = Funcs.GetObj(L, 1) as UnityEngine.Camera;
            if (o == null)
            {
                LuaStatic.traceback(L, "nullobj call");
                LuaDLL.lua_error(L);
                return 1;
            }
            // Slot 2 must unbox to Matrix4x4 or the explicit cast throws InvalidCastException.
            if (!LuaDLL.lua_isnil(L, 2))
            {
                o.projectionMatrix = (UnityEngine.Matrix4x4)Funcs.GetObj(L, 2);
            }
            else
            {
                // default(Matrix4x4) is all zeros, not the identity, so passing nil does not
                // restore the automatic projection; ResetProjectionMatrix does.
                o.projectionMatrix = new UnityEngine.Matrix4x4();
            }
            return 0;
        }
		
        [MonoPInvokeCallback(typeof(LuaCSFunction))]
        public static int get_rect(System.IntPtr L)
        {
            UnityEngine.Camera o = Funcs.GetObj(L, 1) as UnityEngine.Camera;
            if (o == null)
            {
                LuaStatic.traceback(L, "nullobj call");
                LuaDLL.lua_error(L);
                return 1;
            }
            
            // rect is in viewport units from 0 to 1: (0, 0, 0.5, 1) covers the left half of the
            // screen, which pixelRect reports as (0, 0, 960, 1080) on 1920x1080.
            LuaStatic.WriteRectToLua(L, o.rect);
            return 1;
        }
        [MonoPInvokeCallback(typeof(LuaCSFunction))]
        public static int set_rect(System.IntPtr L)
        {
            UnityEngine.Camera o = Funcs.GetObj(L, 1) as UnityEngine.Camera;
            if (o == null)
            {
                LuaStatic.traceback(L, "nullobj call");
                LuaDLL.lua_error(L);
                return 1;
            }
            UnityEngine.Rect tmpobj = new UnityEngine.Rect();
            // Same read path as set_pixelRect, but the values are fractions of the screen rather
            // than pixels.
            tmpobj = LuaStatic.ReadRectFromLua(L, 2);
            o.rect = tmpobj;
            return 0;
        }
        [MonoPInvokeCallback(typeof(LuaCSFunction))]
        public static int get_renderingPath(System.IntPtr L)
        {
            UnityEngine.Camera o = Funcs.GetObj(L, 1) as UnityEngine.Camera;
            if (o == null)
            {
                LuaStatic.traceback(L, "nullobj call");
                LuaDLL.lua_error(L);
                return 1;
            }
            
            // This is the requested rendering path; the path Unity actually uses may differ and is
            // read through get_actualRenderingPath.
            LuaDLL.lua_pushinteger(L, (int)o.renderingPath);
            return 1;
        }
		
        [MonoPInvokeCallback(typeof(LuaCSFunction))]
        public static int set_renderingPath(System.IntPtr L)
        {
            UnityEngine.Camera o = Funcs.GetObj(L, 1) as UnityEngine.Camera;
            if (o == null)
            {
                LuaStatic.traceback(L, "nullobj call");
                LuaDLL.lua_error(L);
                return 1;
            }
            // Any integer is accepted and cast as is, like the other enum setters.
            o.renderingPath = (UnityEngine.RenderingPath)LuaDLL.lua_tointeger(L, 2);
            return 0;
        }
		
        [MonoPInvokeCallback(typeof(LuaCSFunction))]
        public static int get_stereoConvergence(System.IntPtr L)
        {
            UnityEngine.Camera o = Funcs.GetObj(L, 1) as UnityEngine.Camera;
            if (o == null)
            {
                LuaStatic.traceback(L, "nullobj call");
                LuaDLL.lua_error(L);
                return 1;
            }
            
            // stereoConvergence and stereoSeparation follow the plain float getter and setter
            // pattern; stereoEnabled alone is read-only.
            LuaDLL.lua_pushnumber(L, o.stereoConvergence);
            return 1;
        }
		
        [MonoPInvokeCallback(typeof(LuaCSFunction))]
        public static int set_stereoConvergence(System.IntPtr L)
        {
            UnityEngine.Camera o = Funcs.GetObj(L, 1) as UnityEngine.Camera;
            if (o == null)
            {
                LuaStatic.traceback(L, "nullobj call");
                LuaDLL.lua_error(L);
                return 1;
            }
            // A missing argument writes 0 through lua_tonumber.
            o.stereoConvergence = (float)LuaDLL.lua_tonumber(L, 2);
            return 0;
        }
		
        [MonoPInvokeCallback(typeof(LuaCSFunction))]
        public static int get_stereoEnabled(System.IntPtr L)
        {
            UnityEngine.Camera o = Funcs.GetObj(L, 1) as UnityEngine.Camera;
            if (o == null)
            {
                LuaStatic.traceback(L, "nullobj call");
                LuaDLL.lua_error(L);
                return 1;
            }
            
            LuaDLL.lua_pushboolean(L, o.stereoEnabled);
            return 1;
        }
		
        [MonoPInvokeCallback(typeof(LuaCSFunction))]
        public static int get_stereoSeparation(System.IntPtr L)
        {
            UnityEngine.Camera o = Funcs.GetObj(L, 1) as UnityEngine.Camera;
            if (o == null)
            {
                LuaStatic.traceback(L, "nullobj call");
                LuaDLL.lua_error(L);
                return 1;
            }
            
            LuaDLL.lua_pushnumber(L, o.stereoSeparation);
            return 1;
        }
		
        [MonoPInvokeCallback(typeof(LuaCSFunction))]
        public static int set_stereoSeparation(System.IntPtr L)
        {
            UnityEngine.Camera o = Funcs.GetObj(L, 1) as UnityEngine.Camera;
            if (o == null)
            {
                LuaStatic.traceback(L, "nullobj call");
                LuaDLL.lua_error(L);
                return 1;
            }
            // Same float conversion as set_stereoConvergence.
            o.stereoSeparation = (float)LuaDLL.lua_tonumber(L, 2);
            return 0;
        }
		
        [MonoPInvokeCallback(typeof(LuaCSFunction))]
        public static int get_targetTexture(System.IntPtr L)
        {
            UnityEngine.Camera o = Funcs.GetObj(L, 1) as UnityEngine.Camera;
            if (o == null)
            {
                LuaStatic.traceback(L, "nullobj call");
                LuaDLL.lua_error(L);
                return 1;
            }
            
            // A null targetTexture means the camera renders to the screen; the getter then uses
            // the same null branch as the static camera getters instead of tagging a
            // RenderTexture.
            if (o.targetTexture == null)
            {
                LuaStatic.addGameObject2Lua(L, null, string.Empty);
            }
            else
            {
                LuaStatic.addGameObject2Lua(L, o.targetTexture, "RenderTexture");
            }
            return 1;
        }
		
        [MonoPInvokeCallback(typeof(LuaCSFunction))]
        public static int set_targetTexture(System.IntPtr L)
        {
            UnityEngine.Camera o = Funcs.GetObj(L, 1) as UnityEngine.Camera;
            if (o == null)
            {
                LuaStatic.traceback(L, "nullobj call");
                LuaDLL.lua_error(L);
                return 1;
            }
            // nil clears the target and sends output back to the screen; any other value must be a
            // RenderTexture or the explicit cast throws InvalidCastException.
            if (!LuaDLL.lua_isnil(L, 2))
            {
                o.targetTexture = (UnityEngine.RenderTexture)Funcs.GetObj(L, 2);
            }
            else
            {
                o.targetTexture = null;
            }
            return 0;
        }
		
        [MonoPInvokeCallback(typeof(LuaCSFunction))]
        public static int get_transparencySortMode(System.IntPtr L)
        {
            UnityEngine.Camera o = Funcs.GetObj(L, 1) as UnityEngine.Camera;
            if (o == null)
            {
                LuaStatic.traceback(L, "nullobj call");
                LuaDLL.lua_error(L);
                return 1;
            }
            
            // transparencySortMode follows the same enum-as-integer rule as the other enum
            // getters.
            LuaDLL.lua_pushinteger(L, (int)o.transparencySortMode);
            return 1;
        }
		
        [MonoPInvokeCallback(typeof(LuaCSFunction))]
        public static int set_transparencySortMode(System.IntPtr L)
        {
            UnityEngine.Camera o = Funcs.GetObj(L, 1) as UnityEngine.Camera;
            if (o == null)
            {
                LuaStatic.traceback(L, "nullobj call");
                LuaDLL.lua_error(L);
                return 1;
            }
            // Unchecked cast, as in set_clearFlags.
            o.transparencySortMode = (UnityEngine.TransparencySortMode)LuaDLL.lua_tointeger(L, 2);
            return 0;
        }
		
        [MonoPInvokeCallback(typeof(LuaCSFunction))]
        public static int get_useOcclusionCulling(System.IntPtr L)
        {
            UnityEngine.Camera o = Funcs.GetObj(L, 1) as UnityEngine.Camera;
            if (o == null)
            {
                LuaStatic.traceback(L, "nullobj call");
                LuaDLL.lua_error(L);
                return 1;
            }
            
            LuaDLL.lua_pushboolean(L, o.useOcclusionCulling);
            return 1;
        }
		
        [MonoPInvokeCallback(typeof(LuaCSFunction))]
        public static int set_useOcclusionCulling(System.IntPtr L)
        {
            UnityEngine.Camera o = Funcs.GetObj(L, 1) as UnityEngine.Camera;
            if (o == null)
            {
                LuaStatic.traceback(L, "nullobj call");
                LuaDLL.lua_error(L);
                return 1;
            }
            // Same truthiness rule as set_hdr.
            o.useOcclusionCulling = LuaDLL.lua_toboolean(L, 2);
            return 0;
        }
        [MonoPInvokeCallback(typeof(LuaCSFunction))]
        public static int get_velocity(System.IntPtr L)
        {
            UnityEngine.Camera o = Funcs.GetObj(L, 1) as UnityEngine.Camera;
            if (o == null)
            {
                LuaStatic.traceback(L, "nullobj call");
                LuaDLL.lua_error(L);
                return 1;
            }
            
            // velocity is read-only in Unity, so no setter exists; the Vector3 goes out through
            // WriteVector3ToLua, the helper used by the point conversions below.
            LuaStatic.WriteVector3ToLua(L, o.velocity);
            return 1;
        }
        [MonoPInvokeCallback(typeof(LuaCSFunction))]
        public static int get_worldToCameraMatrix(System.IntPtr L)
        {
            UnityEngine.Camera o = Funcs.GetObj(L, 1) as UnityEngine.Camera;
            if (o == null)
            {
                LuaStatic.traceback(L, "nullobj call");
                LuaDLL.lua_error(L);
                return 1;
            }
            
            // Same boxed snapshot as the projection matrix getter.
            LuaStatic.addGameObject2Lua(L, o.worldToCameraMatrix, "Matrix4x4");
            return 1;
        }
		
        [MonoPInvokeCallback(typeof(LuaCSFunction))]
        public static int set_worldToCameraMatrix(System.IntPtr L)
        {
            UnityEngine.Camera o = Funcs.GetObj(L, 1) as UnityEngine.Camera;
            if (o == null)
            {
                LuaStatic.traceback(L, "nullobj call");
                LuaDLL.lua_error(L);
                return 1;
            }
            // As with the projection matrix, nil writes an all-zero matrix; assigning a real
            // matrix makes Unity stop deriving the view from the camera's Transform until
            // ResetWorldToCameraMatrix is called.
            if (!LuaDLL.lua_isnil(L, 2))
            {
                o.worldToCameraMatrix = (UnityEngine.Matrix4x4)Funcs.GetObj(L, 2);
            }
            else
            {
                o.worldToCameraMatrix = new UnityEngine.Matrix4x4();
            }
            return 0;
        }
        [MonoPInvokeCallback(typeof(LuaCSFunction))]
        public static int CalculateObliqueMatrix(System.IntPtr L)
        {
            UnityEngine.Camera o = Funcs.GetObj(L, 1) as UnityEngine.Camera;
            if (o == null)
            {
                LuaStatic.traceback(L, "nullobj call");
                LuaDLL.lua_error(L);
                return 1;
            }
            
            // Slot 2 carries the clip plane as a Vector4 in camera space; the Vector4 values
            // created first are overwritten by ReadVector4FromLua.
            UnityEngine.Vector4 _clipPlane = new UnityEngine.Vector4();
            UnityEngine.Vector4 _clipPlane_obj = new UnityEngine.Vector4();
            _clipPlane_obj = LuaStatic.ReadVector4FromLua(L, 2);
            _clipPlane = _clipPlane_obj;
            UnityEngine.Matrix4x4 result = o.CalculateObliqueMatrix(_clipPlane);
            // The type name sent with the result defaults to result.GetType().Name, which is
            // Matrix4x4; a third argument accepted by lua_isstring replaces it, and since that
            // test also accepts numbers, passing 3 tags the result as the string 3.
            string resultName = result.GetType().Name;
            if (LuaDLL.lua_isstring(L, 3))
            {
                resultName = LuaDLL.lua_tostring(L, 3);
            }
            LuaStatic.addGameObject2Lua(L, result, resultName);
            return 1;
        }
        [MonoPInvokeCallback(typeof(LuaCSFunction))]
        public static int CopyFrom(System.IntPtr L)
        {
            UnityEngine.Camera o = Funcs.GetObj(L, 1) as UnityEngine.Camera;
            if (o == null)
            {
                LuaStatic.traceback(L, "nullobj call");
                LuaDLL.lua_error(L);
                return 1;
            }
            
            // Unlike slot 1, slot 2 uses a direct cast, so a non-Camera value throws
            // InvalidCastException, while nil passes null straight into Camera.CopyFrom.
            UnityEngine.Camera _other = null;
            if (!LuaDLL.lua_isnil(L, 2))
            {
                _other = (UnityEngine.Camera)Funcs.GetObj(L, 2);
            }
            else
            {
                _other = null;
            }
            // Copies the other camera's settings onto this one; nothing is returned to Lua.
            o.CopyFrom(_other);
            return 0;
        }
        [MonoPInvokeCallback(typeof(LuaCSFunction))]
        public static int Render(System.IntPtr L)
        {
            UnityEngine.Camera o = Funcs.GetObj(L, 1) as UnityEngine.Camera;
            if (o == null)
            {
                LuaStatic.traceback(L, "nullobj call");
                LuaDLL.lua_error(L);
                return 1;
            }
            
            // Renders this camera immediately, outside the usual per-frame order, into
            // targetTexture or the screen as that property says.
            o.Render();
            return 0;
        }
        [MonoPInvokeCallback(typeof(LuaCSFunction))]
        public static int RenderToCubemap(System.IntPtr L)
        {
            UnityEngine.Camera o = Funcs.GetObj(L, 1) as UnityEngine.Camera;
            if (o == null)
            {
                LuaStatic.traceback(L, "nullobj call");
                LuaDLL.lua_error(L);
                return 1;
            }
            
            UnityEngine.Cubemap _cubemap = null;
            if (!LuaDLL.lua_isnil(L, 2))
            {
                // Slot 2 must be a Cubemap or nil; the explicit cast throws for any other object.
                _cubemap = (UnityEngine.Cubemap)Funcs.GetObj(L, 2);
            }
            else
            {
                _cubemap = null;
            }
            // faceMask picks cube faces by bit, one face per bit in bits 0 to 5: 63 renders all
            // six, 1 only the first; a missing argument reads as 0.
            int _faceMask = 0;
            _faceMask = LuaDLL.lua_tointeger(L, 3);
            // Unity's success flag goes back to Lua as a boolean, so scripts can check whether
            // rendering into the cubemap happened.
            bool result = o.RenderToCubemap(_cubemap, _faceMask);
            LuaDLL.lua_pushboolean(L, result);
            return 1;
        }
        [MonoPInvokeCallback(typeof(LuaCSFunction))]
        public static int ResetAspect(System.IntPtr L)
        {
            UnityEngine.Camera o = Funcs.GetObj(L, 1) as UnityEngine.Camera;
            if (o == null)
            {
                LuaStatic.traceback(L, "nullobj call");
                LuaDLL.lua_error(L);
                return 1;
            }
            
            // Undoes set_aspect, so aspect follows the screen again.
            o.ResetAspect();
            return 0;
        }
        [MonoPInvokeCallback(typeof(LuaCSFunction))]
        public static int ResetProjectionMatrix(System.IntPtr L)
        {
            UnityEngine.Camera o = Funcs.GetObj(L, 1) as UnityEngine.Camera;
            if (o == null)
            {
                LuaStatic.traceback(L, "nullobj call");
                LuaDLL.lua_error(L);
                return 1;
            }
            
            // Undoes set_projectionMatrix, putting the projection back under control of
            // fieldOfView, clip planes and aspect.
            o.ResetProjectionMatrix();
            return 0;
        }
        [MonoPInvokeCallback(typeof(LuaCSFunction))]
        public static int ResetReplacementShader(System.IntPtr L)
        {
            UnityEngine.Camera o = Funcs.GetObj(L, 1) as UnityEngine.Camera;
            if (o == null)
            {
                LuaStatic.traceback(L, "nullobj call");
                LuaDLL.lua_error(L);
                return 1;
            }
            
            // Clears any replacement shader on the camera; no setter for one is registered in this
            // table.
            o.ResetReplacementShader();
            return 0;
        }
        [MonoPInvokeCallback(typeof(LuaCSFunction))]
        public static int ResetWorldToCameraMatrix(System.IntPtr L)
        {
            UnityEngine.Camera o = Funcs.GetObj(L, 1) as UnityEngine.Camera;
            if (o == null)
            {
                LuaStatic.traceback(L, "nullobj call");
                LuaDLL.lua_error(L);
                return 1;
            }
            
            // Undoes set_worldToCameraMatrix, so the view follows the camera's Transform again.
            o.ResetWorldToCameraMatrix();
            return 0;
        }
        [MonoPInvokeCallback(typeof(LuaCSFunction))]
        public static int ScreenPointToRay(System.IntPtr L)
        {
            UnityEngine.Camera o = Funcs.GetObj(L, 1) as UnityEngine.Camera;
            if (o == null)
            {
                LuaStatic.traceback(L, "nullobj call");
                LuaDLL.lua_error(L);
                return 1;
            }
            
            UnityEngine.Vector3 _pos = new UnityEngine.Vector3();
            UnityEngine.Vector3 _pos_obj = new UnityEngine.Vector3();
            // Slot 2 is a screen position in pixels with the origin at bottom-left;
            // ScreenPointToRay ignores z. The default vectors created first are overwritten.
            _pos_obj = LuaStatic.ReadVector3FromLua(L, 2);
            _pos = _pos_obj;
            UnityEngine.Ray result = o.ScreenPointToRay(_pos);
            // The Ray goes back as a boxed object named Ray by default, with the same optional
            // slot-3 name override as CalculateObliqueMatrix.
            string resultName = result.GetType().Name;
            if (LuaDLL.lua_isstring(L, 3))
            {
                resultName = LuaDLL.lua_tostring(L, 3);
            }
            LuaStatic.addGameObject2Lua(L, result, resultName);
            return 1;
        }
        [MonoPInvokeCallback(typeof(LuaCSFunction))]
        public static int ScreenToViewportPoint(System.IntPtr L)
        {
            UnityEngine.Camera o = Funcs.GetObj(L, 1) as UnityEngine.Camera;
            if (o == null)
            {
                LuaStatic.traceback(L, "nullobj call");
                LuaDLL.lua_error(L);
                return 1;
            }
            
            UnityEngine.Vector3 _pos = new UnityEngine.Vector3();
            UnityEngine.Vector3 _pos_obj = new UnityEngine.Vector3();
            _pos_obj = LuaStatic.ReadVector3FromLua(L, 2);
            _pos = _pos_obj;
            // Divides by the camera's pixel size: (480, 270, z) on a 1920x1080 full-screen camera
            // gives (0.25, 0.25, z).
            UnityEngine.Vector3 result = o.ScreenToViewportPoint(_pos);
            LuaStatic.WriteVector3ToLua(L, result);
            return 1;
        }
        [MonoPInvokeCallback(typeof(LuaCSFunction))]
        public static int ScreenToWorldPoint(System.IntPtr L)
        {
            UnityEngine.Camera o = Funcs.GetObj(L, 1) as UnityEngine.Camera;
            if (o == null)
            {
                LuaStatic.traceback(L, "nullobj call");
                LuaDLL.lua_error(L);
                return 1;
            }
            
            UnityEngine.Vector3 _pos = new UnityEngine.Vector3();
            UnityEngine.Vector3 _pos_obj = new UnityEngine.Vector3();
            _pos_obj = LuaStatic.ReadVector3FromLua(L, 2);
            _pos = _pos_obj;
            // z is the distance in world units in front of the camera; for a perspective camera z
            // = 0 returns the camera's own position, so scripts pass a positive depth such as
            // nearClipPlane.
            UnityEngine.Vector3 result = o.ScreenToWorldPoint(_pos);
            LuaStatic.WriteVector3ToLua(L, result);
            return 1;
        }
        [MonoPInvokeCallback(typeof(LuaCSFunction))]
        public static int ViewportPointToRay(System.IntPtr L)
        {
            UnityEngine.Camera o = Funcs.GetObj(L, 1) as UnityEngine.Camera;
            if (o == null)
            {
                LuaStatic.traceback(L, "nullobj call");
                LuaDLL.lua_error(L);
                return 1;
            }
            
            UnityEngine.Vector3 _pos = new UnityEngine.Vector3();
            UnityEngine.Vector3 _pos_obj = new UnityEngine.Vector3();
            _pos_obj = LuaStatic.ReadVector3FromLua(L, 2);
            _pos = _pos_obj;
            // Viewport coordinates run from (0, 0) at bottom-left to (1, 1) at top-right, so (0.5,
            // 0.5, 0) casts the ray through the centre of the view.
            UnityEngine.Ray result = o.ViewportPointToRay(_pos);
            string resultName = result.GetType().Name;
            if (LuaDLL.lua_isstring(L, 3))
            {
                resultName = LuaDLL.lua_tostring(L, 3);
            }
            LuaStatic.addGameObject2Lua(L, result, resultName);
            return 1;
        }
        [MonoPInvokeCallback(typeof(LuaCSFunction))]
        public static int ViewportToScreenPoint(System.IntPtr L)
        {
            UnityEngine.Camera o = Funcs.GetObj(L, 1) as UnityEngine.Camera;
            if (o == null)
            {
                LuaStatic.traceback(L, "nullobj call");
                LuaDLL.lua_error(L);
                return 1;
            }
            
            UnityEngine.Vector3 _pos = new UnityEngine.Vector3();
            UnityEngine.Vector3 _pos_obj = new UnityEngine.Vector3();
            _pos_obj = LuaStatic.ReadVector3FromLua(L, 2);
            _pos = _pos_obj;
            // Inverse of ScreenToViewportPoint: (0.5, 0.5, z) on a 1920x1080 full-screen camera
            // becomes (960, 540, z).
            UnityEngine.Vector3 result = o.ViewportToScreenPoint(_pos);
            LuaStatic.WriteVector3ToLua(L, result);
            return 1;
        }
        [MonoPInvokeCallback(typeof(LuaCSFunction))]
        public static int ViewportToWorldPoint(System.IntPtr L)
        {
            UnityEngine.Camera o = Funcs.GetObj(L, 1) as UnityEngine.Camera;
            if (o == null)
            {
                LuaStatic.traceback(L, "nullobj call");
                LuaDLL.lua_error(L);
                return 1;
            }
            
            UnityEngine.Vector3 _pos = new UnityEngine.Vector3();
            UnityEngine.Vector3 _pos_obj = new UnityEngine.Vector3();
            _pos_obj = LuaStatic.ReadVector3FromLua(L, 2);
            _pos = _pos_obj;
            // As with ScreenToWorldPoint, z is the world-unit distance in front of the camera.
            UnityEngine.Vector3 result = o.ViewportToWorldPoint(_pos);
            LuaStatic.WriteVector3ToLua(L, result);
            return 1;
        }
        [MonoPInvokeCallback(typeof(LuaCSFunction))]
        public static int WorldToScreenPoint(System.IntPtr L)
        {
            UnityEngine.Camera o = Funcs.GetObj(L, 1) as UnityEngine.Camera;
            if (o == null)
            {
                LuaStatic.traceback(L, "nullobj call");
                LuaDLL.lua_error(L);
                return 1;
            }
            
            UnityEngine.Vector3 _pos = new UnityEngine.Vector3();
            UnityEngine.Vector3 _pos_obj = new UnityEngine.Vector3();
            _pos_obj = LuaStatic.ReadVector3FromLua(L, 2);
            _pos = _pos_obj;
            // The returned z is the world-unit distance in front of the camera; a negative z means
            // the point lies behind it even if x and y fall inside the screen.
            UnityEngine.Vector3 result = o.WorldToScreenPoint(_pos);
            LuaStatic.WriteVector3ToLua(L, result);
            return 1;
        }
        [MonoPInvokeCallback(typeof(LuaCSFunction))]
        public static int WorldToViewportPoint(System.IntPtr L)
        {
            UnityEngine.Camera o = Funcs.GetObj(L, 1) as UnityEngine.Camera;
            if (o == null)
            {
                LuaStatic.traceback(L, "nullobj call");
                LuaDLL.lua_error(L);
                return 1;
            }
            
            UnityEngine.Vector3 _pos = new UnityEngine.Vector3();
            UnityEngine.Vector3 _pos_obj = new UnityEngine.Vector3();
            _pos_obj = LuaStatic.ReadVector3FromLua(L, 2);
            _pos = _pos_obj;
            // A point inside the view maps into 0 to 1 on x and y; values outside that range mean
            // it lies off-screen.
            UnityEngine.Vector3 result = o.WorldToViewportPoint(_pos);
            LuaStatic.WriteVector3ToLua(L, result);
            return 1;
        }
		
        [MonoPInvokeCallback(typeof(LuaCSFunction))]
        public static int get_isnil(System.IntPtr L)
        {
            // lua_touserdata gives the userdata block address in slot 1, or a zero pointer for any
            // other value; widened to long, that address is the key into objs.
            System.IntPtr p = LuaDLL.lua_touserdata(L, 1);
            UnityEngine.Camera obj = null;
            object o = null;
            if (objs.TryGetValue(p.ToInt64(), out o))
            {
                obj = (UnityEngine.Camera)o;
                // Unity's overloaded == treats a destroyed Camera as null, so this reports true
                // both for a destroyed camera and for a stored null.
                LuaDLL.lua_pushboolean(L, obj == null);
            }
            else {
                // An address with no entry, including the zero pointer from a non-userdata slot,
                // is also reported as nil.
                LuaDLL.lua_pushboolean(L, true);
            }
            return 1;
        }

        /// <summary>
        /// Runs once per Lua state before SetMtLink and leaves the stack at the height it had on
        /// entry.
        /// </summary>
        public static void Register(System.IntPtr L)
        {
            // The new table stays at -1 while functions are pushed; each lua_setfield(L, -2, name)
            // pops one function and stores it under the exact string given, which is the key Lua
            // looks up regardless of the C# method name.
            LuaDLL.lua_newtable(L);
            LuaDLL.lua_pushstdcallcfunction(L, new LuaCSFunction(get_allCameras));
            LuaDLL.lua_setfield(L, -2, "get_allCameras");
            LuaDLL.lua_pushstdcallcfunction(L, new LuaCSFunction(get_current));
            LuaDLL.lua_setfield(L, -2, "get_current");
            LuaDLL.lua_pushstdcallcfunction(L, new LuaCSFunction(get_main));
            LuaDLL.lua_setfield(L, -2, "get_main");
            LuaDLL.lua_pushstdcallcfunction(L, new LuaCSFunction(get_actualRenderingPath));
            LuaDLL.lua_setfield(L, -2, "get_actualRenderingPath");
            LuaDLL.lua_pushstdcallcfunction(L, new LuaCSFunction(get_aspect));
            LuaDLL.lua_setfield(L, -2, "get_aspect");
            LuaDLL.lua_pushstdcallcfunction(L, new LuaCSFunction(set_aspect));
            LuaDLL.lua_setfield(L, -2, "set_aspect");
            LuaDLL.lua_pushstdcallcfunction(L, new LuaCSFunction(get_backgroundColor));
            LuaDLL.lua_setfield(L, -2, "get_backgroundColor");
            LuaDLL.lua_pushstdcallcfunction(L, new LuaCSFunction(set_backgroundColor));
            LuaDLL.lua_setfield(L, -2, "set_backgroundColor");
            LuaDLL.lua_pushstdcallcfunction(L, new LuaCSFunction(get_cameraToWorldMatrix));
            LuaDLL.lua_setfield(L, -2, "get_cameraToWorldMatrix");
            LuaDLL.lua_pushstdcallcfunction(L, new LuaCSFunction(get_clearFlags));
            LuaDLL.lua_setfield(L, -2, "get_clearFlags");
            LuaDLL.lua_pushstdcallcfunction(L, new LuaCSFunction(set_clearFlags));
            LuaDLL.lua_setfield(L, -2, "set_clearFlags");
            LuaDLL.lua_pushstdcallcfunction(L, new LuaCSFunction(get_cullingMask));
            LuaDLL.lua_setfield(L, -2, "get_cullingMask");
            LuaDLL.lua_pushstdcallcfunction(L, new LuaCSFunction(set_cullingMask));
            LuaDLL.lua_setfield(L, -2, "set_cullingMask");
            LuaDLL.lua_pushstdcallcfunction(L, new LuaCSFunction(get_depth));
            LuaDLL.lua_setfield(L, -2, "get_depth");
            LuaDLL.lua_pushstdcallcfunction(L, new LuaCSFunction(set_depth));
            LuaDLL.lua_setfield(L, -2, "set_depth");
            LuaDLL.lua_pushstdcallcfunction(L, new LuaCSFunction(get_depthTextureMode));
            LuaDLL.lua_setfield(L, -2, "get_depthTextureMode");
            LuaDLL.lua_pushstdcallcfunction(L, new LuaCSFunction(set_depthTextureMode));
            LuaDLL.lua_setfield(L, -2, "set_depthTextureMode");
            LuaDLL.lua_pushstdcallcfunction(L, new LuaCSFunction(get_eventMask));
            LuaDLL.lua_setfield(L, -2, "get_eventMask");
            LuaDLL.lua_pushstdcallcfunction(L, new LuaCSFunction(set_eventMask));
            LuaDLL.lua_setfield(L, -2, "set_eventMask");
            LuaDLL.lua_pushstdcallcfunction(L, new LuaCSFunction(get_farClipPlane));
            LuaDLL.lua_setfield(L, -2, "get_farClipPlane");
            LuaDLL.lua_pushstdcallcfunction(L, new LuaCSFunction(set_farClipPlane));
            LuaDLL.lua_setfield(L, -2, "set_farClipPlane");
            LuaDLL.lua_pushstdcallcfunction(L, new LuaCSFunction(get_fieldOfView));
            LuaDLL.lua_setfield(L, -2, "get_fieldOfView");
            LuaDLL.lua_pushstdcallcfunction(L, new LuaCSFunction(set_fieldOfView));
            LuaDLL.lua_setfield(L, -2, "set_fieldOfView");
            LuaDLL.lua_pushstdcallcfunction(L, new LuaCSFunction(get_hdr));
            LuaDLL.lua_setfield(L, -2, "get_hdr");
            LuaDLL.lua_pushstdcallcfunction(L, new LuaCSFunction(set_hdr));
            LuaDLL.lua_setfield(L, -2, "set_hdr");
            LuaDLL.lua_pushstdcallcfunction(L, new LuaCSFunction(get_layerCullDistances));
            LuaDLL.lua_setfield(L, -2, "get_layerCullDistances");
            LuaDLL.lua_pushstdcallcfunction(L, new LuaCSFunction(set_layerCullDistances));
            LuaDLL.lua_setfield(L, -2, "set_layerCullDistances");
            LuaDLL.lua_pushstdcallcfunction(L, new LuaCSFunction(get_layerCullSpherical));
            LuaDLL.lua_setfield(L, -2, "get_layerCullSpherical");
            LuaDLL.lua_pushstdcallcfunction(L, new LuaCSFunction(set_layerCullSpherical));
            LuaDLL.lua_setfield(L, -2, "set_layerCullSpherical");
            LuaDLL.lua_pushstdcallcfunction(L, new LuaCSFunction(get_nearClipPlane));
            LuaDLL.lua_setfield(L, -2, "get_nearClipPlane");
            LuaDLL.lua_pushstdcallcfunction(L, new LuaCSFunction(set_nearClipPlane));
            LuaDLL.lua_setfield(L, -2, "set_nearClipPlane");
            LuaDLL.lua_pushstdcallcfunction(L, new LuaCSFunction(get_orthographic));
            LuaDLL.lua_setfield(L, -2, "get_orthographic");
            LuaDLL.lua_pushstdcallcfunction(L, new LuaCSFunction(set_orthographic));
            LuaDLL.lua_setfield(L, -2, "set_orthographic");
            LuaDLL.lua_pushstdcallcfunction(L, new LuaCSFunction(get_orthographicSize));
            LuaDLL.lua_setfield(L, -2, "get_orthographicSize");
            LuaDLL.lua_pushstdcallcfunction(L, new LuaCSFunction(set_orthographicSize));
            LuaDLL.lua_setfield(L, -2, "set_orthographicSize");
            LuaDLL.lua_pushstdcallcfunction(L, new LuaCSFunction(get_pixelHeight));
            LuaDLL.lua_setfield(L, -2, "get_pixelHeight");
            LuaDLL.lua_pushstdcallcfunction(L, new LuaCSFunction(get_pixelRect));
            LuaDLL.lua_setfield(L, -2, "get_pixelRect");
            LuaDLL.lua_pushstdcallcfunction(L, new LuaCSFunction(set_pixelRect));
            LuaDLL.lua_setfield(L, -2, "set_pixelRect");
            LuaDLL.lua_pushstdcallcfunction(L, new LuaCSFunction(get_pixelWidth));
            LuaDLL.lua_setfield(L, -2, "get_pixelWidth");
            LuaDLL.lua_pushstdcallcfunction(L, new LuaCSFunction(get_projectionMatrix));
            LuaDLL.lua_setfield(L, -2, "get_projectionMatrix");
            LuaDLL.lua_pushstdcallcfunction(L, new LuaCSFunction(set_projectionMatrix));
            LuaDLL.lua_setfield(L, -2, "set_projectionMatrix");
            LuaDLL.lua_pushstdcallcfunction(L, new LuaCSFunction(get_rect));
            LuaDLL.lua_setfield(L, -2, "get_rect");
            LuaDLL.lua_pushstdcallcfunction(L, new LuaCSFunction(set_rect));
            LuaDLL.lua_setfield(L, -2, "set_rect");
            LuaDLL.lua_pushstdcallcfunction(L, new LuaCSFunction(get_renderingPath));
            LuaDLL.lua_setfield(L, -2, "get_renderingPath");
            LuaDLL.lua_pushstdcallcfunction(L, new LuaCSFunction(set_renderingPath));
            LuaDLL.lua_setfield(L, -2, "set_renderingPath");
            LuaDLL.lua_pushstdcallcfunction(L, new LuaCSFunction(get_stereoConvergence));
            LuaDLL.lua_setfield(L, -2, "get_stereoConvergence");
            LuaDLL.lua_pushstdcallcfunction(L, new LuaCSFunction(set_stereoConvergence));
            LuaDLL.lua_setfield(L, -2, "set_stereoConvergence");
            LuaDLL.lua_pushstdcallcfunction(L, new LuaCSFunction(get_stereoEnabled));
            LuaDLL.lua_setfield(L, -2, "get_stereoEnabled");
            LuaDLL.lua_pushstdcallcfunction(L, new LuaCSFunction(get_stereoSeparation));
            LuaDLL.lua_setfield(L, -2, "get_stereoSeparation");
            LuaDLL.lua_pushstdcallcfunction(L, new LuaCSFunction(set_stereoSeparation));
            LuaDLL.lua_setfield(L, -2, "set_stereoSeparation");
            LuaDLL.lua_pushstdcallcfunction(L, new LuaCSFunction(get_targetTexture));
            LuaDLL.lua_setfield(L, -2, "get_targetTexture");
            LuaDLL.lua_pushstdcallcfunction(L, new LuaCSFunction(set_targetTexture));
            LuaDLL.lua_setfield(L, -2, "set_targetTexture");
            LuaDLL.lua_pushstdcallcfunction(L, new LuaCSFunction(get_transparencySortMode));
            LuaDLL.lua_setfield(L, -2, "get_transparencySortMode");
            LuaDLL.lua_pushstdcallcfunction(L, new LuaCSFunction(set_transparencySortMode));
            LuaDLL.lua_setfield(L, -2, "set_transparencySortMode");
            LuaDLL.lua_pushstdcallcfunction(L, new LuaCSFunction(get_useOcclusionCulling));
            LuaDLL.lua_setfield(L, -2, "get_useOcclusionCulling");
            LuaDLL.lua_pushstdcallcfunction(L, new LuaCSFunction(set_useOcclusionCulling));
            LuaDLL.lua_setfield(L, -2, "set_useOcclusionCulling");
            LuaDLL.lua_pushstdcallcfunction(L, new LuaCSFunction(get_velocity));
            LuaDLL.lua_setfield(L, -2, "get_velocity");
            LuaDLL.lua_pushstdcallcfunction(L, new LuaCSFunction(get_worldToCameraMatrix));
            LuaDLL.lua_setfield(L, -2, "get_worldToCameraMatrix");
            LuaDLL.lua_pushstdcallcfunction(L, new LuaCSFunction(set_worldToCameraMatrix));
            LuaDLL.lua_setfield(L, -2, "set_worldToCameraMatrix");
            LuaDLL.lua_pushstdcallcfunction(L, new LuaCSFunction(CalculateObliqueMatrix));
            LuaDLL.lua_setfield(L, -2, "CalculateObliqueMatrix");
            LuaDLL.lua_pushstdcallcfunction(L, new LuaCSFunction(CopyFrom));
            LuaDLL.lua_setfield(L, -2, "CopyFrom");
            LuaDLL.lua_pushstdcallcfunction(L, new LuaCSFunction(Render));
            LuaDLL.lua_setfield(L, -2, "Render");
            LuaDLL.lua_pushstdcallcfunction(L, new LuaCSFunction(RenderToCubemap));
            LuaDLL.lua_setfield(L, -2, "RenderToCubemap");
            LuaDLL.lua_pushstdcallcfunction(L, new LuaCSFunction(ResetAspect));
            LuaDLL.lua_setfield(L, -2, "ResetAspect");
            LuaDLL.lua_pushstdcallcfunction(L, new LuaCSFunction(ResetProjectionMatrix));
            LuaDLL.lua_setfield(L, -2, "ResetProjectionMatrix");
            LuaDLL.lua_pushstdcallcfunction(L, new LuaCSFunction(ResetReplacementShader));
            LuaDLL.lua_setfield(L, -2, "ResetReplacementShader");
            LuaDLL.lua_pushstdcallcfunction(L, new LuaCSFunction(ResetWorldToCameraMatrix));
            LuaDLL.lua_setfield(L, -2, "ResetWorldToCameraMatrix");
            LuaDLL.lua_pushstdcallcfunction(L, new LuaCSFunction(ScreenPointToRay));
            LuaDLL.lua_setfield(L, -2, "ScreenPointToRay");
            LuaDLL.lua_pushstdcallcfunction(L, new LuaCSFunction(ScreenToViewportPoint));
            LuaDLL.lua_setfield(L, -2, "ScreenToViewportPoint");
            LuaDLL.lua_pushstdcallcfunction(L, new LuaCSFunction(ScreenToWorldPoint));
            LuaDLL.lua_setfield(L, -2, "ScreenToWorldPoint");
            LuaDLL.lua_pushstdcallcfunction(L, new LuaCSFunction(ViewportPointToRay));
            LuaDLL.lua_setfield(L, -2, "ViewportPointToRay");
            LuaDLL.lua_pushstdcallcfunction(L, new LuaCSFunction(ViewportToScreenPoint));
            LuaDLL.lua_setfield(L, -2, "ViewportToScreenPoint");
            LuaDLL.lua_pushstdcallcfunction(L, new LuaCSFunction(ViewportToWorldPoint));
            LuaDLL.lua_setfield(L, -2, "ViewportToWorldPoint");
            LuaDLL.lua_pushstdcallcfunction(L, new LuaCSFunction(WorldToScreenPoint));
            LuaDLL.lua_setfield(L, -2, "WorldToScreenPoint");
            LuaDLL.lua_pushstdcallcfunction(L, new LuaCSFunction(WorldToViewportPoint));
            LuaDLL.lua_setfield(L, -2, "WorldToViewportPoint");
            LuaDLL.lua_pushstdcallcfunction(L, new LuaCSFunction(get_isnil));
            LuaDLL.lua_setfield(L, -2, "get_isnil");
            // unbind is backed by LuaStatic.removeGameObjectFrameCache instead of a
            // Camera-specific callback.
            LuaDLL.lua_pushstdcallcfunction(L, new LuaCSFunction(LuaStatic.removeGameObjectFrameCache));
            LuaDLL.lua_setfield(L, -2, "unbind");
            // Stack walk: [mt] → pushvalue [mt, mt] → setglobal mtCamera pops the copy [mt] →
            // newtable [mt, p] → pushvalue(-2) [mt, p, mt] → setfield __index [mt, p] → setglobal
            // mtpCamera [mt] → the final pop empties what Register added.
            LuaDLL.lua_pushvalue(L, -1);
            LuaDLL.lua_setglobal(L, "mtCamera");
            LuaDLL.lua_newtable(L);
            LuaDLL.lua_pushvalue(L, -2);
            LuaDLL.lua_setfield(L, -2, "__index");
            // mtpCamera holds only __index, so a value whose metatable is mtpCamera finds missing
            // keys in mtCamera.
            LuaDLL.lua_setglobal(L, "mtpCamera");
            LuaDLL.lua_pop(L, 1);
        }


        /// <summary>
        /// Needs the globals mtCamera from Register, mtpBehaviour and createcstable; if
        /// mtpBehaviour is still nil, lua_setmetatable leaves mtCamera without a metatable instead
        /// of linking it.
        /// </summary>
        public static void SetMtLink(System.IntPtr L)
        {
            LuaDLL.lua_getglobal(L, "mtCamera");
            LuaDLL.lua_getglobal(L, "mtpBehaviour");
            // With mtpBehaviour as its metatable, a key missing from mtCamera is looked up through
            // mtpBehaviour's metamethods such as __index, so members shared with that table need
            // no copies here.
            LuaDLL.lua_setmetatable(L, -2);
            // This table T, given name = Camera and __gc = LuaStatic.GameObjectGC, becomes the
            // global Camera at the end.
            LuaDLL.lua_newtable(L);
            LuaDLL.lua_pushstring(L, "Camera");
            LuaDLL.lua_setfield(L, -2, "name");
            LuaDLL.lua_pushstdcallcfunction(L, new LuaCSFunction(LuaStatic.GameObjectGC));
            LuaDLL.lua_setfield(L, -2, "__gc");
            LuaDLL.lua_newtable(L);
            LuaDLL.lua_getglobal(L, "createcstable");
            // The stack is [mtCamera, T, M, createcstable]; each pushvalue(-4) reaches three slots
            // below the top, so the three pushes copy mtCamera, T and M in that order, making the
            // call createcstable(mtCamera, T, M).
            LuaDLL.lua_pushvalue(L, -4);
            LuaDLL.lua_pushvalue(L, -4);
            LuaDLL.lua_pushvalue(L, -4);
            // With zero results requested, lua_pcall pops the function and its three arguments,
            // leaving [mtCamera, T, M].
            LuaDLL.lua_pcall(L, 3, 0, 0);

            // M is popped and set as T's metatable, T is popped into global Camera, and the final
            // pop removes mtCamera, restoring the stack height from entry.
            LuaDLL.lua_setmetatable(L, -2);
            LuaDLL.lua_setglobal(L, "Camera");
            LuaDLL.lua_pop(L, 1);
        }
    }
}
