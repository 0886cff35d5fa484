/*
 * Exposes an OctetsStream type to Lua as a table of C functions that read and write typed values.
 * Each wrapper gets the stream from stack slot 1, calls the stream method with the same name, and
 * pushes any result back onto the Lua stack. Register builds the method table and publishes it as
 * the globals mtOctetsStream and mtpOctetsStream. SetMtLink reads mtOctetsStream, so it has to run
 * after Register; it chains that table to mtpOctets and creates the global OctetsStream. The
 * 64-bit calls carry values as byte strings through LuaUInt64 and find streams through objs, keyed
 * by userdata address.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using LuaInterface;
using LANRAREL;
using LANRAREL.Common;

namespace LuaInterface {
public class LuaOctetsStream
{

	/// <summary>
	/// The same dictionary instance as LuaStatic.objs, keyed by a userdata address widened to long.
	/// marshal_ulong stores a stream here and unmarshal_ulong looks it up here.
	/// </summary>
	public static readonly Dictionary<long, object> objs = LuaStatic.objs;
		
	
	
	/// <summary>
	/// Wraps an Octets from slot 1 in a stream, where nil becomes null. An optional string in slot
	/// 2 replaces the runtime type name that is handed to addGameObject2Lua. A null result is
	/// pushed with an empty name, and one value is always returned.
	/// </summary>
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	public static int wrap (IntPtr L)
	{
		LANRAREL.Common.Octets arg0;
		if (!LuaDLL.lua_isnil(L, 1)) {
			arg0 = (LANRAREL.Common.Octets)Funcs.GetObj (L, 1);
		} else {
			arg0 = null;
		}
		LANRAREL.Common.OctetsStream result = LANRAREL.Common.OctetsStream.wrap (arg0);
		string className = (result == null) ? string.Empty : result.GetType ().Name;
		if (LuaDLL.lua_isstring (L, 2)) {
			className = LuaDLL.lua_tostring (L, 2);
		}
		if (result == null) {
			LuaStatic.addGameObject2Lua(L, null, string.Empty);
		} else {
			LuaStatic.addGameObject2Lua(L, result, className);
		}
		return 1;
	}
	
		
	
	/// <summary>
	/// The unmarshal wrappers share this shape. The `as` cast turns a missing or non-stream slot 1
	/// into null, which raises a Lua error with a "nullobj call" traceback instead of a C#
	/// exception. Otherwise the value read from the stream is returned as one result.
	/// </summary>
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	public static int unmarshal_byte (IntPtr L)
	{
		LANRAREL.Common.OctetsStream self = Funcs.GetObj (L, 1) as LANRAREL.Common.OctetsStream;

		if (self == null) {
			LuaStatic.traceback(L, "nullobj call");
			LuaDLL.lua_error(L);
			return 1;
		}
		byte result;
		result = self.unmarshal_byte ();
		// A byte (0 to 255) fits any Lua integer, so it is pushed as an integer.
		LuaDLL.lua_pushinteger (L, result);
		return 1;
	}
	
		
	
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	public static int unmarshal_sbyte (IntPtr L)
	{
		LANRAREL.Common.OctetsStream self = Funcs.GetObj (L, 1) as LANRAREL.Common.OctetsStream;

		if (self == null) {
			LuaStatic.traceback(L, "nullobj call");
			LuaDLL.lua_error(L);
			return 1;
		}
		sbyte result;
		result = self.unmarshal_sbyte ();
		// Signed bytes keep their sign when pushed, so a stored 0xFF comes back as -1.
		LuaDLL.lua_pushinteger (L, result);
		return 1;
	}
	
		
	
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	public static int unmarshal_boolean (IntPtr L)
	{
		LANRAREL.Common.OctetsStream self = Funcs.GetObj (L, 1) as LANRAREL.Common.OctetsStream;

		if (self == null) {
			LuaStatic.traceback(L, "nullobj call");
			LuaDLL.lua_error(L);
			return 1;
		}
		bool result;
		result = self.unmarshal_boolean ();
		// Pushed as a real Lua boolean, not as 0 or 1.
		LuaDLL.lua_pushboolean (L, result);
		return 1;
	}
	
		
	
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	public static int unmarshal_short (IntPtr L)
	{
		LANRAREL.Common.OctetsStream self = Funcs.GetObj (L, 1) as LANRAREL.Common.OctetsStream;

		if (self == null) {
			LuaStatic.traceback(L, "nullobj call");
			LuaDLL.lua_error(L);
			return 1;
		}
		short result;
		result = self.unmarshal_short ();
		LuaDLL.lua_pushinteger (L, result);
		return 1;
	}
	
		
	
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	public static int unmarshal_ushort (IntPtr L)
	{
		LANRAREL.Common.OctetsStream self = Funcs.GetObj (L, 1) as LANRAREL.Common.OctetsStream;

		if (self == null) {
			LuaStatic.traceback(L, "nullobj call");
			LuaDLL.lua_error(L);
			return 1;
		}
		ushort result;
		result = self.unmarshal_ushort ();
		// Pushed as a number rather than an integer, like the other unsigned reads here.
		LuaDLL.lua_pushnumber (L, result);
		return 1;
	}
	
		
	
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	public static int unmarshal_int (IntPtr L)
	{
		LANRAREL.Common.OctetsStream self = Funcs.GetObj (L, 1) as LANRAREL.Common.OctetsStream;

		if (self == null) {
			LuaStatic.traceback(L, "nullobj call");
			LuaDLL.lua_error(L);
			return 1;
		}
		int result;
		result = self.unmarshal_int ();
		LuaDLL.lua_pushinteger (L, result);
		return 1;
	}
	
		
	
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	public static int unmarshal_uint (IntPtr L)
	{
		LANRAREL.Common.OctetsStream self = Funcs.GetObj (L, 1) as LANRAREL.Common.OctetsStream;

		if (self == null) {
			LuaStatic.traceback(L, "nullobj call");
			LuaDLL.lua_error(L);
			return 1;
		}
		uint result;
		result = self.unmarshal_uint ();
		// Pushed as a number, which as a double holds every uint value, including those above
		// int.MaxValue such as 3000000000.
		LuaDLL.lua_pushnumber (L, result);
		return 1;
	}
	
		
	
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	public static int unmarshal_float (IntPtr L)
	{
		LANRAREL.Common.OctetsStream self = Funcs.GetObj (L, 1) as LANRAREL.Common.OctetsStream;

		if (self == null) {
			LuaStatic.traceback(L, "nullobj call");
			LuaDLL.lua_error(L);
			return 1;
		}
		float result;
		result = self.unmarshal_float ();
		// The float widens to double when pushed, so 0.1f comes back as 0.100000001490116… and not
		// as exactly 0.1.
		LuaDLL.lua_pushnumber (L, result);
		return 1;
	}
	
		
	
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	public static int unmarshal_double (IntPtr L)
	{
		LANRAREL.Common.OctetsStream self = Funcs.GetObj (L, 1) as LANRAREL.Common.OctetsStream;

		if (self == null) {
			LuaStatic.traceback(L, "nullobj call");
			LuaDLL.lua_error(L);
			return 1;
		}
		double result;
		result = self.unmarshal_double ();
		LuaDLL.lua_pushnumber (L, result);
		return 1;
	}
	
		
	
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	public static int unmarshal_Octets (IntPtr L)
	{
		LANRAREL.Common.OctetsStream self = Funcs.GetObj (L, 1) as LANRAREL.Common.OctetsStream;

		if (self == null) {
			LuaStatic.traceback(L, "nullobj call");
			LuaDLL.lua_error(L);
			return 1;
		}
		LANRAREL.Common.Octets result;
		result = self.unmarshal_Octets ();
		// Same naming rule as wrap: a string in slot 2 overrides the name of the pushed Octets,
		// and null pushes an empty object.
		string className = (result == null) ? string.Empty : result.GetType ().Name;
		if (LuaDLL.lua_isstring (L, 2)) {
			className = LuaDLL.lua_tostring (L, 2);
		}
		if (result == null) {
			LuaStatic.addGameObject2Lua(L, null, string.Empty);
		} else {
			LuaStatic.addGameObject2Lua(L, result, className);
		}
		return 1;
	}
	
		
	
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	public static int uncompact_uint32 (IntPtr L)
	{
		LANRAREL.Common.OctetsStream self = Funcs.GetObj (L, 1) as LANRAREL.Common.OctetsStream;

		if (self == null) {
			LuaStatic.traceback(L, "nullobj call");
			LuaDLL.lua_error(L);
			return 1;
		}
		uint result;
		// Reads the compact (variable-length) encoding. The result is pushed as a number so the
		// full uint range survives.
		result = self.uncompact_uint32 ();
		LuaDLL.lua_pushnumber (L, result);
		return 1;
	}
	
		
	
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	public static int uncompact_sint32 (IntPtr L)
	{
		LANRAREL.Common.OctetsStream self = Funcs.GetObj (L, 1) as LANRAREL.Common.OctetsStream;

		if (self == null) {
			LuaStatic.traceback(L, "nullobj call");
			LuaDLL.lua_error(L);
			return 1;
		}
		int result;
		result = self.uncompact_sint32 ();
		LuaDLL.lua_pushinteger (L, result);
		return 1;
	}
	
		
	
	/// <summary>
	/// The marshal wrappers check slot 1 like the unmarshal ones, read the value from slot 2 and
	/// return no Lua results.
	/// </summary>
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	public static int marshal_byte (IntPtr L)
	{
		LANRAREL.Common.OctetsStream self = Funcs.GetObj (L, 1) as LANRAREL.Common.OctetsStream;

		if (self == null) {
			LuaStatic.traceback(L, "nullobj call");
			LuaDLL.lua_error(L);
			return 1;
		}
		byte arg0 = 0;
		// The unchecked cast keeps only the low 8 bits, so 300 is written as 44 and -1 as 255.
		arg0 = (byte)LuaDLL.lua_tointeger (L, 2);
		self.marshal_byte (arg0);
		return 0;
	}
	
		
	
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	public static int marshal_sbyte (IntPtr L)
	{
		LANRAREL.Common.OctetsStream self = Funcs.GetObj (L, 1) as LANRAREL.Common.OctetsStream;

		if (self == null) {
			LuaStatic.traceback(L, "nullobj call");
			LuaDLL.lua_error(L);
			return 1;
		}
		sbyte arg0 = 0;
		// Out-of-range values wrap around, so 200 becomes -56.
		arg0 = (sbyte)LuaDLL.lua_tointeger (L, 2);
		self.marshal_sbyte (arg0);
		return 0;
	}
	
		
	
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	public static int marshal_boolean (IntPtr L)
	{
		LANRAREL.Common.OctetsStream self = Funcs.GetObj (L, 1) as LANRAREL.Common.OctetsStream;

		if (self == null) {
			LuaStatic.traceback(L, "nullobj call");
			LuaDLL.lua_error(L);
			return 1;
		}
		bool arg0 = false;
		// Follows Lua truthiness, so only nil and false give false, and 0 gives true.
		arg0 = LuaDLL.lua_toboolean (L, 2);
		self.marshal_boolean (arg0);
		return 0;
	}
	
		
	
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	public static int marshal_short (IntPtr L)
	{
		LANRAREL.Common.OctetsStream self = Funcs.GetObj (L, 1) as LANRAREL.Common.OctetsStream;

		if (self == null) {
			LuaStatic.traceback(L, "nullobj call");
			LuaDLL.lua_error(L);
			return 1;
		}
		short arg0 = 0;
		// Keeps the low 16 bits, so 40000 is written as -25536.
		arg0 = (short)LuaDLL.lua_tointeger (L, 2);
		self.marshal_short (arg0);
		return 0;
	}
	
		
	
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	public static int marshal_ushort (IntPtr L)
	{
		LANRAREL.Common.OctetsStream self = Funcs.GetObj (L, 1) as LANRAREL.Common.OctetsStream;

		if (self == null) {
			LuaStatic.traceback(L, "nullobj call");
			LuaDLL.lua_error(L);
			return 1;
		}
		ushort arg0 = 0;
		// Read as a double and then cast, so a fractional part is dropped (3.7 becomes 3).
		arg0 = (ushort)LuaDLL.lua_tonumber (L, 2);
		self.marshal_ushort (arg0);
		return 0;
	}
	
		
	
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	public static int marshal_int (IntPtr L)
	{
		LANRAREL.Common.OctetsStream self = Funcs.GetObj (L, 1) as LANRAREL.Common.OctetsStream;

		if (self == null) {
			LuaStatic.traceback(L, "nullobj call");
			LuaDLL.lua_error(L);
			return 1;
		}
		int arg0 = 0;
		arg0 = LuaDLL.lua_tointeger (L, 2);
		self.marshal_int (arg0);
		return 0;
	}
	
		
	
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	public static int marshal_uint (IntPtr L)
	{
		LANRAREL.Common.OctetsStream self = Funcs.GetObj (L, 1) as LANRAREL.Common.OctetsStream;

		if (self == null) {
			LuaStatic.traceback(L, "nullobj call");
			LuaDLL.lua_error(L);
			return 1;
		}
		uint arg0 = 0;
		// Read through lua_tonumber rather than lua_tointeger, so values above int.MaxValue, such
		// as 3000000000, can reach the uint.
		arg0 = (uint)LuaDLL.lua_tonumber (L, 2);
		self.marshal_uint (arg0);
		return 0;
	}
	
		
	
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	public static int marshal_float (IntPtr L)
	{
		LANRAREL.Common.OctetsStream self = Funcs.GetObj (L, 1) as LANRAREL.Common.OctetsStream;

		if (self == null) {
			LuaStatic.traceback(L, "nullobj call");
			LuaDLL.lua_error(L);
			return 1;
		}
		float arg0 = 0;
		// Narrows the Lua double to single precision before writing.
		arg0 = (float)LuaDLL.lua_tonumber (L, 2);
		self.marshal_float (arg0);
		return 0;
	}
	
		
	
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	public static int marshal_double (IntPtr L)
	{
		LANRAREL.Common.OctetsStream self = Funcs.GetObj (L, 1) as LANRAREL.Common.OctetsStream;

		if (self == null) {
			LuaStatic.traceback(L, "nullobj call");
			LuaDLL.lua_error(L);
			return 1;
		}
		double arg0 = 0;
		arg0 = LuaDLL.lua_tonumber (L, 2);
		self.marshal_double (arg0);
		return 0;
	}
	
		
	
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	public static int marshal_Octets (IntPtr L)
	{
		LANRAREL.Common.OctetsStream self = Funcs.GetObj (L, 1) as LANRAREL.Common.OctetsStream;

		if (self == null) {
			LuaStatic.traceback(L, "nullobj call");
			LuaDLL.lua_error(L);
			return 1;
		}
		LANRAREL.Common.Octets arg0;
		// Nil in slot 2 passes null to marshal_Octets. Any other value goes through a direct cast,
		// which throws InvalidCastException if it is not an Octets.
		if (!LuaDLL.lua_isnil(L, 2)) {
			arg0 = (LANRAREL.Common.Octets)Funcs.GetObj (L, 2);
		} else {
			arg0 = null;
		}
		self.marshal_Octets (arg0);
		return 0;
	}
	
		
	
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	public static int compact_uint32 (IntPtr L)
	{
		LANRAREL.Common.OctetsStream self = Funcs.GetObj (L, 1) as LANRAREL.Common.OctetsStream;

		if (self == null) {
			LuaStatic.traceback(L, "nullobj call");
			LuaDLL.lua_error(L);
			return 1;
		}
		uint arg0 = 0;
		arg0 = (uint)LuaDLL.lua_tonumber (L, 2);
		// The stream returned by compact_uint32 is pushed back, and slot 3 can override its class
		// name, so Lua calls can be chained.
		LANRAREL.Common.OctetsStream result = self.compact_uint32 (arg0);
		string className = (result == null) ? string.Empty : result.GetType ().Name;
		if (LuaDLL.lua_isstring (L, 3)) {
			className = LuaDLL.lua_tostring (L, 3);
		}
		if (result == null) {
			LuaStatic.addGameObject2Lua(L, null, string.Empty);
		} else {
			LuaStatic.addGameObject2Lua(L, result, className);
		}
		return 1;
	}
	
		
	
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	public static int compact_sint32 (IntPtr L)
	{
		LANRAREL.Common.OctetsStream self = Funcs.GetObj (L, 1) as LANRAREL.Common.OctetsStream;

		if (self == null) {
			LuaStatic.traceback(L, "nullobj call");
			LuaDLL.lua_error(L);
			return 1;
		}
		int arg0 = 0;
		// The signed compact writer takes a plain int from slot 2, and its returned stream is
		// pushed the same way as in compact_uint32.
		arg0 = LuaDLL.lua_tointeger (L, 2);
		LANRAREL.Common.OctetsStream result = self.compact_sint32 (arg0);
		string className = (result == null) ? string.Empty : result.GetType ().Name;
		if (LuaDLL.lua_isstring (L, 3)) {
			className = LuaDLL.lua_tostring (L, 3);
		}
		if (result == null) {
			LuaStatic.addGameObject2Lua(L, null, string.Empty);
		} else {
			LuaStatic.addGameObject2Lua(L, result, className);
		}
		return 1;
	}
	
		
	
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	public static int OctetsStream (IntPtr L)
	{
		// Takes no Lua arguments and always registers the new stream under the fixed name
		// "OctetsStream".
		LANRAREL.Common.OctetsStream result = new LANRAREL.Common.OctetsStream ();
		LuaStatic.addGameObject2Lua(L, result, "OctetsStream");
		return 1;
	}
	
	
	/// <summary>
	/// The constructor overload built from an Octets in slot 1, where nil passes null to the
	/// constructor.
	/// </summary>
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	public static int OctetsStream2 (IntPtr L)
	{
		LANRAREL.Common.Octets arg0;
		if (!LuaDLL.lua_isnil(L, 1)) {
			arg0 = (LANRAREL.Common.Octets)Funcs.GetObj (L, 1);
		} else {
			arg0 = null;
		}
		LANRAREL.Common.OctetsStream result = new LANRAREL.Common.OctetsStream (arg0);
		LuaStatic.addGameObject2Lua(L, result, "OctetsStream");
		return 1;
	}
	
	
	/// <summary>
	/// Builds a single table that maps each Lua name to its wrapper. "unbind" is mapped to
	/// LuaStatic.removeGameObjectFrameCache, and the long and ulong entries point to the
	/// byte-string wrappers defined after SetMtLink.
	/// </summary>
	public static void Register (IntPtr L) {
		LuaDLL.lua_newtable(L);		
		LuaDLL.lua_pushstdcallcfunction(L, wrap);
		LuaDLL.lua_setfield(L, -2, "wrap");
		LuaDLL.lua_pushstdcallcfunction(L, unmarshal_byte);
		LuaDLL.lua_setfield(L, -2, "unmarshal_byte");
		LuaDLL.lua_pushstdcallcfunction(L, unmarshal_sbyte);
		LuaDLL.lua_setfield(L, -2, "unmarshal_sbyte");
		LuaDLL.lua_pushstdcallcfunction(L, unmarshal_boolean);
		LuaDLL.lua_setfield(L, -2, "unmarshal_boolean");
		LuaDLL.lua_pushstdcallcfunction(L, unmarshal_short);
		LuaDLL.lua_setfield(L, -2, "unmarshal_short");
		LuaDLL.lua_pushstdcallcfunction(L, unmarshal_ushort);
		LuaDLL.lua_setfield(L, -2, "unmarshal_ushort");
		LuaDLL.lua_pushstdcallcfunction(L, unmarshal_int);
		LuaDLL.lua_setfield(L, -2, "unmarshal_int");
		LuaDLL.lua_pushstdcallcfunction(L, unmarshal_uint);
		LuaDLL.lua_setfield(L, -2, "unmarshal_uint");
		LuaDLL.lua_pushstdcallcfunction(L, unmarshal_float);
		LuaDLL.lua_setfield(L, -2, "unmarshal_float");
		LuaDLL.lua_pushstdcallcfunction(L, unmarshal_double);
		LuaDLL.lua_setfield(L, -2, "unmarshal_double");
		LuaDLL.lua_pushstdcallcfunction(L, unmarshal_Octets);
		LuaDLL.lua_setfield(L, -2, "unmarshal_Octets");
		LuaDLL.lua_pushstdcallcfunction(L, uncompact_uint32);
		LuaDLL.lua_setfield(L, -2, "uncompact_uint32");
		LuaDLL.lua_pushstdcallcfunction(L, uncompact_sint32);
		LuaDLL.lua_setfield(L, -2, "uncompact_sint32");
		LuaDLL.lua_pushstdcallcfunction(L, marshal_byte);
		LuaDLL.lua_setfield(L, -2, "marshal_byte");
		LuaDLL.lua_pushstdcallcfunction(L, marshal_sbyte);
		LuaDLL.lua_setfield(L, -2, "marshal_sbyte");
		LuaDLL.lua_pushstdcallcfunction(L, marshal_boolean);
		LuaDLL.lua_setfield(L, -2, "marshal_boolean");
		LuaDLL.lua_pushstdcallcfunction(L, marshal_short);
		LuaDLL.lua_setfield(L, -2, "marshal_short");
		LuaDLL.lua_pushstdcallcfunction(L, marshal_ushort);
		LuaDLL.lua_setfield(L, -2, "marshal_ushort");
		LuaDLL.lua_pushstdcallcfunction(L, marshal_int);
		LuaDLL.lua_setfield(L, -2, "marshal_int");
		LuaDLL.lua_pushstdcallcfunction(L, marshal_uint);
		LuaDLL.lua_setfield(L, -2, "marshal_uint");
		LuaDLL.lua_pushstdcallcfunction(L, marshal_float);
		LuaDLL.lua_setfield(L, -2, "marshal_float");
		LuaDLL.lua_pushstdcallcfunction(L, marshal_double);
		LuaDLL.lua_setfield(L, -2, "marshal_double");
		LuaDLL.lua_pushstdcallcfunction(L, marshal_Octets);
		LuaDLL.lua_setfield(L, -2, "marshal_Octets");
		LuaDLL.lua_pushstdcallcfunction(L, compact_uint32);
		LuaDLL.lua_setfield(L, -2, "compact_uint32");
		LuaDLL.lua_pushstdcallcfunction(L, compact_sint32);
		LuaDLL.lua_setfield(L, -2, "compact_sint32");
		LuaDLL.lua_pushstdcallcfunction(L, OctetsStream);
		LuaDLL.lua_setfield(L, -2, "OctetsStream");
		LuaDLL.lua_pushstdcallcfunction(L, OctetsStream2);
		LuaDLL.lua_setfield(L, -2, "OctetsStream2");
		LuaDLL.lua_pushstdcallcfunction(L, LuaStatic.removeGameObjectFrameCache);
		LuaDLL.lua_setfield(L, -2, "unbind");
		LuaDLL.lua_pushstdcallcfunction(L, marshal_long);
		LuaDLL.lua_setfield(L, -2, "marshal_long");
		LuaDLL.lua_pushstdcallcfunction(L, marshal_ulong);
		LuaDLL.lua_setfield(L, -2, "marshal_ulong");
		LuaDLL.lua_pushstdcallcfunction(L, unmarshal_long);
		LuaDLL.lua_setfield(L, -2, "unmarshal_long");
		LuaDLL.lua_pushstdcallcfunction(L, unmarshal_ulong);
		LuaDLL.lua_setfield(L, -2, "unmarshal_ulong");
		
		// The table is copied before setglobal pops it, so it stays on the stack and can become
		// the __index of the new mtpOctetsStream table. The final pop leaves the stack as it was
		// on entry.
		LuaDLL.lua_pushvalue(L, -1);
		LuaDLL.lua_setglobal(L, "mtOctetsStream");
		LuaDLL.lua_newtable(L);
		LuaDLL.lua_pushvalue(L, -2);
		LuaDLL.lua_setfield(L, -2, "__index");
		LuaDLL.lua_setglobal(L, "mtpOctetsStream");
		LuaDLL.lua_pop(L, 1);
	}
	
	/// <summary>
	/// Expects Register to have set mtOctetsStream. It leaves a net stack change of zero.
	/// </summary>
	public static void SetMtLink (IntPtr L) {
		
		// Setting mtpOctets as the metatable of the method table sends lookups that miss here on
		// to the Octets methods.
		LuaDLL.lua_getglobal(L, "mtOctetsStream");
		LuaDLL.lua_getglobal(L, "mtpOctets");
		LuaDLL.lua_setmetatable(L, -2);
		
		// This table gets a name field and a __gc that calls LuaStatic.GameObjectGC, and it
		// becomes the metatable of the public OctetsStream table.
		LuaDLL.lua_newtable(L);
		
		LuaDLL.lua_pushstring(L, "OctetsStream");
		LuaDLL.lua_setfield(L,  -2, "name");
		LuaDLL.lua_pushstdcallcfunction(L, LuaStatic.GameObjectGC);
		LuaDLL.lua_setfield(L, -2, "__gc");
		
		LuaDLL.lua_newtable(L);
		// The stack is now methods, name/gc table, new table, function. Each pushvalue(-4) copies
		// the next of those three tables, so createcstable is called with (methods, name/gc table,
		// new table). pcall pops the function and the arguments and asks for no results.
		LuaDLL.lua_getglobal(L, "createcstable");
		LuaDLL.lua_pushvalue(L, -4);
		LuaDLL.lua_pushvalue(L, -4);
		LuaDLL.lua_pushvalue(L, -4);
		LuaDLL.lua_pcall(L, 3, 0, 0);
		// Sets the name/gc table (top) as the metatable of the new table. The new table is then
		// published as global OctetsStream, and the method table is popped.
		LuaDLL.lua_setmetatable(L, -2);
		
		LuaDLL.lua_setglobal(L, "OctetsStream");
		LuaDLL.lua_pop(L, 1);
	}
	
		
	
	/// <summary>
	/// Slot 2 holds the 64-bit value as a byte string, which LuaUInt64.BytesToUInt64 converts.
	/// Unlike the other wrappers, slot 1 goes through a direct cast with no null check. The stream
	/// is then recorded in objs under its userdata address so that unmarshal_ulong can find it.
	/// </summary>
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	public static int marshal_ulong (IntPtr L)
	{
		IntPtr ptr = LuaDLL.lua_touserdata(L, 1);
		LANRAREL.Common.OctetsStream self = (LANRAREL.Common.OctetsStream)Funcs.GetObj (L, 1);

		byte[] arg0 = LuaDLL.lua_tolstring(L, 2);
		self.marshal_ulong (LuaUInt64.BytesToUInt64(arg0));
		objs[ptr.ToInt64()] = self;
		return 0;
	}
	
	
	/// <summary>
	/// Shares the unsigned path, so a signed value travels as the same byte string and is not
	/// converted separately.
	/// </summary>
	[MonoPInvokeCallback(typeof(LuaCSFunction))]                
	public static int marshal_long (IntPtr L)
	{
		return  marshal_ulong(L);
	}
		
	
	/// <summary>
	/// The stream is looked up only in objs by the userdata address in slot 1, not through
	/// Funcs.GetObj. Unless an entry exists for that address, for example one left by an earlier
	/// marshal_ulong on the same userdata, the call raises a Lua error.
	/// </summary>
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	public static int unmarshal_ulong (IntPtr L)
	{
		IntPtr ptr = LuaDLL.lua_touserdata(L, 1);
		LANRAREL.Common.OctetsStream self = null;
		object o;
		if (objs.TryGetValue (ptr.ToInt64 (), out o)) {
			self = (LANRAREL.Common.OctetsStream)o;
		} else {
			LuaStatic.traceback(L, "Lua traceback:");
			LuaDLL.lua_error(L);
			return 1;
		}
		byte[] result = LuaUInt64.UInt64ToBytes(self.unmarshal_ulong ());
		// Pushed with an explicit length so that zero bytes inside the 8-byte encoding are kept in
		// the Lua string.
		LuaDLL.lua_pushlstring (L, result, result.Length);
		return 1;
	}

	/// <summary>
	/// Uses the unsigned path, so Lua gets the same byte string for signed values.
	/// </summary>
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	public static int unmarshal_long (IntPtr L)
	{
		return unmarshal_ulong(L);
	}	
}

}
