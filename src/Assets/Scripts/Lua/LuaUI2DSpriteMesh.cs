/*
 * Exposes a UI2DSpriteMesh component's properties and methods to Lua as C-callable functions. Each
 * function gets the component from Lua argument 1 through Funcs.GetObj and raises a Lua error if
 * it is missing. It then reads or writes one member, converting between Lua values and Unity types
 * with the LuaStatic helpers. Array members go out as 1-based Lua tables and come back by walking
 * keys 1 to the table's length. Register builds the method table and its proxy as globals, and
 * SetMtLink must run after it, once mtpUIBasicSprite exists, to chain lookups and publish the
 * global UI2DSpriteMesh table.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

namespace LuaInterface
{
	public class LuaUI2DSpriteMesh
	{
		/// <summary>
		/// Holds the same dictionary instance as LuaStatic.objs, not a copy, so get_isnil sees
		/// every userdata-to-object entry the rest of the binding layer records.
		/// </summary>
		public static readonly Dictionary<long, object> objs = LuaStatic.objs;
		/// <summary>
		/// Returns one value. When sprite2D is null it pushes through addGameObject2Lua with a null
		/// object and an empty type name, so Lua gets that helper's null form rather than a typed
		/// Sprite wrapper.
		/// </summary>
		[MonoPInvokeCallback(typeof(LuaCSFunction))]
		public static int get_sprite2D(IntPtr L)
		{
			// Every function starts with the same guard: a non-component in argument 1 fails the
			// 'as' cast and goes the error route, just like a nil argument. The return after
			// lua_error only matters if lua_error returns.
			UI2DSpriteMesh val = Funcs.GetObj(L, 1) as UI2DSpriteMesh;
			if (val == null)
			{
				LuaStatic.traceback(L, "nullobj call");
				LuaDLL.lua_error(L);
				return 1;
			}
			if (val.sprite2D == null)
			{
				LuaStatic.addGameObject2Lua(L, null, string.Empty);
			}
			else
			{
				LuaStatic.addGameObject2Lua(L, val.sprite2D, "Sprite");
			}
			return 1;
		}
		/// <summary>
		/// Lua nil clears the field. Any other value is hard-cast to Sprite, so passing a different
		/// object type throws InvalidCastException instead of being ignored. The material, shader,
		/// mBytes and nextSprite setters below follow the same pattern with their own types.
		/// </summary>
		[MonoPInvokeCallback(typeof(LuaCSFunction))]
		public static int set_sprite2D(IntPtr L)
		{
			UI2DSpriteMesh val = Funcs.GetObj(L, 1) as UI2DSpriteMesh;
			if (val == null)
			{
				LuaStatic.traceback(L, "nullobj call");
				LuaDLL.lua_error(L);
				return 1;
			}
			if (!LuaDLL.lua_isnil(L, 2))
			{
				val.sprite2D = (Sprite)Funcs.GetObj(L, 2);
			}
			else
			{
				val.sprite2D = null;
			}
			return 0;
		}
		[MonoPInvokeCallback(typeof(LuaCSFunction))]
		public static int get_material(IntPtr L)
		{
			UI2DSpriteMesh val = Funcs.GetObj(L, 1) as UI2DSpriteMesh;
			if (val == null)
			{
				LuaStatic.traceback(L, "nullobj call");
				LuaDLL.lua_error(L);
				return 1;
			}
			if (val.material == null)
			{
				LuaStatic.addGameObject2Lua(L, null, string.Empty);
			}
			else
			{
				LuaStatic.addGameObject2Lua(L, val.material, "Material");
			}
			return 1;
		}
		[MonoPInvokeCallback(typeof(LuaCSFunction))]
		public static int set_material(IntPtr L)
		{
			UI2DSpriteMesh val = Funcs.GetObj(L, 1) as UI2DSpriteMesh;
			if (val == null)
			{
				LuaStatic.traceback(L, "nullobj call");
				LuaDLL.lua_error(L);
				return 1;
			}
			if (!LuaDLL.lua_isnil(L, 2))
			{
				val.material = (Material)Funcs.GetObj(L, 2);
			}
			else
			{
				val.material = null;
			}
			return 0;
		}
		[MonoPInvokeCallback(typeof(LuaCSFunction))]
		public static int get_shader(IntPtr L)
		{
			UI2DSpriteMesh val = Funcs.GetObj(L, 1) as UI2DSpriteMesh;
			if (val == null)
			{
				LuaStatic.traceback(L, "nullobj call");
				LuaDLL.lua_error(L);
				return 1;
			}
			if (val.shader == null)
			{
				LuaStatic.addGameObject2Lua(L, null, string.Empty);
			}
			else
			{
				LuaStatic.addGameObject2Lua(L, val.shader, "Shader");
			}
			return 1;
		}
		[MonoPInvokeCallback(typeof(LuaCSFunction))]
		public static int set_shader(IntPtr L)
		{
			UI2DSpriteMesh val = Funcs.GetObj(L, 1) as UI2DSpriteMesh;
			if (val == null)
			{
				LuaStatic.traceback(L, "nullobj call");
				LuaDLL.lua_error(L);
				return 1;
			}
			if (!LuaDLL.lua_isnil(L, 2))
			{
				val.shader = (Shader)Funcs.GetObj(L, 2);
			}
			else
			{
				val.shader = null;
			}
			return 0;
		}
		/// <summary>
		/// There is no setter for mainTexture, so Register exposes it to Lua as read-only.
		/// </summary>
		[MonoPInvokeCallback(typeof(LuaCSFunction))]
		public static int get_mainTexture(IntPtr L)
		{
			UI2DSpriteMesh val = Funcs.GetObj(L, 1) as UI2DSpriteMesh;
			if (val == null)
			{
				LuaStatic.traceback(L, "nullobj call");
				LuaDLL.lua_error(L);
				return 1;
			}
			if (val.mainTexture == null)
			{
				LuaStatic.addGameObject2Lua(L, null, string.Empty);
			}
			else
			{
				LuaStatic.addGameObject2Lua(L, val.mainTexture, "Texture");
			}
			return 1;
		}
		[MonoPInvokeCallback(typeof(LuaCSFunction))]
		public static int get_premultipliedAlpha(IntPtr L)
		{
			UI2DSpriteMesh val = Funcs.GetObj(L, 1) as UI2DSpriteMesh;
			if (val == null)
			{
				LuaStatic.traceback(L, "nullobj call");
				LuaDLL.lua_error(L);
				return 1;
			}
			LuaDLL.lua_pushboolean(L, val.premultipliedAlpha);
			return 1;
		}
		/// <summary>
		/// Pushes the Vector4 in whatever Lua shape LuaStatic.WriteVector4ToLua uses. set_border
		/// reads the same shape back with ReadVector4FromLua.
		/// </summary>
		[MonoPInvokeCallback(typeof(LuaCSFunction))]
		public static int get_drawingDimensions(IntPtr L)
		{
			UI2DSpriteMesh val = Funcs.GetObj(L, 1) as UI2DSpriteMesh;
			if (val == null)
			{
				LuaStatic.traceback(L, "nullobj call");
				LuaDLL.lua_error(L);
				return 1;
			}
			LuaStatic.WriteVector4ToLua(L, val.drawingDimensions);
			return 1;
		}
		[MonoPInvokeCallback(typeof(LuaCSFunction))]
		public static int get_border(IntPtr L)
		{
			UI2DSpriteMesh val = Funcs.GetObj(L, 1) as UI2DSpriteMesh;
			if (val == null)
			{
				LuaStatic.traceback(L, "nullobj call");
				LuaDLL.lua_error(L);
				return 1;
			}
			LuaStatic.WriteVector4ToLua(L, val.border);
			return 1;
		}
		/// <summary>
		/// Argument 2 must be in the shape ReadVector4FromLua expects. The value is assigned whole,
		/// so Lua cannot change one edge of the border without sending all four components.
		/// </summary>
		[MonoPInvokeCallback(typeof(LuaCSFunction))]
		public static int set_border(IntPtr L)
		{
			UI2DSpriteMesh val = Funcs.GetObj(L, 1) as UI2DSpriteMesh;
			if (val == null)
			{
				LuaStatic.traceback(L, "nullobj call");
				LuaDLL.lua_error(L);
				return 1;
			}
			Vector4 border = default(Vector4);
			border = LuaStatic.ReadVector4FromLua(L, 2);
			val.border = border;
			return 0;
		}
		/// <summary>
		/// Builds a Lua array by pushing each element, then its 1-based key, and swapping them with
		/// lua_insert so settable(-3) stores t[key] = value. For example, two vertices become t[1]
		/// and t[2], with the new table still on top as the single return value.
		/// </summary>
		[MonoPInvokeCallback(typeof(LuaCSFunction))]
		public static int get_overrideVertices(IntPtr L)
		{
			UI2DSpriteMesh val = Funcs.GetObj(L, 1) as UI2DSpriteMesh;
			if (val == null)
			{
				LuaStatic.traceback(L, "nullobj call");
				LuaDLL.lua_error(L);
				return 1;
			}
			int num = 0;
			LuaDLL.lua_newtable(L);
			Vector2[] overrideVertices = val.overrideVertices;
			// An empty array yields an empty table. The per-element push and pop leave the stack
			// at the table alone after each pass.
			foreach (Vector2 val2 in overrideVertices)
			{
				LuaStatic.WriteVector2ToLua(L, val2);
				num++;
				LuaDLL.lua_pushnumber(L, num);
				LuaDLL.lua_insert(L, -2);
				LuaDLL.lua_settable(L, -3);
			}
			return 1;
		}
		/// <summary>
		/// Replaces the whole array with a new one of length lua_objlen(argument 2). Indexing with
		/// -2 after pushing the key reaches the table only if the table is on top of the stack, so
		/// the call expects exactly the component and the table.
		/// </summary>
		[MonoPInvokeCallback(typeof(LuaCSFunction))]
		public static int set_overrideVertices(IntPtr L)
		{
			UI2DSpriteMesh val = Funcs.GetObj(L, 1) as UI2DSpriteMesh;
			if (val == null)
			{
				LuaStatic.traceback(L, "nullobj call");
				LuaDLL.lua_error(L);
				return 1;
			}
			List<Vector2> list = new List<Vector2>();
			int num = LuaDLL.lua_objlen(L, 2);
			// Reads t[i+1] for i from 0, converts it with ReadVector2FromLua and pops it, so the
			// table is back on top for the next lookup. A table {v1, v2, v3} gives a 3-element
			// array in the same order.
			for (int i = 0; i < num; i++)
			{
				Vector2 v = default(Vector2);
				LuaDLL.lua_pushinteger(L, i + 1);
				LuaDLL.lua_gettable(L, -2);
				Vector2 val2 = default(Vector2);
				val2 = LuaStatic.ReadVector2FromLua(L, -1);
				v = val2;
				LuaDLL.lua_pop(L, 1);
				list.Add(v);
			}
			val.overrideVertices = list.ToArray();
			return 0;
		}
		/// <summary>
		/// Same table-building scheme as get_overrideVertices, but the elements are plain integers
		/// pushed with lua_pushinteger.
		/// </summary>
		[MonoPInvokeCallback(typeof(LuaCSFunction))]
		public static int get_nextSubMeshStartIndex(IntPtr L)
		{
			UI2DSpriteMesh val = Funcs.GetObj(L, 1) as UI2DSpriteMesh;
			if (val == null)
			{
				LuaStatic.traceback(L, "nullobj call");
				LuaDLL.lua_error(L);
				return 1;
			}
			int num = 0;
			LuaDLL.lua_newtable(L);
			int[] nextSubMeshStartIndex = val.nextSubMeshStartIndex;
			foreach (int num2 in nextSubMeshStartIndex)
			{
				LuaDLL.lua_pushinteger(L, num2);
				num++;
				LuaDLL.lua_pushnumber(L, num);
				LuaDLL.lua_insert(L, -2);
				LuaDLL.lua_settable(L, -3);
			}
			return 1;
		}
		/// <summary>
		/// lua_tointeger turns a nil or non-numeric element into 0, so holes in the Lua table
		/// become zero indices rather than errors. Like the other array setters, this expects the
		/// table as the last argument.
		/// </summary>
		[MonoPInvokeCallback(typeof(LuaCSFunction))]
		public static int set_nextSubMeshStartIndex(IntPtr L)
		{
			UI2DSpriteMesh val = Funcs.GetObj(L, 1) as UI2DSpriteMesh;
			if (val == null)
			{
				LuaStatic.traceback(L, "nullobj call");
				LuaDLL.lua_error(L);
				return 1;
			}
			List<int> list = new List<int>();
			int num = LuaDLL.lua_objlen(L, 2);
			for (int i = 0; i < num; i++)
			{
				int num2 = 0;
				LuaDLL.lua_pushinteger(L, i + 1);
				LuaDLL.lua_gettable(L, -2);
				num2 = LuaDLL.lua_tointeger(L, -1);
				LuaDLL.lua_pop(L, 1);
				list.Add(num2);
			}
			val.nextSubMeshStartIndex = list.ToArray();
			return 0;
		}
		/// <summary>
		/// Each Color is wrapped by addGameObject2Lua under the "Color" type name, so Lua receives
		/// wrapper objects rather than numeric tuples. set_colors unwraps them through
		/// Funcs.GetObj.
		/// </summary>
		[MonoPInvokeCallback(typeof(LuaCSFunction))]
		public static int get_colors(IntPtr L)
		{
			UI2DSpriteMesh val = Funcs.GetObj(L, 1) as UI2DSpriteMesh;
			if (val == null)
			{
				LuaStatic.traceback(L, "nullobj call");
				LuaDLL.lua_error(L);
				return 1;
			}
			int num = 0;
			LuaDLL.lua_newtable(L);
			Color[] colors = val.colors;
			foreach (Color obj in colors)
			{
				LuaStatic.addGameObject2Lua(L, obj, "Color");
				num++;
				LuaDLL.lua_pushnumber(L, num);
				LuaDLL.lua_insert(L, -2);
				LuaDLL.lua_settable(L, -3);
			}
			return 1;
		}
		[MonoPInvokeCallback(typeof(LuaCSFunction))]
		public static int set_colors(IntPtr L)
		{
			UI2DSpriteMesh val = Funcs.GetObj(L, 1) as UI2DSpriteMesh;
			if (val == null)
			{
				LuaStatic.traceback(L, "nullobj call");
				LuaDLL.lua_error(L);
				return 1;
			}
			List<Color> list = new List<Color>();
			int num = LuaDLL.lua_objlen(L, 2);
			// A nil element becomes default(Color), which is all-zero (0,0,0,0). Non-nil elements
			// are hard-cast, so a value that is not a boxed Color throws. Table {c1, nil, c3} with
			// length 3 gives c1, zero colour, c3.
			for (int i = 0; i < num; i++)
			{
				Color val2 = default(Color);
				LuaDLL.lua_pushinteger(L, i + 1);
				LuaDLL.lua_gettable(L, -2);
				if (!LuaDLL.lua_isnil(L, -1))
				{
					val2 = (Color)Funcs.GetObj(L, -1);
				}
				else
				{
					Color val3 = default(Color);
					val2 = val3;
				}
				LuaDLL.lua_pop(L, 1);
				list.Add(val2);
			}
			val.colors = list.ToArray();
			return 0;
		}
		[MonoPInvokeCallback(typeof(LuaCSFunction))]
		public static int get_mBytes(IntPtr L)
		{
			UI2DSpriteMesh val = Funcs.GetObj(L, 1) as UI2DSpriteMesh;
			if (val == null)
			{
				LuaStatic.traceback(L, "nullobj call");
				LuaDLL.lua_error(L);
				return 1;
			}
			if (val.mBytes == null)
			{
				LuaStatic.addGameObject2Lua(L, null, string.Empty);
			}
			else
			{
				LuaStatic.addGameObject2Lua(L, val.mBytes, "TextAsset");
			}
			return 1;
		}
		[MonoPInvokeCallback(typeof(LuaCSFunction))]
		public static int set_mBytes(IntPtr L)
		{
			UI2DSpriteMesh val = Funcs.GetObj(L, 1) as UI2DSpriteMesh;
			if (val == null)
			{
				LuaStatic.traceback(L, "nullobj call");
				LuaDLL.lua_error(L);
				return 1;
			}
			if (!LuaDLL.lua_isnil(L, 2))
			{
				val.mBytes = (TextAsset)Funcs.GetObj(L, 2);
			}
			else
			{
				val.mBytes = null;
			}
			return 0;
		}
		[MonoPInvokeCallback(typeof(LuaCSFunction))]
		public static int get_nextSprite(IntPtr L)
		{
			UI2DSpriteMesh val = Funcs.GetObj(L, 1) as UI2DSpriteMesh;
			if (val == null)
			{
				LuaStatic.traceback(L, "nullobj call");
				LuaDLL.lua_error(L);
				return 1;
			}
			if (val.nextSprite == null)
			{
				LuaStatic.addGameObject2Lua(L, null, string.Empty);
			}
			else
			{
				LuaStatic.addGameObject2Lua(L, val.nextSprite, "Sprite");
			}
			return 1;
		}
		[MonoPInvokeCallback(typeof(LuaCSFunction))]
		public static int set_nextSprite(IntPtr L)
		{
			UI2DSpriteMesh val = Funcs.GetObj(L, 1) as UI2DSpriteMesh;
			if (val == null)
			{
				LuaStatic.traceback(L, "nullobj call");
				LuaDLL.lua_error(L);
				return 1;
			}
			if (!LuaDLL.lua_isnil(L, 2))
			{
				val.nextSprite = (Sprite)Funcs.GetObj(L, 2);
			}
			else
			{
				val.nextSprite = null;
			}
			return 0;
		}
		/// <summary>
		/// Calls ReadFromBytes on the component with no arguments, so whatever it reads must
		/// already be set on the component, for example through set_mBytes.
		/// </summary>
		[MonoPInvokeCallback(typeof(LuaCSFunction))]
		public static int ReadFromBytes(IntPtr L)
		{
			UI2DSpriteMesh val = Funcs.GetObj(L, 1) as UI2DSpriteMesh;
			if (val == null)
			{
				LuaStatic.traceback(L, "nullobj call");
				LuaDLL.lua_error(L);
				return 1;
			}
			val.ReadFromBytes();
			return 0;
		}
		[MonoPInvokeCallback(typeof(LuaCSFunction))]
		public static int MakePixelPerfect(IntPtr L)
		{
			UI2DSpriteMesh val = Funcs.GetObj(L, 1) as UI2DSpriteMesh;
			if (val == null)
			{
				LuaStatic.traceback(L, "nullobj call");
				LuaDLL.lua_error(L);
				return 1;
			}
			val.MakePixelPerfect();
			return 0;
		}
		/// <summary>
		/// Collects three Lua arrays into BetterLists and passes them to the component's OnFill:
		/// argument 2 holds Vector3 vertices, argument 3 holds Vector2 UVs and argument 4 holds
		/// colours. The list lengths come from each table's own lua_objlen and are not checked
		/// against each other.
		/// </summary>
		[MonoPInvokeCallback(typeof(LuaCSFunction))]
		public static int OnFill(IntPtr L)
		{
			UI2DSpriteMesh val = Funcs.GetObj(L, 1) as UI2DSpriteMesh;
			if (val == null)
			{
				LuaStatic.traceback(L, "nullobj call");
				LuaDLL.lua_error(L);
				return 1;
			}
			BetterList<Vector3> verts = null;
			verts = new BetterList<Vector3>();
			int num = LuaDLL.lua_objlen(L, 2);
			for (int i = 0; i < num; i++)
			{
				Vector3 v = default(Vector3);
				LuaDLL.lua_pushinteger(L, i + 1);
				// Vertices and UVs are looked up through the absolute stack slots 2 and 3, so they
				// do not depend on how many arguments follow.
				LuaDLL.lua_gettable(L, 2);
				Vector3 val2 = default(Vector3);
				val2 = LuaStatic.ReadVector3FromLua(L, -1);
				v = val2;
				LuaDLL.lua_pop(L, 1);
				verts.Add(v);
			}
			BetterList<Vector2> uvs = null;
			uvs = new BetterList<Vector2>();
			int num2 = LuaDLL.lua_objlen(L, 3);
			for (int j = 0; j < num2; j++)
			{
				Vector2 v2 = default(Vector2);
				LuaDLL.lua_pushinteger(L, j + 1);
				LuaDLL.lua_gettable(L, 3);
				Vector2 val3 = default(Vector2);
				val3 = LuaStatic.ReadVector2FromLua(L, -1);
				v2 = val3;
				LuaDLL.lua_pop(L, 1);
				uvs.Add(v2);
			}
			BetterList<Color32> cols = null;
			cols = new BetterList<Color32>();
			// Unlike the two loops above, the colour lookup uses relative index -2 after the key
			// push. That reaches argument 4 only if it is the top value, so exactly four arguments
			// are expected. Nil entries become default(Color32), all-zero.
			int num3 = LuaDLL.lua_objlen(L, 4);
			for (int k = 0; k < num3; k++)
			{
				Color32 color = default(Color32);
				LuaDLL.lua_pushinteger(L, k + 1);
				LuaDLL.lua_gettable(L, -2);
				if (!LuaDLL.lua_isnil(L, -1))
				{
					color = (Color32)Funcs.GetObj(L, -1);
				}
				else
				{
					Color32 val4 = default(Color32);
					color = val4;
				}
				LuaDLL.lua_pop(L, 1);
				cols.Add(color);
			}
			val.OnFill(verts, uvs, cols);
			return 0;
		}
		/// <summary>
		/// lua_tointeger gives 0 for a missing or non-numeric index. A nil colour becomes
		/// default(Color), all-zero. Whether the index is in range is left to the component's
		/// SetColor.
		/// </summary>
		[MonoPInvokeCallback(typeof(LuaCSFunction))]
		public static int SetColor(IntPtr L)
		{
			UI2DSpriteMesh val = Funcs.GetObj(L, 1) as UI2DSpriteMesh;
			if (val == null)
			{
				LuaStatic.traceback(L, "nullobj call");
				LuaDLL.lua_error(L);
				return 1;
			}
			int index = 0;
			index = LuaDLL.lua_tointeger(L, 2);
			Color value = default(Color);
			if (!LuaDLL.lua_isnil(L, 3))
			{
				value = (Color)Funcs.GetObj(L, 3);
			}
			else
			{
				Color val2 = default(Color);
				value = val2;
			}
			val.SetColor(index, value);
			return 0;
		}
		/// <summary>
		/// Uses the userdata's address as the key into the shared objs map and never calls
		/// Funcs.GetObj. It pushes true when no entry exists, and otherwise pushes whether the
		/// stored reference compares equal to null.
		/// </summary>
		[MonoPInvokeCallback(typeof(LuaCSFunction))]
		public static int get_isnil(IntPtr L)
		{
			IntPtr ud = LuaDLL.lua_touserdata(L, 1);
			UI2DSpriteMesh val = null;
			object value = null;
			if (objs.TryGetValue(ud.ToInt64(), out value))
			{
				val = (UI2DSpriteMesh)value;
				LuaDLL.lua_pushboolean(L, val == null);
			}
			else
			{
				LuaDLL.lua_pushboolean(L, true);
			}
			return 1;
		}
		/// <summary>
		/// Leaves the stack as it found it. It builds one method table, stores it as global
		/// mtUI2DSpriteMesh, then builds a second table whose __index points at the first and
		/// stores that as mtpUI2DSpriteMesh, and finally pops the method table.
		/// </summary>
		public static void Register(IntPtr L)
		{
			LuaDLL.lua_newtable(L);
			LuaDLL.lua_pushstdcallcfunction(L, get_sprite2D);
			LuaDLL.lua_setfield(L, -2, "get_sprite2D");
			LuaDLL.lua_pushstdcallcfunction(L, set_sprite2D);
			LuaDLL.lua_setfield(L, -2, "set_sprite2D");
			LuaDLL.lua_pushstdcallcfunction(L, get_material);
			LuaDLL.lua_setfield(L, -2, "get_material");
			LuaDLL.lua_pushstdcallcfunction(L, set_material);
			LuaDLL.lua_setfield(L, -2, "set_material");
			LuaDLL.lua_pushstdcallcfunction(L, get_shader);
			LuaDLL.lua_setfield(L, -2, "get_shader");
			LuaDLL.lua_pushstdcallcfunction(L, set_shader);
			LuaDLL.lua_setfield(L, -2, "set_shader");
			LuaDLL.lua_pushstdcallcfunction(L, get_mainTexture);
			LuaDLL.lua_setfield(L, -2, "get_mainTexture");
			LuaDLL.lua_pushstdcallcfunction(L, get_premultipliedAlpha);
			LuaDLL.lua_setfield(L, -2, "get_premultipliedAlpha");
			LuaDLL.lua_pushstdcallcfunction(L, get_drawingDimensions);
			LuaDLL.lua_setfield(L, -2, "get_drawingDimensions");
			LuaDLL.lua_pushstdcallcfunction(L, get_border);
			LuaDLL.lua_setfield(L, -2, "get_border");
			LuaDLL.lua_pushstdcallcfunction(L, set_border);
			LuaDLL.lua_setfield(L, -2, "set_border");
			LuaDLL.lua_pushstdcallcfunction(L, get_overrideVertices);
			LuaDLL.lua_setfield(L, -2, "get_overrideVertices");
			LuaDLL.lua_pushstdcallcfunction(L, set_overrideVertices);
			LuaDLL.lua_setfield(L, -2, "set_overrideVertices");
			LuaDLL.lua_pushstdcallcfunction(L, get_nextSubMeshStartIndex);
			LuaDLL.lua_setfield(L, -2, "get_nextSubMeshStartIndex");
			LuaDLL.lua_pushstdcallcfunction(L, set_nextSubMeshStartIndex);
			LuaDLL.lua_setfield(L, -2, "set_nextSubMeshStartIndex");
			LuaDLL.lua_pushstdcallcfunction(L, get_colors);
			LuaDLL.lua_setfield(L, -2, "get_colors");
			LuaDLL.lua_pushstdcallcfunction(L, set_colors);
			LuaDLL.lua_setfield(L, -2, "set_colors");
			LuaDLL.lua_pushstdcallcfunction(L, get_mBytes);
			LuaDLL.lua_setfield(L, -2, "get_mBytes");
			LuaDLL.lua_pushstdcallcfunction(L, set_mBytes);
			LuaDLL.lua_setfield(L, -2, "set_mBytes");
			LuaDLL.lua_pushstdcallcfunction(L, get_nextSprite);
			LuaDLL.lua_setfield(L, -2, "get_nextSprite");
			LuaDLL.lua_pushstdcallcfunction(L, set_nextSprite);
			LuaDLL.lua_setfield(L, -2, "set_nextSprite");
			LuaDLL.lua_pushstdcallcfunction(L, ReadFromBytes);
			LuaDLL.lua_setfield(L, -2, "ReadFromBytes");
			LuaDLL.lua_pushstdcallcfunction(L, MakePixelPerfect);
			LuaDLL.lua_setfield(L, -2, "MakePixelPerfect");
			LuaDLL.lua_pushstdcallcfunction(L, OnFill);
			LuaDLL.lua_setfield(L, -2, "OnFill");
			LuaDLL.lua_pushstdcallcfunction(L, SetColor);
			LuaDLL.lua_setfield(L, -2, "SetColor");
			LuaDLL.lua_pushstdcallcfunction(L, get_isnil);
			LuaDLL.lua_setfield(L, -2, "get_isnil");
			// 'unbind' is bound to the shared LuaStatic.removeGameObjectFrameCache instead of a
			// function of this class.
			LuaDLL.lua_pushstdcallcfunction(L, LuaStatic.removeGameObjectFrameCache);
			LuaDLL.lua_setfield(L, -2, "unbind");
			// The copy is needed because lua_setglobal pops its value. Without it, the method
			// table would be gone before the __index table could refer to it.
			LuaDLL.lua_pushvalue(L, -1);
			LuaDLL.lua_setglobal(L, "mtUI2DSpriteMesh");
			LuaDLL.lua_newtable(L);
			LuaDLL.lua_pushvalue(L, -2);
			LuaDLL.lua_setfield(L, -2, "__index");
			LuaDLL.lua_setglobal(L, "mtpUI2DSpriteMesh");
			LuaDLL.lua_pop(L, 1);
		}
		/// <summary>
		/// Needs Register to have run, and mtpUIBasicSprite must already be a global. Making it the
		/// metatable of mtUI2DSpriteMesh means any name missing here is looked up through the
		/// UIBasicSprite side.
		/// </summary>
		public static void SetMtLink(IntPtr L)
		{
			LuaDLL.lua_getglobal(L, "mtUI2DSpriteMesh");
			LuaDLL.lua_getglobal(L, "mtpUIBasicSprite");
			LuaDLL.lua_setmetatable(L, -2);
			// This table carries the type name and the __gc handler LuaStatic.GameObjectGC, and
			// becomes the global UI2DSpriteMesh.
			LuaDLL.lua_newtable(L);
			LuaDLL.lua_pushstring(L, "UI2DSpriteMesh");
			LuaDLL.lua_setfield(L, -2, "name");
			LuaDLL.lua_pushstdcallcfunction(L, LuaStatic.GameObjectGC);
			LuaDLL.lua_setfield(L, -2, "__gc");
			LuaDLL.lua_newtable(L);
			// With the method table, the named table and a fresh empty table below createcstable,
			// each pushvalue(-4) reaches one step higher, so the function receives those three in
			// that order. The pcall with three arguments and zero results pops the function and
			// its arguments.
			LuaDLL.lua_getglobal(L, "createcstable");
			LuaDLL.lua_pushvalue(L, -4);
			LuaDLL.lua_pushvalue(L, -4);
			LuaDLL.lua_pushvalue(L, -4);
			LuaDLL.lua_pcall(L, 3, 0, 0);
			// Sets the fresh table as the metatable of the named table. setglobal then publishes
			// the named table as UI2DSpriteMesh, and the final pop drops mtUI2DSpriteMesh, so the
			// stack is back to its height on entry.
			LuaDLL.lua_setmetatable(L, -2);
			LuaDLL.lua_setglobal(L, "UI2DSpriteMesh");
			LuaDLL.lua_pop(L, 1);
		}
	}
}
