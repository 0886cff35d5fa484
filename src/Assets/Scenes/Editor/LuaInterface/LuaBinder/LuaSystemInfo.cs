/*
 * Exposes Unity's SystemInfo hardware and platform queries to Lua. Each get_ callback reads one
 * SystemInfo property when it is called, with no caching, and pushes it as a string, integer or
 * boolean; enum values are pushed as their integer value. SupportsRenderTextureFormat is the only
 * entry that reads an argument. Register collects every callback into a table published as
 * mtSystemInfo and points mtpSystemInfo.__index at it. SetMtLink must follow Register because it
 * reads mtSystemInfo back to build the global SystemInfo table through createcstable.
 */
namespace LuaInterface
{
    using System;
    using System.Collections.Generic;
    using UnityEngine;

    public class LuaSystemInfo
    {
        /// <summary>
        /// String properties go to Lua through lua_pushstring, and return 1 reports one result on
        /// the stack.
        /// </summary>
        [MonoPInvokeCallback(typeof(LuaCSFunction))]
        public static int get_deviceModel(IntPtr L)
        {
            string deviceModel = SystemInfo.deviceModel;
            LuaDLL.lua_pushstring(L, deviceModel);
            return 1;
        }

        /// <summary>
        /// The property is read on every call, so Lua always sees the current value rather than one
        /// captured at registration.
        /// </summary>
        [MonoPInvokeCallback(typeof(LuaCSFunction))]
        public static int get_deviceName(IntPtr L)
        {
            string deviceName = SystemInfo.deviceName;
            LuaDLL.lua_pushstring(L, deviceName);
            return 1;
        }

        /// <summary>
        /// DeviceType is an enum, so Lua receives its underlying integer, not a name. Lua code
        /// comparing it must use the members' numeric values.
        /// </summary>
        [MonoPInvokeCallback(typeof(LuaCSFunction))]
        public static int get_deviceType(IntPtr L)
        {
            DeviceType deviceType = SystemInfo.deviceType;
            LuaDLL.lua_pushinteger(L, (int) deviceType);
            return 1;
        }

        /// <summary>
        /// The identifier string is passed through exactly as SystemInfo reports it; nothing here
        /// hashes, trims or stores it.
        /// </summary>
        [MonoPInvokeCallback(typeof(LuaCSFunction))]
        public static int get_deviceUniqueIdentifier(IntPtr L)
        {
            string deviceUniqueIdentifier = SystemInfo.deviceUniqueIdentifier;
            LuaDLL.lua_pushstring(L, deviceUniqueIdentifier);
            return 1;
        }

        /// <summary>
        /// Integer properties are pushed with lua_pushinteger, so Lua gets a number rather than a
        /// string.
        /// </summary>
        [MonoPInvokeCallback(typeof(LuaCSFunction))]
        public static int get_graphicsDeviceID(IntPtr L)
        {
            int graphicsDeviceID = SystemInfo.graphicsDeviceID;
            LuaDLL.lua_pushinteger(L, graphicsDeviceID);
            return 1;
        }

        /// <summary>
        /// The graphics name, vendor and version getters below all push strings unchanged.
        /// </summary>
        [MonoPInvokeCallback(typeof(LuaCSFunction))]
        public static int get_graphicsDeviceName(IntPtr L)
        {
            string graphicsDeviceName = SystemInfo.graphicsDeviceName;
            LuaDLL.lua_pushstring(L, graphicsDeviceName);
            return 1;
        }

        [MonoPInvokeCallback(typeof(LuaCSFunction))]
        public static int get_graphicsDeviceVendor(IntPtr L)
        {
            string graphicsDeviceVendor = SystemInfo.graphicsDeviceVendor;
            LuaDLL.lua_pushstring(L, graphicsDeviceVendor);
            return 1;
        }

        /// <summary>
        /// The vendor ID is the numeric counterpart of the vendor string above, and is likewise
        /// pushed as an integer.
        /// </summary>
        [MonoPInvokeCallback(typeof(LuaCSFunction))]
        public static int get_graphicsDeviceVendorID(IntPtr L)
        {
            int graphicsDeviceVendorID = SystemInfo.graphicsDeviceVendorID;
            LuaDLL.lua_pushinteger(L, graphicsDeviceVendorID);
            return 1;
        }

        [MonoPInvokeCallback(typeof(LuaCSFunction))]
        public static int get_graphicsDeviceVersion(IntPtr L)
        {
            string graphicsDeviceVersion = SystemInfo.graphicsDeviceVersion;
            LuaDLL.lua_pushstring(L, graphicsDeviceVersion);
            return 1;
        }

        /// <summary>
        /// The memory figure is passed through unchanged, in whatever unit SystemInfo uses.
        /// </summary>
        [MonoPInvokeCallback(typeof(LuaCSFunction))]
        public static int get_graphicsMemorySize(IntPtr L)
        {
            int graphicsMemorySize = SystemInfo.graphicsMemorySize;
            LuaDLL.lua_pushinteger(L, graphicsMemorySize);
            return 1;
        }

        [MonoPInvokeCallback(typeof(LuaCSFunction))]
        public static int get_graphicsPixelFillrate(IntPtr L)
        {
            int graphicsPixelFillrate = SystemInfo.graphicsPixelFillrate;
            LuaDLL.lua_pushinteger(L, graphicsPixelFillrate);
            return 1;
        }

        [MonoPInvokeCallback(typeof(LuaCSFunction))]
        public static int get_graphicsShaderLevel(IntPtr L)
        {
            int graphicsShaderLevel = SystemInfo.graphicsShaderLevel;
            LuaDLL.lua_pushinteger(L, graphicsShaderLevel);
            return 1;
        }

        /// <summary>
        /// The maximum texture size reaches Lua as a plain integer, so Lua can compare it directly
        /// against texture dimensions.
        /// </summary>
        [MonoPInvokeCallback(typeof(LuaCSFunction))]
        public static int get_maxTextureSize(IntPtr L)
        {
            int maxTextureSize = SystemInfo.maxTextureSize;
            LuaDLL.lua_pushinteger(L, maxTextureSize);
            return 1;
        }

        /// <summary>
        /// NPOTSupport is an enum, so Lua receives its integer value, as with deviceType.
        /// </summary>
        [MonoPInvokeCallback(typeof(LuaCSFunction))]
        public static int get_npotSupport(IntPtr L)
        {
            NPOTSupport npotSupport = SystemInfo.npotSupport;
            LuaDLL.lua_pushinteger(L, (int) npotSupport);
            return 1;
        }

        [MonoPInvokeCallback(typeof(LuaCSFunction))]
        public static int get_operatingSystem(IntPtr L)
        {
            string operatingSystem = SystemInfo.operatingSystem;
            LuaDLL.lua_pushstring(L, operatingSystem);
            return 1;
        }

        /// <summary>
        /// The processor count is pushed as an integer, with no clamping or adjustment.
        /// </summary>
        [MonoPInvokeCallback(typeof(LuaCSFunction))]
        public static int get_processorCount(IntPtr L)
        {
            int processorCount = SystemInfo.processorCount;
            LuaDLL.lua_pushinteger(L, processorCount);
            return 1;
        }

        [MonoPInvokeCallback(typeof(LuaCSFunction))]
        public static int get_processorType(IntPtr L)
        {
            string processorType = SystemInfo.processorType;
            LuaDLL.lua_pushstring(L, processorType);
            return 1;
        }

        /// <summary>
        /// The render target count reaches Lua unchanged as a number.
        /// </summary>
        [MonoPInvokeCallback(typeof(LuaCSFunction))]
        public static int get_supportedRenderTargetCount(IntPtr L)
        {
            int supportedRenderTargetCount = SystemInfo.supportedRenderTargetCount;
            LuaDLL.lua_pushinteger(L, supportedRenderTargetCount);
            return 1;
        }

        /// <summary>
        /// Boolean capability flags use lua_pushboolean, so Lua gets true or false instead of 1 or
        /// 0.
        /// </summary>
        [MonoPInvokeCallback(typeof(LuaCSFunction))]
        public static int get_supports3DTextures(IntPtr L)
        {
            bool flag = SystemInfo.supports3DTextures;
            LuaDLL.lua_pushboolean(L, flag);
            return 1;
        }

        [MonoPInvokeCallback(typeof(LuaCSFunction))]
        public static int get_supportsAccelerometer(IntPtr L)
        {
            bool supportsAccelerometer = SystemInfo.supportsAccelerometer;
            LuaDLL.lua_pushboolean(L, supportsAccelerometer);
            return 1;
        }

        [MonoPInvokeCallback(typeof(LuaCSFunction))]
        public static int get_supportsComputeShaders(IntPtr L)
        {
            bool flag = SystemInfo.supportsComputeShaders;
            LuaDLL.lua_pushboolean(L, flag);
            return 1;
        }

        /// <summary>
        /// Sensor flags such as this one report only what SystemInfo states; nothing here checks
        /// the sensor itself.
        /// </summary>
        [MonoPInvokeCallback(typeof(LuaCSFunction))]
        public static int get_supportsGyroscope(IntPtr L)
        {
            bool supportsGyroscope = SystemInfo.supportsGyroscope;
            LuaDLL.lua_pushboolean(L, supportsGyroscope);
            return 1;
        }

        [MonoPInvokeCallback(typeof(LuaCSFunction))]
        public static int get_supportsImageEffects(IntPtr L)
        {
            bool flag = SystemInfo.supportsImageEffects;
            LuaDLL.lua_pushboolean(L, flag);
            return 1;
        }

        [MonoPInvokeCallback(typeof(LuaCSFunction))]
        public static int get_supportsInstancing(IntPtr L)
        {
            bool flag = SystemInfo.supportsInstancing;
            LuaDLL.lua_pushboolean(L, flag);
            return 1;
        }

        [MonoPInvokeCallback(typeof(LuaCSFunction))]
        public static int get_supportsLocationService(IntPtr L)
        {
            bool flag = SystemInfo.supportsLocationService;
            LuaDLL.lua_pushboolean(L, flag);
            return 1;
        }

        [MonoPInvokeCallback(typeof(LuaCSFunction))]
        public static int get_supportsRenderTextures(IntPtr L)
        {
            bool flag = SystemInfo.supportsRenderTextures;
            LuaDLL.lua_pushboolean(L, flag);
            return 1;
        }

        [MonoPInvokeCallback(typeof(LuaCSFunction))]
        public static int get_supportsRenderToCubemap(IntPtr L)
        {
            bool flag = SystemInfo.supportsRenderToCubemap;
            LuaDLL.lua_pushboolean(L, flag);
            return 1;
        }

        [MonoPInvokeCallback(typeof(LuaCSFunction))]
        public static int get_supportsShadows(IntPtr L)
        {
            bool flag = SystemInfo.supportsShadows;
            LuaDLL.lua_pushboolean(L, flag);
            return 1;
        }

        [MonoPInvokeCallback(typeof(LuaCSFunction))]
        public static int get_supportsSparseTextures(IntPtr L)
        {
            bool flag = SystemInfo.supportsSparseTextures;
            LuaDLL.lua_pushboolean(L, flag);
            return 1;
        }

        /// <summary>
        /// supportsStencil is an int property, so unlike the neighbouring supports flags it reaches
        /// Lua as a number. In Lua even 0 is true, so a plain "if x then" test passes for every
        /// value.
        /// </summary>
        [MonoPInvokeCallback(typeof(LuaCSFunction))]
        public static int get_supportsStencil(IntPtr L)
        {
            int num = SystemInfo.supportsStencil;
            LuaDLL.lua_pushinteger(L, num);
            return 1;
        }

        [MonoPInvokeCallback(typeof(LuaCSFunction))]
        public static int get_supportsVertexPrograms(IntPtr L)
        {
            bool flag = SystemInfo.supportsVertexPrograms;
            LuaDLL.lua_pushboolean(L, flag);
            return 1;
        }

        [MonoPInvokeCallback(typeof(LuaCSFunction))]
        public static int get_supportsVibration(IntPtr L)
        {
            bool supportsVibration = SystemInfo.supportsVibration;
            LuaDLL.lua_pushboolean(L, supportsVibration);
            return 1;
        }

        /// <summary>
        /// System memory is pushed as an integer, like graphicsMemorySize.
        /// </summary>
        [MonoPInvokeCallback(typeof(LuaCSFunction))]
        public static int get_systemMemorySize(IntPtr L)
        {
            int systemMemorySize = SystemInfo.systemMemorySize;
            LuaDLL.lua_pushinteger(L, systemMemorySize);
            return 1;
        }

        /// <summary>
        /// The only callback here that reads a Lua argument: the format is passed as its enum
        /// integer in slot 1.
        /// </summary>
        [MonoPInvokeCallback(typeof(LuaCSFunction))]
        public static int SupportsRenderTextureFormat(IntPtr L)
        {
            RenderTextureFormat format = RenderTextureFormat.ARGB32;
            // The ARGB32 default is always overwritten. Argument 1 is read as an integer and cast
            // to the enum, and C# performs that cast for any integer, including one that names no
            // member.
            format = (RenderTextureFormat) LuaDLL.lua_tointeger(L, 1);
            // The single boolean result is Unity's answer for that format on the running device.
            bool flag = SystemInfo.SupportsRenderTextureFormat(format);
            LuaDLL.lua_pushboolean(L, flag);
            return 1;
        }

        /// <summary>
        /// Same shared registry reference as LuaStatic.objs.
        /// </summary>
        public static readonly Dictionary<long, object> objs = LuaStatic.objs;

        public static void Register(IntPtr L)
        {
            // The table gets one entry per callback above, keyed by its C# method name, plus
            // unbind. Each setfield writes a distinct key, so the order of the entries has no
            // effect.
            LuaDLL.lua_newtable(L);
            LuaDLL.lua_pushstdcallcfunction(L, new LuaCSFunction(LuaSystemInfo.get_operatingSystem));
            LuaDLL.lua_setfield(L, -2, "get_operatingSystem");
            LuaDLL.lua_pushstdcallcfunction(L, new LuaCSFunction(LuaSystemInfo.get_processorType));
            LuaDLL.lua_setfield(L, -2, "get_processorType");
            LuaDLL.lua_pushstdcallcfunction(L, new LuaCSFunction(LuaSystemInfo.get_processorCount));
            LuaDLL.lua_setfield(L, -2, "get_processorCount");
            LuaDLL.lua_pushstdcallcfunction(L, new LuaCSFunction(LuaSystemInfo.get_systemMemorySize));
            LuaDLL.lua_setfield(L, -2, "get_systemMemorySize");
            LuaDLL.lua_pushstdcallcfunction(L, new LuaCSFunction(LuaSystemInfo.get_graphicsMemorySize));
            LuaDLL.lua_setfield(L, -2, "get_graphicsMemorySize");
            LuaDLL.lua_pushstdcallcfunction(L, new LuaCSFunction(LuaSystemInfo.get_graphicsDeviceName));
            LuaDLL.lua_setfield(L, -2, "get_graphicsDeviceName");
            LuaDLL.lua_pushstdcallcfunction(L, new LuaCSFunction(LuaSystemInfo.get_graphicsDeviceVendor));
            LuaDLL.lua_setfield(L, -2, "get_graphicsDeviceVendor");
            LuaDLL.lua_pushstdcallcfunction(L, new LuaCSFunction(LuaSystemInfo.get_graphicsDeviceID));
            LuaDLL.lua_setfield(L, -2, "get_graphicsDeviceID");
            LuaDLL.lua_pushstdcallcfunction(L, new LuaCSFunction(LuaSystemInfo.get_graphicsDeviceVendorID));
            LuaDLL.lua_setfield(L, -2, "get_graphicsDeviceVendorID");
            LuaDLL.lua_pushstdcallcfunction(L, new LuaCSFunction(LuaSystemInfo.get_graphicsDeviceVersion));
            LuaDLL.lua_setfield(L, -2, "get_graphicsDeviceVersion");
            LuaDLL.lua_pushstdcallcfunction(L, new LuaCSFunction(LuaSystemInfo.get_graphicsShaderLevel));
            LuaDLL.lua_setfield(L, -2, "get_graphicsShaderLevel");
            LuaDLL.lua_pushstdcallcfunction(L, new LuaCSFunction(LuaSystemInfo.get_graphicsPixelFillrate));
            LuaDLL.lua_setfield(L, -2, "get_graphicsPixelFillrate");
            LuaDLL.lua_pushstdcallcfunction(L, new LuaCSFunction(LuaSystemInfo.get_supportsShadows));
            LuaDLL.lua_setfield(L, -2, "get_supportsShadows");
            LuaDLL.lua_pushstdcallcfunction(L, new LuaCSFunction(LuaSystemInfo.get_supportsRenderTextures));
            LuaDLL.lua_setfield(L, -2, "get_supportsRenderTextures");
            LuaDLL.lua_pushstdcallcfunction(L, new LuaCSFunction(LuaSystemInfo.get_supportsRenderToCubemap));
            LuaDLL.lua_setfield(L, -2, "get_supportsRenderToCubemap");
            LuaDLL.lua_pushstdcallcfunction(L, new LuaCSFunction(LuaSystemInfo.get_supportsImageEffects));
            LuaDLL.lua_setfield(L, -2, "get_supportsImageEffects");
            LuaDLL.lua_pushstdcallcfunction(L, new LuaCSFunction(LuaSystemInfo.get_supports3DTextures));
            LuaDLL.lua_setfield(L, -2, "get_supports3DTextures");
            LuaDLL.lua_pushstdcallcfunction(L, new LuaCSFunction(LuaSystemInfo.get_supportsComputeShaders));
            LuaDLL.lua_setfield(L, -2, "get_supportsComputeShaders");
            LuaDLL.lua_pushstdcallcfunction(L, new LuaCSFunction(LuaSystemInfo.get_supportsInstancing));
            LuaDLL.lua_setfield(L, -2, "get_supportsInstancing");
            LuaDLL.lua_pushstdcallcfunction(L, new LuaCSFunction(LuaSystemInfo.get_supportsSparseTextures));
            LuaDLL.lua_setfield(L, -2, "get_supportsSparseTextures");
            LuaDLL.lua_pushstdcallcfunction(L, new LuaCSFunction(LuaSystemInfo.get_supportedRenderTargetCount));
            LuaDLL.lua_setfield(L, -2, "get_supportedRenderTargetCount");
            LuaDLL.lua_pushstdcallcfunction(L, new LuaCSFunction(LuaSystemInfo.get_supportsStencil));
            LuaDLL.lua_setfield(L, -2, "get_supportsStencil");
            LuaDLL.lua_pushstdcallcfunction(L, new LuaCSFunction(LuaSystemInfo.get_supportsVertexPrograms));
            LuaDLL.lua_setfield(L, -2, "get_supportsVertexPrograms");
            LuaDLL.lua_pushstdcallcfunction(L, new LuaCSFunction(LuaSystemInfo.get_npotSupport));
            LuaDLL.lua_setfield(L, -2, "get_npotSupport");
            LuaDLL.lua_pushstdcallcfunction(L, new LuaCSFunction(LuaSystemInfo.get_deviceUniqueIdentifier));
            LuaDLL.lua_setfield(L, -2, "get_deviceUniqueIdentifier");
            LuaDLL.lua_pushstdcallcfunction(L, new LuaCSFunction(LuaSystemInfo.get_deviceName));
            LuaDLL.lua_setfield(L, -2, "get_deviceName");
            LuaDLL.lua_pushstdcallcfunction(L, new LuaCSFunction(LuaSystemInfo.get_deviceModel));
            LuaDLL.lua_setfield(L, -2, "get_deviceModel");
            LuaDLL.lua_pushstdcallcfunction(L, new LuaCSFunction(LuaSystemInfo.get_supportsAccelerometer));
            LuaDLL.lua_setfield(L, -2, "get_supportsAccelerometer");
            LuaDLL.lua_pushstdcallcfunction(L, new LuaCSFunction(LuaSystemInfo.get_supportsGyroscope));
            LuaDLL.lua_setfield(L, -2, "get_supportsGyroscope");
            LuaDLL.lua_pushstdcallcfunction(L, new LuaCSFunction(LuaSystemInfo.get_supportsLocationService));
            LuaDLL.lua_setfield(L, -2, "get_supportsLocationService");
            LuaDLL.lua_pushstdcallcfunction(L, new LuaCSFunction(LuaSystemInfo.get_supportsVibration));
            LuaDLL.lua_setfield(L, -2, "get_supportsVibration");
            LuaDLL.lua_pushstdcallcfunction(L, new LuaCSFunction(LuaSystemInfo.get_deviceType));
            LuaDLL.lua_setfield(L, -2, "get_deviceType");
            LuaDLL.lua_pushstdcallcfunction(L, new LuaCSFunction(LuaSystemInfo.get_maxTextureSize));
            LuaDLL.lua_setfield(L, -2, "get_maxTextureSize");
            LuaDLL.lua_pushstdcallcfunction(L, new LuaCSFunction(LuaSystemInfo.SupportsRenderTextureFormat));
            LuaDLL.lua_setfield(L, -2, "SupportsRenderTextureFormat");
            LuaDLL.lua_pushstdcallcfunction(L, new LuaCSFunction(LuaStatic.removeGameObjectFrameCache));
            LuaDLL.lua_setfield(L, -2, "unbind");
            // Stores a copy as mtSystemInfo and keeps the original on the stack so the new table P
            // can set P.__index to it.
            LuaDLL.lua_pushvalue(L, -1);
            LuaDLL.lua_setglobal(L, "mtSystemInfo");
            LuaDLL.lua_newtable(L);
            LuaDLL.lua_pushvalue(L, -2);
            LuaDLL.lua_setfield(L, -2, "__index");
            LuaDLL.lua_setglobal(L, "mtpSystemInfo");
            // Pops the function table, so the stack ends as it was on entry.
            LuaDLL.lua_pop(L, 1);
        }

        public static void SetMtLink(IntPtr L)
        {
            // Reads the table made by Register. The stack becomes that table, a table taking name
            // and __gc, an inner table, and createcstable.
            LuaDLL.lua_getglobal(L, "mtSystemInfo");
            LuaDLL.lua_newtable(L);
            LuaDLL.lua_pushstring(L, "SystemInfo");
            LuaDLL.lua_setfield(L, -2, "name");
            LuaDLL.lua_pushstdcallcfunction(L, new LuaCSFunction(LuaStatic.GameObjectGC));
            LuaDLL.lua_setfield(L, -2, "__gc");
            LuaDLL.lua_newtable(L);
            LuaDLL.lua_getglobal(L, "createcstable");
            // Because each push shifts the indices by one, the three pushvalue(-4) calls copy the
            // three tables in their stack order as arguments.
            LuaDLL.lua_pushvalue(L, -4);
            LuaDLL.lua_pushvalue(L, -4);
            LuaDLL.lua_pushvalue(L, -4);
            LuaDLL.lua_pcall(L, 3, 0, 0);
            // After the protected call with no kept results, the inner table becomes the metatable
            // of the name/__gc table. That table is published as SystemInfo, and the last pop
            // removes mtSystemInfo.
            LuaDLL.lua_setmetatable(L, -2);
            LuaDLL.lua_setglobal(L, "SystemInfo");
            LuaDLL.lua_pop(L, 1);
        }
    }
}
