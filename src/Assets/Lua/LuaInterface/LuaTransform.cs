/*
 * Exposes UnityEngine.Transform to Lua as C-callable functions. Each function takes the Lua state,
 * reads the target Transform from stack slot 1 and its arguments from slot 2 onward, and returns
 * how many values it pushed. Every binding starts with GetSelf, which raises a Lua error when slot
 * 1 does not resolve to a live Transform. Register gathers the bindings into a method table
 * published as the globals mtTransform and mtpTransform. SetMtLink must run afterwards, since it
 * reads mtTransform back, chains it to mtpComponent and builds the global Transform through the
 * Lua function createcstable.
 */
namespace LuaInterface {
	using System;
	using UnityEngine;

	public class LuaTransform {
		/// <summary>
		/// Same dictionary instance as LuaStatic.objs, keyed by long. get_isnil looks userdata up
		/// here directly instead of going through Funcs.GetObj.
		/// </summary>
		public static readonly global::System.Collections.Generic.Dictionary<long, object> objs=LuaStatic.objs;

		/// <summary>
		/// The `as` cast turns a value of any other type into null, and Unity's overloaded == also
		/// treats a destroyed Transform as null, so both cases reach the error path. If lua_error
		/// returns instead of unwinding, null comes back and each caller's null check ends the
		/// binding before the object is touched.
		/// </summary>
		static Transform GetSelf(IntPtr L) {
			Transform self = Funcs.GetObj(L, 1) as Transform;
			if (self == null) {
				LuaStatic.traceback(L, "nullobj call");
				LuaDLL.lua_error(L);
			}
			return self;
		}

		/// <summary>
		/// A null parent or child is still pushed, with an empty type name, so the Lua caller gets
		/// a value in the result slot; what that value looks like is decided by addGameObject2Lua.
		/// </summary>
		static void PushTransform(IntPtr L, Transform t, string typeName) {
			if (t == null) {
				LuaStatic.addGameObject2Lua(L, null, string.Empty);
			} else {
				LuaStatic.addGameObject2Lua(L, t, typeName);
			}
		}

		/// <summary>
		/// The default type name is the runtime type, so a RectTransform child is pushed as
		/// "RectTransform", not "Transform". A string in slot 3 overrides it; lua_isstring is also
		/// true for numbers, so a numeric slot 3 is used in its string form.
		/// </summary>
		static void PushFoundChild(IntPtr L, Transform child) {
			string typeName = child != null ? child.GetType().Name : string.Empty;
			if (LuaDLL.lua_isstring(L, 3)) {
				typeName = LuaDLL.lua_tostring(L, 3);
			}
			PushTransform(L, child, typeName);
		}

		[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
		public static int get_childCount(IntPtr L) {
			Transform self = GetSelf(L);
			if (self == null) return 1;
			LuaDLL.lua_pushinteger(L, self.childCount);
			// Getters return 1 because they push exactly one value; setters and actions below
			// return 0 as they push nothing.
			return 1;
		}
		[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
		public static int get_eulerAngles(IntPtr L) {
			Transform self = GetSelf(L);
			if (self == null) return 1;
			LuaStatic.WriteVector3ToLua(L, self.eulerAngles);
			return 1;
		}
		[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
		public static int set_eulerAngles(IntPtr L) {
			Transform self = GetSelf(L);
			if (self == null) return 1;
			self.eulerAngles = LuaStatic.ReadVector3FromLua(L, 2);
			return 0;
		}
		[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
		public static int get_forward(IntPtr L) {
			Transform self = GetSelf(L);
			if (self == null) return 1;
			LuaStatic.WriteVector3ToLua(L, self.forward);
			return 1;
		}
		[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
		public static int set_forward(IntPtr L) {
			Transform self = GetSelf(L);
			if (self == null) return 1;
			self.forward = LuaStatic.ReadVector3FromLua(L, 2);
			return 0;
		}
		[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
		public static int get_hasChanged(IntPtr L) {
			Transform self = GetSelf(L);
			if (self == null) return 1;
			LuaDLL.lua_pushboolean(L, self.hasChanged);
			return 1;
		}
		[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
		public static int set_hasChanged(IntPtr L) {
			Transform self = GetSelf(L);
			if (self == null) return 1;
			// lua_toboolean follows Lua truth rules: only nil and false give false, so passing 0
			// sets hasChanged to true.
			self.hasChanged = LuaDLL.lua_toboolean(L, 2);
			return 0;
		}
		[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
		public static int get_localEulerAngles(IntPtr L) {
			Transform self = GetSelf(L);
			if (self == null) return 1;
			LuaStatic.WriteVector3ToLua(L, self.localEulerAngles);
			return 1;
		}
		[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
		public static int set_localEulerAngles(IntPtr L) {
			Transform self = GetSelf(L);
			if (self == null) return 1;
			self.localEulerAngles = LuaStatic.ReadVector3FromLua(L, 2);
			return 0;
		}
		[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
		public static int get_localPosition(IntPtr L) {
			Transform self = GetSelf(L);
			if (self == null) return 1;
			LuaStatic.WriteVector3ToLua(L, self.localPosition);
			return 1;
		}
		[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
		public static int set_localPosition(IntPtr L) {
			Transform self = GetSelf(L);
			if (self == null) return 1;
			self.localPosition = LuaStatic.ReadVector3FromLua(L, 2);
			return 0;
		}
		[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
		public static int get_localRotation(IntPtr L) {
			Transform self = GetSelf(L);
			if (self == null) return 1;
			// Rotations are not flattened like vectors: the Quaternion is boxed and pushed under
			// the type name "Quaternion", and the setters unbox it again with a direct cast.
			LuaStatic.addGameObject2Lua(L, self.localRotation, "Quaternion");
			return 1;
		}
		[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
		public static int set_localRotation(IntPtr L) {
			Transform self = GetSelf(L);
			if (self == null) return 1;
			// nil in slot 2 yields default(Quaternion), whose four components are all zero; any
			// other value must unbox to a Quaternion or the cast throws InvalidCastException.
			self.localRotation = LuaDLL.lua_isnil(L, 2) ? default(Quaternion) : (Quaternion)Funcs.GetObj(L, 2);
			return 0;
		}
		[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
		public static int get_localScale(IntPtr L) {
			Transform self = GetSelf(L);
			if (self == null) return 1;
			LuaStatic.WriteVector3ToLua(L, self.localScale);
			return 1;
		}
		[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
		public static int set_localScale(IntPtr L) {
			Transform self = GetSelf(L);
			if (self == null) return 1;
			self.localScale = LuaStatic.ReadVector3FromLua(L, 2);
			return 0;
		}
		[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
		public static int get_localToWorldMatrix(IntPtr L) {
			Transform self = GetSelf(L);
			if (self == null) return 1;
			// The matrix is pushed boxed under "Matrix4x4"; there is no setter because Transform
			// exposes this matrix read-only.
			LuaStatic.addGameObject2Lua(L, self.localToWorldMatrix, "Matrix4x4");
			return 1;
		}
		[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
		public static int get_lossyScale(IntPtr L) {
			Transform self = GetSelf(L);
			if (self == null) return 1;
			LuaStatic.WriteVector3ToLua(L, self.lossyScale);
			return 1;
		}
		[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
		public static int get_parent(IntPtr L) {
			Transform self = GetSelf(L);
			if (self == null) return 1;
			PushTransform(L, self.parent, "Transform");
			return 1;
		}
		[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
		public static int set_parent(IntPtr L) {
			Transform self = GetSelf(L);
			if (self == null) return 1;
			// nil in slot 2 detaches the Transform by setting parent to null; any other value must
			// be a Transform or the cast throws.
			self.parent = LuaDLL.lua_isnil(L, 2) ? null : (Transform)Funcs.GetObj(L, 2);
			return 0;
		}
		[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
		public static int get_position(IntPtr L) {
			Transform self = GetSelf(L);
			if (self == null) return 1;
			LuaStatic.WriteVector3ToLua(L, self.position);
			return 1;
		}
		[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
		public static int set_position(IntPtr L) {
			Transform self = GetSelf(L);
			if (self == null) return 1;
			self.position = LuaStatic.ReadVector3FromLua(L, 2);
			return 0;
		}
		[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
		public static int get_right(IntPtr L) {
			Transform self = GetSelf(L);
			if (self == null) return 1;
			LuaStatic.WriteVector3ToLua(L, self.right);
			return 1;
		}
		[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
		public static int set_right(IntPtr L) {
			Transform self = GetSelf(L);
			if (self == null) return 1;
			self.right = LuaStatic.ReadVector3FromLua(L, 2);
			return 0;
		}
		[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
		public static int get_root(IntPtr L) {
			Transform self = GetSelf(L);
			if (self == null) return 1;
			PushTransform(L, self.root, "Transform");
			return 1;
		}
		[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
		public static int get_rotation(IntPtr L) {
			Transform self = GetSelf(L);
			if (self == null) return 1;
			LuaStatic.addGameObject2Lua(L, self.rotation, "Quaternion");
			return 1;
		}
		[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
		public static int set_rotation(IntPtr L) {
			Transform self = GetSelf(L);
			if (self == null) return 1;
			self.rotation = LuaDLL.lua_isnil(L, 2) ? default(Quaternion) : (Quaternion)Funcs.GetObj(L, 2);
			return 0;
		}
		[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
		public static int get_up(IntPtr L) {
			Transform self = GetSelf(L);
			if (self == null) return 1;
			LuaStatic.WriteVector3ToLua(L, self.up);
			return 1;
		}
		[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
		public static int set_up(IntPtr L) {
			Transform self = GetSelf(L);
			if (self == null) return 1;
			self.up = LuaStatic.ReadVector3FromLua(L, 2);
			return 0;
		}
		[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
		public static int get_worldToLocalMatrix(IntPtr L) {
			Transform self = GetSelf(L);
			if (self == null) return 1;
			LuaStatic.addGameObject2Lua(L, self.worldToLocalMatrix, "Matrix4x4");
			return 1;
		}
		[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
		public static int DetachChildren(IntPtr L) {
			Transform self = GetSelf(L);
			if (self == null) return 1;
			self.DetachChildren();
			return 0;
		}
		[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
		public static int Find(IntPtr L) {
			Transform self = GetSelf(L);
			if (self == null) return 1;
			// The name goes straight to Transform.Find, so a path such as "a/b" searches below a
			// direct child named a.
			string childName = LuaDLL.lua_tostring(L, 2);
			PushFoundChild(L, self.Find(childName));
			return 1;
		}
		[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
		public static int GetChild(IntPtr L) {
			Transform self = GetSelf(L);
			if (self == null) return 1;
			// The index is zero-based and passed unchanged to Unity, so with 3 children only 0 to
			// 2 are valid; Unity rejects anything else.
			int index = LuaDLL.lua_tointeger(L, 2);
			PushFoundChild(L, self.GetChild(index));
			return 1;
		}
		[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
		public static int InverseTransformDirection(IntPtr L) {
			Transform self = GetSelf(L);
			if (self == null) return 1;
			Vector3 direction = LuaStatic.ReadVector3FromLua(L, 2);
			// Like TransformDirection, this only applies rotation; position and scale of the
			// transform do not change the result.
			LuaStatic.WriteVector3ToLua(L, self.InverseTransformDirection(direction));
			return 1;
		}
		[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
		public static int InverseTransformPoint(IntPtr L) {
			Transform self = GetSelf(L);
			if (self == null) return 1;
			Vector3 point = LuaStatic.ReadVector3FromLua(L, 2);
			LuaStatic.WriteVector3ToLua(L, self.InverseTransformPoint(point));
			return 1;
		}
		[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
		public static int IsChildOf(IntPtr L) {
			Transform self = GetSelf(L);
			if (self == null) return 1;
			// nil in slot 2 passes null through to IsChildOf; any non-nil value must be a
			// Transform or the cast throws.
			Transform parent = LuaDLL.lua_isnil(L, 2) ? null : (Transform)Funcs.GetObj(L, 2);
			LuaDLL.lua_pushboolean(L, self.IsChildOf(parent));
			return 1;
		}
		[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
		public static int LookAt(IntPtr L) {
			Transform self = GetSelf(L);
			if (self == null) return 1;
			Vector3 worldPosition = LuaStatic.ReadVector3FromLua(L, 2);
			// worldUp is read from slot 3 whether or not the caller supplied it, so the
			// two-argument LookAt overload is always used.
			Vector3 worldUp = LuaStatic.ReadVector3FromLua(L, 3);
			self.LookAt(worldPosition, worldUp);
			return 0;
		}
		[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
		public static int Rotate(IntPtr L) {
			Transform self = GetSelf(L);
			if (self == null) return 1;
			Vector3 eulerAngles = LuaStatic.ReadVector3FromLua(L, 2);
			// A number in slot 3 is cast to Space, where Space.World is 0 and Space.Self is 1;
			// without a number the rotation uses Space.Self. For example, Rotate(t, v, 0) turns
			// around world axes.
			Space relativeTo = LuaDLL.lua_isnumber(L, 3) ? (Space)LuaDLL.lua_tointeger(L, 3) : Space.Self;
			self.Rotate(eulerAngles, relativeTo);
			return 0;
		}
		[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
		public static int RotateAround(IntPtr L) {
			Transform self = GetSelf(L);
			if (self == null) return 1;
			Vector3 point = LuaStatic.ReadVector3FromLua(L, 2);
			Vector3 axis = LuaStatic.ReadVector3FromLua(L, 3);
			// lua_tonumber yields 0 for a value that is neither a number nor a numeric string, so
			// a missing angle rotates by zero degrees.
			float angle = (float)LuaDLL.lua_tonumber(L, 4);
			self.RotateAround(point, axis, angle);
			return 0;
		}
		[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
		public static int TransformDirection(IntPtr L) {
			Transform self = GetSelf(L);
			if (self == null) return 1;
			Vector3 direction = LuaStatic.ReadVector3FromLua(L, 2);
			// For a transform at (10,0,0) with no rotation and unit scale, direction (1,0,0) comes
			// back unchanged as (1,0,0).
			LuaStatic.WriteVector3ToLua(L, self.TransformDirection(direction));
			return 1;
		}
		[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
		public static int TransformPoint(IntPtr L) {
			Transform self = GetSelf(L);
			if (self == null) return 1;
			Vector3 point = LuaStatic.ReadVector3FromLua(L, 2);
			// With the same transform at (10,0,0), point (1,0,0) becomes (11,0,0), because points
			// also take position and scale into account.
			LuaStatic.WriteVector3ToLua(L, self.TransformPoint(point));
			return 1;
		}
		[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
		public static int Translate(IntPtr L) {
			Transform self = GetSelf(L);
			if (self == null) return 1;
			Vector3 translation = LuaStatic.ReadVector3FromLua(L, 2);
			// Same convention as Rotate: Translate(t, v, 0) moves along world axes, and leaving
			// out slot 3 moves along the transform's own axes.
			Space relativeTo = LuaDLL.lua_isnumber(L, 3) ? (Space)LuaDLL.lua_tointeger(L, 3) : Space.Self;
			self.Translate(translation, relativeTo);
			return 0;
		}
		[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
		public static int get_isnil(IntPtr L) {
			// The raw userdata address of slot 1, converted to long, is the lookup key.
			IntPtr handle = LuaDLL.lua_touserdata(L, 1);
			object found;
			// An unknown handle reports nil. A known one is tested with Unity's ==, so a Transform
			// destroyed on the C# side also reports true even though its Lua userdata still
			// exists.
			if (objs.TryGetValue(handle.ToInt64(), out found)) {
				Transform t = (Transform)found;
				LuaDLL.lua_pushboolean(L, t == null);
			} else {
				LuaDLL.lua_pushboolean(L, true);
			}
			return 1;
		}

		/// <summary>
		/// Expects the target table on top of the stack: the function is pushed above it, and
		/// setfield at -2 stores it under name and pops it, leaving the table on top for the next
		/// call.
		/// </summary>
		static void AddFunction(IntPtr L, string name, LuaCSFunction function) {
			LuaDLL.lua_pushstdcallcfunction(L, function);
			LuaDLL.lua_setfield(L, -2, name);
		}

		public static void Register(IntPtr L) {
			LuaDLL.lua_newtable(L);
			AddFunction(L, "get_childCount", get_childCount);
			AddFunction(L, "get_eulerAngles", get_eulerAngles);
			AddFunction(L, "set_eulerAngles", set_eulerAngles);
			AddFunction(L, "get_forward", get_forward);
			AddFunction(L, "set_forward", set_forward);
			AddFunction(L, "get_hasChanged", get_hasChanged);
			AddFunction(L, "set_hasChanged", set_hasChanged);
			AddFunction(L, "get_localEulerAngles", get_localEulerAngles);
			AddFunction(L, "set_localEulerAngles", set_localEulerAngles);
			AddFunction(L, "get_localPosition", get_localPosition);
			AddFunction(L, "set_localPosition", set_localPosition);
			AddFunction(L, "get_localRotation", get_localRotation);
			AddFunction(L, "set_localRotation", set_localRotation);
			AddFunction(L, "get_localScale", get_localScale);
			AddFunction(L, "set_localScale", set_localScale);
			AddFunction(L, "get_localToWorldMatrix", get_localToWorldMatrix);
			AddFunction(L, "get_lossyScale", get_lossyScale);
			AddFunction(L, "get_parent", get_parent);
			AddFunction(L, "set_parent", set_parent);
			AddFunction(L, "get_position", get_position);
			AddFunction(L, "set_position", set_position);
			AddFunction(L, "get_right", get_right);
			AddFunction(L, "set_right", set_right);
			AddFunction(L, "get_root", get_root);
			AddFunction(L, "get_rotation", get_rotation);
			AddFunction(L, "set_rotation", set_rotation);
			AddFunction(L, "get_up", get_up);
			AddFunction(L, "set_up", set_up);
			AddFunction(L, "get_worldToLocalMatrix", get_worldToLocalMatrix);
			AddFunction(L, "DetachChildren", DetachChildren);
			AddFunction(L, "Find", Find);
			AddFunction(L, "GetChild", GetChild);
			AddFunction(L, "InverseTransformDirection", InverseTransformDirection);
			AddFunction(L, "InverseTransformPoint", InverseTransformPoint);
			AddFunction(L, "IsChildOf", IsChildOf);
			AddFunction(L, "LookAt", LookAt);
			AddFunction(L, "Rotate", Rotate);
			AddFunction(L, "RotateAround", RotateAround);
			AddFunction(L, "TransformDirection", TransformDirection);
			AddFunction(L, "TransformPoint", TransformPoint);
			AddFunction(L, "Translate", Translate);
			AddFunction(L, "get_isnil", get_isnil);
			// The name "unbind" maps to LuaStatic.removeGameObjectFrameCache, not to a
			// Transform-specific binding.
			AddFunction(L, "unbind", LuaStatic.removeGameObjectFrameCache);
			// Duplicates the method table so setglobal consumes the copy while the original stays
			// on the stack for the proxy built next.
			LuaDLL.lua_pushvalue(L, -1);
			LuaDLL.lua_setglobal(L, "mtTransform");
			// mtpTransform is a separate table whose __index points at the method table, so a
			// value using it as a metatable finds these functions by name. The final pop removes
			// the method table and leaves the stack as it was on entry.
			LuaDLL.lua_newtable(L);
			LuaDLL.lua_pushvalue(L, -2);
			LuaDLL.lua_setfield(L, -2, "__index");
			LuaDLL.lua_setglobal(L, "mtpTransform");
			LuaDLL.lua_pop(L, 1);
		}
		/// <summary>
		/// Stack trace: after the two getglobal calls it holds mtTransform and mtpComponent, and
		/// setmetatable pops mtpComponent and attaches it to mtTransform.
		/// </summary>
		public static void SetMtLink(IntPtr L) {
			LuaDLL.lua_getglobal(L, "mtTransform");
			LuaDLL.lua_getglobal(L, "mtpComponent");
			// After this, a name missing from the Transform method table is resolved through
			// mtpComponent's metamethods.
			LuaDLL.lua_setmetatable(L, -2);
			// This table carries the type name "Transform" and LuaStatic.GameObjectGC as __gc, and
			// becomes the global Transform below.
			LuaDLL.lua_newtable(L);
			LuaDLL.lua_pushstring(L, "Transform");
			LuaDLL.lua_setfield(L, -2, "name");
			LuaDLL.lua_pushstdcallcfunction(L, new LuaCSFunction(LuaStatic.GameObjectGC));
			LuaDLL.lua_setfield(L, -2, "__gc");
			LuaDLL.lua_newtable(L);
			LuaDLL.lua_getglobal(L, "createcstable");
			// Each pushvalue at -4 reaches three slots below the top as the stack grows. The three
			// pushes copy mtTransform, the name table and the new empty table in that order, so
			// createcstable receives those three as its arguments.
			LuaDLL.lua_pushvalue(L, -4);
			LuaDLL.lua_pushvalue(L, -4);
			LuaDLL.lua_pushvalue(L, -4);
			// pcall consumes the function and its three arguments and asks for no results, leaving
			// mtTransform, the name table and the empty table on the stack.
			LuaDLL.lua_pcall(L, 3, 0, 0);
			// Pops the empty table and makes it the name table's metatable. setglobal then
			// publishes the name table as Transform, and the last pop removes mtTransform.
			LuaDLL.lua_setmetatable(L, -2);
			LuaDLL.lua_setglobal(L, "Transform");
			LuaDLL.lua_pop(L, 1);
		}
	}
}
