/*
 * Exposes the properties of a Unity Renderer to Lua as static Lua C callbacks. Each one reads its
 * target Renderer from Lua stack slot 1, then either pushes one property value or assigns one from
 * slot 2. Every accessor shares the same guard: if slot 1 does not yield a Renderer, it raises a
 * Lua error with a traceback. Register builds the accessor table and publishes it as the global
 * mtRenderer, plus a mtpRenderer table whose __index points at it. SetMtLink must run afterwards
 * to chain mtRenderer under mtpComponent and to create the global Renderer table through the Lua
 * function createcstable.
 */
using UnityEngine;
using System;

namespace LuaInterface
{
    public class LuaRenderer
    {
		/// <summary>
		/// Alias to the shared LuaStatic.objs map, keyed by the 64-bit address of a Lua userdata;
		/// get_isnil uses it to find the C# object behind a userdata.
		/// </summary>
		public static readonly System.Collections.Generic.Dictionary<long, object> objs = LuaStatic.objs;

[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
public static int get_bounds(IntPtr L)
{	
		// The as-cast turns any non-Renderer result into null, so a wrong type and a missing
		// object both take the error branch. Because UnityEngine.Object overloads ==, a destroyed
		// Renderer also compares equal to null there.
		Renderer o = Funcs.GetObj(L,1) as Renderer;
if(o == null)
{
	// A bad receiver is reported by passing this message to LuaStatic.traceback and then raising a
	// Lua error; the same guard repeats at the top of every accessor below.
	LuaStatic.traceback(L, "nullobj call");
	LuaDLL.lua_error(L);
	return 1;
}
		Bounds ret = o.bounds;
		// Bounds is a struct, so it reaches addGameObject2Lua boxed as object, tagged with the
		// type name "Bounds"; returning 1 tells Lua that one value was pushed.
		LuaStatic.addGameObject2Lua(L, ret, "Bounds");
return 1;
}

[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
public static int get_castShadows(IntPtr L)
{	
		Renderer o = Funcs.GetObj(L,1) as Renderer;
if(o == null)
{
	LuaStatic.traceback(L, "nullobj call");
	LuaDLL.lua_error(L);
	return 1;
}
		bool ret = o.castShadows;
		// Getters push exactly one value and return 1, the number of results Lua receives.
		LuaDLL.lua_pushboolean(L, ret);
return 1;
}

[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
public static int set_castShadows(IntPtr L)
{	
		Renderer o = Funcs.GetObj(L,1) as Renderer;
if(o == null)
{
	LuaStatic.traceback(L, "nullobj call");
	LuaDLL.lua_error(L);
	return 1;
}
		// Setters read the new value from slot 2 and return 0 results. lua_toboolean follows Lua
		// truthiness, so nil or an absent argument becomes false, and anything other than nil or
		// false becomes true.
		o.castShadows = LuaDLL.lua_toboolean(L, 2);
	return 0;
}

[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
public static int get_enabled(IntPtr L)
{	
		Renderer o = Funcs.GetObj(L,1) as Renderer;
if(o == null)
{
	LuaStatic.traceback(L, "nullobj call");
	LuaDLL.lua_error(L);
	return 1;
}
		bool ret = o.enabled;
		LuaDLL.lua_pushboolean(L, ret);
return 1;
}

[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
public static int set_enabled(IntPtr L)
{	
		Renderer o = Funcs.GetObj(L,1) as Renderer;
if(o == null)
{
	LuaStatic.traceback(L, "nullobj call");
	LuaDLL.lua_error(L);
	return 1;
}
		o.enabled = LuaDLL.lua_toboolean(L, 2);
	return 0;
}

[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
public static int get_isPartOfStaticBatch(IntPtr L)
{	
		Renderer o = Funcs.GetObj(L,1) as Renderer;
if(o == null)
{
	LuaStatic.traceback(L, "nullobj call");
	LuaDLL.lua_error(L);
	return 1;
}
		bool ret = o.isPartOfStaticBatch;
		LuaDLL.lua_pushboolean(L, ret);
return 1;
}

[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
public static int get_isVisible(IntPtr L)
{	
		Renderer o = Funcs.GetObj(L,1) as Renderer;
if(o == null)
{
	LuaStatic.traceback(L, "nullobj call");
	LuaDLL.lua_error(L);
	return 1;
}
		bool ret = o.isVisible;
		LuaDLL.lua_pushboolean(L, ret);
return 1;
}

[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
public static int get_lightmapIndex(IntPtr L)
{	
		Renderer o = Funcs.GetObj(L,1) as Renderer;
if(o == null)
{
	LuaStatic.traceback(L, "nullobj call");
	LuaDLL.lua_error(L);
	return 1;
}
		int ret = o.lightmapIndex;
		LuaDLL.lua_pushinteger(L, ret);
return 1;
}

[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
public static int set_lightmapIndex(IntPtr L)
{	
		Renderer o = Funcs.GetObj(L,1) as Renderer;
if(o == null)
{
	LuaStatic.traceback(L, "nullobj call");
	LuaDLL.lua_error(L);
	return 1;
}
		o.lightmapIndex = LuaDLL.lua_tointeger(L, 2);
	return 0;
}

[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
public static int get_lightmapTilingOffset(IntPtr L)
{	
		Renderer o = Funcs.GetObj(L,1) as Renderer;
if(o == null)
{
	LuaStatic.traceback(L, "nullobj call");
	LuaDLL.lua_error(L);
	return 1;
}
Vector4 ret = o.lightmapTilingOffset;
LuaStatic.WriteVector4ToLua(L, ret);
return 1;
}

[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
public static int set_lightmapTilingOffset(IntPtr L)
{	
		Renderer o = Funcs.GetObj(L,1) as Renderer;
if(o == null)
{
	LuaStatic.traceback(L, "nullobj call");
	LuaDLL.lua_error(L);
	return 1;
}
	Vector4 arg0=new Vector4();
	// The value stored on the renderer is whatever ReadVector4FromLua decodes from slot 2. The
	// getter above uses WriteVector4ToLua for the reverse direction, unlike Bounds and Matrix4x4,
	// which go through addGameObject2Lua.
	arg0 = LuaStatic.ReadVector4FromLua(L,2);
	o.lightmapTilingOffset = arg0;
	return 0;
}

[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
public static int get_lightProbeAnchor(IntPtr L)
{	
		Renderer o = Funcs.GetObj(L,1) as Renderer;
if(o == null)
{
	LuaStatic.traceback(L, "nullobj call");
	LuaDLL.lua_error(L);
	return 1;
}
	// A null anchor is passed to addGameObject2Lua with string.Empty as its type name, and only a
	// real Transform is tagged "Transform". The same null split is used for material,
	// sharedMaterial and each array element.
	if(o.lightProbeAnchor == null)
	{
		LuaStatic.addGameObject2Lua(L, null, string.Empty);
	}
	else
	{
		LuaStatic.addGameObject2Lua(L, o.lightProbeAnchor, "Transform");
	}
return 1;
}

[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
public static int set_lightProbeAnchor(IntPtr L)
{	
		Renderer o = Funcs.GetObj(L,1) as Renderer;
if(o == null)
{
	LuaStatic.traceback(L, "nullobj call");
	LuaDLL.lua_error(L);
	return 1;
}
	// nil in slot 2 clears the anchor. Any other value is fetched with Funcs.GetObj and cast
	// directly, so an object that is not a Transform makes the cast throw InvalidCastException.
	if(!LuaDLL.lua_isnil(L,2))
	{
		o.lightProbeAnchor =  (Transform)Funcs.GetObj(L,2);
	}
	else
	{
		o.lightProbeAnchor = null;
	}
	return 0;
}

[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
public static int get_localToWorldMatrix(IntPtr L)
{	
		Renderer o = Funcs.GetObj(L,1) as Renderer;
if(o == null)
{
	LuaStatic.traceback(L, "nullobj call");
	LuaDLL.lua_error(L);
	return 1;
}
		Matrix4x4 ret = o.localToWorldMatrix;
		LuaStatic.addGameObject2Lua(L, ret, "Matrix4x4");
return 1;
}

[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
public static int get_material(IntPtr L)
{	
		Renderer o = Funcs.GetObj(L,1) as Renderer;
if(o == null)
{
	LuaStatic.traceback(L, "nullobj call");
	LuaDLL.lua_error(L);
	return 1;
}
	if(o.material == null)
	{
		LuaStatic.addGameObject2Lua(L, null, string.Empty);
	}
	else
	{
		LuaStatic.addGameObject2Lua(L, o.material, "Material");
	}
return 1;
}

[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
public static int set_material(IntPtr L)
{	
		Renderer o = Funcs.GetObj(L,1) as Renderer;
if(o == null)
{
	LuaStatic.traceback(L, "nullobj call");
	LuaDLL.lua_error(L);
	return 1;
}
	// Same nil-clears rule as the anchor setter; a non-nil value must resolve to a Material or the
	// direct cast throws.
	if(!LuaDLL.lua_isnil(L,2))
	{
		o.material =  (Material)Funcs.GetObj(L,2);
	}
	else
	{
		o.material = null;
	}
	return 0;
}

[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
public static int get_materials(IntPtr L)
{	
		Renderer o = Funcs.GetObj(L,1) as Renderer;
if(o == null)
{
	LuaStatic.traceback(L, "nullobj call");
	LuaDLL.lua_error(L);
	return 1;
}
	Material[] ret = o.materials;
	int idx=0;
	// Builds a fresh Lua table at the stack top; each loop pass leaves it back on top, so index -3
	// reaches it once a key and a value sit above it.
	LuaDLL.lua_newtable(L);
	foreach(Material obj in ret)
	{
		// A null entry still consumes an index, so later materials keep their original positions
		// in the Lua table.
		if(obj == null)
		{
			LuaStatic.addGameObject2Lua(L, null, string.Empty);
		}
		else
		{
			LuaStatic.addGameObject2Lua(L, obj, "Material");
		}
		idx++;
		// The stack here is table, value. Pushing idx and inserting it at -2 reorders it to table,
		// key, value, which lua_settable(-3) stores as table[key] = value before popping both. Two
		// materials give {[1]=first, [2]=second}, a 1-based Lua sequence.
		LuaDLL.lua_pushnumber(L,idx);
		LuaDLL.lua_insert(L,-2);
		LuaDLL.lua_settable(L,-3);
	}
	return 1;
}

[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
public static int set_materials(IntPtr L)
{	
		Renderer o = Funcs.GetObj(L,1) as Renderer;
if(o == null)
{
	LuaStatic.traceback(L, "nullobj call");
	LuaDLL.lua_error(L);
	return 1;
}
		System.Collections.Generic.List<Material> arg0=new System.Collections.Generic.List<Material>();
	{
		// lua_objlen gives the length of the table in slot 2; a length of 0 skips the loop and
		// assigns an empty array. With a length of 3, the loop reads keys 1, 2 and 3.
		int len_0 = LuaDLL.lua_objlen(L, 2);
		for(int i=0; i<len_0; i++)
		{
			Material item_1 = null;
			LuaDLL.lua_pushinteger(L, i + 1);
			// lua_gettable(L, -2) finds the table relative to the top, so this relies on slot 2
			// being the top of the stack, that is, on the call receiving just the receiver and the
			// table. After the key is pushed, -2 is that table.
			LuaDLL.lua_gettable(L, -2);
			if(!LuaDLL.lua_isnil(L,-1))
			{
				item_1 =  (Material)Funcs.GetObj(L,-1);
			}
			else
			{
				item_1 = null;
			}
			// Popping the fetched element restores the stack height from the start of the pass,
			// which keeps the -2 index pointing at the table on the next pass.
			LuaDLL.lua_pop(L,1);
			arg0.Add(item_1);
		}
	}
	// The collected list, with nil entries kept as null, replaces the renderer's whole array in
	// one assignment.
	o.materials=arg0.ToArray();
	return 0;
}

[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
public static int get_receiveShadows(IntPtr L)
{	
		Renderer o = Funcs.GetObj(L,1) as Renderer;
if(o == null)
{
	LuaStatic.traceback(L, "nullobj call");
	LuaDLL.lua_error(L);
	return 1;
}
		bool ret = o.receiveShadows;
		LuaDLL.lua_pushboolean(L, ret);
return 1;
}

[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
public static int set_receiveShadows(IntPtr L)
{	
		Renderer o = Funcs.GetObj(L,1) as Renderer;
if(o == null)
{
	LuaStatic.traceback(L, "nullobj call");
	LuaDLL.lua_error(L);
	return 1;
}
		o.receiveShadows = LuaDLL.lua_toboolean(L, 2);
	return 0;
}

[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
public static int get_sharedMaterial(IntPtr L)
{	
		Renderer o = Funcs.GetObj(L,1) as Renderer;
if(o == null)
{
	LuaStatic.traceback(L, "nullobj call");
	LuaDLL.lua_error(L);
	return 1;
}
	if(o.sharedMaterial == null)
	{
		LuaStatic.addGameObject2Lua(L, null, string.Empty);
	}
	else
	{
		LuaStatic.addGameObject2Lua(L, o.sharedMaterial, "Material");
	}
return 1;
}

[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
public static int set_sharedMaterial(IntPtr L)
{	
		Renderer o = Funcs.GetObj(L,1) as Renderer;
if(o == null)
{
	LuaStatic.traceback(L, "nullobj call");
	LuaDLL.lua_error(L);
	return 1;
}
	if(!LuaDLL.lua_isnil(L,2))
	{
		o.sharedMaterial =  (Material)Funcs.GetObj(L,2);
	}
	else
	{
		o.sharedMaterial = null;
	}
	return 0;
}

[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
public static int get_sharedMaterials(IntPtr L)
{	
		Renderer o = Funcs.GetObj(L,1) as Renderer;
if(o == null)
{
	LuaStatic.traceback(L, "nullobj call");
	LuaDLL.lua_error(L);
	return 1;
}
	Material[] ret = o.sharedMaterials;
	int idx=0;
	// Same table-building sequence as get_materials, applied to sharedMaterials: keys are pushed
	// as 1-based numbers and null entries still advance the index.
	LuaDLL.lua_newtable(L);
	foreach(Material obj in ret)
	{
		if(obj == null)
		{
			LuaStatic.addGameObject2Lua(L, null, string.Empty);
		}
		else
		{
			LuaStatic.addGameObject2Lua(L, obj, "Material");
		}
		idx++;
		LuaDLL.lua_pushnumber(L,idx);
		LuaDLL.lua_insert(L,-2);
		LuaDLL.lua_settable(L,-3);
	}
	return 1;
}

[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
public static int set_sharedMaterials(IntPtr L)
{	
		Renderer o = Funcs.GetObj(L,1) as Renderer;
if(o == null)
{
	LuaStatic.traceback(L, "nullobj call");
	LuaDLL.lua_error(L);
	return 1;
}
		System.Collections.Generic.List<Material> arg0=new System.Collections.Generic.List<Material>();
	{
		int len_0 = LuaDLL.lua_objlen(L, 2);
		for(int i=0; i<len_0; i++)
		{
			Material item_1 = null;
			LuaDLL.lua_pushinteger(L, i + 1);
			// Same 1-based read loop as set_materials, with the same requirement that the table in
			// slot 2 be the top of the stack.
			LuaDLL.lua_gettable(L, -2);
			if(!LuaDLL.lua_isnil(L,-1))
			{
				item_1 =  (Material)Funcs.GetObj(L,-1);
			}
			else
			{
				item_1 = null;
			}
			LuaDLL.lua_pop(L,1);
			arg0.Add(item_1);
		}
	}
	o.sharedMaterials=arg0.ToArray();
	return 0;
}

[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
public static int get_sortingLayerID(IntPtr L)
{	
		Renderer o = Funcs.GetObj(L,1) as Renderer;
if(o == null)
{
	LuaStatic.traceback(L, "nullobj call");
	LuaDLL.lua_error(L);
	return 1;
}
		int ret = o.sortingLayerID;
		LuaDLL.lua_pushinteger(L, ret);
return 1;
}

[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
public static int set_sortingLayerID(IntPtr L)
{	
		Renderer o = Funcs.GetObj(L,1) as Renderer;
if(o == null)
{
	LuaStatic.traceback(L, "nullobj call");
	LuaDLL.lua_error(L);
	return 1;
}
		o.sortingLayerID = LuaDLL.lua_tointeger(L, 2);
	return 0;
}

[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
public static int get_sortingLayerName(IntPtr L)
{	
		Renderer o = Funcs.GetObj(L,1) as Renderer;
if(o == null)
{
	LuaStatic.traceback(L, "nullobj call");
	LuaDLL.lua_error(L);
	return 1;
}
		string ret = o.sortingLayerName;
		LuaDLL.lua_pushstring(L, ret);
return 1;
}

[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
public static int set_sortingLayerName(IntPtr L)
{	
		Renderer o = Funcs.GetObj(L,1) as Renderer;
if(o == null)
{
	LuaStatic.traceback(L, "nullobj call");
	LuaDLL.lua_error(L);
	return 1;
}
		o.sortingLayerName = LuaDLL.lua_tostring(L, 2);
	return 0;
}

[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
public static int get_sortingOrder(IntPtr L)
{	
		Renderer o = Funcs.GetObj(L,1) as Renderer;
if(o == null)
{
	LuaStatic.traceback(L, "nullobj call");
	LuaDLL.lua_error(L);
	return 1;
}
		int ret = o.sortingOrder;
		LuaDLL.lua_pushinteger(L, ret);
return 1;
}

[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
public static int set_sortingOrder(IntPtr L)
{	
		Renderer o = Funcs.GetObj(L,1) as Renderer;
if(o == null)
{
	LuaStatic.traceback(L, "nullobj call");
	LuaDLL.lua_error(L);
	return 1;
}
		o.sortingOrder = LuaDLL.lua_tointeger(L, 2);
	return 0;
}

[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
public static int get_useLightProbes(IntPtr L)
{	
		Renderer o = Funcs.GetObj(L,1) as Renderer;
if(o == null)
{
	LuaStatic.traceback(L, "nullobj call");
	LuaDLL.lua_error(L);
	return 1;
}
		bool ret = o.useLightProbes;
		LuaDLL.lua_pushboolean(L, ret);
return 1;
}

[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
public static int set_useLightProbes(IntPtr L)
{	
		Renderer o = Funcs.GetObj(L,1) as Renderer;
if(o == null)
{
	LuaStatic.traceback(L, "nullobj call");
	LuaDLL.lua_error(L);
	return 1;
}
		o.useLightProbes = LuaDLL.lua_toboolean(L, 2);
	return 0;
}

[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
public static int get_worldToLocalMatrix(IntPtr L)
{	
		Renderer o = Funcs.GetObj(L,1) as Renderer;
if(o == null)
{
	LuaStatic.traceback(L, "nullobj call");
	LuaDLL.lua_error(L);
	return 1;
}
		Matrix4x4 ret = o.worldToLocalMatrix;
		LuaStatic.addGameObject2Lua(L, ret, "Matrix4x4");
return 1;
}

[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
public static int get_isnil(IntPtr L)
{
	// Slot 1 is read as raw userdata, and its address becomes the key into objs. Unlike the
	// accessors, this goes through neither Funcs.GetObj nor the error guard.
	IntPtr source = LuaDLL.lua_touserdata(L, 1);

	Renderer obj = null;
	object temp = null;
	if(objs.TryGetValue(source.ToInt64(), out temp))
	{
		// An existing entry is cast to Renderer, which throws if it holds another type. Unity's
		// overloaded == then reports true for a destroyed renderer as well as a null one.
		obj = (Renderer)temp;
		LuaDLL.lua_pushboolean(L, obj == null);
	}
	else
	{
		// An address with no entry in objs counts as nil, so Lua receives true.
		LuaDLL.lua_pushboolean(L, true);
	}
	return 1;
}

public static void Register(IntPtr L)
{
	// Method table: each accessor is stored under its own C# name as a string key. Read-only
	// properties such as bounds, isVisible or the two matrices get only a get_ entry.
	LuaDLL.lua_newtable(L);
	LuaDLL.lua_pushstdcallcfunction(L, new LuaCSFunction(get_bounds));
	LuaDLL.lua_setfield(L, -2, "get_bounds");
	LuaDLL.lua_pushstdcallcfunction(L, new LuaCSFunction(get_castShadows));
	LuaDLL.lua_setfield(L, -2, "get_castShadows");
	LuaDLL.lua_pushstdcallcfunction(L, new LuaCSFunction(set_castShadows));
	LuaDLL.lua_setfield(L, -2, "set_castShadows");
	LuaDLL.lua_pushstdcallcfunction(L, new LuaCSFunction(get_enabled));
	LuaDLL.lua_setfield(L, -2, "get_enabled");
	LuaDLL.lua_pushstdcallcfunction(L, new LuaCSFunction(set_enabled));
	LuaDLL.lua_setfield(L, -2, "set_enabled");
	LuaDLL.lua_pushstdcallcfunction(L, new LuaCSFunction(get_isPartOfStaticBatch));
	LuaDLL.lua_setfield(L, -2, "get_isPartOfStaticBatch");
	LuaDLL.lua_pushstdcallcfunction(L, new LuaCSFunction(get_isVisible));
	LuaDLL.lua_setfield(L, -2, "get_isVisible");
	LuaDLL.lua_pushstdcallcfunction(L, new LuaCSFunction(get_lightmapIndex));
	LuaDLL.lua_setfield(L, -2, "get_lightmapIndex");
	LuaDLL.lua_pushstdcallcfunction(L, new LuaCSFunction(set_lightmapIndex));
	LuaDLL.lua_setfield(L, -2, "set_lightmapIndex");
	LuaDLL.lua_pushstdcallcfunction(L, new LuaCSFunction(get_lightmapTilingOffset));
	LuaDLL.lua_setfield(L, -2, "get_lightmapTilingOffset");
	LuaDLL.lua_pushstdcallcfunction(L, new LuaCSFunction(set_lightmapTilingOffset));
	LuaDLL.lua_setfield(L, -2, "set_lightmapTilingOffset");
	LuaDLL.lua_pushstdcallcfunction(L, new LuaCSFunction(get_lightProbeAnchor));
	LuaDLL.lua_setfield(L, -2, "get_lightProbeAnchor");
	LuaDLL.lua_pushstdcallcfunction(L, new LuaCSFunction(set_lightProbeAnchor));
	LuaDLL.lua_setfield(L, -2, "set_lightProbeAnchor");
	LuaDLL.lua_pushstdcallcfunction(L, new LuaCSFunction(get_localToWorldMatrix));
	LuaDLL.lua_setfield(L, -2, "get_localToWorldMatrix");
	LuaDLL.lua_pushstdcallcfunction(L, new LuaCSFunction(get_material));
	LuaDLL.lua_setfield(L, -2, "get_material");
	LuaDLL.lua_pushstdcallcfunction(L, new LuaCSFunction(set_material));
	LuaDLL.lua_setfield(L, -2, "set_material");
	LuaDLL.lua_pushstdcallcfunction(L, new LuaCSFunction(get_materials));
	LuaDLL.lua_setfield(L, -2, "get_materials");
	LuaDLL.lua_pushstdcallcfunction(L, new LuaCSFunction(set_materials));
	LuaDLL.lua_setfield(L, -2, "set_materials");
	LuaDLL.lua_pushstdcallcfunction(L, new LuaCSFunction(get_receiveShadows));
	LuaDLL.lua_setfield(L, -2, "get_receiveShadows");
	LuaDLL.lua_pushstdcallcfunction(L, new LuaCSFunction(set_receiveShadows));
	LuaDLL.lua_setfield(L, -2, "set_receiveShadows");
	LuaDLL.lua_pushstdcallcfunction(L, new LuaCSFunction(get_sharedMaterial));
	LuaDLL.lua_setfield(L, -2, "get_sharedMaterial");
	LuaDLL.lua_pushstdcallcfunction(L, new LuaCSFunction(set_sharedMaterial));
	LuaDLL.lua_setfield(L, -2, "set_sharedMaterial");
	LuaDLL.lua_pushstdcallcfunction(L, new LuaCSFunction(get_sharedMaterials));
	LuaDLL.lua_setfield(L, -2, "get_sharedMaterials");
	LuaDLL.lua_pushstdcallcfunction(L, new LuaCSFunction(set_sharedMaterials));
	LuaDLL.lua_setfield(L, -2, "set_sharedMaterials");
	LuaDLL.lua_pushstdcallcfunction(L, new LuaCSFunction(get_sortingLayerID));
	LuaDLL.lua_setfield(L, -2, "get_sortingLayerID");
	LuaDLL.lua_pushstdcallcfunction(L, new LuaCSFunction(set_sortingLayerID));
	LuaDLL.lua_setfield(L, -2, "set_sortingLayerID");
	LuaDLL.lua_pushstdcallcfunction(L, new LuaCSFunction(get_sortingLayerName));
	LuaDLL.lua_setfield(L, -2, "get_sortingLayerName");
	LuaDLL.lua_pushstdcallcfunction(L, new LuaCSFunction(set_sortingLayerName));
	LuaDLL.lua_setfield(L, -2, "set_sortingLayerName");
	LuaDLL.lua_pushstdcallcfunction(L, new LuaCSFunction(get_sortingOrder));
	LuaDLL.lua_setfield(L, -2, "get_sortingOrder");
	LuaDLL.lua_pushstdcallcfunction(L, new LuaCSFunction(set_sortingOrder));
	LuaDLL.lua_setfield(L, -2, "set_sortingOrder");
	LuaDLL.lua_pushstdcallcfunction(L, new LuaCSFunction(get_useLightProbes));
	LuaDLL.lua_setfield(L, -2, "get_useLightProbes");
	LuaDLL.lua_pushstdcallcfunction(L, new LuaCSFunction(set_useLightProbes));
	LuaDLL.lua_setfield(L, -2, "set_useLightProbes");
	LuaDLL.lua_pushstdcallcfunction(L, new LuaCSFunction(get_worldToLocalMatrix));
	LuaDLL.lua_setfield(L, -2, "get_worldToLocalMatrix");

	LuaDLL.lua_pushstdcallcfunction(L, new LuaCSFunction(get_isnil));
	LuaDLL.lua_setfield(L, -2, "get_isnil");
	// unbind maps to LuaStatic.removeGameObjectFrameCache instead of a method of this class.
	LuaDLL.lua_pushstdcallcfunction(L, new LuaCSFunction(LuaStatic.removeGameObjectFrameCache));
	LuaDLL.lua_setfield(L, -2, "unbind");


	// The table is duplicated so that one copy is popped into the global mtRenderer while the
	// other stays on the stack for the __index step.
	LuaDLL.lua_pushvalue(L, -1);
	LuaDLL.lua_setglobal(L, "mtRenderer");

	// A second table gets its __index field set to mtRenderer, so anything using mtpRenderer as
	// its metatable finds these accessors by name.
	LuaDLL.lua_newtable(L);
	LuaDLL.lua_pushvalue(L, -2);
	LuaDLL.lua_setfield(L, -2, "__index");

	// setglobal pops mtpRenderer and the final pop drops the remaining mtRenderer copy, leaving
	// the stack as Register found it.
	LuaDLL.lua_setglobal(L, "mtpRenderer");
	LuaDLL.lua_pop(L,1);
}

public static void SetMtLink(IntPtr L)
{
	// Requires the globals mtRenderer and mtpComponent to exist already, so Register here and
	// Component's registration must both run before this.
	LuaDLL.lua_getglobal(L, "mtRenderer");

	LuaDLL.lua_getglobal(L, "mtpComponent");
	// mtpComponent becomes the metatable of mtRenderer, so lookups that miss in the Renderer table
	// continue through mtpComponent.
	LuaDLL.lua_setmetatable(L, -2);

	// After these steps the stack holds mtRenderer, then a table T1 with name = "Renderer" and
	// __gc = LuaStatic.GameObjectGC.
	LuaDLL.lua_newtable(L);
	LuaDLL.lua_pushstring(L, "Renderer");
	LuaDLL.lua_setfield(L, -2, "name");
	LuaDLL.lua_pushstdcallcfunction(L, new LuaCSFunction(LuaStatic.GameObjectGC));
	LuaDLL.lua_setfield(L, -2, "__gc");
	// Empty table T2, later installed as T1's metatable.
	LuaDLL.lua_newtable(L);

	// Each pushvalue(-4) reaches three slots below the top, copying mtRenderer, T1 and T2 in that
	// order above the function. lua_pcall then calls createcstable(mtRenderer, T1, T2) and keeps
	// no results.
	LuaDLL.lua_getglobal(L, "createcstable");
	LuaDLL.lua_pushvalue(L, -4);
	LuaDLL.lua_pushvalue(L, -4);
	LuaDLL.lua_pushvalue(L, -4);
	LuaDLL.lua_pcall(L, 3, 0, 0);

	// Once the call is consumed, the stack is mtRenderer, T1, T2. setmetatable pops T2 and
	// attaches it to T1, setglobal publishes T1 as the global Renderer, and the pop removes
	// mtRenderer.
	LuaDLL.lua_setmetatable(L, -2);
	LuaDLL.lua_setglobal(L, "Renderer");
	LuaDLL.lua_pop(L,1);
}

    }
}
