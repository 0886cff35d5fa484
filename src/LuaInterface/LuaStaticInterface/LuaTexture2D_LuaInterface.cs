/*
 * Exposes UnityEngine.Texture2D to Lua as static callbacks. Each callback reads its arguments from
 * the Lua stack, calls the texture, pushes any results back, and returns how many values it
 * pushed. Instance callbacks expect the texture userdata in slot 1; the constructor callback
 * Texture2D has no such slot. Register gathers the callbacks into a method table published as the
 * globals mtTexture2D and mtpTexture2D. SetMtLink must run after Register and after mtpTexture
 * exists; it chains that table to the Texture methods and installs the global Texture2D class
 * table.
 */
using System;
using System.Collections.Generic;
using LuaInterface;
namespace LuaInterface
{
	public class LuaTexture2D
	{
		/// <summary>
		/// This is the same dictionary instance as LuaStatic.objs. get_isnil looks textures up in
		/// it, using the userdata address as a 64-bit key.
		/// </summary>
		public static readonly Dictionary<long, object> objs = LuaStatic.objs;
		[MonoPInvokeCallback(typeof(LuaCSFunction))]
		static public int get_format(IntPtr L)
		{
			// Every instance callback opens this way. The as-cast yields null when GetObj returns
			// null or an object that is not a Texture2D, and either case reports "nullobj call"
			// with a traceback and raises a Lua error instead of calling Unity.
			UnityEngine.Texture2D obj = Funcs.GetObj(L, 1) as UnityEngine.Texture2D;
			if (obj == null) {
				LuaStatic.traceback(L, "nullobj call");
				LuaDLL.lua_error(L);
				return 1;
			}
			// TextureFormat is pushed as its integer value, which is the same form ResizeEx and
			// the constructor read back.
			LuaDLL.lua_pushinteger(L, (int)obj.format);
			return 1;
		}
		[MonoPInvokeCallback(typeof(LuaCSFunction))]
		static public int get_mipmapCount(IntPtr L)
		{
			UnityEngine.Texture2D obj = Funcs.GetObj(L, 1) as UnityEngine.Texture2D;
			if (obj == null) {
				LuaStatic.traceback(L, "nullobj call");
				LuaDLL.lua_error(L);
				return 1;
			}
			LuaDLL.lua_pushinteger(L, obj.mipmapCount);
			return 1;
		}
		[MonoPInvokeCallback(typeof(LuaCSFunction))]
		static public int Apply(IntPtr L)
		{
			UnityEngine.Texture2D obj = Funcs.GetObj(L, 1) as UnityEngine.Texture2D;
			if (obj == null) {
				LuaStatic.traceback(L, "nullobj call");
				LuaDLL.lua_error(L);
				return 1;
			}
			bool arg0 = false;
			// A missing or nil argument reads as false, so calling Apply with no extra arguments
			// passes (false, false) rather than any C# default parameter values.
			arg0 = LuaDLL.lua_toboolean(L, 2);
			bool arg1 = false;
			arg1 = LuaDLL.lua_toboolean(L, 3);
			obj.Apply(arg0, arg1);
			return 0;
		}
		[MonoPInvokeCallback(typeof(LuaCSFunction))]
		static public int Compress(IntPtr L)
		{
			UnityEngine.Texture2D obj = Funcs.GetObj(L, 1) as UnityEngine.Texture2D;
			if (obj == null) {
				LuaStatic.traceback(L, "nullobj call");
				LuaDLL.lua_error(L);
				return 1;
			}
			bool arg0 = false;
			arg0 = LuaDLL.lua_toboolean(L, 2);
			obj.Compress(arg0);
			return 0;
		}
		[MonoPInvokeCallback(typeof(LuaCSFunction))]
		static public int EncodeToJPG(IntPtr L)
		{
			UnityEngine.Texture2D obj = Funcs.GetObj(L, 1) as UnityEngine.Texture2D;
			if (obj == null) {
				LuaStatic.traceback(L, "nullobj call");
				LuaDLL.lua_error(L);
				return 1;
			}
			// The encoded bytes are wrapped in a ByteArray and pushed under that type name, so Lua
			// gets one object. When Unity returns null, null is pushed with an empty type name.
			byte[] ret = obj.EncodeToJPG();
			if (ret != null) {
				ByteArray _ba = new ByteArray(ret);
				LuaStatic.addGameObject2Lua(L, _ba, "ByteArray");
			}else {
				LuaStatic.addGameObject2Lua(L, null, string.Empty);
			}
			return 1;
		}
		[MonoPInvokeCallback(typeof(LuaCSFunction))]
		static public int EncodeToPNG(IntPtr L)
		{
			UnityEngine.Texture2D obj = Funcs.GetObj(L, 1) as UnityEngine.Texture2D;
			if (obj == null) {
				LuaStatic.traceback(L, "nullobj call");
				LuaDLL.lua_error(L);
				return 1;
			}
			byte[] ret = obj.EncodeToPNG();
			if (ret != null) {
				ByteArray _ba = new ByteArray(ret);
				LuaStatic.addGameObject2Lua(L, _ba, "ByteArray");
			}else {
				LuaStatic.addGameObject2Lua(L, null, string.Empty);
			}
			return 1;
		}
		[MonoPInvokeCallback(typeof(LuaCSFunction))]
		static public int GetPixel(IntPtr L)
		{
			UnityEngine.Texture2D obj = Funcs.GetObj(L, 1) as UnityEngine.Texture2D;
			if (obj == null) {
				LuaStatic.traceback(L, "nullobj call");
				LuaDLL.lua_error(L);
				return 1;
			}
			int arg0 = 0;
			arg0 = LuaDLL.lua_tointeger(L, 2);
			int arg1 = 0;
			arg1 = LuaDLL.lua_tointeger(L, 3);
			UnityEngine.Color ret = obj.GetPixel(arg0, arg1);
			// The type name defaults to the runtime name of Color, "Color". A string in slot 4
			// replaces it, and lua_isstring also accepts numbers there.
			string typestr = ret.GetType().Name;
			if (LuaDLL.lua_isstring(L, 4)) {
				typestr = LuaDLL.lua_tostring(L, 4);
			}
			LuaStatic.addGameObject2Lua(L, ret, typestr);
			return 1;
		}
		[MonoPInvokeCallback(typeof(LuaCSFunction))]
		static public int GetPixelBilinear(IntPtr L)
		{
			UnityEngine.Texture2D obj = Funcs.GetObj(L, 1) as UnityEngine.Texture2D;
			if (obj == null) {
				LuaStatic.traceback(L, "nullobj call");
				LuaDLL.lua_error(L);
				return 1;
			}
			float arg0 = 0f;
			// Lua doubles are narrowed to float. Unity treats these as normalized coordinates, so
			// (0.5, 0.5) samples the centre.
			arg0 = (float)LuaDLL.lua_tonumber(L, 2);
			float arg1 = 0f;
			arg1 = (float)LuaDLL.lua_tonumber(L, 3);
			UnityEngine.Color ret = obj.GetPixelBilinear(arg0, arg1);
			string typestr = ret.GetType().Name;
			if (LuaDLL.lua_isstring(L, 4)) {
				typestr = LuaDLL.lua_tostring(L, 4);
			}
			LuaStatic.addGameObject2Lua(L, ret, typestr);
			return 1;
		}
		[MonoPInvokeCallback(typeof(LuaCSFunction))]
		static public int GetPixels(IntPtr L)
		{
			UnityEngine.Texture2D obj = Funcs.GetObj(L, 1) as UnityEngine.Texture2D;
			if (obj == null) {
				LuaStatic.traceback(L, "nullobj call");
				LuaDLL.lua_error(L);
				return 1;
			}
			int arg0 = 0;
			// Slots 2 to 6 are x, y, blockWidth, blockHeight and miplevel; any missing slot reads
			// as 0.
			arg0 = LuaDLL.lua_tointeger(L, 2);
			int arg1 = 0;
			arg1 = LuaDLL.lua_tointeger(L, 3);
			int arg2 = 0;
			arg2 = LuaDLL.lua_tointeger(L, 4);
			int arg3 = 0;
			arg3 = LuaDLL.lua_tointeger(L, 5);
			int arg4 = 0;
			arg4 = LuaDLL.lua_tointeger(L, 6);
			UnityEngine.Color[] ret = obj.GetPixels(arg0, arg1, arg2, arg3, arg4);
			int __i1 = 0;
			// Builds a 1-based array. Each Color is pushed, then its index, and lua_insert moves
			// the index below the value. lua_settable(-3) then stores table[index] = color and
			// pops both. Three pixels give keys 1, 2 and 3, and the table is the single result.
			LuaDLL.lua_newtable(L);
			foreach (UnityEngine.Color __var1 in ret) {
				LuaStatic.addGameObject2Lua(L, __var1, "Color");
				__i1 = __i1 + 1;
				LuaDLL.lua_pushnumber(L, __i1);
				LuaDLL.lua_insert(L, -2);
				LuaDLL.lua_settable(L, -3);
			}
			return 1;
		}
		[MonoPInvokeCallback(typeof(LuaCSFunction))]
		static public int LoadImage(IntPtr L)
		{
			UnityEngine.Texture2D obj = Funcs.GetObj(L, 1) as UnityEngine.Texture2D;
			if (obj == null) {
				LuaStatic.traceback(L, "nullobj call");
				LuaDLL.lua_error(L);
				return 1;
			}
			byte[] arg0 = null;
			ByteArray _u2byte = null;
			// Slot 2 may be a userdata bound to a ByteArray (its bytes are used) or a Lua string
			// read through lua_tolstring. Anything else passes null to LoadImage.
			if (LuaDLL.lua_isuserdata(L, 2)) {
				_u2byte = (ByteArray)Funcs.GetObj(L, 2);
				arg0 = _u2byte.bytes;
			}else if (LuaDLL.lua_isstring(L, 2)) {
				arg0 = LuaDLL.lua_tolstring(L, 2);
			}else {
				arg0 = null;
			}
			bool ret = obj.LoadImage(arg0);
			LuaDLL.lua_pushboolean(L, ret);
			return 1;
		}
		[MonoPInvokeCallback(typeof(LuaCSFunction))]
		static public int PackTextures(IntPtr L)
		{
			UnityEngine.Texture2D obj = Funcs.GetObj(L, 1) as UnityEngine.Texture2D;
			if (obj == null) {
				LuaStatic.traceback(L, "nullobj call");
				LuaDLL.lua_error(L);
				return 1;
			}
			UnityEngine.Texture2D[] arg0 = null;
			List<UnityEngine.Texture2D> _larg0 = new List<UnityEngine.Texture2D>();
			// lua_objlen gives the sequence length n, and entries 1..n are fetched in order, so
			// {a, b, c} becomes a three-element array.
			int n1 = LuaDLL.lua_objlen(L, 2);
			for (int i1 = 0; i1 < n1; i1++) {
				UnityEngine.Texture2D _item1 = null;
				LuaDLL.lua_pushinteger(L, i1 + 1);
				LuaDLL.lua_gettable(L, 2);
				// A nil hole becomes a null entry, which keeps later textures at their original
				// positions.
				if (!LuaDLL.lua_isnil(L, -1)) {
					_item1 = (UnityEngine.Texture2D)Funcs.GetObj(L, -1);
				}else {
					_item1 = null;
				}
				// Popping the fetched value leaves the stack as each iteration found it.
				LuaDLL.lua_pop(L, 1);
				_larg0.Add(_item1);
			}
			arg0 = _larg0.ToArray();
			int arg1 = 0;
			// Slots 3 to 5 are padding, maximumAtlasSize and makeNoLongerReadable; missing ones
			// read as 0 or false.
			arg1 = LuaDLL.lua_tointeger(L, 3);
			int arg2 = 0;
			arg2 = LuaDLL.lua_tointeger(L, 4);
			bool arg3 = false;
			arg3 = LuaDLL.lua_toboolean(L, 5);
			UnityEngine.Rect[] ret = obj.PackTextures(arg0, arg1, arg2, arg3);
			int __i1 = 0;
			LuaDLL.lua_newtable(L);
			// Each Rect is converted by WriteRectToLua and stored at 1-based keys, the same way
			// GetPixels stores colors.
			foreach (UnityEngine.Rect __var1 in ret) {
				LuaStatic.WriteRectToLua(L, __var1);
				__i1 = __i1 + 1;
				LuaDLL.lua_pushnumber(L, __i1);
				LuaDLL.lua_insert(L, -2);
				LuaDLL.lua_settable(L, -3);
			}
			return 1;
		}
		[MonoPInvokeCallback(typeof(LuaCSFunction))]
		static public int ReadPixels(IntPtr L)
		{
			UnityEngine.Texture2D obj = Funcs.GetObj(L, 1) as UnityEngine.Texture2D;
			if (obj == null) {
				LuaStatic.traceback(L, "nullobj call");
				LuaDLL.lua_error(L);
				return 1;
			}
			UnityEngine.Rect arg0 = default(UnityEngine.Rect);
			// Slot 2 holds the source rectangle, followed by destination x, destination y and
			// recalculateMipMaps.
			arg0 = LuaStatic.ReadRectFromLua(L, 2);
			int arg1 = 0;
			arg1 = LuaDLL.lua_tointeger(L, 3);
			int arg2 = 0;
			arg2 = LuaDLL.lua_tointeger(L, 4);
			bool arg3 = false;
			arg3 = LuaDLL.lua_toboolean(L, 5);
			obj.ReadPixels(arg0, arg1, arg2, arg3);
			return 0;
		}
		[MonoPInvokeCallback(typeof(LuaCSFunction))]
		static public int Resize(IntPtr L)
		{
			UnityEngine.Texture2D obj = Funcs.GetObj(L, 1) as UnityEngine.Texture2D;
			if (obj == null) {
				LuaStatic.traceback(L, "nullobj call");
				LuaDLL.lua_error(L);
				return 1;
			}
			int arg0 = 0;
			arg0 = LuaDLL.lua_tointeger(L, 2);
			int arg1 = 0;
			arg1 = LuaDLL.lua_tointeger(L, 3);
			bool ret = obj.Resize(arg0, arg1);
			LuaDLL.lua_pushboolean(L, ret);
			return 1;
		}
		[MonoPInvokeCallback(typeof(LuaCSFunction))]
		static public int ResizeEx(IntPtr L)
		{
			UnityEngine.Texture2D obj = Funcs.GetObj(L, 1) as UnityEngine.Texture2D;
			if (obj == null) {
				LuaStatic.traceback(L, "nullobj call");
				LuaDLL.lua_error(L);
				return 1;
			}
			int arg0 = 0;
			arg0 = LuaDLL.lua_tointeger(L, 2);
			int arg1 = 0;
			arg1 = LuaDLL.lua_tointeger(L, 3);
			UnityEngine.TextureFormat arg2 = default(UnityEngine.TextureFormat);
			// ResizeEx is the separate Lua name for the four-argument overload. The format is the
			// integer that get_format pushes, so a value read from get_format can be passed back
			// unchanged.
			arg2 = (UnityEngine.TextureFormat)LuaDLL.lua_tointeger(L, 4);
			bool arg3 = false;
			arg3 = LuaDLL.lua_toboolean(L, 5);
			bool ret = obj.Resize(arg0, arg1, arg2, arg3);
			LuaDLL.lua_pushboolean(L, ret);
			return 1;
		}
		[MonoPInvokeCallback(typeof(LuaCSFunction))]
		static public int SetPixel(IntPtr L)
		{
			UnityEngine.Texture2D obj = Funcs.GetObj(L, 1) as UnityEngine.Texture2D;
			if (obj == null) {
				LuaStatic.traceback(L, "nullobj call");
				LuaDLL.lua_error(L);
				return 1;
			}
			int arg0 = 0;
			arg0 = LuaDLL.lua_tointeger(L, 2);
			int arg1 = 0;
			arg1 = LuaDLL.lua_tointeger(L, 3);
			UnityEngine.Color arg2 = default(UnityEngine.Color);
			// nil in slot 4 gives default(Color), with all four channels at 0. Any other value
			// must unbox to a Color.
			if (!LuaDLL.lua_isnil(L, 4)) {
				arg2 = (UnityEngine.Color)Funcs.GetObj(L, 4);
			}else {
				UnityEngine.Color _def_v2 = default(UnityEngine.Color);
				arg2 = _def_v2;
			}
			obj.SetPixel(arg0, arg1, arg2);
			return 0;
		}
		[MonoPInvokeCallback(typeof(LuaCSFunction))]
		static public int SetPixels(IntPtr L)
		{
			UnityEngine.Texture2D obj = Funcs.GetObj(L, 1) as UnityEngine.Texture2D;
			if (obj == null) {
				LuaStatic.traceback(L, "nullobj call");
				LuaDLL.lua_error(L);
				return 1;
			}
			int arg0 = 0;
			arg0 = LuaDLL.lua_tointeger(L, 2);
			int arg1 = 0;
			arg1 = LuaDLL.lua_tointeger(L, 3);
			int arg2 = 0;
			arg2 = LuaDLL.lua_tointeger(L, 4);
			int arg3 = 0;
			arg3 = LuaDLL.lua_tointeger(L, 5);
			UnityEngine.Color[] arg4 = null;
			List<UnityEngine.Color> _larg4 = new List<UnityEngine.Color>();
			// The slot 6 list is read the same way PackTextures reads its list, with nil entries
			// becoming default(Color). Slot 7 is the mip level.
			int n1 = LuaDLL.lua_objlen(L, 6);
			for (int i1 = 0; i1 < n1; i1++) {
				UnityEngine.Color _item1;
				_item1 = default(UnityEngine.Color);
				LuaDLL.lua_pushinteger(L, i1 + 1);
				LuaDLL.lua_gettable(L, 6);
				if (!LuaDLL.lua_isnil(L, -1)) {
					_item1 = (UnityEngine.Color)Funcs.GetObj(L, -1);
				}else {
					UnityEngine.Color _def1 = default(UnityEngine.Color);
					_item1 = _def1;
				}
				LuaDLL.lua_pop(L, 1);
				_larg4.Add(_item1);
			}
			arg4 = _larg4.ToArray();
			int arg5 = 0;
			arg5 = LuaDLL.lua_tointeger(L, 7);
			obj.SetPixels(arg0, arg1, arg2, arg3, arg4, arg5);
			return 0;
		}
		[MonoPInvokeCallback(typeof(LuaCSFunction))]
		static public int Texture2D(IntPtr L)
		{
			// There is no self slot here: width, height, format, mipmap and linear sit in slots 1
			// to 5.
			int arg0 = 0;
			arg0 = LuaDLL.lua_tointeger(L, 1);
			int arg1 = 0;
			arg1 = LuaDLL.lua_tointeger(L, 2);
			UnityEngine.TextureFormat arg2 = default(UnityEngine.TextureFormat);
			arg2 = (UnityEngine.TextureFormat)LuaDLL.lua_tointeger(L, 3);
			bool arg3 = false;
			arg3 = LuaDLL.lua_toboolean(L, 4);
			bool arg4 = false;
			arg4 = LuaDLL.lua_toboolean(L, 5);
			UnityEngine.Texture2D ret;
			ret = new UnityEngine.Texture2D(arg0, arg1, arg2, arg3, arg4);
			LuaStatic.addGameObject2Lua(L, ret, "Texture2D");
			return 1;
		}
		[MonoPInvokeCallback(typeof(LuaCSFunction))]
		static public int get_isnil(IntPtr L)
		{
			// This callback skips Funcs.GetObj. It keys objs by the userdata address, and an
			// address with no entry counts as nil.
			Int64 _ptr = LuaDLL.lua_touserdata(L, 1).ToInt64();
			UnityEngine.Texture2D obj = null;
			object tgo = null;
			if (objs.TryGetValue(_ptr, out tgo)) {
				obj = (UnityEngine.Texture2D)tgo;
				// The comparison uses UnityEngine.Object's overloaded ==, so a texture destroyed
				// on the Unity side reports true while its C# reference still exists.
				LuaDLL.lua_pushboolean(L, obj == null);
			}else {
				LuaDLL.lua_pushboolean(L, true);
			}
			return 1;
		}
		public static void Register(IntPtr L)
		{
			// Each callback is stored under its own name; getters keep the get_ prefix as a plain
			// key.
			LuaDLL.lua_newtable(L);
			LuaDLL.lua_pushstdcallcfunction(L, new LuaCSFunction(LuaTexture2D.get_format));
			LuaDLL.lua_setfield(L, -2, "get_format");
			LuaDLL.lua_pushstdcallcfunction(L, new LuaCSFunction(LuaTexture2D.get_mipmapCount));
			LuaDLL.lua_setfield(L, -2, "get_mipmapCount");
			LuaDLL.lua_pushstdcallcfunction(L, new LuaCSFunction(LuaTexture2D.Apply));
			LuaDLL.lua_setfield(L, -2, "Apply");
			LuaDLL.lua_pushstdcallcfunction(L, new LuaCSFunction(LuaTexture2D.Compress));
			LuaDLL.lua_setfield(L, -2, "Compress");
			LuaDLL.lua_pushstdcallcfunction(L, new LuaCSFunction(LuaTexture2D.EncodeToJPG));
			LuaDLL.lua_setfield(L, -2, "EncodeToJPG");
			LuaDLL.lua_pushstdcallcfunction(L, new LuaCSFunction(LuaTexture2D.EncodeToPNG));
			LuaDLL.lua_setfield(L, -2, "EncodeToPNG");
			LuaDLL.lua_pushstdcallcfunction(L, new LuaCSFunction(LuaTexture2D.GetPixel));
			LuaDLL.lua_setfield(L, -2, "GetPixel");
			LuaDLL.lua_pushstdcallcfunction(L, new LuaCSFunction(LuaTexture2D.GetPixelBilinear));
			LuaDLL.lua_setfield(L, -2, "GetPixelBilinear");
			LuaDLL.lua_pushstdcallcfunction(L, new LuaCSFunction(LuaTexture2D.GetPixels));
			LuaDLL.lua_setfield(L, -2, "GetPixels");
			LuaDLL.lua_pushstdcallcfunction(L, new LuaCSFunction(LuaTexture2D.LoadImage));
			LuaDLL.lua_setfield(L, -2, "LoadImage");
			LuaDLL.lua_pushstdcallcfunction(L, new LuaCSFunction(LuaTexture2D.PackTextures));
			LuaDLL.lua_setfield(L, -2, "PackTextures");
			LuaDLL.lua_pushstdcallcfunction(L, new LuaCSFunction(LuaTexture2D.ReadPixels));
			LuaDLL.lua_setfield(L, -2, "ReadPixels");
			LuaDLL.lua_pushstdcallcfunction(L, new LuaCSFunction(LuaTexture2D.Resize));
			LuaDLL.lua_setfield(L, -2, "Resize");
			LuaDLL.lua_pushstdcallcfunction(L, new LuaCSFunction(LuaTexture2D.ResizeEx));
			LuaDLL.lua_setfield(L, -2, "ResizeEx");
			LuaDLL.lua_pushstdcallcfunction(L, new LuaCSFunction(LuaTexture2D.SetPixel));
			LuaDLL.lua_setfield(L, -2, "SetPixel");
			LuaDLL.lua_pushstdcallcfunction(L, new LuaCSFunction(LuaTexture2D.SetPixels));
			LuaDLL.lua_setfield(L, -2, "SetPixels");
			LuaDLL.lua_pushstdcallcfunction(L, new LuaCSFunction(LuaTexture2D.Texture2D));
			LuaDLL.lua_setfield(L, -2, "Texture2D");
			LuaDLL.lua_pushstdcallcfunction(L, new LuaCSFunction(LuaTexture2D.get_isnil));
LuaDLL.lua_setfield(L, -2, "get_isnil");
			LuaDLL.lua_pushstdcallcfunction(L, new LuaCSFunction(LuaStatic.removeGameObjectFrameCache));
			LuaDLL.lua_setfield(L, -2, "unbind");
			// A copy of the method table becomes the global mtTexture2D. A new table with __index
			// set to the method table becomes mtpTexture2D, the same shape SetMtLink reads as
			// mtpTexture. The final pop restores the entry stack depth.
			LuaDLL.lua_pushvalue(L, -1);
			LuaDLL.lua_setglobal(L, "mtTexture2D");
			LuaDLL.lua_newtable(L);
			LuaDLL.lua_pushvalue(L, -2);
			LuaDLL.lua_setfield(L, -2, "__index");
			LuaDLL.lua_setglobal(L, "mtpTexture2D");
			LuaDLL.lua_pop(L, 1);
		}
		public static void SetMtLink(IntPtr L)
		{
			// With the stack at [methods, mtpTexture], this makes mtpTexture the metatable of the
			// method table. Names missing here are then found through the Texture methods.
			LuaDLL.lua_getglobal(L, "mtTexture2D");
			LuaDLL.lua_getglobal(L, "mtpTexture");
			LuaDLL.lua_setmetatable(L, -2);
			LuaDLL.lua_newtable(L);
			LuaDLL.lua_pushstring(L, "Texture2D");
			LuaDLL.lua_setfield(L, -2, "name");
			LuaDLL.lua_pushstdcallcfunction(L, new LuaCSFunction(LuaStatic.GameObjectGC));
			LuaDLL.lua_setfield(L, -2, "__gc");

			// The stack is [methods, T, N, createcstable]. Each lua_pushvalue(-4) copies methods,
			// then T, then N as arguments. lua_pcall consumes the function and its arguments, and
			// lua_setmetatable then makes N the metatable of T.
			LuaDLL.lua_newtable(L);
			LuaDLL.lua_getglobal(L, "createcstable");
			LuaDLL.lua_pushvalue(L, -4);
			LuaDLL.lua_pushvalue(L, -4);
			LuaDLL.lua_pushvalue(L, -4);
			LuaDLL.lua_pcall(L, 3, 0, 0);
			LuaDLL.lua_setmetatable(L, -2);

// T becomes the global Texture2D, and the method table is dropped.
LuaDLL.lua_setglobal(L, "Texture2D");
			LuaDLL.lua_pop(L, 1);
		}
	}
}
