/*
 * Exposes UnityEngine.Material to Lua through static callbacks. Each callback reads its arguments
 * from the Lua stack, with the target material at index 1, calls the matching Material member and
 * pushes at most one result. Register builds a table that maps Lua names to these callbacks,
 * stores it as the global mtMaterial and makes it the __index of the global mtpMaterial. SetMtLink
 * must run afterwards: it reads mtMaterial back, chains it to mtpObject and publishes a Material
 * global through createcstable. Names ending in _2 take an integer property id instead of a
 * property name.
 */
namespace LuaInterface {
	/// <summary>
	/// Apart from the empty instance constructor, every member is static and no per-instance state
	/// is kept. Lua reaches a material only through the object passed as the first argument of each
	/// callback.
	/// </summary>
	public class LuaMaterial {
		public LuaMaterial() {

		}
		/// <summary>
		/// Holds the same dictionary instance as LuaStatic.objs, because assigning a reference-type
		/// field copies the reference. Entries that LuaStatic adds or removes are therefore visible
		/// to get_isnil, which looks up userdata addresses here.
		/// </summary>
		public static readonly System.Collections.Generic.Dictionary<long, object> objs = LuaStatic.objs;
		/// <summary>
		/// Lua-facing getter called as get_shader(material). It pushes the shader tagged with the
		/// fixed type name "Shader". When the material has no shader, it pushes a null wrapper with
		/// an empty type name instead.
		/// </summary>
		[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
		public static int get_shader(System.IntPtr L) {
			// get_shader
			UnityEngine.Material arg0 = Funcs.GetObj(L, 1) as UnityEngine.Material;
			// GetObj followed by "as Material" yields null in two cases: the slot holds no object,
			// or it holds an object of another type. Both cases end up in this guard.
			if (arg0 == null) {
				// Passes the "nullobj call" message to LuaStatic.traceback before lua_error raises
				// a Lua error. The same guard opens every callback that takes a material at index
				// 1.
				LuaStatic.traceback(L, "nullobj call");
				LuaDLL.lua_error(L);
				// In the Lua C API, lua_error does not return normally. This count only gives the
				// method a value on every path.
				return 1;
			}
			// A missing shader is pushed through addGameObject2Lua as null with an empty type name
			// rather than as a plain nil. The other nullable getters here (get_mainTexture,
			// GetTexture, Create) follow the same pattern.
			if (arg0.shader == null) {
				LuaStatic.addGameObject2Lua(L, null, string.Empty);
			} else {
				LuaStatic.addGameObject2Lua(L, (object)arg0.shader, "Shader");
			}
			return 1;
		}
		/// <summary>
		/// Setter called as set_shader(material, shader). A nil second argument assigns null. Any
		/// other object is cast to Shader, so an object of another type makes the cast throw
		/// InvalidCastException.
		/// </summary>
		[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
		public static int set_shader(System.IntPtr L) {
			// set_shader
			UnityEngine.Material arg0 = Funcs.GetObj(L, 1) as UnityEngine.Material;
			if (arg0 == null) {
				LuaStatic.traceback(L, "nullobj call");
				LuaDLL.lua_error(L);
				return 1;
			}
			UnityEngine.Shader arg1;
			// Checking lua_isnil first means an explicit nil reaches the material as null without
			// going through GetObj.
			if (!LuaDLL.lua_isnil(L, 2)) {
				arg1 = (UnityEngine.Shader)Funcs.GetObj(L, 2);
			} else {
				arg1 = null;
			}
			arg0.shader = arg1;
			// Returns 0 because a setter leaves no results for the Lua caller.
			return 0;
		}
		/// <summary>
		/// Pushes the color as a boxed struct tagged "Color". Color is a value type, so the boxed
		/// value is a copy: changing it on the Lua side does not alter arg0.color until set_color
		/// is called.
		/// </summary>
		[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
		public static int get_color(System.IntPtr L) {
			// get_color
			UnityEngine.Material arg0 = Funcs.GetObj(L, 1) as UnityEngine.Material;
			if (arg0 == null) {
				LuaStatic.traceback(L, "nullobj call");
				LuaDLL.lua_error(L);
				return 1;
			}
			LuaStatic.addGameObject2Lua(L, (object)arg0.color, "Color");
			return 1;
		}
		[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
		public static int set_color(System.IntPtr L) {
			// set_color
			UnityEngine.Material arg0 = Funcs.GetObj(L, 1) as UnityEngine.Material;
			if (arg0 == null) {
				LuaStatic.traceback(L, "nullobj call");
				LuaDLL.lua_error(L);
				return 1;
			}
			UnityEngine.Color arg1;
			if (!LuaDLL.lua_isnil(L, 2)) {
				// This is an unboxing cast. It throws unless the stored object is a boxed Color.
				arg1 = (UnityEngine.Color)Funcs.GetObj(L, 2);
			} else {
				// new Color() has r, g, b and a all 0, so set_color(m, nil) sets the material
				// color to (0, 0, 0, 0).
				arg1 = new UnityEngine.Color();
			}
			arg0.color = arg1;
			return 0;
		}
		/// <summary>
		/// Same shape as get_shader. A non-null texture is always tagged "Texture", whatever its
		/// concrete class; GetTexture instead tags with the runtime class name.
		/// </summary>
		[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
		public static int get_mainTexture(System.IntPtr L) {
			// get_mainTexture
			UnityEngine.Material arg0 = Funcs.GetObj(L, 1) as UnityEngine.Material;
			if (arg0 == null) {
				LuaStatic.traceback(L, "nullobj call");
				LuaDLL.lua_error(L);
				return 1;
			}
			if (arg0.mainTexture == null) {
				LuaStatic.addGameObject2Lua(L, null, string.Empty);
			} else {
				LuaStatic.addGameObject2Lua(L, (object)arg0.mainTexture, "Texture");
			}
			return 1;
		}
		[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
		public static int set_mainTexture(System.IntPtr L) {
			// set_mainTexture
			UnityEngine.Material arg0 = Funcs.GetObj(L, 1) as UnityEngine.Material;
			if (arg0 == null) {
				LuaStatic.traceback(L, "nullobj call");
				LuaDLL.lua_error(L);
				return 1;
			}
			UnityEngine.Texture arg1;
			if (!LuaDLL.lua_isnil(L, 2)) {
				arg1 = (UnityEngine.Texture)Funcs.GetObj(L, 2);
			} else {
				arg1 = null;
			}
			arg0.mainTexture = arg1;
			return 0;
		}
		/// <summary>
		/// Vector2 values go out through LuaStatic.WriteVector2ToLua rather than addGameObject2Lua.
		/// Offsets and scales therefore reach Lua in that helper's form, not as a wrapped struct
		/// with a type tag.
		/// </summary>
		[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
		public static int get_mainTextureOffset(System.IntPtr L) {
			// get_mainTextureOffset
			UnityEngine.Material arg0 = Funcs.GetObj(L, 1) as UnityEngine.Material;
			if (arg0 == null) {
				LuaStatic.traceback(L, "nullobj call");
				LuaDLL.lua_error(L);
				return 1;
			}
			LuaStatic.WriteVector2ToLua(L, arg0.mainTextureOffset);
			return 1;
		}
		[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
		public static int set_mainTextureOffset(System.IntPtr L) {
			// set_mainTextureOffset
			UnityEngine.Material arg0 = Funcs.GetObj(L, 1) as UnityEngine.Material;
			if (arg0 == null) {
				LuaStatic.traceback(L, "nullobj call");
				LuaDLL.lua_error(L);
				return 1;
			}
			// The freshly built Vector2 is overwritten at once. The value applied is whatever
			// ReadVector2FromLua produces from index 2, and this method does no nil check of its
			// own.
			UnityEngine.Vector2 arg1 = new UnityEngine.Vector2();
			arg1 = LuaStatic.ReadVector2FromLua(L, 2);
			arg0.mainTextureOffset = arg1;
			return 0;
		}
		[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
		public static int get_mainTextureScale(System.IntPtr L) {
			// get_mainTextureScale
			UnityEngine.Material arg0 = Funcs.GetObj(L, 1) as UnityEngine.Material;
			if (arg0 == null) {
				LuaStatic.traceback(L, "nullobj call");
				LuaDLL.lua_error(L);
				return 1;
			}
			LuaStatic.WriteVector2ToLua(L, arg0.mainTextureScale);
			return 1;
		}
		[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
		public static int set_mainTextureScale(System.IntPtr L) {
			// set_mainTextureScale
			UnityEngine.Material arg0 = Funcs.GetObj(L, 1) as UnityEngine.Material;
			if (arg0 == null) {
				LuaStatic.traceback(L, "nullobj call");
				LuaDLL.lua_error(L);
				return 1;
			}
			UnityEngine.Vector2 arg1 = new UnityEngine.Vector2();
			arg1 = LuaStatic.ReadVector2FromLua(L, 2);
			arg0.mainTextureScale = arg1;
			return 0;
		}
		/// <summary>
		/// Read-only: Register installs no set_passCount, so Lua can query the pass count but not
		/// assign it.
		/// </summary>
		[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
		public static int get_passCount(System.IntPtr L) {
			// get_passCount
			UnityEngine.Material arg0 = Funcs.GetObj(L, 1) as UnityEngine.Material;
			if (arg0 == null) {
				LuaStatic.traceback(L, "nullobj call");
				LuaDLL.lua_error(L);
				return 1;
			}
			LuaDLL.lua_pushinteger(L, arg0.passCount);
			return 1;
		}
		[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
		public static int get_renderQueue(System.IntPtr L) {
			// get_renderQueue
			UnityEngine.Material arg0 = Funcs.GetObj(L, 1) as UnityEngine.Material;
			if (arg0 == null) {
				LuaStatic.traceback(L, "nullobj call");
				LuaDLL.lua_error(L);
				return 1;
			}
			LuaDLL.lua_pushinteger(L, arg0.renderQueue);
			return 1;
		}
		[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
		public static int set_renderQueue(System.IntPtr L) {
			// set_renderQueue
			UnityEngine.Material arg0 = Funcs.GetObj(L, 1) as UnityEngine.Material;
			if (arg0 == null) {
				LuaStatic.traceback(L, "nullobj call");
				LuaDLL.lua_error(L);
				return 1;
			}
			// lua_tointeger converts the value at index 2 to an integer. In the Lua C API a value
			// that is not a number yields 0, and that 0 would then be assigned as the render
			// queue.
			arg0.renderQueue = LuaDLL.lua_tointeger(L, 2);
			return 0;
		}
		/// <summary>
		/// Builds a new Lua array of the material's keywords with 1-based keys and leaves it on the
		/// stack as the single result. An empty keyword array yields an empty table.
		/// </summary>
		[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
		public static int get_shaderKeywords(System.IntPtr L) {
			// get_shaderKeywords
			UnityEngine.Material arg0 = Funcs.GetObj(L, 1) as UnityEngine.Material;
			if (arg0 == null) {
				LuaStatic.traceback(L, "nullobj call");
				LuaDLL.lua_error(L);
				return 1;
			}
			int i = 0;
			LuaDLL.lua_newtable(L);
			foreach (string val in arg0.shaderKeywords) {
				LuaDLL.lua_pushstring(L, val);
				// i is incremented before it is pushed, so the first keyword is stored under key
				// 1, as Lua sequences expect.
				i++;
				LuaDLL.lua_pushnumber(L, i);
				// After the two pushes the stack is table, keyword, index. lua_insert(-2) moves
				// the index below the keyword, giving table, index, keyword, which is the
				// key-then-value order lua_settable(-3) pops. For keywords {"A", "B"} the loop
				// leaves {[1] = "A", [2] = "B"}.
				LuaDLL.lua_insert(L, -2);
				LuaDLL.lua_settable(L, -3);
			}
			return 1;
		}
		/// <summary>
		/// Replaces all keywords with the values at keys 1 to n of the table at index 2. Here n is
		/// lua_objlen, the length Lua's # operator reports. For an empty table n is 0, the loop is
		/// skipped and the material gets an empty keyword array.
		/// </summary>
		[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
		public static int set_shaderKeywords(System.IntPtr L) {
			// set_shaderKeywords
			UnityEngine.Material arg0 = Funcs.GetObj(L, 1) as UnityEngine.Material;
			if (arg0 == null) {
				LuaStatic.traceback(L, "nullobj call");
				LuaDLL.lua_error(L);
				return 1;
			}
			System.Collections.Generic.List<string> arrayList = new System.Collections.Generic.List<string>();
			int len=LuaDLL.lua_objlen(L,2);
			for (int i = 0; i < len; i++) {
				string val;
				LuaDLL.lua_pushinteger(L, i + 1);
				// Index -2 names the table only while the table is the last argument. With exactly
				// two arguments, the pushed key sits at index 3 and the table at index 2.
				// lua_gettable then replaces the key with t[i + 1].
				LuaDLL.lua_gettable(L, -2);
				val = LuaDLL.lua_tostring(L, -1);
				// Popping the value after reading it puts the table back at -2 for the next pass.
				// Without the pop, each pass would push the table one slot deeper.
				LuaDLL.lua_pop(L, 1);
				arrayList.Add(val);
			}
			// The material changes only here, after every element has been read, in a single
			// assignment of the whole array.
			arg0.shaderKeywords = arrayList.ToArray();
			return 0;
		}
		/// <summary>
		/// Called as SetColor(material, name, color). The property name comes from lua_tostring at
		/// index 2. A nil color at index 3 sets (0, 0, 0, 0), as in set_color.
		/// </summary>
		[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
		public static int SetColor(System.IntPtr L) {
			// SetColor
			UnityEngine.Material arg0 = Funcs.GetObj(L, 1) as UnityEngine.Material;
			if (arg0 == null) {
				LuaStatic.traceback(L, "nullobj call");
				LuaDLL.lua_error(L);
				return 1;
			}
			string arg1 = null;
			arg1 = LuaDLL.lua_tostring(L, 2);
			UnityEngine.Color arg2 = new UnityEngine.Color();
			if (!LuaDLL.lua_isnil(L, 3)) {
				arg2 = (UnityEngine.Color)Funcs.GetObj(L, 3);
			} else {
				arg2 = new UnityEngine.Color();
			}
			arg0.SetColor(arg1, arg2);
			return 0;
		}
		/// <summary>
		/// Overload that takes the property as an integer id at index 2, read with lua_tointeger.
		/// Otherwise it behaves like SetColor.
		/// </summary>
		[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
		public static int SetColor_2(System.IntPtr L) {
			// SetColor
			UnityEngine.Material arg0 = Funcs.GetObj(L, 1) as UnityEngine.Material;
			if (arg0 == null) {
				LuaStatic.traceback(L, "nullobj call");
				LuaDLL.lua_error(L);
				return 1;
			}
			int arg1 = 0;
			arg1 = LuaDLL.lua_tointeger(L, 2);
			UnityEngine.Color arg2 = new UnityEngine.Color();
			if (!LuaDLL.lua_isnil(L, 3)) {
				arg2 = (UnityEngine.Color)Funcs.GetObj(L, 3);
			} else {
				arg2 = new UnityEngine.Color();
			}
			arg0.SetColor(arg1, arg2);
			return 0;
		}
		/// <summary>
		/// The pushed wrapper's type tag defaults to the runtime name of Color, "Color", but a
		/// string at index 3 replaces it. lua_isstring is also true for numbers, so a numeric third
		/// argument becomes the tag in its string form. Example: GetColor(m, "_Color") is tagged
		/// "Color"; GetColor(m, "_Color", "Tint") is tagged "Tint".
		/// </summary>
		[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
		public static int GetColor(System.IntPtr L) {
			// GetColor
			UnityEngine.Material arg0 = Funcs.GetObj(L, 1) as UnityEngine.Material;
			if (arg0 == null) {
				LuaStatic.traceback(L, "nullobj call");
				LuaDLL.lua_error(L);
				return 1;
			}
			string arg1 = null;
			arg1 = LuaDLL.lua_tostring(L, 2);
			UnityEngine.Color result = arg0.GetColor(arg1);
			string type = result.GetType().Name;
			if (LuaDLL.lua_isstring(L, 3)) {
				type = LuaDLL.lua_tostring(L, 3);
			}
		
			LuaStatic.addGameObject2Lua(L, (object)result, type);
			return 1;
		}
		/// <summary>
		/// Integer-id form of GetColor, with the same optional type-tag override at index 3.
		/// </summary>
		[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
		public static int GetColor_2(System.IntPtr L) {
			// GetColor
			UnityEngine.Material arg0 = Funcs.GetObj(L, 1) as UnityEngine.Material;
			if (arg0 == null) {
				LuaStatic.traceback(L, "nullobj call");
				LuaDLL.lua_error(L);
				return 1;
			}
			int arg1 = 0;
			arg1 = LuaDLL.lua_tointeger(L, 2);
			UnityEngine.Color result = arg0.GetColor(arg1);
			string type = result.GetType().Name;
			if (LuaDLL.lua_isstring(L, 3)) {
				type = LuaDLL.lua_tostring(L, 3);
			}
		
			LuaStatic.addGameObject2Lua(L, (object)result, type);
			return 1;
		}
		/// <summary>
		/// Reads the Vector4 at index 3 through LuaStatic.ReadVector4FromLua. Unlike the color
		/// setters there is no nil branch, so a missing value is handled however that helper
		/// handles it.
		/// </summary>
		[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
		public static int SetVector(System.IntPtr L) {
			// SetVector
			UnityEngine.Material arg0 = Funcs.GetObj(L, 1) as UnityEngine.Material;
			if (arg0 == null) {
				LuaStatic.traceback(L, "nullobj call");
				LuaDLL.lua_error(L);
				return 1;
			}
			string arg1 = null;
			arg1 = LuaDLL.lua_tostring(L, 2);
			UnityEngine.Vector4 arg2 = new UnityEngine.Vector4();
			UnityEngine.Vector4 temp=new UnityEngine.Vector4();
			temp = LuaStatic.ReadVector4FromLua(L, 3);
			arg2 = temp;
			arg0.SetVector(arg1, arg2);
			return 0;
		}
		[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
		public static int SetVector_2(System.IntPtr L) {
			// SetVector
			UnityEngine.Material arg0 = Funcs.GetObj(L, 1) as UnityEngine.Material;
			if (arg0 == null) {
				LuaStatic.traceback(L, "nullobj call");
				LuaDLL.lua_error(L);
				return 1;
			}
			int arg1 = 0;
			arg1 = LuaDLL.lua_tointeger(L, 2);
			UnityEngine.Vector4 arg2 = new UnityEngine.Vector4();
			UnityEngine.Vector4 temp=new UnityEngine.Vector4();
			temp = LuaStatic.ReadVector4FromLua(L, 3);
			arg2 = temp;
			arg0.SetVector(arg1, arg2);
			return 0;
		}
		/// <summary>
		/// Pushes the result with WriteVector4ToLua. Unlike GetColor, it takes no type-tag argument
		/// at index 3.
		/// </summary>
		[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
		public static int GetVector(System.IntPtr L) {
			// GetVector
			UnityEngine.Material arg0 = Funcs.GetObj(L, 1) as UnityEngine.Material;
			if (arg0 == null) {
				LuaStatic.traceback(L, "nullobj call");
				LuaDLL.lua_error(L);
				return 1;
			}
			string arg1 = null;
			arg1 = LuaDLL.lua_tostring(L, 2);
			UnityEngine.Vector4 result = arg0.GetVector(arg1);
		
			LuaStatic.WriteVector4ToLua(L, result);
			return 1;
		}
		[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
		public static int GetVector_2(System.IntPtr L) {
			// GetVector
			UnityEngine.Material arg0 = Funcs.GetObj(L, 1) as UnityEngine.Material;
			if (arg0 == null) {
				LuaStatic.traceback(L, "nullobj call");
				LuaDLL.lua_error(L);
				return 1;
			}
			int arg1 = 0;
			arg1 = LuaDLL.lua_tointeger(L, 2);
			UnityEngine.Vector4 result = arg0.GetVector(arg1);
		
			LuaStatic.WriteVector4ToLua(L, result);
			return 1;
		}
		/// <summary>
		/// Called as SetTexture(material, name, texture). A nil texture at index 3 is passed on as
		/// null. Any other object must be a Texture or the cast throws.
		/// </summary>
		[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
		public static int SetTexture(System.IntPtr L) {
			// SetTexture
			UnityEngine.Material arg0 = Funcs.GetObj(L, 1) as UnityEngine.Material;
			if (arg0 == null) {
				LuaStatic.traceback(L, "nullobj call");
				LuaDLL.lua_error(L);
				return 1;
			}
			string arg1 = null;
			arg1 = LuaDLL.lua_tostring(L, 2);
			UnityEngine.Texture arg2 = default(UnityEngine.Texture);
			if (!LuaDLL.lua_isnil(L, 3)) {
				arg2 = (UnityEngine.Texture)Funcs.GetObj(L, 3);
			} else {
				arg2 = null;
			}
			arg0.SetTexture(arg1, arg2);
			return 0;
		}
		[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
		public static int SetTexture_2(System.IntPtr L) {
			// SetTexture
			UnityEngine.Material arg0 = Funcs.GetObj(L, 1) as UnityEngine.Material;
			if (arg0 == null) {
				LuaStatic.traceback(L, "nullobj call");
				LuaDLL.lua_error(L);
				return 1;
			}
			int arg1 = 0;
			arg1 = LuaDLL.lua_tointeger(L, 2);
			UnityEngine.Texture arg2 = default(UnityEngine.Texture);
			if (!LuaDLL.lua_isnil(L, 3)) {
				arg2 = (UnityEngine.Texture)Funcs.GetObj(L, 3);
			} else {
				arg2 = null;
			}
			arg0.SetTexture(arg1, arg2);
			return 0;
		}
		/// <summary>
		/// The type tag is the texture's runtime class name, so a Texture2D is tagged "Texture2D"
		/// rather than the "Texture" that get_mainTexture uses. A string at index 3 overrides the
		/// tag. When the material has no texture under that name, the override is ignored and a
		/// null wrapper with an empty tag is pushed.
		/// </summary>
		[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
		public static int GetTexture(System.IntPtr L) {
			// GetTexture
			UnityEngine.Material arg0 = Funcs.GetObj(L, 1) as UnityEngine.Material;
			if (arg0 == null) {
				LuaStatic.traceback(L, "nullobj call");
				LuaDLL.lua_error(L);
				return 1;
			}
			string arg1 = null;
			arg1 = LuaDLL.lua_tostring(L, 2);
			UnityEngine.Texture result = arg0.GetTexture(arg1);
			string type = string.Empty;
			// The runtime name is read only for a non-null result, because GetType on null would
			// throw NullReferenceException.
			if (result != null)
				type = result.GetType().Name;
			if (LuaDLL.lua_isstring(L, 3)) {
				type = LuaDLL.lua_tostring(L, 3);
			}
		
			if (result == null) {
				LuaStatic.addGameObject2Lua(L, null, string.Empty);
			} else {
				LuaStatic.addGameObject2Lua(L, (object)result, type);
			}
			return 1;
		}
		[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
		public static int GetTexture_2(System.IntPtr L) {
			// GetTexture
			UnityEngine.Material arg0 = Funcs.GetObj(L, 1) as UnityEngine.Material;
			if (arg0 == null) {
				LuaStatic.traceback(L, "nullobj call");
				LuaDLL.lua_error(L);
				return 1;
			}
			int arg1 = 0;
			arg1 = LuaDLL.lua_tointeger(L, 2);
			UnityEngine.Texture result = arg0.GetTexture(arg1);
			string type = string.Empty;
			if (result != null)
				type = result.GetType().Name;
			if (LuaDLL.lua_isstring(L, 3)) {
				type = LuaDLL.lua_tostring(L, 3);
			}
		
			if (result == null) {
				LuaStatic.addGameObject2Lua(L, null, string.Empty);
			} else {
				LuaStatic.addGameObject2Lua(L, (object)result, type);
			}
			return 1;
		}
		/// <summary>
		/// Offset and scale exist here only in name-based forms; Register installs no integer-id
		/// variants for them.
		/// </summary>
		[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
		public static int SetTextureOffset(System.IntPtr L) {
			// SetTextureOffset
			UnityEngine.Material arg0 = Funcs.GetObj(L, 1) as UnityEngine.Material;
			if (arg0 == null) {
				LuaStatic.traceback(L, "nullobj call");
				LuaDLL.lua_error(L);
				return 1;
			}
			string arg1 = null;
			arg1 = LuaDLL.lua_tostring(L, 2);
			UnityEngine.Vector2 arg2 = new UnityEngine.Vector2();
			UnityEngine.Vector2 temp=new UnityEngine.Vector2();
			temp = LuaStatic.ReadVector2FromLua(L, 3);
			arg2 = temp;
			arg0.SetTextureOffset(arg1, arg2);
			return 0;
		}
		[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
		public static int GetTextureOffset(System.IntPtr L) {
			// GetTextureOffset
			UnityEngine.Material arg0 = Funcs.GetObj(L, 1) as UnityEngine.Material;
			if (arg0 == null) {
				LuaStatic.traceback(L, "nullobj call");
				LuaDLL.lua_error(L);
				return 1;
			}
			string arg1 = null;
			arg1 = LuaDLL.lua_tostring(L, 2);
			UnityEngine.Vector2 result = arg0.GetTextureOffset(arg1);
		
			LuaStatic.WriteVector2ToLua(L, result);
			return 1;
		}
		[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
		public static int SetTextureScale(System.IntPtr L) {
			// SetTextureScale
			UnityEngine.Material arg0 = Funcs.GetObj(L, 1) as UnityEngine.Material;
			if (arg0 == null) {
				LuaStatic.traceback(L, "nullobj call");
				LuaDLL.lua_error(L);
				return 1;
			}
			string arg1 = null;
			arg1 = LuaDLL.lua_tostring(L, 2);
			UnityEngine.Vector2 arg2 = new UnityEngine.Vector2();
			UnityEngine.Vector2 temp=new UnityEngine.Vector2();
			temp = LuaStatic.ReadVector2FromLua(L, 3);
			arg2 = temp;
			arg0.SetTextureScale(arg1, arg2);
			return 0;
		}
		[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
		public static int GetTextureScale(System.IntPtr L) {
			// GetTextureScale
			UnityEngine.Material arg0 = Funcs.GetObj(L, 1) as UnityEngine.Material;
			if (arg0 == null) {
				LuaStatic.traceback(L, "nullobj call");
				LuaDLL.lua_error(L);
				return 1;
			}
			string arg1 = null;
			arg1 = LuaDLL.lua_tostring(L, 2);
			UnityEngine.Vector2 result = arg0.GetTextureScale(arg1);
		
			LuaStatic.WriteVector2ToLua(L, result);
			return 1;
		}
		/// <summary>
		/// A nil matrix at index 3 becomes new Matrix4x4(), whose sixteen elements are all 0. That
		/// is the zero matrix, not the identity.
		/// </summary>
		[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
		public static int SetMatrix(System.IntPtr L) {
			// SetMatrix
			UnityEngine.Material arg0 = Funcs.GetObj(L, 1) as UnityEngine.Material;
			if (arg0 == null) {
				LuaStatic.traceback(L, "nullobj call");
				LuaDLL.lua_error(L);
				return 1;
			}
			string arg1 = null;
			arg1 = LuaDLL.lua_tostring(L, 2);
			UnityEngine.Matrix4x4 arg2 = new UnityEngine.Matrix4x4();
			if (!LuaDLL.lua_isnil(L, 3)) {
				// Unboxing cast from the stored object. Anything other than a boxed Matrix4x4
				// throws.
				arg2 = (UnityEngine.Matrix4x4)Funcs.GetObj(L, 3);
			} else {
				arg2 = new UnityEngine.Matrix4x4();
			}
			arg0.SetMatrix(arg1, arg2);
			return 0;
		}
		[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
		public static int SetMatrix_2(System.IntPtr L) {
			// SetMatrix
			UnityEngine.Material arg0 = Funcs.GetObj(L, 1) as UnityEngine.Material;
			if (arg0 == null) {
				LuaStatic.traceback(L, "nullobj call");
				LuaDLL.lua_error(L);
				return 1;
			}
			int arg1 = 0;
			arg1 = LuaDLL.lua_tointeger(L, 2);
			UnityEngine.Matrix4x4 arg2 = new UnityEngine.Matrix4x4();
			if (!LuaDLL.lua_isnil(L, 3)) {
				arg2 = (UnityEngine.Matrix4x4)Funcs.GetObj(L, 3);
			} else {
				arg2 = new UnityEngine.Matrix4x4();
			}
			arg0.SetMatrix(arg1, arg2);
			return 0;
		}
		/// <summary>
		/// Tags the boxed matrix "Matrix4x4" unless index 3 holds a string, the same rule GetColor
		/// follows.
		/// </summary>
		[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
		public static int GetMatrix(System.IntPtr L) {
			// GetMatrix
			UnityEngine.Material arg0 = Funcs.GetObj(L, 1) as UnityEngine.Material;
			if (arg0 == null) {
				LuaStatic.traceback(L, "nullobj call");
				LuaDLL.lua_error(L);
				return 1;
			}
			string arg1 = null;
			arg1 = LuaDLL.lua_tostring(L, 2);
			UnityEngine.Matrix4x4 result = arg0.GetMatrix(arg1);
			string type = result.GetType().Name;
			if (LuaDLL.lua_isstring(L, 3)) {
				type = LuaDLL.lua_tostring(L, 3);
			}
		
			LuaStatic.addGameObject2Lua(L, (object)result, type);
			return 1;
		}
		[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
		public static int GetMatrix_2(System.IntPtr L) {
			// GetMatrix
			UnityEngine.Material arg0 = Funcs.GetObj(L, 1) as UnityEngine.Material;
			if (arg0 == null) {
				LuaStatic.traceback(L, "nullobj call");
				LuaDLL.lua_error(L);
				return 1;
			}
			int arg1 = 0;
			arg1 = LuaDLL.lua_tointeger(L, 2);
			UnityEngine.Matrix4x4 result = arg0.GetMatrix(arg1);
			string type = result.GetType().Name;
			if (LuaDLL.lua_isstring(L, 3)) {
				type = LuaDLL.lua_tostring(L, 3);
			}
		
			LuaStatic.addGameObject2Lua(L, (object)result, type);
			return 1;
		}
		/// <summary>
		/// lua_tonumber yields a double, which is narrowed to float here. Values beyond float range
		/// become infinity, and fractions round to the nearest float: for example, 0.1 is stored as
		/// about 0.1000000015.
		/// </summary>
		[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
		public static int SetFloat(System.IntPtr L) {
			// SetFloat
			UnityEngine.Material arg0 = Funcs.GetObj(L, 1) as UnityEngine.Material;
			if (arg0 == null) {
				LuaStatic.traceback(L, "nullobj call");
				LuaDLL.lua_error(L);
				return 1;
			}
			string arg1 = null;
			arg1 = LuaDLL.lua_tostring(L, 2);
			float arg2 = 0;
			arg2 = (float)LuaDLL.lua_tonumber(L, 3);
			arg0.SetFloat(arg1, arg2);
			return 0;
		}
		[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
		public static int SetFloat_2(System.IntPtr L) {
			// SetFloat
			UnityEngine.Material arg0 = Funcs.GetObj(L, 1) as UnityEngine.Material;
			if (arg0 == null) {
				LuaStatic.traceback(L, "nullobj call");
				LuaDLL.lua_error(L);
				return 1;
			}
			int arg1 = 0;
			arg1 = LuaDLL.lua_tointeger(L, 2);
			float arg2 = 0;
			arg2 = (float)LuaDLL.lua_tonumber(L, 3);
			arg0.SetFloat(arg1, arg2);
			return 0;
		}
		/// <summary>
		/// The float widens to double exactly when pushed, so Lua sees the stored float's value. A
		/// 0.1 set earlier reads back as about 0.1000000015, not 0.1.
		/// </summary>
		[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
		public static int GetFloat(System.IntPtr L) {
			// GetFloat
			UnityEngine.Material arg0 = Funcs.GetObj(L, 1) as UnityEngine.Material;
			if (arg0 == null) {
				LuaStatic.traceback(L, "nullobj call");
				LuaDLL.lua_error(L);
				return 1;
			}
			string arg1 = null;
			arg1 = LuaDLL.lua_tostring(L, 2);
			float result = arg0.GetFloat(arg1);
		
			LuaDLL.lua_pushnumber(L, result);
			return 1;
		}
		[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
		public static int GetFloat_2(System.IntPtr L) {
			// GetFloat
			UnityEngine.Material arg0 = Funcs.GetObj(L, 1) as UnityEngine.Material;
			if (arg0 == null) {
				LuaStatic.traceback(L, "nullobj call");
				LuaDLL.lua_error(L);
				return 1;
			}
			int arg1 = 0;
			arg1 = LuaDLL.lua_tointeger(L, 2);
			float result = arg0.GetFloat(arg1);
		
			LuaDLL.lua_pushnumber(L, result);
			return 1;
		}
		/// <summary>
		/// The value at index 3 is read with lua_tointeger, so a fractional Lua number is converted
		/// to an integer before Material.SetInt receives it.
		/// </summary>
		[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
		public static int SetInt(System.IntPtr L) {
			// SetInt
			UnityEngine.Material arg0 = Funcs.GetObj(L, 1) as UnityEngine.Material;
			if (arg0 == null) {
				LuaStatic.traceback(L, "nullobj call");
				LuaDLL.lua_error(L);
				return 1;
			}
			string arg1 = null;
			arg1 = LuaDLL.lua_tostring(L, 2);
			int arg2 = 0;
			arg2 = LuaDLL.lua_tointeger(L, 3);
			arg0.SetInt(arg1, arg2);
			return 0;
		}
		[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
		public static int SetInt_2(System.IntPtr L) {
			// SetInt
			UnityEngine.Material arg0 = Funcs.GetObj(L, 1) as UnityEngine.Material;
			if (arg0 == null) {
				LuaStatic.traceback(L, "nullobj call");
				LuaDLL.lua_error(L);
				return 1;
			}
			int arg1 = 0;
			arg1 = LuaDLL.lua_tointeger(L, 2);
			int arg2 = 0;
			arg2 = LuaDLL.lua_tointeger(L, 3);
			arg0.SetInt(arg1, arg2);
			return 0;
		}
		[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
		public static int GetInt(System.IntPtr L) {
			// GetInt
			UnityEngine.Material arg0 = Funcs.GetObj(L, 1) as UnityEngine.Material;
			if (arg0 == null) {
				LuaStatic.traceback(L, "nullobj call");
				LuaDLL.lua_error(L);
				return 1;
			}
			string arg1 = null;
			arg1 = LuaDLL.lua_tostring(L, 2);
			int result = arg0.GetInt(arg1);
		
			LuaDLL.lua_pushinteger(L, result);
			return 1;
		}
		[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
		public static int GetInt_2(System.IntPtr L) {
			// GetInt
			UnityEngine.Material arg0 = Funcs.GetObj(L, 1) as UnityEngine.Material;
			if (arg0 == null) {
				LuaStatic.traceback(L, "nullobj call");
				LuaDLL.lua_error(L);
				return 1;
			}
			int arg1 = 0;
			arg1 = LuaDLL.lua_tointeger(L, 2);
			int result = arg0.GetInt(arg1);
		
			LuaDLL.lua_pushinteger(L, result);
			return 1;
		}
		/// <summary>
		/// Only the name-based form exists. A nil buffer at index 3 is passed as null; any other
		/// object must be a ComputeBuffer or the cast throws.
		/// </summary>
		[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
		public static int SetBuffer(System.IntPtr L) {
			// SetBuffer
			UnityEngine.Material arg0 = Funcs.GetObj(L, 1) as UnityEngine.Material;
			if (arg0 == null) {
				LuaStatic.traceback(L, "nullobj call");
				LuaDLL.lua_error(L);
				return 1;
			}
			string arg1 = null;
			arg1 = LuaDLL.lua_tostring(L, 2);
			UnityEngine.ComputeBuffer arg2 = default(UnityEngine.ComputeBuffer);
			if (!LuaDLL.lua_isnil(L, 3)) {
				arg2 = (UnityEngine.ComputeBuffer)Funcs.GetObj(L, 3);
			} else {
				arg2 = null;
			}
			arg0.SetBuffer(arg1, arg2);
			return 0;
		}
		/// <summary>
		/// Pushes a plain Lua boolean rather than a wrapped object.
		/// </summary>
		[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
		public static int HasProperty(System.IntPtr L) {
			// HasProperty
			UnityEngine.Material arg0 = Funcs.GetObj(L, 1) as UnityEngine.Material;
			if (arg0 == null) {
				LuaStatic.traceback(L, "nullobj call");
				LuaDLL.lua_error(L);
				return 1;
			}
			string arg1 = null;
			arg1 = LuaDLL.lua_tostring(L, 2);
			bool result = arg0.HasProperty(arg1);
		
			LuaDLL.lua_pushboolean(L, result);
			return 1;
		}
		[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
		public static int HasProperty_2(System.IntPtr L) {
			// HasProperty
			UnityEngine.Material arg0 = Funcs.GetObj(L, 1) as UnityEngine.Material;
			if (arg0 == null) {
				LuaStatic.traceback(L, "nullobj call");
				LuaDLL.lua_error(L);
				return 1;
			}
			int arg1 = 0;
			arg1 = LuaDLL.lua_tointeger(L, 2);
			bool result = arg0.HasProperty(arg1);
		
			LuaDLL.lua_pushboolean(L, result);
			return 1;
		}
		/// <summary>
		/// Called as GetTag(material, tag, searchFallbacks, defaultValue). Index 3 is read with
		/// lua_toboolean, so under Lua truthiness any value except nil and false counts as true,
		/// including 0. The resulting string is pushed directly with lua_pushstring.
		/// </summary>
		[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
		public static int GetTag(System.IntPtr L) {
			// GetTag
			UnityEngine.Material arg0 = Funcs.GetObj(L, 1) as UnityEngine.Material;
			if (arg0 == null) {
				LuaStatic.traceback(L, "nullobj call");
				LuaDLL.lua_error(L);
				return 1;
			}
			string arg1 = null;
			arg1 = LuaDLL.lua_tostring(L, 2);
			bool arg2 = false;
			arg2 = LuaDLL.lua_toboolean(L, 3);
			string arg3 = null;
			arg3 = LuaDLL.lua_tostring(L, 4);
			string result = arg0.GetTag(arg1, arg2, arg3);
		
			LuaDLL.lua_pushstring(L, result);
			return 1;
		}
		/// <summary>
		/// Three-argument form that takes no default value. It is registered under its own name,
		/// GetTag_2.
		/// </summary>
		[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
		public static int GetTag_2(System.IntPtr L) {
			// GetTag
			UnityEngine.Material arg0 = Funcs.GetObj(L, 1) as UnityEngine.Material;
			if (arg0 == null) {
				LuaStatic.traceback(L, "nullobj call");
				LuaDLL.lua_error(L);
				return 1;
			}
			string arg1 = null;
			arg1 = LuaDLL.lua_tostring(L, 2);
			bool arg2 = false;
			arg2 = LuaDLL.lua_toboolean(L, 3);
			string result = arg0.GetTag(arg1, arg2);
		
			LuaDLL.lua_pushstring(L, result);
			return 1;
		}
		/// <summary>
		/// Called as Lerp(material, start, end, t). Either source material may be nil and is then
		/// passed as null. t is narrowed from double to float before the call.
		/// </summary>
		[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
		public static int Lerp(System.IntPtr L) {
			// Lerp
			UnityEngine.Material arg0 = Funcs.GetObj(L, 1) as UnityEngine.Material;
			if (arg0 == null) {
				LuaStatic.traceback(L, "nullobj call");
				LuaDLL.lua_error(L);
				return 1;
			}
			UnityEngine.Material arg1 = default(UnityEngine.Material);
			if (!LuaDLL.lua_isnil(L, 2)) {
				arg1 = (UnityEngine.Material)Funcs.GetObj(L, 2);
			} else {
				arg1 = null;
			}
			UnityEngine.Material arg2 = default(UnityEngine.Material);
			if (!LuaDLL.lua_isnil(L, 3)) {
				arg2 = (UnityEngine.Material)Funcs.GetObj(L, 3);
			} else {
				arg2 = null;
			}
			float arg3 = 0;
			arg3 = (float)LuaDLL.lua_tonumber(L, 4);
			arg0.Lerp(arg1, arg2, arg3);
			return 0;
		}
		/// <summary>
		/// Pushes the bool returned by Material.SetPass for the pass index read from index 2.
		/// </summary>
		[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
		public static int SetPass(System.IntPtr L) {
			// SetPass
			UnityEngine.Material arg0 = Funcs.GetObj(L, 1) as UnityEngine.Material;
			if (arg0 == null) {
				LuaStatic.traceback(L, "nullobj call");
				LuaDLL.lua_error(L);
				return 1;
			}
			int arg1 = 0;
			arg1 = LuaDLL.lua_tointeger(L, 2);
			bool result = arg0.SetPass(arg1);
		
			LuaDLL.lua_pushboolean(L, result);
			return 1;
		}
		/// <summary>
		/// Static entry: index 1 is the string handed to Material.Create, not a material, so this
		/// callback has no null guard. A string at index 2 replaces the runtime type name used as
		/// the tag.
		/// </summary>
		[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
		public static int Create(System.IntPtr L) {
			// Create
			string arg0 = null;
			arg0 = LuaDLL.lua_tostring(L, 1);
			UnityEngine.Material result = UnityEngine.Material.Create(arg0);
			string type = string.Empty;
			if (result != null)
				type = result.GetType().Name;
			if (LuaDLL.lua_isstring(L, 2)) {
				type = LuaDLL.lua_tostring(L, 2);
			}
		
			// A null result is pushed as a null wrapper with an empty tag, whatever index 2 held.
			if (result == null) {
				LuaStatic.addGameObject2Lua(L, null, string.Empty);
			} else {
				LuaStatic.addGameObject2Lua(L, (object)result, type);
			}
			return 1;
		}
		/// <summary>
		/// A nil source at index 2 is passed to CopyPropertiesFromMaterial as null.
		/// </summary>
		[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
		public static int CopyPropertiesFromMaterial(System.IntPtr L) {
			// CopyPropertiesFromMaterial
			UnityEngine.Material arg0 = Funcs.GetObj(L, 1) as UnityEngine.Material;
			if (arg0 == null) {
				LuaStatic.traceback(L, "nullobj call");
				LuaDLL.lua_error(L);
				return 1;
			}
			UnityEngine.Material arg1 = default(UnityEngine.Material);
			if (!LuaDLL.lua_isnil(L, 2)) {
				arg1 = (UnityEngine.Material)Funcs.GetObj(L, 2);
			} else {
				arg1 = null;
			}
			arg0.CopyPropertiesFromMaterial(arg1);
			return 0;
		}
		/// <summary>
		/// Turns on one keyword named by the string at index 2. set_shaderKeywords, by contrast,
		/// replaces the whole keyword list.
		/// </summary>
		[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
		public static int EnableKeyword(System.IntPtr L) {
			// EnableKeyword
			UnityEngine.Material arg0 = Funcs.GetObj(L, 1) as UnityEngine.Material;
			if (arg0 == null) {
				LuaStatic.traceback(L, "nullobj call");
				LuaDLL.lua_error(L);
				return 1;
			}
			string arg1 = null;
			arg1 = LuaDLL.lua_tostring(L, 2);
			arg0.EnableKeyword(arg1);
			return 0;
		}
		[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
		public static int DisableKeyword(System.IntPtr L) {
			// DisableKeyword
			UnityEngine.Material arg0 = Funcs.GetObj(L, 1) as UnityEngine.Material;
			if (arg0 == null) {
				LuaStatic.traceback(L, "nullobj call");
				LuaDLL.lua_error(L);
				return 1;
			}
			string arg1 = null;
			arg1 = LuaDLL.lua_tostring(L, 2);
			arg0.DisableKeyword(arg1);
			return 0;
		}
		/// <summary>
		/// Constructor entry, registered under the name "Material". It takes an optional shader at
		/// index 1 (nil passes null), builds a new Material and pushes it tagged "Material" as the
		/// single result.
		/// </summary>
		[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
		public static int Material(System.IntPtr L) {
			// .ctor
			UnityEngine.Shader arg0 = default(UnityEngine.Shader);
			if (!LuaDLL.lua_isnil(L, 1)) {
				arg0 = (UnityEngine.Shader)Funcs.GetObj(L, 1);
			} else {
				arg0 = null;
			}
			UnityEngine.Material obj = new UnityEngine.Material(arg0);
			LuaStatic.addGameObject2Lua(L, (object)obj, "Material");
			return 1;
		}
		/// <summary>
		/// Reports whether the userdata at index 1 no longer refers to a live material. It pushes
		/// true when the userdata's address is not a key in objs; otherwise it pushes the result of
		/// obj == null.
		/// </summary>
		[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
		public static int get_isnil(System.IntPtr L) {
			// get_isnil
			System.IntPtr ptr = LuaDLL.lua_touserdata(L, 1);
			UnityEngine.Material obj = null;
			object o = null;
			// The userdata's address, widened to Int64, is the key into objs.
			if (objs.TryGetValue(ptr.ToInt64(), out o)) {
				obj = (UnityEngine.Material)o;
				// obj is typed as Material, so == uses UnityEngine.Object's overloaded operator.
				// That operator also reports true for a material that has been destroyed while its
				// managed object is still referenced.
				LuaDLL.lua_pushboolean(L, obj == null);
			} else {
				LuaDLL.lua_pushboolean(L, true);
			}
			return 1;
		}
		/// <summary>
		/// Must run before SetMtLink, which reads back the mtMaterial global set here. The method
		/// table is created on the stack and each callback is stored under its Lua name. The stack
		/// is left as it was on entry.
		/// </summary>
		public static void Register(System.IntPtr L) {
			LuaDLL.lua_newtable(L);
			LuaDLL.lua_pushstdcallcfunction(L, new LuaCSFunction(get_shader));
			LuaDLL.lua_setfield(L, -2, "get_shader");
			LuaDLL.lua_pushstdcallcfunction(L, new LuaCSFunction(set_shader));
			LuaDLL.lua_setfield(L, -2, "set_shader");
			LuaDLL.lua_pushstdcallcfunction(L, new LuaCSFunction(get_color));
			LuaDLL.lua_setfield(L, -2, "get_color");
			LuaDLL.lua_pushstdcallcfunction(L, new LuaCSFunction(set_color));
			LuaDLL.lua_setfield(L, -2, "set_color");
			LuaDLL.lua_pushstdcallcfunction(L, new LuaCSFunction(get_mainTexture));
			LuaDLL.lua_setfield(L, -2, "get_mainTexture");
			LuaDLL.lua_pushstdcallcfunction(L, new LuaCSFunction(set_mainTexture));
			LuaDLL.lua_setfield(L, -2, "set_mainTexture");
			LuaDLL.lua_pushstdcallcfunction(L, new LuaCSFunction(get_mainTextureOffset));
			LuaDLL.lua_setfield(L, -2, "get_mainTextureOffset");
			LuaDLL.lua_pushstdcallcfunction(L, new LuaCSFunction(set_mainTextureOffset));
			LuaDLL.lua_setfield(L, -2, "set_mainTextureOffset");
			LuaDLL.lua_pushstdcallcfunction(L, new LuaCSFunction(get_mainTextureScale));
			LuaDLL.lua_setfield(L, -2, "get_mainTextureScale");
			LuaDLL.lua_pushstdcallcfunction(L, new LuaCSFunction(set_mainTextureScale));
			LuaDLL.lua_setfield(L, -2, "set_mainTextureScale");
			LuaDLL.lua_pushstdcallcfunction(L, new LuaCSFunction(get_passCount));
			LuaDLL.lua_setfield(L, -2, "get_passCount");
			LuaDLL.lua_pushstdcallcfunction(L, new LuaCSFunction(get_renderQueue));
			LuaDLL.lua_setfield(L, -2, "get_renderQueue");
			LuaDLL.lua_pushstdcallcfunction(L, new LuaCSFunction(set_renderQueue));
			LuaDLL.lua_setfield(L, -2, "set_renderQueue");
			LuaDLL.lua_pushstdcallcfunction(L, new LuaCSFunction(get_shaderKeywords));
			LuaDLL.lua_setfield(L, -2, "get_shaderKeywords");
			LuaDLL.lua_pushstdcallcfunction(L, new LuaCSFunction(set_shaderKeywords));
			LuaDLL.lua_setfield(L, -2, "set_shaderKeywords");
			LuaDLL.lua_pushstdcallcfunction(L, new LuaCSFunction(SetColor));
			LuaDLL.lua_setfield(L, -2, "SetColor");
			LuaDLL.lua_pushstdcallcfunction(L, new LuaCSFunction(SetColor_2));
			LuaDLL.lua_setfield(L, -2, "SetColor_2");
			LuaDLL.lua_pushstdcallcfunction(L, new LuaCSFunction(GetColor));
			LuaDLL.lua_setfield(L, -2, "GetColor");
			LuaDLL.lua_pushstdcallcfunction(L, new LuaCSFunction(GetColor_2));
			LuaDLL.lua_setfield(L, -2, "GetColor_2");
			LuaDLL.lua_pushstdcallcfunction(L, new LuaCSFunction(SetVector));
			LuaDLL.lua_setfield(L, -2, "SetVector");
			LuaDLL.lua_pushstdcallcfunction(L, new LuaCSFunction(SetVector_2));
			LuaDLL.lua_setfield(L, -2, "SetVector_2");
			LuaDLL.lua_pushstdcallcfunction(L, new LuaCSFunction(GetVector));
			LuaDLL.lua_setfield(L, -2, "GetVector");
			LuaDLL.lua_pushstdcallcfunction(L, new LuaCSFunction(GetVector_2));
			LuaDLL.lua_setfield(L, -2, "GetVector_2");
			LuaDLL.lua_pushstdcallcfunction(L, new LuaCSFunction(SetTexture));
			LuaDLL.lua_setfield(L, -2, "SetTexture");
			LuaDLL.lua_pushstdcallcfunction(L, new LuaCSFunction(SetTexture_2));
			LuaDLL.lua_setfield(L, -2, "SetTexture_2");
			LuaDLL.lua_pushstdcallcfunction(L, new LuaCSFunction(GetTexture));
			LuaDLL.lua_setfield(L, -2, "GetTexture");
			LuaDLL.lua_pushstdcallcfunction(L, new LuaCSFunction(GetTexture_2));
			LuaDLL.lua_setfield(L, -2, "GetTexture_2");
			LuaDLL.lua_pushstdcallcfunction(L, new LuaCSFunction(SetTextureOffset));
			LuaDLL.lua_setfield(L, -2, "SetTextureOffset");
			LuaDLL.lua_pushstdcallcfunction(L, new LuaCSFunction(GetTextureOffset));
			LuaDLL.lua_setfield(L, -2, "GetTextureOffset");
			LuaDLL.lua_pushstdcallcfunction(L, new LuaCSFunction(SetTextureScale));
			LuaDLL.lua_setfield(L, -2, "SetTextureScale");
			LuaDLL.lua_pushstdcallcfunction(L, new LuaCSFunction(GetTextureScale));
			LuaDLL.lua_setfield(L, -2, "GetTextureScale");
			LuaDLL.lua_pushstdcallcfunction(L, new LuaCSFunction(SetMatrix));
			LuaDLL.lua_setfield(L, -2, "SetMatrix");
			LuaDLL.lua_pushstdcallcfunction(L, new LuaCSFunction(SetMatrix_2));
			LuaDLL.lua_setfield(L, -2, "SetMatrix_2");
			LuaDLL.lua_pushstdcallcfunction(L, new LuaCSFunction(GetMatrix));
			LuaDLL.lua_setfield(L, -2, "GetMatrix");
			LuaDLL.lua_pushstdcallcfunction(L, new LuaCSFunction(GetMatrix_2));
			LuaDLL.lua_setfield(L, -2, "GetMatrix_2");
			LuaDLL.lua_pushstdcallcfunction(L, new LuaCSFunction(SetFloat));
			LuaDLL.lua_setfield(L, -2, "SetFloat");
			LuaDLL.lua_pushstdcallcfunction(L, new LuaCSFunction(SetFloat_2));
			LuaDLL.lua_setfield(L, -2, "SetFloat_2");
			LuaDLL.lua_pushstdcallcfunction(L, new LuaCSFunction(GetFloat));
			LuaDLL.lua_setfield(L, -2, "GetFloat");
			LuaDLL.lua_pushstdcallcfunction(L, new LuaCSFunction(GetFloat_2));
			LuaDLL.lua_setfield(L, -2, "GetFloat_2");
			LuaDLL.lua_pushstdcallcfunction(L, new LuaCSFunction(SetInt));
			LuaDLL.lua_setfield(L, -2, "SetInt");
			LuaDLL.lua_pushstdcallcfunction(L, new LuaCSFunction(SetInt_2));
			LuaDLL.lua_setfield(L, -2, "SetInt_2");
			LuaDLL.lua_pushstdcallcfunction(L, new LuaCSFunction(GetInt));
			LuaDLL.lua_setfield(L, -2, "GetInt");
			LuaDLL.lua_pushstdcallcfunction(L, new LuaCSFunction(GetInt_2));
			LuaDLL.lua_setfield(L, -2, "GetInt_2");
			LuaDLL.lua_pushstdcallcfunction(L, new LuaCSFunction(SetBuffer));
			LuaDLL.lua_setfield(L, -2, "SetBuffer");
			LuaDLL.lua_pushstdcallcfunction(L, new LuaCSFunction(HasProperty));
			LuaDLL.lua_setfield(L, -2, "HasProperty");
			LuaDLL.lua_pushstdcallcfunction(L, new LuaCSFunction(HasProperty_2));
			LuaDLL.lua_setfield(L, -2, "HasProperty_2");
			LuaDLL.lua_pushstdcallcfunction(L, new LuaCSFunction(GetTag));
			LuaDLL.lua_setfield(L, -2, "GetTag");
			LuaDLL.lua_pushstdcallcfunction(L, new LuaCSFunction(GetTag_2));
			LuaDLL.lua_setfield(L, -2, "GetTag_2");
			LuaDLL.lua_pushstdcallcfunction(L, new LuaCSFunction(Lerp));
			LuaDLL.lua_setfield(L, -2, "Lerp");
			LuaDLL.lua_pushstdcallcfunction(L, new LuaCSFunction(SetPass));
			LuaDLL.lua_setfield(L, -2, "SetPass");
			LuaDLL.lua_pushstdcallcfunction(L, new LuaCSFunction(Create));
			LuaDLL.lua_setfield(L, -2, "Create");
			LuaDLL.lua_pushstdcallcfunction(L, new LuaCSFunction(CopyPropertiesFromMaterial));
			LuaDLL.lua_setfield(L, -2, "CopyPropertiesFromMaterial");
			LuaDLL.lua_pushstdcallcfunction(L, new LuaCSFunction(EnableKeyword));
			LuaDLL.lua_setfield(L, -2, "EnableKeyword");
			LuaDLL.lua_pushstdcallcfunction(L, new LuaCSFunction(DisableKeyword));
			LuaDLL.lua_setfield(L, -2, "DisableKeyword");
			LuaDLL.lua_pushstdcallcfunction(L, new LuaCSFunction(Material));
			LuaDLL.lua_setfield(L, -2, "Material");
			LuaDLL.lua_pushstdcallcfunction(L, new LuaCSFunction(get_isnil));
			LuaDLL.lua_setfield(L, -2, "get_isnil");
			// unbind is the one entry whose callback lives outside this class, in LuaStatic.
			LuaDLL.lua_pushstdcallcfunction(L, new LuaCSFunction(LuaStatic.removeGameObjectFrameCache));
			LuaDLL.lua_setfield(L, -2, "unbind");
			// The table is duplicated so that setglobal can consume the copy. The original stays
			// on the stack to become the __index of the next table.
			LuaDLL.lua_pushvalue(L, -1);
			LuaDLL.lua_setglobal(L, "mtMaterial");
			// Stack here: methods, new table. pushvalue(-2) copies the method table so
			// setfield(-2, "__index") can store it in the new table, which setglobal then pops as
			// mtpMaterial. Any value that has mtpMaterial as its metatable looks up missing fields
			// in the method table.
			LuaDLL.lua_newtable(L);
			LuaDLL.lua_pushvalue(L, -2);
			LuaDLL.lua_setfield(L, -2, "__index");
			LuaDLL.lua_setglobal(L, "mtpMaterial");
			// Pops the remaining method table, which balances the stack.
			LuaDLL.lua_pop(L, 1);
		}
		/// <summary>
		/// Requires Register to have run so that mtMaterial exists. It also reads the globals
		/// mtpObject and createcstable, which must already be defined. The stack ends where it
		/// started.
		/// </summary>
		public static void SetMtLink(System.IntPtr L) {
			LuaDLL.lua_getglobal(L, "mtMaterial");
			LuaDLL.lua_getglobal(L, "mtpObject");
			// With mtMaterial below mtpObject on the stack, this makes mtpObject the metatable of
			// the method table. Names missing from mtMaterial are then resolved through
			// mtpObject's __index, if it has one, the same way mtpMaterial is built to work.
			LuaDLL.lua_setmetatable(L, -2);
			// After this the stack is mtMaterial, T. T receives the type name "Material" and the
			// __gc callback.
			LuaDLL.lua_newtable(L);
			LuaDLL.lua_pushstring(L, "Material");
			LuaDLL.lua_setfield(L, -2, "name");
			LuaDLL.lua_pushstdcallcfunction(L, new LuaCSFunction(LuaStatic.GameObjectGC));
			LuaDLL.lua_setfield(L, -2, "__gc");
			// Stack: mtMaterial, T, U. Each pushvalue(-4) copies the entry three below the top.
			// Because every push raises the top by one, the three calls copy mtMaterial, T and U
			// in turn, giving createcstable(mtMaterial, T, U).
			LuaDLL.lua_newtable(L);
			LuaDLL.lua_getglobal(L, "createcstable");
			LuaDLL.lua_pushvalue(L, -4);
			LuaDLL.lua_pushvalue(L, -4);
			LuaDLL.lua_pushvalue(L, -4);
			// A pcall with 3 arguments and 0 results removes the function and its arguments,
			// leaving mtMaterial, T, U.
			LuaDLL.lua_pcall(L, 3, 0, 0);
			// Sets U as the metatable of T and pops U. setglobal then publishes T as Material, and
			// the final pop removes mtMaterial.
			LuaDLL.lua_setmetatable(L, -2);
			LuaDLL.lua_setglobal(L, "Material");
			LuaDLL.lua_pop(L, 1);
		}
	}
}
