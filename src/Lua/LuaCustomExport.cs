/*
 * Binds six C# classes to Lua through the LuaDLL stack API. Each Lua* class holds static callbacks
 * that take the C# object behind argument 1, read or write one member or call one method, and push
 * any result back onto the Lua stack. Register builds a method table for the type and publishes it
 * as the global mtX. It also publishes mtpX, a table whose __index points at mtX. SetMtLink reads
 * those globals, so it must run after the Register calls it depends on; it chains mtX to a
 * parent's mtp table and creates the global named after the type through the Lua function
 * createcstable. The get_isnil checks all look up the one dictionary that LuaStatic.objs refers
 * to.
 */
using System;
using System.Collections.Generic;
using LuaInterface;

namespace LuaInterface
{
/// <summary>
/// Lua binding for UIWidgetContainer that adds only the nil check and unbind; any other key has to
/// come through the mtpMonoBehaviour link that SetMtLink sets.
/// </summary>
public class LuaUIWidgetContainer
{
    /// <summary>
    /// Refers to the same dictionary instance as LuaStatic.objs, since the field copies the
    /// reference. Keys are the addresses of Lua userdata converted to long.
    /// </summary>
    public static readonly Dictionary<long, object> objs = LuaStatic.objs;

    /// <summary>
    /// Pushes one boolean. It is true when the userdata at index 1 has no entry in objs, or when
    /// its entry compares equal to null after the cast; otherwise it is false. A stored value of
    /// any other type makes the direct cast throw InvalidCastException.
    /// </summary>
    [MonoPInvokeCallback(typeof(LuaCSFunction))]
    public static int get_isnil(IntPtr L)
    {
        IntPtr s = LuaDLL.lua_touserdata(L, 1);
        UIWidgetContainer ret = null;
        object o = null;
        if (objs.TryGetValue(s.ToInt64(), out o))
        {
            ret = (UIWidgetContainer)o;
            LuaDLL.lua_pushboolean(L, ret == null);
        }
        else
        {
            LuaDLL.lua_pushboolean(L, true);
        }
        return 1;
    }

    /// <summary>
    /// Leaves the Lua stack as it found it. After the setfield calls the stack holds [methods]. A
    /// copy becomes mtUIWidgetContainer. The proxy table is built over it, giving [methods, proxy],
    /// and is stored as mtpUIWidgetContainer. The final pop removes methods.
    /// </summary>
    public static void Register(IntPtr L)
    {

        LuaDLL.lua_newtable(L);
        // Each pushstdcallcfunction/setfield pair pops the function and stores it, under the given
        // key, in the table now at -2.
        LuaDLL.lua_pushstdcallcfunction(L, get_isnil);
        LuaDLL.lua_setfield(L, -2, "get_isnil");
        // unbind is the shared LuaStatic.removeGameObjectFrameCache, registered the same way in
        // every method table in this file.
        LuaDLL.lua_pushstdcallcfunction(L, LuaStatic.removeGameObjectFrameCache);
        LuaDLL.lua_setfield(L, -2, "unbind");


        LuaDLL.lua_pushvalue(L, -1);
        LuaDLL.lua_setglobal(L, "mtUIWidgetContainer");

        // This table carries only __index = mtUIWidgetContainer, so an object that uses it as a
        // metatable finds missing keys in the method table.
        LuaDLL.lua_newtable(L);
        LuaDLL.lua_pushvalue(L, -2);
        LuaDLL.lua_setfield(L, -2, "__index");
        LuaDLL.lua_setglobal(L, "mtpUIWidgetContainer");

        LuaDLL.lua_pop(L, 1);
    }

    public static void SetMtLink(IntPtr L)
    {
        // Both globals must already exist, so this class's Register and the one that created
        // mtpMonoBehaviour have to run first.
        LuaDLL.lua_getglobal(L, "mtUIWidgetContainer");
        LuaDLL.lua_getglobal(L, "mtpMonoBehaviour");
        // Pops the parent proxy and makes it the metatable of mtUIWidgetContainer, so a key
        // missing here is looked up through the parent's __index.
        LuaDLL.lua_setmetatable(L, -2);
        // Starts the class table that becomes the global UIWidgetContainer; name and __gc are
        // stored on it as ordinary fields.
        LuaDLL.lua_newtable(L);
        LuaDLL.lua_pushstring(L, "UIWidgetContainer");
        LuaDLL.lua_setfield(L, -2, "name");
        LuaDLL.lua_pushstdcallcfunction(L, LuaStatic.GameObjectGC);
        LuaDLL.lua_setfield(L, -2, "__gc");




        // The stack is now [methods, class, meta]; meta becomes the class table's metatable after
        // createcstable has seen it.
        LuaDLL.lua_newtable(L);


        LuaDLL.lua_getglobal(L, "createcstable");

        // Each pushvalue(-4) reaches back past what has been pushed since, so the three calls copy
        // methods, class and meta in that order, giving createcstable(methods, class, meta).
        LuaDLL.lua_pushvalue(L, -4);
        LuaDLL.lua_pushvalue(L, -4);
        LuaDLL.lua_pushvalue(L, -4);

        // Three arguments and no results kept: the call removes the function and its arguments,
        // which restores [methods, class, meta].
        LuaDLL.lua_pcall(L, 3, 0, 0);
        // Pops meta onto the class table as its metatable. The setglobal then pops the class table
        // into the global, and the last pop drops methods, balancing the stack.
        LuaDLL.lua_setmetatable(L, -2);
        LuaDLL.lua_setglobal(L, "UIWidgetContainer");

        LuaDLL.lua_pop(L, 1);
    }
}

/// <summary>
/// Lua binding for UIWrapAdjust: accessors for panel and simpleControl, two visibility queries
/// without self, and a visibility callback kept as a Lua registry reference.
/// </summary>
public class LuaUIWrapAdjust
{
    public static readonly Dictionary<long, object> objs = LuaStatic.objs;

    /// <summary>
    /// Pushes one value. It is the panel handed to addGameObject2Lua with the type name UIPanel,
    /// or, when the field is null, whatever addGameObject2Lua pushes for null with an empty type
    /// name.
    /// </summary>
    [MonoPInvokeCallback(typeof(LuaCSFunction))]
    public static int get_panel(IntPtr L)
    {
        UIWrapAdjust ret = Funcs.GetObj(L, 1) as UIWrapAdjust;


        // The as cast yields null both when GetObj returns null and when it returns another type.
        // Either case calls LuaStatic.traceback with the tag nullobj call and then raises a Lua
        // error.
        if (ret == null)
        {
            LuaStatic.traceback(L, "nullobj call");
            LuaDLL.lua_error(L);
            return 1;
        }

        if (ret.panel == null)
        {
            LuaStatic.addGameObject2Lua(L, null, string.Empty);
        }

        else
        {
            LuaStatic.addGameObject2Lua(L, ret.panel, "UIPanel");
        }
        return 1;
    }

    /// <summary>
    /// Returns no values. A nil argument 2 clears the field; any other value goes through a direct
    /// cast that throws InvalidCastException unless it is a UIPanel.
    /// </summary>
    [MonoPInvokeCallback(typeof(LuaCSFunction))]
    public static int set_panel(IntPtr L)
    {
        UIWrapAdjust ret = Funcs.GetObj(L, 1) as UIWrapAdjust;


        if (ret == null)
        {
            LuaStatic.traceback(L, "nullobj call");
            LuaDLL.lua_error(L);
            return 1;
        }

        if (!LuaDLL.lua_isnil(L, 2))
        {
            ret.panel = (UIPanel)Funcs.GetObj(L, 2);
        }

        else
        {
            ret.panel = null;
        }
        return 0;
    }

    [MonoPInvokeCallback(typeof(LuaCSFunction))]
    public static int get_simpleControl(IntPtr L)
    {
        UIWrapAdjust ret = Funcs.GetObj(L, 1) as UIWrapAdjust;

        if (ret == null)
        {
            LuaStatic.traceback(L, "nullobj call");
            LuaDLL.lua_error(L);
            return 1;
        }
        LuaDLL.lua_pushboolean(L, ret.simpleControl);

        return 1;
    }

    [MonoPInvokeCallback(typeof(LuaCSFunction))]
    public static int set_simpleControl(IntPtr L)
    {
        UIWrapAdjust ret = Funcs.GetObj(L, 1) as UIWrapAdjust;

        if (ret == null)
        {
            LuaStatic.traceback(L, "nullobj call");
            LuaDLL.lua_error(L);
            return 1;
        }
        // lua_toboolean follows Lua truthiness: nil and false give false, while any other value, 0
        // included, gives true.
        ret.simpleControl = LuaDLL.lua_toboolean(L, 2);

        return 0;
    }

    /// <summary>
    /// Static query with no self: index 1 is the panel, where nil passes null, and index 2 is a
    /// position read by LuaStatic.ReadVector3FromLua. Pushes the boolean from
    /// UIWrapAdjust.IsPosInView.
    /// </summary>
    [MonoPInvokeCallback(typeof(LuaCSFunction))]
    public static int IsPosInView(IntPtr L)
    {
        UIPanel p;

        if (!LuaDLL.lua_isnil(L, 1))
        {
            p = (UIPanel)Funcs.GetObj(L, 1);
        }
        else
	    {
		    p=null;
	    }
        UnityEngine.Vector3 v, pos = default(UnityEngine.Vector3);

        v = LuaStatic.ReadVector3FromLua(L, 2);
        pos = v;
        bool ret = UIWrapAdjust.IsPosInView(p, pos);

        LuaDLL.lua_pushboolean(L, ret);

        return 1;
    }

    /// <summary>
    /// Also static: index 1 is a panel and index 2 a target GameObject, and either may be nil. A
    /// non-nil argument of another type makes its direct cast throw InvalidCastException.
    /// </summary>
    [MonoPInvokeCallback(typeof(LuaCSFunction))]
    public static int IsInView(IntPtr L)
    {
        UIPanel panel;

        if (!LuaDLL.lua_isnil(L, 1))
        {
            panel = (UIPanel)Funcs.GetObj(L, 1);
        }
        else
	    {
		    panel=null;
	    }

        UnityEngine.GameObject target;

        if (!LuaDLL.lua_isnil(L, 2))
        {
            target = (UnityEngine.GameObject)Funcs.GetObj(L, 2);
        }
        else
	    {
		    target=null;
	    }
        bool ret = UIWrapAdjust.IsInView(panel, target);

        LuaDLL.lua_pushboolean(L, ret);

        return 1;
    }

    /// <summary>
    /// Same lookup as LuaUIWidgetContainer.get_isnil, with the cast to UIWrapAdjust.
    /// </summary>
    [MonoPInvokeCallback(typeof(LuaCSFunction))]
    public static int get_isnil(IntPtr L)
    {
        IntPtr s = LuaDLL.lua_touserdata(L, 1);
        UIWrapAdjust ret = null;
        object o = null;
        if (objs.TryGetValue(s.ToInt64(), out o))
        {
            ret = (UIWrapAdjust)o;
            LuaDLL.lua_pushboolean(L, ret == null);
        }
        else
        {
            LuaDLL.lua_pushboolean(L, true);
        }
        return 1;
    }

    /// <summary>
    /// Same stack layout as LuaUIWidgetContainer.Register. IsPosInView and IsInView also sit in
    /// this table, so a colon call such as obj:IsInView(x) would pass obj as the panel argument.
    /// </summary>
    public static void Register(IntPtr L)
    {

        LuaDLL.lua_newtable(L);
        LuaDLL.lua_pushstdcallcfunction(L, get_panel);
        LuaDLL.lua_setfield(L, -2, "get_panel");
        LuaDLL.lua_pushstdcallcfunction(L, set_panel);
        LuaDLL.lua_setfield(L, -2, "set_panel");
        LuaDLL.lua_pushstdcallcfunction(L, get_simpleControl);
        LuaDLL.lua_setfield(L, -2, "get_simpleControl");
        LuaDLL.lua_pushstdcallcfunction(L, set_simpleControl);
        LuaDLL.lua_setfield(L, -2, "set_simpleControl");
        LuaDLL.lua_pushstdcallcfunction(L, IsPosInView);
        LuaDLL.lua_setfield(L, -2, "IsPosInView");
        LuaDLL.lua_pushstdcallcfunction(L, IsInView);
        LuaDLL.lua_setfield(L, -2, "IsInView");
        LuaDLL.lua_pushstdcallcfunction(L, get_isnil);
        LuaDLL.lua_setfield(L, -2, "get_isnil");
        LuaDLL.lua_pushstdcallcfunction(L, LuaStatic.removeGameObjectFrameCache);
        LuaDLL.lua_setfield(L, -2, "unbind");
        LuaDLL.lua_pushstdcallcfunction(L, SetCBWhenVisible);
        LuaDLL.lua_setfield(L, -2, "SetCBWhenVisible");


        LuaDLL.lua_pushvalue(L, -1);
        LuaDLL.lua_setglobal(L, "mtUIWrapAdjust");

        LuaDLL.lua_newtable(L);
        LuaDLL.lua_pushvalue(L, -2);
        LuaDLL.lua_setfield(L, -2, "__index");
        LuaDLL.lua_setglobal(L, "mtpUIWrapAdjust");

        LuaDLL.lua_pop(L, 1);
    }

    /// <summary>
    /// Same sequence as LuaUIWidgetContainer.SetMtLink: it is parented to mtpMonoBehaviour and
    /// publishes the global UIWrapAdjust.
    /// </summary>
    public static void SetMtLink(IntPtr L)
    {
        LuaDLL.lua_getglobal(L, "mtUIWrapAdjust");
        LuaDLL.lua_getglobal(L, "mtpMonoBehaviour");
        LuaDLL.lua_setmetatable(L, -2);
        LuaDLL.lua_newtable(L);
        LuaDLL.lua_pushstring(L, "UIWrapAdjust");
        LuaDLL.lua_setfield(L, -2, "name");
        LuaDLL.lua_pushstdcallcfunction(L, LuaStatic.GameObjectGC);
        LuaDLL.lua_setfield(L, -2, "__gc");




        LuaDLL.lua_newtable(L);


        LuaDLL.lua_getglobal(L, "createcstable");

        LuaDLL.lua_pushvalue(L, -4);
        LuaDLL.lua_pushvalue(L, -4);
        LuaDLL.lua_pushvalue(L, -4);

        LuaDLL.lua_pcall(L, 3, 0, 0);
        LuaDLL.lua_setmetatable(L, -2);
        LuaDLL.lua_setglobal(L, "UIWrapAdjust");

        LuaDLL.lua_pop(L, 1);
    }

    /// <summary>
    /// Hands the object an integer registry reference to the Lua value at index 2. Each call
    /// creates a new reference, and the value stays reachable from the registry until luaL_unref
    /// releases that number.
    /// </summary>
    [MonoPInvokeCallback(typeof(LuaCSFunction))]
    public static int SetCBWhenVisible(IntPtr L)
    {
        UIWrapAdjust self = Funcs.GetObj(L, 1) as UIWrapAdjust;


        if (self == null)
        {
            LuaStatic.traceback(L, "nullobj call");
            LuaDLL.lua_error(L);
            return 1;
        }

        // luaL_ref pops the value it stores, so it consumes this copy and leaves the caller's
        // argument in place. A nil argument yields LUA_REFNIL (-1) and stores nothing.
        LuaDLL.lua_pushvalue(L, 2);
        int nRef = LuaDLL.luaL_ref(L, LuaIndexes.LUA_REGISTRYINDEX);
        self.SetCBWhenVisible(nRef);

        return 0;
    }

}

/// <summary>
/// Lua binding for UIWrapContent: accessors for itemSize and cullContent, plus three methods that
/// take no arguments.
/// </summary>
public class LuaUIWrapContent
{
    public static readonly Dictionary<long, object> objs = LuaStatic.objs;

    [MonoPInvokeCallback(typeof(LuaCSFunction))]
    public static int get_itemSize(IntPtr L)
    {
        UIWrapContent ret = Funcs.GetObj(L, 1) as UIWrapContent;


        if (ret == null)
        {
            LuaStatic.traceback(L, "nullobj call");
            LuaDLL.lua_error(L);
            return 1;
        }
        LuaDLL.lua_pushinteger(L, ret.itemSize);

        return 1;
    }

    [MonoPInvokeCallback(typeof(LuaCSFunction))]
    public static int set_itemSize(IntPtr L)
    {
        UIWrapContent ret = Funcs.GetObj(L, 1) as UIWrapContent;


        if (ret == null)
        {
            LuaStatic.traceback(L, "nullobj call");
            LuaDLL.lua_error(L);
            return 1;
        }
        // lua_tointeger gives 0 for a value that is neither a number nor a numeric string. So
        // set_itemSize(obj, nil) stores 0, while the string "12" stores 12.
        ret.itemSize = LuaDLL.lua_tointeger(L, 2);

        return 0;
    }

    [MonoPInvokeCallback(typeof(LuaCSFunction))]
    public static int get_cullContent(IntPtr L)
    {
        UIWrapContent ret = Funcs.GetObj(L, 1) as UIWrapContent;

        if (ret == null)
        {
            LuaStatic.traceback(L, "nullobj call");
            LuaDLL.lua_error(L);
            return 1;
        }
        LuaDLL.lua_pushboolean(L, ret.cullContent);

        return 1;
    }

    [MonoPInvokeCallback(typeof(LuaCSFunction))]
    public static int set_cullContent(IntPtr L)
    {
        UIWrapContent ret = Funcs.GetObj(L, 1) as UIWrapContent;

        if (ret == null)
        {
            LuaStatic.traceback(L, "nullobj call");
            LuaDLL.lua_error(L);
            return 1;
        }
        // Same truthiness rule as set_simpleControl: only nil and false clear the flag.
        ret.cullContent = LuaDLL.lua_toboolean(L, 2);

        return 0;
    }

    /// <summary>
    /// This method, SortAlphabetically and WrapContent only forward to the instance method after
    /// the self check, and push no results.
    /// </summary>
    [MonoPInvokeCallback(typeof(LuaCSFunction))]
    public static int SortBasedOnScrollMovement(IntPtr L)
    {
        UIWrapContent self = Funcs.GetObj(L, 1) as UIWrapContent;


        if (self == null)
        {
            LuaStatic.traceback(L, "nullobj call");
            LuaDLL.lua_error(L);
            return 1;
        }

        self.SortBasedOnScrollMovement();

        return 0;
    }

    [MonoPInvokeCallback(typeof(LuaCSFunction))]
    public static int SortAlphabetically(IntPtr L)
    {
        UIWrapContent self = Funcs.GetObj(L, 1) as UIWrapContent;


        if (self == null)
        {
            LuaStatic.traceback(L, "nullobj call");
            LuaDLL.lua_error(L);
            return 1;
        }

        self.SortAlphabetically();

        return 0;
    }

    [MonoPInvokeCallback(typeof(LuaCSFunction))]
    public static int WrapContent(IntPtr L)
    {
        UIWrapContent self = Funcs.GetObj(L, 1) as UIWrapContent;


        if (self == null)
        {
            LuaStatic.traceback(L, "nullobj call");
            LuaDLL.lua_error(L);
            return 1;
        }

        self.WrapContent();

        return 0;
    }

    /// <summary>
    /// Same lookup as the other get_isnil callbacks, with the cast to UIWrapContent.
    /// </summary>
    [MonoPInvokeCallback(typeof(LuaCSFunction))]
    public static int get_isnil(IntPtr L)
    {
        IntPtr s = LuaDLL.lua_touserdata(L, 1);
        UIWrapContent ret = null;
        object o = null;
        if (objs.TryGetValue(s.ToInt64(), out o))
        {
            ret = (UIWrapContent)o;
            LuaDLL.lua_pushboolean(L, ret == null);
        }
        else
        {
            LuaDLL.lua_pushboolean(L, true);
        }
        return 1;
    }

    /// <summary>
    /// Same layout as LuaUIWidgetContainer.Register, publishing mtUIWrapContent and
    /// mtpUIWrapContent.
    /// </summary>
    public static void Register(IntPtr L)
    {
        LuaDLL.lua_newtable(L);
        LuaDLL.lua_pushstdcallcfunction(L, get_itemSize);
        LuaDLL.lua_setfield(L, -2, "get_itemSize");
        LuaDLL.lua_pushstdcallcfunction(L, set_itemSize);
        LuaDLL.lua_setfield(L, -2, "set_itemSize");
        LuaDLL.lua_pushstdcallcfunction(L, get_cullContent);
        LuaDLL.lua_setfield(L, -2, "get_cullContent");
        LuaDLL.lua_pushstdcallcfunction(L, set_cullContent);
        LuaDLL.lua_setfield(L, -2, "set_cullContent");
        LuaDLL.lua_pushstdcallcfunction(L, SortBasedOnScrollMovement);
        LuaDLL.lua_setfield(L, -2, "SortBasedOnScrollMovement");
        LuaDLL.lua_pushstdcallcfunction(L, SortAlphabetically);
        LuaDLL.lua_setfield(L, -2, "SortAlphabetically");
        LuaDLL.lua_pushstdcallcfunction(L, WrapContent);
        LuaDLL.lua_setfield(L, -2, "WrapContent");
        LuaDLL.lua_pushstdcallcfunction(L, get_isnil);
        LuaDLL.lua_setfield(L, -2, "get_isnil");
        LuaDLL.lua_pushstdcallcfunction(L, LuaStatic.removeGameObjectFrameCache);
        LuaDLL.lua_setfield(L, -2, "unbind");


        LuaDLL.lua_pushvalue(L, -1);
        LuaDLL.lua_setglobal(L, "mtUIWrapContent");

        LuaDLL.lua_newtable(L);
        LuaDLL.lua_pushvalue(L, -2);
        LuaDLL.lua_setfield(L, -2, "__index");
        LuaDLL.lua_setglobal(L, "mtpUIWrapContent");

        LuaDLL.lua_pop(L, 1);
    }

    /// <summary>
    /// Same chaining as the other SetMtLink methods: the parent is mtpMonoBehaviour and the global
    /// is UIWrapContent.
    /// </summary>
    public static void SetMtLink(IntPtr L)
    {
        LuaDLL.lua_getglobal(L, "mtUIWrapContent");
        LuaDLL.lua_getglobal(L, "mtpMonoBehaviour");
        LuaDLL.lua_setmetatable(L, -2);
        LuaDLL.lua_newtable(L);
        LuaDLL.lua_pushstring(L, "UIWrapContent");
        LuaDLL.lua_setfield(L, -2, "name");
        LuaDLL.lua_pushstdcallcfunction(L, LuaStatic.GameObjectGC);
        LuaDLL.lua_setfield(L, -2, "__gc");




        LuaDLL.lua_newtable(L);


        LuaDLL.lua_getglobal(L, "createcstable");

        LuaDLL.lua_pushvalue(L, -4);
        LuaDLL.lua_pushvalue(L, -4);
        LuaDLL.lua_pushvalue(L, -4);

        LuaDLL.lua_pcall(L, 3, 0, 0);
        LuaDLL.lua_setmetatable(L, -2);
        LuaDLL.lua_setglobal(L, "UIWrapContent");

        LuaDLL.lua_pop(L, 1);
    }
}

/// <summary>
/// Lua binding for WDE.WDrama: identity as a string property, plus ReleaseResource.
/// </summary>
public class LuaWDrama
{
    public static readonly Dictionary<long, object> objs = LuaStatic.objs;

    [MonoPInvokeCallback(typeof(LuaCSFunction))]
    public static int get_identity(IntPtr L)
    {
        WDE.WDrama ret = Funcs.GetObj(L, 1) as WDE.WDrama;


        if (ret == null)
        {
            LuaStatic.traceback(L, "nullobj call");
            LuaDLL.lua_error(L);
            return 1;
        }
        // lua_pushstring copies the characters into Lua, so a string already read does not change
        // when identity changes later.
        LuaDLL.lua_pushstring(L, ret.identity);

        return 1;
    }

    [MonoPInvokeCallback(typeof(LuaCSFunction))]
    public static int set_identity(IntPtr L)
    {
        WDE.WDrama ret = Funcs.GetObj(L, 1) as WDE.WDrama;


        if (ret == null)
        {
            LuaStatic.traceback(L, "nullobj call");
            LuaDLL.lua_error(L);
            return 1;
        }
        // lua_tostring converts a number argument to its string form, so set_identity(obj, 5)
        // stores "5".
        ret.identity = LuaDLL.lua_tostring(L, 2);

        return 0;
    }


    /// <summary>
    /// Forwards to ReleaseResource after the self check and returns no values.
    /// </summary>
    [MonoPInvokeCallback(typeof(LuaCSFunction))]
    public static int ReleaseResource(IntPtr L)
    {
        WDE.WDrama self = Funcs.GetObj(L, 1) as WDE.WDrama;


        if (self == null)
        {
            LuaStatic.traceback(L, "nullobj call");
            LuaDLL.lua_error(L);
            return 1;
        }

        self.ReleaseResource();

        return 0;
    }

    [MonoPInvokeCallback(typeof(LuaCSFunction))]
    public static int get_isnil(IntPtr L)
    {
        IntPtr s = LuaDLL.lua_touserdata(L, 1);
        WDE.WDrama ret = null;
        object o = null;
        if (objs.TryGetValue(s.ToInt64(), out o))
        {
            ret = (WDE.WDrama)o;
            LuaDLL.lua_pushboolean(L, ret == null);
        }
        else
        {
            LuaDLL.lua_pushboolean(L, true);
        }
        return 1;
    }

    /// <summary>
    /// Same layout as the other Register methods, publishing mtWDrama and mtpWDrama.
    /// </summary>
    public static void Register(IntPtr L)
    {

        LuaDLL.lua_newtable(L);
        LuaDLL.lua_pushstdcallcfunction(L, get_identity);
        LuaDLL.lua_setfield(L, -2, "get_identity");
        LuaDLL.lua_pushstdcallcfunction(L, set_identity);
        LuaDLL.lua_setfield(L, -2, "set_identity");
        LuaDLL.lua_pushstdcallcfunction(L, ReleaseResource);
        LuaDLL.lua_setfield(L, -2, "ReleaseResource");
        LuaDLL.lua_pushstdcallcfunction(L, get_isnil);
        LuaDLL.lua_setfield(L, -2, "get_isnil");
        LuaDLL.lua_pushstdcallcfunction(L, LuaStatic.removeGameObjectFrameCache);
        LuaDLL.lua_setfield(L, -2, "unbind");


        LuaDLL.lua_pushvalue(L, -1);
        LuaDLL.lua_setglobal(L, "mtWDrama");

        LuaDLL.lua_newtable(L);
        LuaDLL.lua_pushvalue(L, -2);
        LuaDLL.lua_setfield(L, -2, "__index");
        LuaDLL.lua_setglobal(L, "mtpWDrama");

        LuaDLL.lua_pop(L, 1);
    }

    /// <summary>
    /// Parented to mtpMonoBehaviour like the UI bindings; publishes the global WDrama.
    /// </summary>
    public static void SetMtLink(IntPtr L)
    {
        LuaDLL.lua_getglobal(L, "mtWDrama");
        LuaDLL.lua_getglobal(L, "mtpMonoBehaviour");
        LuaDLL.lua_setmetatable(L, -2);
        LuaDLL.lua_newtable(L);
        LuaDLL.lua_pushstring(L, "WDrama");
        LuaDLL.lua_setfield(L, -2, "name");
        LuaDLL.lua_pushstdcallcfunction(L, LuaStatic.GameObjectGC);
        LuaDLL.lua_setfield(L, -2, "__gc");




        LuaDLL.lua_newtable(L);


        LuaDLL.lua_getglobal(L, "createcstable");

		LuaDLL.lua_pushvalue (L, -4);
		LuaDLL.lua_pushvalue (L, -4);
		LuaDLL.lua_pushvalue (L, -4);

        LuaDLL.lua_pcall(L, 3, 0, 0);
        LuaDLL.lua_setmetatable(L, -2);
        LuaDLL.lua_setglobal(L, "WDrama");

        LuaDLL.lua_pop(L, 1);
    }
}

/// <summary>
/// Lua binding for WDE.WEvent with only Finish. Its mtpWEvent table is the parent that
/// LuaWEventMove.SetMtLink links to.
/// </summary>
public class LuaWEvent
{
    public static readonly Dictionary<long, object> objs = LuaStatic.objs;

    [MonoPInvokeCallback(typeof(LuaCSFunction))]
    public static int Finish(IntPtr L)
    {
        WDE.WEvent self = Funcs.GetObj(L, 1) as WDE.WEvent;


        if (self == null)
        {
            LuaStatic.traceback(L, "nullobj call");
            LuaDLL.lua_error(L);
            return 1;
        }

        self.Finish();

        return 0;
    }

    [MonoPInvokeCallback(typeof(LuaCSFunction))]
    public static int get_isnil(IntPtr L)
    {
        IntPtr s = LuaDLL.lua_touserdata(L, 1);
        WDE.WEvent ret = null;
        object o = null;
        if (objs.TryGetValue(s.ToInt64(), out o))
        {
            ret = (WDE.WEvent)o;
            LuaDLL.lua_pushboolean(L, ret == null);
        }
        else
        {
            LuaDLL.lua_pushboolean(L, true);
        }
        return 1;
    }

    /// <summary>
    /// Must run before LuaWEventMove.SetMtLink, which reads the global mtpWEvent built here.
    /// </summary>
    public static void Register(IntPtr L)
    {

        LuaDLL.lua_newtable(L);
        LuaDLL.lua_pushstdcallcfunction(L, Finish);
        LuaDLL.lua_setfield(L, -2, "Finish");
        LuaDLL.lua_pushstdcallcfunction(L, get_isnil);
        LuaDLL.lua_setfield(L, -2, "get_isnil");
        LuaDLL.lua_pushstdcallcfunction(L, LuaStatic.removeGameObjectFrameCache);
        LuaDLL.lua_setfield(L, -2, "unbind");


        LuaDLL.lua_pushvalue(L, -1);
        LuaDLL.lua_setglobal(L, "mtWEvent");


        LuaDLL.lua_newtable(L);
        LuaDLL.lua_pushvalue(L, -2);
        LuaDLL.lua_setfield(L, -2, "__index");
        LuaDLL.lua_setglobal(L, "mtpWEvent");

        LuaDLL.lua_pop(L, 1);
    }

    public static void SetMtLink(IntPtr L)
    {
        LuaDLL.lua_getglobal(L, "mtWEvent");
        LuaDLL.lua_getglobal(L, "mtpMonoBehaviour");
        LuaDLL.lua_setmetatable(L, -2);
        LuaDLL.lua_newtable(L);
        LuaDLL.lua_pushstring(L, "WEvent");
        LuaDLL.lua_setfield(L, -2, "name");
        LuaDLL.lua_pushstdcallcfunction(L, LuaStatic.GameObjectGC);
        LuaDLL.lua_setfield(L, -2, "__gc");




        LuaDLL.lua_newtable(L);

        LuaDLL.lua_getglobal(L, "createcstable");
		LuaDLL.lua_pushvalue (L, -4);
		LuaDLL.lua_pushvalue (L, -4);
		LuaDLL.lua_pushvalue (L, -4);

        LuaDLL.lua_pcall(L, 3, 0, 0);
        LuaDLL.lua_setmetatable(L, -2);
        LuaDLL.lua_setglobal(L, "WEvent");

        LuaDLL.lua_pop(L, 1);
    }
}

/// <summary>
/// Lua binding for WDE.WEventMove exposing the Transform fields mTarget and mDriver.
/// </summary>
public class LuaWEventMove
{
    public static readonly Dictionary<long, object> objs = LuaStatic.objs;

    /// <summary>
    /// Same push pattern as get_panel, but tagged with the type name Transform.
    /// </summary>
    [MonoPInvokeCallback(typeof(LuaCSFunction))]
    public static int get_mTarget(IntPtr L)
    {
        WDE.WEventMove ret = Funcs.GetObj(L, 1) as WDE.WEventMove;


        if (ret == null)
        {
            LuaStatic.traceback(L, "nullobj call");
            LuaDLL.lua_error(L);
            return 1;
        }

        if (ret.mTarget == null)
        {
            LuaStatic.addGameObject2Lua(L, null, string.Empty);
        }

        else
        {
            LuaStatic.addGameObject2Lua(L, ret.mTarget, "Transform");
        }
        return 1;
    }

    /// <summary>
    /// A nil argument 2 clears mTarget; any other value is cast directly to UnityEngine.Transform,
    /// and that cast throws for other types.
    /// </summary>
    [MonoPInvokeCallback(typeof(LuaCSFunction))]
    public static int set_mTarget(IntPtr L)
    {
        WDE.WEventMove ret = Funcs.GetObj(L, 1) as WDE.WEventMove;


        if (ret == null)
        {
            LuaStatic.traceback(L, "nullobj call");
            LuaDLL.lua_error(L);
            return 1;
        }

        if (!LuaDLL.lua_isnil(L, 2))
        {
            ret.mTarget = (UnityEngine.Transform)Funcs.GetObj(L, 2);
        }

        else
        {
            ret.mTarget = null;
        }
        return 0;
    }

    /// <summary>
    /// Mirrors get_mTarget for the mDriver field.
    /// </summary>
    [MonoPInvokeCallback(typeof(LuaCSFunction))]
    public static int get_mDriver(IntPtr L)
    {
        WDE.WEventMove ret = Funcs.GetObj(L, 1) as WDE.WEventMove;


        if (ret == null)
        {
            LuaStatic.traceback(L, "nullobj call");
            LuaDLL.lua_error(L);
            return 1;
        }

        if (ret.mDriver == null)
        {
            LuaStatic.addGameObject2Lua(L, null, string.Empty);
        }

        else
        {
            LuaStatic.addGameObject2Lua(L, ret.mDriver, "Transform");
        }
        return 1;
    }

    /// <summary>
    /// Mirrors set_mTarget for the mDriver field.
    /// </summary>
    [MonoPInvokeCallback(typeof(LuaCSFunction))]
    public static int set_mDriver(IntPtr L)
    {
        WDE.WEventMove ret = Funcs.GetObj(L, 1) as WDE.WEventMove;


        if (ret == null)
        {
            LuaStatic.traceback(L, "nullobj call");
            LuaDLL.lua_error(L);
            return 1;
        }

        if (!LuaDLL.lua_isnil(L, 2))
        {
            ret.mDriver = (UnityEngine.Transform)Funcs.GetObj(L, 2);
        }

        else
        {
            ret.mDriver = null;
        }
        return 0;
    }

    [MonoPInvokeCallback(typeof(LuaCSFunction))]
    public static int get_isnil(IntPtr L)
    {
        IntPtr s = LuaDLL.lua_touserdata(L, 1);
        WDE.WEventMove ret = null;
        object o = null;
        if (objs.TryGetValue(s.ToInt64(), out o))
        {
            ret = (WDE.WEventMove)o;
            LuaDLL.lua_pushboolean(L, ret == null);
        }
        else
        {
            LuaDLL.lua_pushboolean(L, true);
        }
        return 1;
    }

    public static void Register(IntPtr L)
    {

        LuaDLL.lua_newtable(L);
        LuaDLL.lua_pushstdcallcfunction(L, get_mTarget);
        LuaDLL.lua_setfield(L, -2, "get_mTarget");
        LuaDLL.lua_pushstdcallcfunction(L, set_mTarget);
        LuaDLL.lua_setfield(L, -2, "set_mTarget");
        LuaDLL.lua_pushstdcallcfunction(L, get_mDriver);
        LuaDLL.lua_setfield(L, -2, "get_mDriver");
        LuaDLL.lua_pushstdcallcfunction(L, set_mDriver);
        LuaDLL.lua_setfield(L, -2, "set_mDriver");
        LuaDLL.lua_pushstdcallcfunction(L, get_isnil);
        LuaDLL.lua_setfield(L, -2, "get_isnil");
        LuaDLL.lua_pushstdcallcfunction(L, LuaStatic.removeGameObjectFrameCache);
        LuaDLL.lua_setfield(L, -2, "unbind");


        LuaDLL.lua_pushvalue(L, -1);
        LuaDLL.lua_setglobal(L, "mtWEventMove");


        LuaDLL.lua_newtable(L);
        LuaDLL.lua_pushvalue(L, -2);
        LuaDLL.lua_setfield(L, -2, "__index");
        LuaDLL.lua_setglobal(L, "mtpWEventMove");

        LuaDLL.lua_pop(L, 1);
    }

    /// <summary>
    /// The parent is mtpWEvent, not mtpMonoBehaviour. For example, looking up Finish misses in
    /// mtWEventMove, goes to its metatable mtpWEvent, and follows that table's __index to mtWEvent,
    /// where LuaWEvent.Register stored Finish.
    /// </summary>
    public static void SetMtLink(IntPtr L)
    {
        LuaDLL.lua_getglobal(L, "mtWEventMove");
        LuaDLL.lua_getglobal(L, "mtpWEvent");
        LuaDLL.lua_setmetatable(L, -2);
        LuaDLL.lua_newtable(L);
        LuaDLL.lua_pushstring(L, "WEventMove");
        LuaDLL.lua_setfield(L, -2, "name");
        LuaDLL.lua_pushstdcallcfunction(L, LuaStatic.GameObjectGC);
        LuaDLL.lua_setfield(L, -2, "__gc");

        LuaDLL.lua_newtable(L);

        LuaDLL.lua_getglobal(L, "createcstable");
		LuaDLL.lua_pushvalue (L, -4);
		LuaDLL.lua_pushvalue (L, -4);
		LuaDLL.lua_pushvalue (L, -4);

        LuaDLL.lua_pcall(L, 3, 0, 0);
        LuaDLL.lua_setmetatable(L, -2);
        LuaDLL.lua_setglobal(L, "WEventMove");
        LuaDLL.lua_pop(L, 1);

    }
}
}
