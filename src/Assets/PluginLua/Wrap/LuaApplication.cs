/*
 * Exposes UnityEngine.Application to Lua as static callbacks that share one shape: read arguments
 * from the Lua stack by position, call the matching Application property or method, push any
 * result, and return how many values were pushed. Register collects the callbacks into one table
 * keyed by name and publishes it as the global mtApplication. It also publishes a second table,
 * mtpApplication, whose __index points at the first. SetMtLink looks mtApplication up by global
 * name, so Register must run first on the same state. It then builds the global Application table
 * through the Lua function createcstable.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using LuaInterface;

namespace LuaInterface
{
    /// <summary>
    /// Holds only static members, so the empty instance constructor gives callers nothing to set
    /// up; everything is reached through the registered callbacks.
    /// </summary>
    public class LuaApplication
    {
		public LuaApplication()
		{
		}
		/// <summary>
		/// Refers to the same dictionary instance as LuaStatic.objs. Here readonly only fixes the
		/// reference, so entries added or removed through either name are visible through both.
		/// </summary>
		public static readonly Dictionary<long, object> objs = LuaStatic.objs;
        /// <summary>
        /// Each getter pushes exactly one value and returns 1, which tells Lua how many results the
        /// call produced; the value is read fresh from Application on every call, not cached.
        /// </summary>
        [MonoPInvokeCallback(typeof(LuaCSFunction))]
        public static int get_absoluteURL(IntPtr L)
        {
            LuaDLL.lua_pushstring(L, UnityEngine.Application.absoluteURL);
            return 1;
        }

        [MonoPInvokeCallback(typeof(LuaCSFunction))]
        public static int get_backgroundLoadingPriority(IntPtr L)
        {
            // Enum-typed properties cross into Lua as their integer value, so Lua code compares
            // against numbers rather than enum names; the matching setter casts the number back.
            LuaDLL.lua_pushinteger(L, (int)UnityEngine.Application.backgroundLoadingPriority);
            return 1;
        }

        [MonoPInvokeCallback(typeof(LuaCSFunction))]
        public static int set_backgroundLoadingPriority(IntPtr L)
        {
            // Reads the first stack slot as an integer and casts it to ThreadPriority. A C# enum
            // cast accepts any int, so an out-of-range number is stored as is; a non-number reads
            // as 0 under the standard Lua C API.
            UnityEngine.Application.backgroundLoadingPriority = (UnityEngine.ThreadPriority)LuaDLL.lua_tointeger(L, 1);
            // Setters push nothing and return 0, so a Lua caller receives no results.
            return 0;
        }

        [MonoPInvokeCallback(typeof(LuaCSFunction))]
        public static int get_dataPath(IntPtr L)
        {
            LuaDLL.lua_pushstring(L, UnityEngine.Application.dataPath);
            return 1;
        }

        [MonoPInvokeCallback(typeof(LuaCSFunction))]
        public static int get_genuine(IntPtr L)
        {
            LuaDLL.lua_pushboolean(L, UnityEngine.Application.genuine);
            return 1;
        }

        [MonoPInvokeCallback(typeof(LuaCSFunction))]
        public static int get_genuineCheckAvailable(IntPtr L)
        {
            LuaDLL.lua_pushboolean(L, UnityEngine.Application.genuineCheckAvailable);
            return 1;
        }

        [MonoPInvokeCallback(typeof(LuaCSFunction))]
        public static int get_internetReachability(IntPtr L)
        {
            LuaDLL.lua_pushinteger(L, (int)UnityEngine.Application.internetReachability);
            return 1;
        }

        [MonoPInvokeCallback(typeof(LuaCSFunction))]
        public static int get_isEditor(IntPtr L)
        {
            LuaDLL.lua_pushboolean(L, UnityEngine.Application.isEditor);
            return 1;
        }

        [MonoPInvokeCallback(typeof(LuaCSFunction))]
        public static int get_isLoadingLevel(IntPtr L)
        {
            LuaDLL.lua_pushboolean(L, UnityEngine.Application.isLoadingLevel);
            return 1;
        }

        [MonoPInvokeCallback(typeof(LuaCSFunction))]
        public static int get_isPlaying(IntPtr L)
        {
            LuaDLL.lua_pushboolean(L, UnityEngine.Application.isPlaying);
            return 1;
        }

        [MonoPInvokeCallback(typeof(LuaCSFunction))]
        public static int get_isWebPlayer(IntPtr L)
        {
            LuaDLL.lua_pushboolean(L, UnityEngine.Application.isWebPlayer);
            return 1;
        }

        [MonoPInvokeCallback(typeof(LuaCSFunction))]
        public static int get_levelCount(IntPtr L)
        {
            LuaDLL.lua_pushinteger(L, UnityEngine.Application.levelCount);
            return 1;
        }

        [MonoPInvokeCallback(typeof(LuaCSFunction))]
        public static int get_loadedLevel(IntPtr L)
        {
            LuaDLL.lua_pushinteger(L, UnityEngine.Application.loadedLevel);
            return 1;
        }

        [MonoPInvokeCallback(typeof(LuaCSFunction))]
        public static int get_loadedLevelName(IntPtr L)
        {
            LuaDLL.lua_pushstring(L, UnityEngine.Application.loadedLevelName);
            return 1;
        }

        [MonoPInvokeCallback(typeof(LuaCSFunction))]
        public static int get_persistentDataPath(IntPtr L)
        {
            LuaDLL.lua_pushstring(L, UnityEngine.Application.persistentDataPath);
            return 1;
        }

        [MonoPInvokeCallback(typeof(LuaCSFunction))]
        public static int get_platform(IntPtr L)
        {
            LuaDLL.lua_pushinteger(L, (int)UnityEngine.Application.platform);
            return 1;
        }

        [MonoPInvokeCallback(typeof(LuaCSFunction))]
        public static int get_runInBackground(IntPtr L)
        {
            LuaDLL.lua_pushboolean(L, UnityEngine.Application.runInBackground);
            return 1;
        }

        [MonoPInvokeCallback(typeof(LuaCSFunction))]
        public static int set_runInBackground(IntPtr L)
        {
            // Under the standard Lua C API only nil and false read as false, so a Lua 0 or an
            // empty string turns runInBackground on.
            UnityEngine.Application.runInBackground = LuaDLL.lua_toboolean(L, 1);
            return 0;
        }

        [MonoPInvokeCallback(typeof(LuaCSFunction))]
        public static int get_srcValue(IntPtr L)
        {
            LuaDLL.lua_pushstring(L, UnityEngine.Application.srcValue);
            return 1;
        }

        [MonoPInvokeCallback(typeof(LuaCSFunction))]
        public static int get_streamedBytes(IntPtr L)
        {
            // streamedBytes goes through the integer push, so Lua sees a whole number, not a
            // float.
            LuaDLL.lua_pushinteger(L, UnityEngine.Application.streamedBytes);
            return 1;
        }

        [MonoPInvokeCallback(typeof(LuaCSFunction))]
        public static int get_streamingAssetsPath(IntPtr L)
        {
            LuaDLL.lua_pushstring(L, UnityEngine.Application.streamingAssetsPath);
            return 1;
        }

        [MonoPInvokeCallback(typeof(LuaCSFunction))]
        public static int get_systemLanguage(IntPtr L)
        {
            LuaDLL.lua_pushinteger(L, (int)UnityEngine.Application.systemLanguage);
            return 1;
        }

        [MonoPInvokeCallback(typeof(LuaCSFunction))]
        public static int get_targetFrameRate(IntPtr L)
        {
            LuaDLL.lua_pushinteger(L, UnityEngine.Application.targetFrameRate);
            return 1;
        }

        [MonoPInvokeCallback(typeof(LuaCSFunction))]
        public static int set_targetFrameRate(IntPtr L)
        {
            // A non-numeric first argument reads as 0 under the standard Lua C API, which would
            // then be written to targetFrameRate.
            UnityEngine.Application.targetFrameRate = LuaDLL.lua_tointeger(L, 1);
            return 0;
        }

        [MonoPInvokeCallback(typeof(LuaCSFunction))]
        public static int get_temporaryCachePath(IntPtr L)
        {
            LuaDLL.lua_pushstring(L, UnityEngine.Application.temporaryCachePath);
            return 1;
        }

        [MonoPInvokeCallback(typeof(LuaCSFunction))]
        public static int get_unityVersion(IntPtr L)
        {
            LuaDLL.lua_pushstring(L, UnityEngine.Application.unityVersion);
            return 1;
        }

        [MonoPInvokeCallback(typeof(LuaCSFunction))]
        public static int get_webSecurityEnabled(IntPtr L)
        {
            LuaDLL.lua_pushboolean(L, UnityEngine.Application.webSecurityEnabled);
            return 1;
        }

        /// <summary>
        /// Method wrappers follow the same convention as the property ones: arguments start at
        /// stack index 1, and the return value counts the results pushed.
        /// </summary>
        [MonoPInvokeCallback(typeof(LuaCSFunction))]
        public static int CancelQuit(IntPtr L)
        {
            UnityEngine.Application.CancelQuit();
            return 0;
        }

        [MonoPInvokeCallback(typeof(LuaCSFunction))]
        public static int CanStreamedLevelBeLoaded(IntPtr L)
        {
            // The null initialiser is overwritten on the next line; the level name is whatever
            // lua_tostring yields for the first argument.
            System.String luaret_temp_levelName = null;
            luaret_temp_levelName = LuaDLL.lua_tostring(L, 1);
            bool luaret_temp = UnityEngine.Application.CanStreamedLevelBeLoaded(luaret_temp_levelName);
            LuaDLL.lua_pushboolean(L, luaret_temp);
            return 1;
        }

        [MonoPInvokeCallback(typeof(LuaCSFunction))]
        public static int CaptureScreenshot(IntPtr L)
        {
            System.String luaret_temp_filename = null;
            luaret_temp_filename = LuaDLL.lua_tostring(L, 1);
            UnityEngine.Application.CaptureScreenshot(luaret_temp_filename);
            return 0;
        }

        [MonoPInvokeCallback(typeof(LuaCSFunction))]
        public static int GetStreamProgressForLevel(IntPtr L)
        {
            System.String luaret_temp_levelName = null;
            luaret_temp_levelName = LuaDLL.lua_tostring(L, 1);
            float luaret_temp = UnityEngine.Application.GetStreamProgressForLevel(luaret_temp_levelName);
            // The float progress is pushed as a Lua number, so Lua receives a floating-point value
            // rather than an integer.
            LuaDLL.lua_pushnumber(L, luaret_temp);
            return 1;
        }

        [MonoPInvokeCallback(typeof(LuaCSFunction))]
        public static int HasProLicense(IntPtr L)
        {
            bool luaret_temp = UnityEngine.Application.HasProLicense();
            LuaDLL.lua_pushboolean(L, luaret_temp);
            return 1;
        }

        [MonoPInvokeCallback(typeof(LuaCSFunction))]
        public static int HasUserAuthorization(IntPtr L)
        {
            // The zero default is replaced immediately by the first Lua argument cast to
            // UserAuthorization; as with the other enum casts, any integer is accepted unchecked.
            UnityEngine.UserAuthorization authorizationToCheck = (UnityEngine.UserAuthorization)0;
            authorizationToCheck = (UnityEngine.UserAuthorization)(LuaDLL.lua_tointeger(L, 1));
            bool luaret_temp = UnityEngine.Application.HasUserAuthorization(authorizationToCheck);
            LuaDLL.lua_pushboolean(L, luaret_temp);
            return 1;
        }

        [MonoPInvokeCallback(typeof(LuaCSFunction))]
        public static int LoadLevel(IntPtr L)
        {
            System.String luaret_temp_name = null;
            luaret_temp_name = LuaDLL.lua_tostring(L, 1);
            // Nothing is returned to Lua; only the side effect of starting the load happens here.
            UnityEngine.Application.LoadLevel(luaret_temp_name);
            return 0;
        }

        [MonoPInvokeCallback(typeof(LuaCSFunction))]
        public static int LoadLevelAdditive(IntPtr L)
        {
            System.String luaret_temp_name = null;
            luaret_temp_name = LuaDLL.lua_tostring(L, 1);
            UnityEngine.Application.LoadLevelAdditive(luaret_temp_name);
            return 0;
        }

        [MonoPInvokeCallback(typeof(LuaCSFunction))]
        public static int LoadLevelAdditiveAsync(IntPtr L)
        {
            System.String luaret_temp_name = null;
            luaret_temp_name = LuaDLL.lua_tostring(L, 1);
            // The returned AsyncOperation is handed to Lua as an object, unlike the synchronous
            // loads, so Lua can keep a handle to the operation.
            UnityEngine.AsyncOperation luaret_temp = UnityEngine.Application.LoadLevelAdditiveAsync(luaret_temp_name);
            // By default the Lua-side type name is the runtime class name of the returned
            // operation, so a subclass instance gets its own class name rather than a fixed
            // AsyncOperation.
            string luaret_temp_metaname = luaret_temp == null ? string.Empty : luaret_temp.GetType().Name;
            // An optional second argument overrides that name: calling
            // LoadLevelAdditiveAsync("Menu", "MyOp") passes "MyOp" to addGameObject2Lua. In the
            // standard Lua C API a number also counts as a string here and is converted.
            if (LuaDLL.lua_isstring(L, 2))
            {
                luaret_temp_metaname = LuaDLL.lua_tostring(L, 2);
            }
            if (luaret_temp == null)
            {
                // A null operation is still passed on, with an empty name, so that one value is
                // pushed and the return count of 1 stays true.
                LuaStatic.addGameObject2Lua(L, null, string.Empty);
            }
            else
            {
                LuaStatic.addGameObject2Lua(L, luaret_temp, luaret_temp_metaname);
            }
            return 1;
        }

        [MonoPInvokeCallback(typeof(LuaCSFunction))]
        public static int LoadLevelAsync(IntPtr L)
        {
            System.String luaret_temp_name = null;
            luaret_temp_name = LuaDLL.lua_tostring(L, 1);
            UnityEngine.AsyncOperation luaret_temp = UnityEngine.Application.LoadLevelAsync(luaret_temp_name);
            // Same naming rule as LoadLevelAdditiveAsync: the runtime type name, unless the second
            // Lua argument is a string.
            string luaret_temp_metaname = luaret_temp == null ? string.Empty : luaret_temp.GetType().Name;
            if (LuaDLL.lua_isstring(L, 2))
            {
                luaret_temp_metaname = LuaDLL.lua_tostring(L, 2);
            }
            // The null branch mirrors the additive variant, keeping the result count at one even
            // when Unity returns no operation.
            if (luaret_temp == null)
            {
                LuaStatic.addGameObject2Lua(L, null, string.Empty);
            }
            else
            {
                LuaStatic.addGameObject2Lua(L, luaret_temp, luaret_temp_metaname);
            }
            return 1;
        }

        [MonoPInvokeCallback(typeof(LuaCSFunction))]
        public static int OpenURL(IntPtr L)
        {
            System.String luaret_temp_url = null;
            luaret_temp_url = LuaDLL.lua_tostring(L, 1);
            UnityEngine.Application.OpenURL(luaret_temp_url);
            return 0;
        }

        [MonoPInvokeCallback(typeof(LuaCSFunction))]
        public static int Quit(IntPtr L)
        {
            UnityEngine.Application.Quit();
            return 0;
        }

        [MonoPInvokeCallback(typeof(LuaCSFunction))]
        public static int RequestUserAuthorization(IntPtr L)
        {
            // The mode comes from the first Lua argument as an integer cast to UserAuthorization;
            // the zero initialiser never reaches the call.
            UnityEngine.UserAuthorization mode = (UnityEngine.UserAuthorization)0;
            mode = (UnityEngine.UserAuthorization)(LuaDLL.lua_tointeger(L, 1));
            UnityEngine.AsyncOperation luaret_temp = UnityEngine.Application.RequestUserAuthorization(mode);
            // Builds the type name for the returned operation the same way as the level-loading
            // wrappers, including the optional string override at stack index 2.
            string luaret_temp_metaname = luaret_temp == null ? string.Empty : luaret_temp.GetType().Name;
            if (LuaDLL.lua_isstring(L, 2))
            {
                luaret_temp_metaname = LuaDLL.lua_tostring(L, 2);
            }
            if (luaret_temp == null)
            {
                LuaStatic.addGameObject2Lua(L, null, string.Empty);
            }
            else
            {
                LuaStatic.addGameObject2Lua(L, luaret_temp, luaret_temp_metaname);
            }
            return 1;
        }
        /// <summary>
        /// Must be called before SetMtLink on the same state, because SetMtLink fetches the table
        /// this method stores under mtApplication.
        /// </summary>
        public static void Register(IntPtr L)
        {
            // The new table stays at the top of the stack throughout. Each push and setfield pair
            // puts a callback on top, and setfield with index -2 stores it into the table and pops
            // it, so the table returns to the top every time.
            LuaDLL.lua_newtable(L);
            LuaDLL.lua_pushstdcallcfunction(L, get_absoluteURL);
            LuaDLL.lua_setfield(L, -2, "get_absoluteURL");
            LuaDLL.lua_pushstdcallcfunction(L, get_backgroundLoadingPriority);
            LuaDLL.lua_setfield(L, -2, "get_backgroundLoadingPriority");
            LuaDLL.lua_pushstdcallcfunction(L, set_backgroundLoadingPriority);
            LuaDLL.lua_setfield(L, -2, "set_backgroundLoadingPriority");
            LuaDLL.lua_pushstdcallcfunction(L, get_dataPath);
            LuaDLL.lua_setfield(L, -2, "get_dataPath");
            LuaDLL.lua_pushstdcallcfunction(L, get_genuine);
            LuaDLL.lua_setfield(L, -2, "get_genuine");
            LuaDLL.lua_pushstdcallcfunction(L, get_genuineCheckAvailable);
            LuaDLL.lua_setfield(L, -2, "get_genuineCheckAvailable");
            LuaDLL.lua_pushstdcallcfunction(L, get_internetReachability);
            LuaDLL.lua_setfield(L, -2, "get_internetReachability");
            LuaDLL.lua_pushstdcallcfunction(L, get_isEditor);
            LuaDLL.lua_setfield(L, -2, "get_isEditor");
            LuaDLL.lua_pushstdcallcfunction(L, get_isLoadingLevel);
            LuaDLL.lua_setfield(L, -2, "get_isLoadingLevel");
            LuaDLL.lua_pushstdcallcfunction(L, get_isPlaying);
            LuaDLL.lua_setfield(L, -2, "get_isPlaying");
            LuaDLL.lua_pushstdcallcfunction(L, get_isWebPlayer);
            LuaDLL.lua_setfield(L, -2, "get_isWebPlayer");
            LuaDLL.lua_pushstdcallcfunction(L, get_levelCount);
            LuaDLL.lua_setfield(L, -2, "get_levelCount");
            LuaDLL.lua_pushstdcallcfunction(L, get_loadedLevel);
            LuaDLL.lua_setfield(L, -2, "get_loadedLevel");
            LuaDLL.lua_pushstdcallcfunction(L, get_loadedLevelName);
            LuaDLL.lua_setfield(L, -2, "get_loadedLevelName");
            LuaDLL.lua_pushstdcallcfunction(L, get_persistentDataPath);
            LuaDLL.lua_setfield(L, -2, "get_persistentDataPath");
            LuaDLL.lua_pushstdcallcfunction(L, get_platform);
            LuaDLL.lua_setfield(L, -2, "get_platform");
            LuaDLL.lua_pushstdcallcfunction(L, get_runInBackground);
            LuaDLL.lua_setfield(L, -2, "get_runInBackground");
            LuaDLL.lua_pushstdcallcfunction(L, set_runInBackground);
            LuaDLL.lua_setfield(L, -2, "set_runInBackground");
            LuaDLL.lua_pushstdcallcfunction(L, get_srcValue);
            LuaDLL.lua_setfield(L, -2, "get_srcValue");
            LuaDLL.lua_pushstdcallcfunction(L, get_streamedBytes);
            LuaDLL.lua_setfield(L, -2, "get_streamedBytes");
            LuaDLL.lua_pushstdcallcfunction(L, get_streamingAssetsPath);
            LuaDLL.lua_setfield(L, -2, "get_streamingAssetsPath");
            LuaDLL.lua_pushstdcallcfunction(L, get_systemLanguage);
            LuaDLL.lua_setfield(L, -2, "get_systemLanguage");
            LuaDLL.lua_pushstdcallcfunction(L, get_targetFrameRate);
            LuaDLL.lua_setfield(L, -2, "get_targetFrameRate");
            LuaDLL.lua_pushstdcallcfunction(L, set_targetFrameRate);
            LuaDLL.lua_setfield(L, -2, "set_targetFrameRate");
            LuaDLL.lua_pushstdcallcfunction(L, get_temporaryCachePath);
            LuaDLL.lua_setfield(L, -2, "get_temporaryCachePath");
            LuaDLL.lua_pushstdcallcfunction(L, get_unityVersion);
            LuaDLL.lua_setfield(L, -2, "get_unityVersion");
            LuaDLL.lua_pushstdcallcfunction(L, get_webSecurityEnabled);
            LuaDLL.lua_setfield(L, -2, "get_webSecurityEnabled");
            LuaDLL.lua_pushstdcallcfunction(L, CancelQuit);
            LuaDLL.lua_setfield(L, -2, "CancelQuit");
            LuaDLL.lua_pushstdcallcfunction(L, CanStreamedLevelBeLoaded);
            LuaDLL.lua_setfield(L, -2, "CanStreamedLevelBeLoaded");
            LuaDLL.lua_pushstdcallcfunction(L, CaptureScreenshot);
            LuaDLL.lua_setfield(L, -2, "CaptureScreenshot");
            LuaDLL.lua_pushstdcallcfunction(L, GetStreamProgressForLevel);
            LuaDLL.lua_setfield(L, -2, "GetStreamProgressForLevel");
            LuaDLL.lua_pushstdcallcfunction(L, HasProLicense);
            LuaDLL.lua_setfield(L, -2, "HasProLicense");
            LuaDLL.lua_pushstdcallcfunction(L, HasUserAuthorization);
            LuaDLL.lua_setfield(L, -2, "HasUserAuthorization");
            LuaDLL.lua_pushstdcallcfunction(L, LoadLevel);
            LuaDLL.lua_setfield(L, -2, "LoadLevel");
            LuaDLL.lua_pushstdcallcfunction(L, LoadLevelAdditive);
            LuaDLL.lua_setfield(L, -2, "LoadLevelAdditive");
            LuaDLL.lua_pushstdcallcfunction(L, LoadLevelAdditiveAsync);
            LuaDLL.lua_setfield(L, -2, "LoadLevelAdditiveAsync");
            LuaDLL.lua_pushstdcallcfunction(L, LoadLevelAsync);
            LuaDLL.lua_setfield(L, -2, "LoadLevelAsync");
            LuaDLL.lua_pushstdcallcfunction(L, OpenURL);
            LuaDLL.lua_setfield(L, -2, "OpenURL");
            LuaDLL.lua_pushstdcallcfunction(L, Quit);
            LuaDLL.lua_setfield(L, -2, "Quit");
            LuaDLL.lua_pushstdcallcfunction(L, RequestUserAuthorization);
            LuaDLL.lua_setfield(L, -2, "RequestUserAuthorization");
            // Registers LuaStatic.removeGameObjectFrameCache under the name unbind, beside the
            // Application wrappers, so the table also carries that shared helper.
            LuaDLL.lua_pushstdcallcfunction(L, LuaStatic.removeGameObjectFrameCache);
            LuaDLL.lua_setfield(L, -2, "unbind");
            // Duplicates the table because lua_setglobal pops what it stores; the copy becomes
            // mtApplication and the original stays on the stack for the next step.
            LuaDLL.lua_pushvalue(L, -1);
            LuaDLL.lua_setglobal(L, "mtApplication");
            // Builds a second table whose __index is the callback table. When mtpApplication is
            // used as a metatable, missing keys are then looked up in mtApplication.
            LuaDLL.lua_newtable(L);
            LuaDLL.lua_pushvalue(L, -2);
            LuaDLL.lua_setfield(L, -2, "__index");
            LuaDLL.lua_setglobal(L, "mtpApplication");
            // Pops the callback table. The stack ends at the height it had on entry, as the caller
            // expects from a method that returns nothing.
            LuaDLL.lua_pop(L, 1);
        }

        /// <summary>
        /// Traced stack: [mtA] after the global fetch, [mtA, mt] after the new table, [mtA, mt, cs]
        /// after the second new table. Each pushvalue(-4) then copies one of those three in order,
        /// because every push shifts the relative indices by one.
        /// </summary>
        public static void SetMtLink(IntPtr L)
        {
            // Leaves the callback table at stack index -1; the pushes below refer to it by offset,
            // so the push order cannot change without updating them.
            LuaDLL.lua_getglobal(L, "mtApplication");
            LuaDLL.lua_newtable(L); /* mt */
            LuaDLL.lua_pushstring(L, "Application");
            // The new metatable is labelled Application and given a __gc hook. Lua runs that hook
            // when a value whose metatable is this table is collected.
            LuaDLL.lua_setfield(L, -2, "name");
            LuaDLL.lua_pushstdcallcfunction(L, LuaStatic.GameObjectGC);
            LuaDLL.lua_setfield(L, -2, "__gc");
            LuaDLL.lua_newtable(L); /* cs */
            // Pushes createcstable and then copies of the callback table, the new metatable and
            // the cs table. The function receives them as its three arguments in that order.
            LuaDLL.lua_getglobal(L, "createcstable");
            LuaDLL.lua_pushvalue(L, -4);
            LuaDLL.lua_pushvalue(L, -4);
            LuaDLL.lua_pushvalue(L, -4);
            // Calls createcstable with three arguments and no results. When the call succeeds, the
            // function and its arguments are popped, leaving [mtA, mt, cs].
            LuaDLL.lua_pcall(L, 3, 0, 0);
            // Pops the cs table and makes it the metatable of mt. Lookups on mt then go through
            // whatever createcstable put in cs.
            LuaDLL.lua_setmetatable(L, -2);
            // Publishes mt as the global Application, which is the name Lua scripts use to reach
            // these wrappers.
            LuaDLL.lua_setglobal(L, "Application");
            // Removes the mtApplication copy fetched at the start, so on the successful path the
            // stack is back to its entry height.
            LuaDLL.lua_pop(L, 1);
        }
    }
}
