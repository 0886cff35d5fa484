/*
 * Exposes UnityEngine.GameObject to Lua as static callbacks, along with a set of Transform members
 * reached through a GameObject; each callback reads its arguments from the Lua stack and pushes
 * its results back. Register builds one method table mapping Lua names to callbacks and publishes
 * it as the global mtGameObject, plus mtpGameObject, whose __index points at that table. SetMtLink
 * must run after Register because it reads mtGameObject back, chains it to mtpObject and builds
 * the global GameObject table through the Lua function createcstable. Callbacks find the C# object
 * behind argument 1 either through Funcs.GetObj or by looking up its userdata address in the
 * shared objs dictionary. Results go back through LuaStatic helpers, which take a type-name string
 * as the label for each pushed value.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using LuaInterface;

namespace LuaInterface
{
	/// <summary>
	/// Has no instance state: every member is static, so the callbacks share only the objs map and
	/// the Lua state L passed to each call.
	/// </summary>
	public class LuaGameObject
	{
		/// <summary>
		/// Holds the reference that LuaStatic.objs has when this type is initialised. The map is
		/// keyed by a Lua userdata address converted to long and maps each registered userdata to
		/// its C# object. Indexing objs[key] without TryGetValue throws KeyNotFoundException for an
		/// address that was never stored.
		/// </summary>
		public static readonly Dictionary<long,object> objs = LuaStatic.objs;

		/// <summary>
		/// get_activeInHierarchy
		/// </summary>
		[MonoPInvokeCallback(typeof(LuaCSFunction))]
		public static int get_activeInHierarchy(IntPtr L)
		{
			// Argument 1 is the Lua-side self. The as-cast gives null both when Funcs.GetObj finds
			// nothing and when the object is not a GameObject, so both cases take the error
			// branch. Because gb is typed GameObject, the test uses Unity's overloaded ==, so an
			// object that has already been destroyed also counts as null.
			GameObject gb = Funcs.GetObj(L, 1) as GameObject;
			if(gb == null) {
				// The traceback carries the message, and lua_error then raises it into Lua. The
				// return after it only gives the C# method a value on that path; the callback's
				// return value is the count of results left on the stack.
				LuaStatic.traceback(L, "nullobj call");
				LuaDLL.lua_error(L);
				return 1;
			}
			// activeInHierarchy is false whenever this object or any ancestor is inactive, even
			// when the object's own activeSelf flag is true.
			LuaDLL.lua_pushboolean(L, gb.activeInHierarchy);
			return 1;
		}

		/// <summary>
		/// get_activeSelf
		/// </summary>
		[MonoPInvokeCallback(typeof(LuaCSFunction))]
		public static int get_activeSelf(IntPtr L)
		{
			GameObject gb = Funcs.GetObj(L, 1) as GameObject;
			if(gb == null) {
				LuaStatic.traceback(L, "nullobj call");
				LuaDLL.lua_error(L);
				return 1;
			}
			// activeSelf reports only this object's own flag, as last set by SetActive, and
			// ignores the state of its parents.
			LuaDLL.lua_pushboolean(L, gb.activeSelf);
			return 1;
		}

		/// <summary>
		/// get_animation
		/// </summary>
		[MonoPInvokeCallback(typeof(LuaCSFunction))]
		public static int get_animation(IntPtr L)
		{
			GameObject gb = Funcs.GetObj(L, 1) as GameObject;
			if(gb == null) {
				LuaStatic.traceback(L, "nullobj call");
				LuaDLL.lua_error(L);
				return 1;
			}
			
			// A missing component is not an error here. It is handed to addGameObject2Lua as null
			// with an empty label, so Lua gets whatever that helper pushes for null. Both branches
			// return one result.
			if(gb.animation == null)
				LuaStatic.addGameObject2Lua(L,null,string.Empty);
			else
				LuaStatic.addGameObject2Lua(L,gb.animation,"Animation");
			return 1;
		}

		/// <summary>
		/// get_audio
		/// </summary>
		[MonoPInvokeCallback(typeof(LuaCSFunction))]
		public static int get_audio(IntPtr L)
		{
			GameObject gb = Funcs.GetObj(L, 1) as GameObject;
			if(gb == null) {
				LuaStatic.traceback(L, "nullobj call");
				LuaDLL.lua_error(L);
				return 1;
			}
			
			// The AudioSource label is fixed. An object without an AudioSource takes the null
			// branch and does not raise an error.
			if(gb.audio == null)
				LuaStatic.addGameObject2Lua(L,null,string.Empty);
			else
				LuaStatic.addGameObject2Lua(L,gb.audio,"AudioSource");
			return 1;
		}

		/// <summary>
		/// get_camera
		/// </summary>
		[MonoPInvokeCallback(typeof(LuaCSFunction))]
		public static int get_camera(IntPtr L)
		{
			GameObject gb = Funcs.GetObj(L, 1) as GameObject;
			if(gb == null) {
				LuaStatic.traceback(L, "nullobj call");
				LuaDLL.lua_error(L);
				return 1;
			}
			
			// The label is the fixed string Camera. Lua code can test the result with
			// get_isnil-style checks rather than expecting an error when the object has no camera.
			if(gb.camera == null)
				LuaStatic.addGameObject2Lua(L,null,string.Empty);
			else
				LuaStatic.addGameObject2Lua(L,gb.camera,"Camera");
			return 1;
		}

		/// <summary>
		/// get_collider
		/// </summary>
		[MonoPInvokeCallback(typeof(LuaCSFunction))]
		public static int get_collider(IntPtr L)
		{
			GameObject gb = Funcs.GetObj(L, 1) as GameObject;
			if(gb == null) {
				LuaStatic.traceback(L, "nullobj call");
				LuaDLL.lua_error(L);
				return 1;
			}
			
			// gb.collider may be a BoxCollider, SphereCollider or another subclass, yet it is
			// always labelled with the base name Collider. GetRenderersInChildren works
			// differently: it picks a concrete label.
			if(gb.collider == null)
				LuaStatic.addGameObject2Lua(L,null,string.Empty);
			else
				LuaStatic.addGameObject2Lua(L,gb.collider,"Collider");
			return 1;
		}

		/// <summary>
		/// get_collider2D
		/// </summary>
		[MonoPInvokeCallback(typeof(LuaCSFunction))]
		public static int get_collider2D(IntPtr L)
		{
			GameObject gb = Funcs.GetObj(L, 1) as GameObject;
			if(gb == null) {
				LuaStatic.traceback(L, "nullobj call");
				LuaDLL.lua_error(L);
				return 1;
			}
			
			// 2D physics colliders live apart from the 3D collider property above. An object
			// carrying only a 3D collider yields null here.
			if(gb.collider2D == null)
				LuaStatic.addGameObject2Lua(L,null,string.Empty);
			else
				LuaStatic.addGameObject2Lua(L,gb.collider2D,"Collider2D");
			return 1;
		}

		/// <summary>
		/// get_constantForce
		/// </summary>
		[MonoPInvokeCallback(typeof(LuaCSFunction))]
		public static int get_constantForce(IntPtr L)
		{
			GameObject gb = Funcs.GetObj(L, 1) as GameObject;
			if(gb == null) {
				LuaStatic.traceback(L, "nullobj call");
				LuaDLL.lua_error(L);
				return 1;
			}
			
			// ConstantForce is a separate component. The value is null unless one was added to
			// this object.
			if(gb.constantForce == null)
				LuaStatic.addGameObject2Lua(L,null,string.Empty);
			else
				LuaStatic.addGameObject2Lua(L,gb.constantForce,"ConstantForce");
			return 1;
		}

		/// <summary>
		/// get_guiText
		/// </summary>
		[MonoPInvokeCallback(typeof(LuaCSFunction))]
		public static int get_guiText(IntPtr L)
		{
			GameObject gb = Funcs.GetObj(L, 1) as GameObject;
			if(gb == null) {
				LuaStatic.traceback(L, "nullobj call");
				LuaDLL.lua_error(L);
				return 1;
			}
			
			// Only a GUIText component on this exact object is returned. Children are not
			// searched.
			if(gb.guiText == null)
				LuaStatic.addGameObject2Lua(L,null,string.Empty);
			else
				LuaStatic.addGameObject2Lua(L,gb.guiText,"GUIText");
			return 1;
		}

		/// <summary>
		/// get_guiTexture
		/// </summary>
		[MonoPInvokeCallback(typeof(LuaCSFunction))]
		public static int get_guiTexture(IntPtr L)
		{
			GameObject gb = Funcs.GetObj(L, 1) as GameObject;
			if(gb == null) {
				LuaStatic.traceback(L, "nullobj call");
				LuaDLL.lua_error(L);
				return 1;
			}
			
			// Behaves like get_guiText, but looks up the GUITexture component.
			if(gb.guiTexture == null)
				LuaStatic.addGameObject2Lua(L,null,string.Empty);
			else
				LuaStatic.addGameObject2Lua(L,gb.guiTexture,"GUITexture");
			return 1;
		}

		/// <summary>
		/// get_hingeJoint
		/// </summary>
		[MonoPInvokeCallback(typeof(LuaCSFunction))]
		public static int get_hingeJoint(IntPtr L)
		{
			GameObject gb = Funcs.GetObj(L, 1) as GameObject;
			if(gb == null) {
				LuaStatic.traceback(L, "nullobj call");
				LuaDLL.lua_error(L);
				return 1;
			}
			
			// The label is HingeJoint. Other joint types on the object are not reached through
			// this getter.
			if(gb.hingeJoint == null)
				LuaStatic.addGameObject2Lua(L,null,string.Empty);
			else
				LuaStatic.addGameObject2Lua(L,gb.hingeJoint,"HingeJoint");
			return 1;
		}

		/// <summary>
		/// get_isStatic
		/// </summary>
		[MonoPInvokeCallback(typeof(LuaCSFunction))]
		public static int get_isStatic(IntPtr L)
		{
			GameObject gb = Funcs.GetObj(L, 1) as GameObject;
			if(gb == null) {
				LuaStatic.traceback(L, "nullobj call");
				LuaDLL.lua_error(L);
				return 1;
			}
			// isStatic is the editor's static flag, pushed as a plain Lua boolean.
			LuaDLL.lua_pushboolean(L, gb.isStatic);
			return 1;
		}

		/// <summary>
		/// set_isStatic
		/// </summary>
		[MonoPInvokeCallback(typeof(LuaCSFunction))]
		public static int set_isStatic(IntPtr L)
		{
			GameObject gb = Funcs.GetObj(L, 1) as GameObject;
			if(gb == null) {
				LuaStatic.traceback(L, "nullobj call");
				LuaDLL.lua_error(L);
				return 1;
			}
			// lua_toboolean follows Lua truthiness: only nil and false give false. So 0 or an
			// empty string sets isStatic to true, and a missing argument counts as nil and clears
			// it. The setter returns zero results.
			gb.isStatic = LuaDLL.lua_toboolean(L, 2);
			return 0;
		}

		/// <summary>
		/// get_layer
		/// </summary>
		[MonoPInvokeCallback(typeof(LuaCSFunction))]
		public static int get_layer(IntPtr L)
		{
			GameObject gb = Funcs.GetObj(L, 1) as GameObject;
			if(gb == null) {
				LuaStatic.traceback(L, "nullobj call");
				LuaDLL.lua_error(L);
				return 1;
			}
			// The layer index goes out as a Lua integer. Unity layers run from 0 to 31.
			LuaDLL.lua_pushinteger(L, gb.layer);
			return 1;
		}

		/// <summary>
		/// set_layer
		/// </summary>
		[MonoPInvokeCallback(typeof(LuaCSFunction))]
		public static int set_layer(IntPtr L)
		{
			GameObject gb = Funcs.GetObj(L, 1) as GameObject;
			if(gb == null) {
				LuaStatic.traceback(L, "nullobj call");
				LuaDLL.lua_error(L);
				return 1;
			}
			// lua_tointeger converts numbers and numeric strings and yields 0 for anything else,
			// so a missing argument moves the object to layer 0. Fractional numbers are converted
			// to an integer before being assigned.
			gb.layer = LuaDLL.lua_tointeger(L, 2);
			return 0;
		}

		/// <summary>
		/// get_light
		/// </summary>
		[MonoPInvokeCallback(typeof(LuaCSFunction))]
		public static int get_light(IntPtr L)
		{
			GameObject gb = Funcs.GetObj(L, 1) as GameObject;
			if(gb == null) {
				LuaStatic.traceback(L, "nullobj call");
				LuaDLL.lua_error(L);
				return 1;
			}
			
			if(gb.light == null)
				LuaStatic.addGameObject2Lua(L,null,string.Empty);
			else
				LuaStatic.addGameObject2Lua(L,gb.light,"Light");
			return 1;
		}

		/// <summary>
		/// get_particleEmitter
		/// </summary>
		[MonoPInvokeCallback(typeof(LuaCSFunction))]
		public static int get_particleEmitter(IntPtr L)
		{
			GameObject gb = Funcs.GetObj(L, 1) as GameObject;
			if(gb == null) {
				LuaStatic.traceback(L, "nullobj call");
				LuaDLL.lua_error(L);
				return 1;
			}
			
			if(gb.particleEmitter == null)
				LuaStatic.addGameObject2Lua(L,null,string.Empty);
			else
				LuaStatic.addGameObject2Lua(L,gb.particleEmitter,"ParticleEmitter");
			return 1;
		}

		/// <summary>
		/// get_particleSystem
		/// </summary>
		[MonoPInvokeCallback(typeof(LuaCSFunction))]
		public static int get_particleSystem(IntPtr L)
		{
			GameObject gb = Funcs.GetObj(L, 1) as GameObject;
			if(gb == null) {
				LuaStatic.traceback(L, "nullobj call");
				LuaDLL.lua_error(L);
				return 1;
			}
			
			if(gb.particleSystem == null)
				LuaStatic.addGameObject2Lua(L,null,string.Empty);
			else
				LuaStatic.addGameObject2Lua(L,gb.particleSystem,"ParticleSystem");
			return 1;
		}

		/// <summary>
		/// get_renderer
		/// </summary>
		[MonoPInvokeCallback(typeof(LuaCSFunction))]
		public static int get_renderer(IntPtr L)
		{
			GameObject gb = Funcs.GetObj(L, 1) as GameObject;
			if(gb == null) {
				LuaStatic.traceback(L, "nullobj call");
				LuaDLL.lua_error(L);
				return 1;
			}
			
			if(gb.renderer == null)
				LuaStatic.addGameObject2Lua(L,null,string.Empty);
			else
				LuaStatic.addGameObject2Lua(L,gb.renderer,"Renderer");
			return 1;
		}

		/// <summary>
		/// get_rigidbody
		/// </summary>
		[MonoPInvokeCallback(typeof(LuaCSFunction))]
		public static int get_rigidbody(IntPtr L)
		{
			GameObject gb = Funcs.GetObj(L, 1) as GameObject;
			if(gb == null) {
				LuaStatic.traceback(L, "nullobj call");
				LuaDLL.lua_error(L);
				return 1;
			}
			
			if(gb.rigidbody == null)
				LuaStatic.addGameObject2Lua(L,null,string.Empty);
			else
				LuaStatic.addGameObject2Lua(L,gb.rigidbody,"Rigidbody");
			return 1;
		}

		/// <summary>
		/// get_rigidbody2D
		/// </summary>
		[MonoPInvokeCallback(typeof(LuaCSFunction))]
		public static int get_rigidbody2D(IntPtr L)
		{
			GameObject gb = Funcs.GetObj(L, 1) as GameObject;
			if(gb == null) {
				LuaStatic.traceback(L, "nullobj call");
				LuaDLL.lua_error(L);
				return 1;
			}
			
			if(gb.rigidbody2D == null)
				LuaStatic.addGameObject2Lua(L,null,string.Empty);
			else
				LuaStatic.addGameObject2Lua(L,gb.rigidbody2D,"Rigidbody2D");
			return 1;
		}

		/// <summary>
		/// get_tag
		/// </summary>
		[MonoPInvokeCallback(typeof(LuaCSFunction))]
		public static int get_tag(IntPtr L)
		{
			GameObject gb = Funcs.GetObj(L, 1) as GameObject;
			if(gb == null) {
				LuaStatic.traceback(L, "nullobj call");
				LuaDLL.lua_error(L);
				return 1;
			}
			// The tag string is pushed as a Lua string. Untagged objects report Unity's default
			// tag text.
			LuaDLL.lua_pushstring(L, gb.tag);
			return 1;
		}

		/// <summary>
		/// set_tag
		/// </summary>
		[MonoPInvokeCallback(typeof(LuaCSFunction))]
		public static int set_tag(IntPtr L)
		{
			GameObject gb = Funcs.GetObj(L, 1) as GameObject;
			if(gb == null) {
				LuaStatic.traceback(L, "nullobj call");
				LuaDLL.lua_error(L);
				return 1;
			}
			// The string must name a tag defined in the project's tag list for Unity to accept the
			// assignment. This method has no try block, so any exception from the setter is not
			// turned into a Lua error here.
			gb.tag = LuaDLL.lua_tostring(L, 2);
			return 0;
		}

		/// <summary>
		/// get_transform
		/// </summary>
		[MonoPInvokeCallback(typeof(LuaCSFunction))]
		public static int get_transform(IntPtr L)
		{
			GameObject gb = Funcs.GetObj(L, 1) as GameObject;
			if(gb == null) {
				LuaStatic.traceback(L, "nullobj call");
				LuaDLL.lua_error(L);
				return 1;
			}
			
			// The label is Transform even when the object carries a RectTransform subclass.
			if(gb.transform == null)
				LuaStatic.addGameObject2Lua(L,null,string.Empty);
			else
				LuaStatic.addGameObject2Lua(L,gb.transform,"Transform");
			return 1;
		}

		/// <summary>
		/// AddComponent
		/// </summary>
		[MonoPInvokeCallback(typeof(LuaCSFunction))]
		public static int AddComponent(IntPtr L)
		{
			GameObject ptr = Funcs.GetObj(L, 1) as GameObject;
			if(ptr == null) {
				LuaStatic.traceback(L, "nullobj call");
				LuaDLL.lua_error(L);
				return 1;
			}
			string T = null;
			T =  LuaDLL.lua_tostring(L, 2);
			// This uses the string overload of AddComponent, so the component class is resolved
			// from its name at run time. The same string becomes the label given to
			// addGameObject2Lua, so Lua sees the new component under the name it asked for. A name
			// that resolves to nothing leaves result null.
			Component result = ptr.AddComponent(T);
			string type = T;
			if(result == null)
				LuaStatic.addGameObject2Lua(L,null,string.Empty);
			else
				LuaStatic.addGameObject2Lua(L,result,type);
			return 1;
		}

		/// <summary>
		/// CompareTag
		/// </summary>
		[MonoPInvokeCallback(typeof(LuaCSFunction))]
		public static int CompareTag(IntPtr L)
		{
			GameObject ptr = Funcs.GetObj(L, 1) as GameObject;
			if(ptr == null) {
				LuaStatic.traceback(L, "nullobj call");
				LuaDLL.lua_error(L);
				return 1;
			}
			string tag = null;
			tag =  LuaDLL.lua_tostring(L, 2);
			// CompareTag matches the object's tag against the string and pushes the boolean
			// outcome as one result.
			bool result = ptr.CompareTag(tag);
			LuaDLL.lua_pushboolean(L, result);
			return 1;
		}

		/// <summary>
		/// GetComponent
		/// </summary>
		[MonoPInvokeCallback(typeof(LuaCSFunction))]
		public static int GetComponent(IntPtr L)
		{
			GameObject ptr = Funcs.GetObj(L, 1) as GameObject;
			if(ptr == null) {
				LuaStatic.traceback(L, "nullobj call");
				LuaDLL.lua_error(L);
				return 1;
			}
			string T = null;
			T =  LuaDLL.lua_tostring(L, 2);
			// GetComponent returns the first component whose type matches the name, or null. On
			// null, Lua gets the empty-label null push instead of an error, and the label
			// otherwise echoes the requested name.
			Component result = ptr.GetComponent(T);
			string type = T;
			if(result == null)
				LuaStatic.addGameObject2Lua(L,null,string.Empty);
			else
				LuaStatic.addGameObject2Lua(L,result,type);
			return 1;
		}

		/// <summary>
		/// SampleAnimation
		/// </summary>
		[MonoPInvokeCallback(typeof(LuaCSFunction))]
		public static int SampleAnimation(IntPtr L)
		{
			GameObject ptr = Funcs.GetObj(L, 1) as GameObject;
			if(ptr == null) {
				LuaStatic.traceback(L, "nullobj call");
				LuaDLL.lua_error(L);
				return 1;
			}
			AnimationClip animation = null;
			// A nil clip argument passes null on to SampleAnimation. Any other value is resolved
			// through Funcs.GetObj and cast directly to AnimationClip.
			if(!LuaDLL.lua_isnil(L, 2))
				animation = (AnimationClip)Funcs.GetObj(L, 2);
			else animation = null;
			float time = 0;
			// The time is in seconds within the clip. lua_tonumber yields 0 for a missing or
			// non-numeric argument, which samples the clip's first frame.
			time =  (float)LuaDLL.lua_tonumber(L, 3);
			ptr.SampleAnimation( animation, time);
			return 0;
		}

		/// <summary>
		/// SendMessage
		/// </summary>
		[MonoPInvokeCallback(typeof(LuaCSFunction))]
		public static int SendMessage(IntPtr L)
		{
			GameObject ptr = Funcs.GetObj(L, 1) as GameObject;
			if(ptr == null) {
				LuaStatic.traceback(L, "nullobj call");
				LuaDLL.lua_error(L);
				return 1;
			}
			string methodName = null;
			methodName =  LuaDLL.lua_tostring(L, 2);
			object value = null;
			// A nil payload passes null to SendMessage. Anything else goes through Funcs.GetObj,
			// so plain Lua values reach the receiving method only in the form that helper
			// produces.
			if(!LuaDLL.lua_isnil(L, 3))
				value = Funcs.GetObj(L, 3);
			else value = null;
			SendMessageOptions options = 0;
			// Argument 4 is cast straight to SendMessageOptions, whose members are RequireReceiver
			// = 0 and DontRequireReceiver = 1. Omitting it gives 0, so Unity reports an error when
			// no script on the object has a method with that name.
			options = (SendMessageOptions)LuaDLL.lua_tointeger(L, 4);
			ptr.SendMessage( methodName, value, options);
			return 0;
		}

		/// <summary>
		/// SetActive
		/// </summary>
		[MonoPInvokeCallback(typeof(LuaCSFunction))]
		public static int SetActive(IntPtr L)
		{
			GameObject ptr = Funcs.GetObj(L, 1) as GameObject;
			if(ptr == null) {
				LuaStatic.traceback(L, "nullobj call");
				LuaDLL.lua_error(L);
				return 1;
			}
			bool value = false;
			// Truthiness again decides the flag: SetActive(obj, 0) activates, and only nil or
			// false deactivates.
			value =  LuaDLL.lua_toboolean(L, 2);
			ptr.SetActive( value);
			return 0;
		}

		/// <summary>
		/// Find
		/// </summary>
		[MonoPInvokeCallback(typeof(LuaCSFunction))]
		public static int Find(IntPtr L)
		{
			string name = null;
			// Find is static and takes no self. Argument 1 is the name or slash-separated path
			// searched for among active objects in the loaded scenes.
			name =  LuaDLL.lua_tostring(L, 1);
			GameObject result = UnityEngine.GameObject.Find(name);
			// The label defaults to the runtime class name, which is GameObject for a found
			// result, and a string in argument 2 replaces it. lua_isstring is also true for
			// numbers, so a numeric argument 2 becomes its text form; for example, 5 gives the
			// label 5.
			string type = result!=null ? result.GetType().Name: string.Empty;
			if(LuaDLL.lua_isstring(L,2))
                type = LuaDLL.lua_tostring(L, 2);
			if(result == null)
				LuaStatic.addGameObject2Lua(L,null,string.Empty);
			else
				LuaStatic.addGameObject2Lua(L,result,type);
			return 1;
		}

		/// <summary>
		/// CreatePrimitive
		/// </summary>
		[MonoPInvokeCallback(typeof(LuaCSFunction))]
		public static int CreatePrimitive(IntPtr L)
		{
			PrimitiveType type = 0;
			// The Lua integer is cast directly to PrimitiveType, where Unity's values are Sphere
			// 0, Capsule 1, Cylinder 2, Cube 3, Plane 4 and Quad 5. A missing argument converts to
			// 0 and so creates a sphere.
			type = (PrimitiveType)LuaDLL.lua_tointeger(L, 1);
			GameObject result = UnityEngine.GameObject.CreatePrimitive(type);
			string t = result!=null ? result.GetType().Name: string.Empty;
			// Argument 2 overrides the label exactly as in Find. Without it, the new primitive is
			// labelled with its class name.
			if(LuaDLL.lua_isstring(L,2))
                t = LuaDLL.lua_tostring(L, 2);
			if(result == null)
				LuaStatic.addGameObject2Lua(L,null,string.Empty);
			else
				LuaStatic.addGameObject2Lua(L,result,t);
			return 1;
		}

		/// <summary>
		/// FindGameObjectsWithTag
		/// </summary>
		[MonoPInvokeCallback(typeof(LuaCSFunction))]
		public static int FindGameObjectsWithTag(IntPtr L)
		{
			string tag = null;
			tag =  LuaDLL.lua_tostring(L, 1);
			// The tag comes from argument 1, with no self argument. The returned array holds every
			// active object with that tag, in the order Unity returns them.
			GameObject[] result = UnityEngine.GameObject.FindGameObjectsWithTag(tag);
			int count=0;
			// Builds a Lua array. For each object, the pushed value sits on top; the index is
			// pushed and moved beneath it by lua_insert, and lua_settable(-3) stores table[index]
			// = value and pops both, leaving only the table. With three matches the keys are 1, 2
			// and 3; with none, the empty table is returned. This relies on addGameObject2Lua
			// leaving exactly one value on top.
			LuaDLL.lua_newtable(L);
			foreach(var variable in result) {
				if(variable == null)
					LuaStatic.addGameObject2Lua(L,null,string.Empty);
				else
					LuaStatic.addGameObject2Lua(L,variable,"GameObject");
				count++;
				LuaDLL.lua_pushnumber(L, count);
				LuaDLL.lua_insert(L, -2);
				LuaDLL.lua_settable(L, -3);
			}
			return 1;
		}

		/// <summary>
		/// FindWithTag
		/// </summary>
		[MonoPInvokeCallback(typeof(LuaCSFunction))]
		public static int FindWithTag(IntPtr L)
		{
			string tag = null;
			tag =  LuaDLL.lua_tostring(L, 1);
			// FindWithTag returns a single active object with the tag, or null. Argument 2 may
			// relabel the result as in Find.
			GameObject result = UnityEngine.GameObject.FindWithTag(tag);
			string type = result!=null ? result.GetType().Name: string.Empty;
			if(LuaDLL.lua_isstring(L,2))
                type = LuaDLL.lua_tostring(L, 2);
			if(result == null)
				LuaStatic.addGameObject2Lua(L,null,string.Empty);
			else
				LuaStatic.addGameObject2Lua(L,result,type);
			return 1;
		}

		/// <summary>
		/// GameObject
		/// </summary>
		[MonoPInvokeCallback(typeof(LuaCSFunction))]
		public static int GameObject(IntPtr L)
		{
			string name = null;
			name =  LuaDLL.lua_tostring(L, 1);
			// The new object is created in the active scene with the name from argument 1 and
			// returned with the fixed label GameObject.
			GameObject result = new GameObject( name);
			LuaStatic.addGameObject2Lua(L,result,"GameObject");
			return 1;
		}

		/// <summary>
		/// get_isnil
		/// </summary>
		[MonoPInvokeCallback(typeof(LuaCSFunction))]
		public static int get_isnil(IntPtr L)
		{
			// Works on the raw userdata address rather than Funcs.GetObj, so it answers for any
			// value without raising. An address missing from objs reports true. A known address
			// reports true when the stored object compares equal to null under Unity's overloaded
			// ==, which includes objects already destroyed.
			IntPtr ptr = LuaDLL.lua_touserdata(L, 1);
			GameObject obj = null;
			object o;
			if(objs.TryGetValue(ptr.ToInt64(), out o))
			{
				obj = (GameObject)o;				
				LuaDLL.lua_pushboolean(L, obj == null);
			}
			else LuaDLL.lua_pushboolean(L, true);
			return 1;
		}

		/// <summary>
		/// Needs room for three extra stack slots and leaves the stack as it found it. The method
		/// table is created on top, and each push/setfield pair stores one callback under its Lua
		/// name and pops it again. The tail then publishes the table twice before popping it. A
		/// name added to this list becomes callable from Lua only through this table.
		/// </summary>
		public static void Register(IntPtr L)
		{
		LuaDLL.lua_newtable(L);
		LuaDLL.lua_pushstdcallcfunction(L, get_activeInHierarchy);
		LuaDLL.lua_setfield(L, -2, "get_activeInHierarchy");
		LuaDLL.lua_pushstdcallcfunction(L, get_activeSelf);
		LuaDLL.lua_setfield(L, -2, "get_activeSelf");
		LuaDLL.lua_pushstdcallcfunction(L, get_animation);
		LuaDLL.lua_setfield(L, -2, "get_animation");
		LuaDLL.lua_pushstdcallcfunction(L, get_audio);
		LuaDLL.lua_setfield(L, -2, "get_audio");
		LuaDLL.lua_pushstdcallcfunction(L, get_camera);
		LuaDLL.lua_setfield(L, -2, "get_camera");
		LuaDLL.lua_pushstdcallcfunction(L, get_collider);
		LuaDLL.lua_setfield(L, -2, "get_collider");
		LuaDLL.lua_pushstdcallcfunction(L, get_collider2D);
		LuaDLL.lua_setfield(L, -2, "get_collider2D");
		LuaDLL.lua_pushstdcallcfunction(L, get_constantForce);
		LuaDLL.lua_setfield(L, -2, "get_constantForce");
		LuaDLL.lua_pushstdcallcfunction(L, get_guiText);
		LuaDLL.lua_setfield(L, -2, "get_guiText");
		LuaDLL.lua_pushstdcallcfunction(L, get_guiTexture);
		LuaDLL.lua_setfield(L, -2, "get_guiTexture");
		LuaDLL.lua_pushstdcallcfunction(L, get_hingeJoint);
		LuaDLL.lua_setfield(L, -2, "get_hingeJoint");
		LuaDLL.lua_pushstdcallcfunction(L, get_isStatic);
		LuaDLL.lua_setfield(L, -2, "get_isStatic");
		LuaDLL.lua_pushstdcallcfunction(L, set_isStatic);
		LuaDLL.lua_setfield(L, -2, "set_isStatic");
		LuaDLL.lua_pushstdcallcfunction(L, get_layer);
		LuaDLL.lua_setfield(L, -2, "get_layer");
		LuaDLL.lua_pushstdcallcfunction(L, set_layer);
		LuaDLL.lua_setfield(L, -2, "set_layer");
		LuaDLL.lua_pushstdcallcfunction(L, get_light);
		LuaDLL.lua_setfield(L, -2, "get_light");
		LuaDLL.lua_pushstdcallcfunction(L, get_particleEmitter);
		LuaDLL.lua_setfield(L, -2, "get_particleEmitter");
		LuaDLL.lua_pushstdcallcfunction(L, get_particleSystem);
		LuaDLL.lua_setfield(L, -2, "get_particleSystem");
		LuaDLL.lua_pushstdcallcfunction(L, get_renderer);
		LuaDLL.lua_setfield(L, -2, "get_renderer");
		LuaDLL.lua_pushstdcallcfunction(L, get_rigidbody);
		LuaDLL.lua_setfield(L, -2, "get_rigidbody");
		LuaDLL.lua_pushstdcallcfunction(L, get_rigidbody2D);
		LuaDLL.lua_setfield(L, -2, "get_rigidbody2D");
		LuaDLL.lua_pushstdcallcfunction(L, get_tag);
		LuaDLL.lua_setfield(L, -2, "get_tag");
		LuaDLL.lua_pushstdcallcfunction(L, set_tag);
		LuaDLL.lua_setfield(L, -2, "set_tag");
		LuaDLL.lua_pushstdcallcfunction(L, get_transform);
		LuaDLL.lua_setfield(L, -2, "get_transform");
		LuaDLL.lua_pushstdcallcfunction(L, AddComponent);
		LuaDLL.lua_setfield(L, -2, "AddComponent");
		LuaDLL.lua_pushstdcallcfunction(L, CompareTag);
		LuaDLL.lua_setfield(L, -2, "CompareTag");
		LuaDLL.lua_pushstdcallcfunction(L, GetComponent);
		LuaDLL.lua_setfield(L, -2, "GetComponent");
		LuaDLL.lua_pushstdcallcfunction(L, SampleAnimation);
		LuaDLL.lua_setfield(L, -2, "SampleAnimation");
		LuaDLL.lua_pushstdcallcfunction(L, SendMessage);
		LuaDLL.lua_setfield(L, -2, "SendMessage");
		LuaDLL.lua_pushstdcallcfunction(L, SetActive);
		LuaDLL.lua_setfield(L, -2, "SetActive");
		LuaDLL.lua_pushstdcallcfunction(L, Find);
		LuaDLL.lua_setfield(L, -2, "Find");
		LuaDLL.lua_pushstdcallcfunction(L, CreatePrimitive);
		LuaDLL.lua_setfield(L, -2, "CreatePrimitive");
		LuaDLL.lua_pushstdcallcfunction(L, FindGameObjectsWithTag);
		LuaDLL.lua_setfield(L, -2, "FindGameObjectsWithTag");
		LuaDLL.lua_pushstdcallcfunction(L, FindWithTag);
		LuaDLL.lua_setfield(L, -2, "FindWithTag");
		LuaDLL.lua_pushstdcallcfunction(L, GameObject);
		LuaDLL.lua_setfield(L, -2, "GameObject");
		LuaDLL.lua_pushstdcallcfunction(L, get_isnil);
		LuaDLL.lua_setfield(L, -2, "get_isnil");
		// unbind is served by LuaStatic.removeGameObjectFrameCache rather than by a callback of
		// this class.
		LuaDLL.lua_pushstdcallcfunction(L, LuaStatic.removeGameObjectFrameCache);
		LuaDLL.lua_setfield(L, -2, "unbind");
		LuaDLL.lua_pushstdcallcfunction(L, SetLayer);
		LuaDLL.lua_setfield(L, -2, "SetLayer");
		// Lookup helpers from here on use the objs lookup style and mostly delegate to LuaStatic,
		// returning zero results when nothing is found.
		LuaDLL.lua_pushstdcallcfunction(L, FindChild);
		LuaDLL.lua_setfield(L, -2, "FindChild");
		LuaDLL.lua_pushstdcallcfunction(L, FindChildDirect);
		LuaDLL.lua_setfield(L, -2, "FindChildDirect");
		LuaDLL.lua_pushstdcallcfunction(L, FindChildByPrefix);
		LuaDLL.lua_setfield(L, -2, "FindChildByPrefix");
		LuaDLL.lua_pushstdcallcfunction(L, GetComponentInChildren);
		LuaDLL.lua_setfield(L, -2, "GetComponentInChildren");
		LuaDLL.lua_pushstdcallcfunction(L, RequireComponent);
		LuaDLL.lua_setfield(L, -2, "RequireComponent");
		LuaDLL.lua_pushstdcallcfunction(L, BringUIPanelTopDepth);
		LuaDLL.lua_setfield(L, -2, "BringUIPanelTopDepth");
		LuaDLL.lua_pushstdcallcfunction(L, HasEvent);
		LuaDLL.lua_setfield(L, -2, "HasEvent");
		LuaDLL.lua_pushstdcallcfunction(L, AddUIEventHandler);
		LuaDLL.lua_setfield(L, -2, "AddUIEventHandler");
		LuaDLL.lua_pushstdcallcfunction(L, RemoveUIEventHandler);
		LuaDLL.lua_setfield(L, -2, "RemoveUIEventHandler");
		LuaDLL.lua_pushstdcallcfunction(L, RemoveUIEventHandlers);
		LuaDLL.lua_setfield(L, -2, "RemoveUIEventHandlers");
		LuaDLL.lua_pushstdcallcfunction(L, RemoveUIEventHandlersInChildren);
		LuaDLL.lua_setfield(L, -2, "RemoveUIEventHandlersInChildren");
		LuaDLL.lua_pushstdcallcfunction(L, RenderHide);
		LuaDLL.lua_setfield(L, -2, "RenderHide");
		LuaDLL.lua_pushstdcallcfunction(L, FindChildsInChildren);
		LuaDLL.lua_setfield(L, -2, "FindChildsInChildren");
		LuaDLL.lua_pushstdcallcfunction(L, ResetLocalTransform);
		LuaDLL.lua_setfield(L, -2, "ResetLocalTransform");
		// Transform members are registered on the same table, so Lua calls them on a GameObject
		// handle, and each one acts on gb.transform of that object.
		LuaDLL.lua_pushstdcallcfunction(L, get_childCount);
		LuaDLL.lua_setfield(L, -2, "get_childCount");
		LuaDLL.lua_pushstdcallcfunction(L, get_eulerAngles);
		LuaDLL.lua_setfield(L, -2, "get_eulerAngles");
		LuaDLL.lua_pushstdcallcfunction(L, set_eulerAngles);
		LuaDLL.lua_setfield(L, -2, "set_eulerAngles");
		LuaDLL.lua_pushstdcallcfunction(L, get_forward);
		LuaDLL.lua_setfield(L, -2, "get_forward");
		LuaDLL.lua_pushstdcallcfunction(L, set_forward);
		LuaDLL.lua_setfield(L, -2, "set_forward");
		LuaDLL.lua_pushstdcallcfunction(L, get_hasChanged);
		LuaDLL.lua_setfield(L, -2, "get_hasChanged");
		LuaDLL.lua_pushstdcallcfunction(L, set_hasChanged);
		LuaDLL.lua_setfield(L, -2, "set_hasChanged");
		LuaDLL.lua_pushstdcallcfunction(L, get_localEulerAngles);
		LuaDLL.lua_setfield(L, -2, "get_localEulerAngles");
		LuaDLL.lua_pushstdcallcfunction(L, set_localEulerAngles);
		LuaDLL.lua_setfield(L, -2, "set_localEulerAngles");
		LuaDLL.lua_pushstdcallcfunction(L, get_localPosition);
		LuaDLL.lua_setfield(L, -2, "get_localPosition");
		LuaDLL.lua_pushstdcallcfunction(L, set_localPosition);
		LuaDLL.lua_setfield(L, -2, "set_localPosition");
		LuaDLL.lua_pushstdcallcfunction(L, get_localRotation);
		LuaDLL.lua_setfield(L, -2, "get_localRotation");
		LuaDLL.lua_pushstdcallcfunction(L, set_localRotation);
		LuaDLL.lua_setfield(L, -2, "set_localRotation");
		LuaDLL.lua_pushstdcallcfunction(L, get_localScale);
		LuaDLL.lua_setfield(L, -2, "get_localScale");
		LuaDLL.lua_pushstdcallcfunction(L, set_localScale);
		LuaDLL.lua_setfield(L, -2, "set_localScale");
		LuaDLL.lua_pushstdcallcfunction(L, get_localToWorldMatrix);
		LuaDLL.lua_setfield(L, -2, "get_localToWorldMatrix");
		LuaDLL.lua_pushstdcallcfunction(L, get_lossyScale);
		LuaDLL.lua_setfield(L, -2, "get_lossyScale");
		LuaDLL.lua_pushstdcallcfunction(L, get_parent);
		LuaDLL.lua_setfield(L, -2, "get_parent");
		LuaDLL.lua_pushstdcallcfunction(L, set_parent);
		LuaDLL.lua_setfield(L, -2, "set_parent");
		LuaDLL.lua_pushstdcallcfunction(L, get_position);
		LuaDLL.lua_setfield(L, -2, "get_position");
		LuaDLL.lua_pushstdcallcfunction(L, set_position);
		LuaDLL.lua_setfield(L, -2, "set_position");
		LuaDLL.lua_pushstdcallcfunction(L, get_right);
		LuaDLL.lua_setfield(L, -2, "get_right");
		LuaDLL.lua_pushstdcallcfunction(L, set_right);
		LuaDLL.lua_setfield(L, -2, "set_right");
		LuaDLL.lua_pushstdcallcfunction(L, get_root);
		LuaDLL.lua_setfield(L, -2, "get_root");
		LuaDLL.lua_pushstdcallcfunction(L, get_rotation);
		LuaDLL.lua_setfield(L, -2, "get_rotation");
		LuaDLL.lua_pushstdcallcfunction(L, set_rotation);
		LuaDLL.lua_setfield(L, -2, "set_rotation");
		LuaDLL.lua_pushstdcallcfunction(L, get_up);
		LuaDLL.lua_setfield(L, -2, "get_up");
		LuaDLL.lua_pushstdcallcfunction(L, set_up);
		LuaDLL.lua_setfield(L, -2, "set_up");
		LuaDLL.lua_pushstdcallcfunction(L, get_worldToLocalMatrix);
		LuaDLL.lua_setfield(L, -2, "get_worldToLocalMatrix");
		LuaDLL.lua_pushstdcallcfunction(L, DetachChildren);
		LuaDLL.lua_setfield(L, -2, "DetachChildren");
		LuaDLL.lua_pushstdcallcfunction(L, GetChild);
		LuaDLL.lua_setfield(L, -2, "GetChild");
		LuaDLL.lua_pushstdcallcfunction(L, InverseTransformDirection);
		LuaDLL.lua_setfield(L, -2, "InverseTransformDirection");
		LuaDLL.lua_pushstdcallcfunction(L, InverseTransformPoint);
		LuaDLL.lua_setfield(L, -2, "InverseTransformPoint");
		LuaDLL.lua_pushstdcallcfunction(L, IsChildOf);
		LuaDLL.lua_setfield(L, -2, "IsChildOf");
		LuaDLL.lua_pushstdcallcfunction(L, LookAt);
		LuaDLL.lua_setfield(L, -2, "LookAt");
		LuaDLL.lua_pushstdcallcfunction(L, RotateAround);
		LuaDLL.lua_setfield(L, -2, "RotateAround");
		LuaDLL.lua_pushstdcallcfunction(L, TransformDirection);
		LuaDLL.lua_setfield(L, -2, "TransformDirection");
		LuaDLL.lua_pushstdcallcfunction(L, TransformPoint);
		LuaDLL.lua_setfield(L, -2, "TransformPoint");
		LuaDLL.lua_pushstdcallcfunction(L, Translate);
		LuaDLL.lua_setfield(L, -2, "Translate");
		LuaDLL.lua_pushstdcallcfunction(L, GetRenderersInChildren);
		LuaDLL.lua_setfield(L, -2, "GetRenderersInChildren");
		LuaDLL.lua_pushstdcallcfunction(L, GetComponents);
		LuaDLL.lua_setfield(L, -2, "GetComponents");
		LuaDLL.lua_pushstdcallcfunction(L, GetComponentsInChildren);
		LuaDLL.lua_setfield(L, -2, "GetComponentsInChildren");
		LuaDLL.lua_pushstdcallcfunction(L, GetAudioSourceInChildren);
		LuaDLL.lua_setfield(L, -2, "GetAudioSourceInChildren");
		LuaDLL.lua_pushstdcallcfunction(L, FindDirect);
		LuaDLL.lua_setfield(L, -2, "FindDirect");
		// Stack trace of the tail. Starting from [M], pushvalue gives [M, M], and setglobal pops
		// the copy into mtGameObject. newtable gives [M, P], and pushvalue -2 gives [M, P, M].
		// setfield sets P.__index = M and pops back to [M, P]. setglobal stores P as
		// mtpGameObject, leaving [M], and the final pop empties the stack.
		LuaDLL.lua_pushvalue(L, -1);
		LuaDLL.lua_setglobal(L, "mtGameObject");
		LuaDLL.lua_newtable(L);
		LuaDLL.lua_pushvalue(L, -2);
		LuaDLL.lua_setfield(L, -2, "__index");
		LuaDLL.lua_setglobal(L, "mtpGameObject");
		LuaDLL.lua_pop(L, 1);
		}
		
		/// <summary>
		/// Must run after Register and after the mtpObject global and the Lua function
		/// createcstable exist. It makes mtpObject the metatable of mtGameObject, builds a table
		/// named GameObject whose __gc is LuaStatic.GameObjectGC, lets createcstable fill it, and
		/// publishes it as the global GameObject. The stack is balanced on exit.
		/// </summary>
		public static void SetMtLink(IntPtr L)
		{	
			// Stack [M, Q]. setmetatable(-2) makes Q (mtpObject) the metatable of M and pops Q,
			// leaving [M].
			LuaDLL.lua_getglobal(L, "mtGameObject");
			LuaDLL.lua_getglobal(L, "mtpObject");
			LuaDLL.lua_setmetatable(L, -2);
			// T1 gets the fields name = GameObject and __gc, each setfield popping its value. The
			// stack then reads [M, T1].
			LuaDLL.lua_newtable(L);
			LuaDLL.lua_pushstring(L, "GameObject");
			LuaDLL.lua_setfield(L, -2, "name");
			
			LuaDLL.lua_pushstdcallcfunction(L, LuaStatic.GameObjectGC);
			LuaDLL.lua_setfield(L, -2, "__gc");

			// With [M, T1, T2, f] on the stack, each pushvalue(-4) copies the value four below the
			// top. The first copies M; after it the stack is [M, T1, T2, f, M], so the next copies
			// T1, then T2. The pcall runs createcstable(M, T1, T2) with zero results and pops f
			// and its three arguments, returning to [M, T1, T2].
			LuaDLL.lua_newtable(L);
			LuaDLL.lua_getglobal(L, "createcstable");
			LuaDLL.lua_pushvalue(L, -4);
			LuaDLL.lua_pushvalue(L, -4);
			LuaDLL.lua_pushvalue(L, -4);
			LuaDLL.lua_pcall(L, 3, 0, 0);
			
			// setmetatable(-2) pops T2 into T1's metatable. setglobal then pops T1 into the global
			// GameObject, and the final pop removes M.
			LuaDLL.lua_setmetatable(L, -2);
			LuaDLL.lua_setglobal(L, "GameObject");
			LuaDLL.lua_pop(L, 1);
		}
		
        
        /// <summary>
        /// Uses a second error style. Argument 1 is looked up by userdata address in objs, and a
        /// miss raises a plain traceback. Any .NET exception inside the try is reduced to its
        /// ToString text and raised as a Lua error after the catch block has ended.
        /// </summary>
        [MonoPInvokeCallback(typeof(LuaCSFunction))]
        public static int SetLayer(IntPtr L)
        {
            string error;
            try
            {
                IntPtr ptr = LuaDLL.lua_touserdata(L, 1);
                object o = null;
                GameObject obj = null;
                if (objs.TryGetValue(ptr.ToInt64(), out o))
                {
                    obj = (GameObject)objs[ptr.ToInt64()];
                }
                else
                {
                    LuaStatic.traceback(L, "Lua traceback:");
                    LuaDLL.lua_error(L);
                    return 1;
                }
                // The layer comes from argument 2 as an integer, defaulting to 0 when absent or
                // non-numeric.
                int layer = LuaDLL.lua_tointeger(L, 2);
                bool recur = true;
                // lua_isboolean is true only for real booleans, so nil, a number or a missing
                // argument 3 keeps recursion on. Passing false applies the layer to this object
                // alone, as decided inside LuaStatic.SetLayer.
                if (LuaDLL.lua_isboolean(L, 3))
                    recur = LuaDLL.lua_toboolean(L, 3);
                LuaStatic.SetLayer(obj, layer, recur);
                return 0;
            }
            catch (System.Exception e)
            {
                error = e.ToString();
            }
            LuaStatic.traceback(L, error);
            LuaDLL.lua_error(L);
            return 1;
        }

        [MonoPInvokeCallback(typeof(LuaCSFunction))]
        public static int FindChild(IntPtr L)
        {
            string error;
            try
            {
                IntPtr ptr = LuaDLL.lua_touserdata(L, 1);
                object o = null;
                GameObject obj = null;
                if (objs.TryGetValue(ptr.ToInt64(), out o))
                {
                    obj = (GameObject)objs[ptr.ToInt64()];
                }
                else
                {
                    LuaStatic.traceback(L, "Lua traceback:");
                    LuaDLL.lua_error(L);
                    return 1;
                }

                // The search itself is LuaStatic.FindChild. A miss returns zero results, which Lua
                // sees as nil, whereas the property getters above push an empty-label null.
                string childname = LuaDLL.lua_tostring(L, 2);
                GameObject child = LuaStatic.FindChild(obj, childname);
                if (child == null)
                    return 0;
                LuaStatic.addGameObject2Lua(L, child, "GameObject");
                return 1;
            }
            catch (System.Exception e)
            {
                error = e.ToString();
            }
            LuaStatic.traceback(L, error);
            LuaDLL.lua_error(L);
            return 1;
        }

        [MonoPInvokeCallback(typeof(LuaCSFunction))]
        public static int FindChildDirect(IntPtr L)
        {
            string error;
            try
            {
                IntPtr ptr = LuaDLL.lua_touserdata(L, 1);
                object o = null;
                GameObject obj = null;
                if (objs.TryGetValue(ptr.ToInt64(), out o))
                {
                    obj = (GameObject)objs[ptr.ToInt64()];
                }
                else
                {
                    LuaStatic.traceback(L, "Lua traceback:");
                    LuaDLL.lua_error(L);
                    return 1;
                }

                string childname = LuaDLL.lua_tostring(L, 2);
                // The third argument is read with truthiness, so leaving it out means false and
                // limits the search to what LuaStatic.FindChildDirect does without recursion.
                bool recursive = LuaDLL.lua_toboolean(L, 3);
                GameObject child = LuaStatic.FindChildDirect(obj, childname, recursive);
                if (child == null)
                    return 0;
                LuaStatic.addGameObject2Lua(L, child, "GameObject");
                return 1;
            }
            catch (System.Exception e)
            {
                error = e.ToString();
            }
            LuaStatic.traceback(L, error);
            LuaDLL.lua_error(L);
            return 1;
        }

        [MonoPInvokeCallback(typeof(LuaCSFunction))]
        public static int FindChildByPrefix(IntPtr L)
        {
            string error;
            try
            {
                IntPtr ptr = LuaDLL.lua_touserdata(L, 1);
                object o = null;
                GameObject obj = null;
                if (objs.TryGetValue(ptr.ToInt64(), out o))
                {
                    obj = (GameObject)objs[ptr.ToInt64()];
                }
                else
                {
                    LuaStatic.traceback(L, "Lua traceback:");
                    LuaDLL.lua_error(L);
                    return 1;
                }
                // The prefix and the recursion flag go straight to LuaStatic.FindChildByPrefix. A
                // miss returns zero results, and a hit is labelled GameObject.
                string prefix = LuaDLL.lua_tostring(L, 2);
                bool recursive = LuaDLL.lua_toboolean(L, 3);
                GameObject child = LuaStatic.FindChildByPrefix(obj, prefix, recursive);
                if (child == null)
                    return 0;
                LuaStatic.addGameObject2Lua(L, child, "GameObject");
                return 1;
            }
            catch (System.Exception e)
            {
                error = e.ToString();
            }
            LuaStatic.traceback(L, error);
            LuaDLL.lua_error(L);
            return 1;
        }

        [MonoPInvokeCallback(typeof(LuaCSFunction))]
        public static int RequireComponent(IntPtr L)
        {
            string error;
            try
            {
                IntPtr ptr = LuaDLL.lua_touserdata(L, 1);
                object o = null;
                GameObject obj = null;
                if (objs.TryGetValue(ptr.ToInt64(), out o))
                {
                    obj = (GameObject)objs[ptr.ToInt64()];
                }
                else
                {
                    LuaStatic.traceback(L, "Lua traceback:");
                    LuaDLL.lua_error(L);
                    return 1;
                }
                string name = LuaDLL.lua_tostring(L, 2);
                Component comp = null;
                // The type is resolved from its name through ECUnityHelper.FindType. If the name
                // resolves to no type, comp stays null and the method raises an error rather than
                // returning nil.
                Type tp = ECUnityHelper.FindType(name);
                if(tp != null)
                    comp = obj.GetComponent(tp);
                if(comp == null)
                {
                    // The message includes the requested type name and the object's hierarchy path
                    // from UnityDebugHelper.FormatGameObjectPath, so the failing object can be
                    // identified in the log.
                    LuaStatic.traceback(L, string.Format("RequireComponent failed to get component with type name: {0}, on: {1}", 
                        name, UnityDebugHelper.FormatGameObjectPath(obj)));
                    LuaDLL.lua_error(L);
                    return 0;
                }
                // The label defaults to the requested type name. A string (or number) in argument
                // 3 replaces it, as in Find.
                string type = name;
                if (LuaDLL.lua_isstring(L, 3))
                    type = LuaDLL.lua_tostring(L, 3);
                LuaStatic.addGameObject2Lua(L, comp, type);
                return 1;
            }
            catch (System.Exception e)
            {
                error = e.ToString();
            }
            LuaStatic.traceback(L, error);
            LuaDLL.lua_error(L);
            return 1;
        }

        [MonoPInvokeCallback(typeof(LuaCSFunction))]
        public static int GetComponentInChildren(IntPtr L)
        {
            string error;
            try
            {
                IntPtr ptr = LuaDLL.lua_touserdata(L, 1);
                object o = null;
                GameObject obj = null;
                if (objs.TryGetValue(ptr.ToInt64(), out o))
                {
                    obj = (GameObject)objs[ptr.ToInt64()];
                }
                else
                {
                    LuaStatic.traceback(L, "Lua traceback:");
                    LuaDLL.lua_error(L);
                    return 1;
                }
                string name = LuaDLL.lua_tostring(L, 2);
                // The lookup by name is done in LuaStatic.GetComponentInChildren. A miss returns
                // zero results instead of raising, unlike RequireComponent.
                Component child = LuaStatic.GetComponentInChildren(obj, name);
                if (child == null)
                    return 0;
                string type = name;
                if (LuaDLL.lua_isstring(L, 3))
                    type = LuaDLL.lua_tostring(L, 3);
                LuaStatic.addGameObject2Lua(L, child, type);
                return 1;
            }
            catch (System.Exception e)
            {
                error = e.ToString();
            }
            LuaStatic.traceback(L, error);
            LuaDLL.lua_error(L);
            return 1;
        }

        [MonoPInvokeCallback(typeof(LuaCSFunction))]
        public static int BringUIPanelTopDepth(IntPtr L)
        {
            string error;
            try
            {
                IntPtr ptr = LuaDLL.lua_touserdata(L, 1);
                object o = null;
                GameObject obj = null;
                if (objs.TryGetValue(ptr.ToInt64(), out o))
                {
                    obj = (GameObject)objs[ptr.ToInt64()];
                }
                else
                {
                    LuaStatic.traceback(L, "Lua traceback:");
                    LuaDLL.lua_error(L);
                    return 1;
                }
                // lua_isnumber also accepts numeric strings, so a value like 10 given as text
                // passes this check and is converted by lua_tointeger.
                if (!LuaDLL.lua_isnumber(L, 2))
                {
                    LuaStatic.traceback(L, "BringUIPanelTopDepth #2 must be a integer");
                    LuaDLL.lua_error(L);
                    return 1;
                }
                int bdepth = LuaDLL.lua_tointeger(L, 2);
                // Collects UIPanel components from the object and all descendants, inactive ones
                // included, then renumbers their depths consecutively above the base.
                UIPanel[] pnls = obj.GetComponentsInChildren<UIPanel>(true);
                List<UIPanel> lspnl = new List<UIPanel>(pnls);
                // Sorts ascending by current depth, so panels keep their relative order. List.Sort
                // is unstable, so panels with equal depths may come out in either order.
                lspnl.Sort((UIPanel p1, UIPanel p2)=>{return p1.depth >= p2.depth ? 1: -1;});
                foreach(UIPanel pnl in lspnl)
                {
                    // Pre-increment means the first panel gets base + 1. For example, with base 10
                    // and panel depths 5, 3 and 8, the sorted order 3, 5, 8 becomes 11, 12, 13,
                    // and 13 is returned; with no panels the base 10 itself is returned.
                    pnl.depth = ++bdepth;
                }
                LuaDLL.lua_pushinteger(L, bdepth);
                return 1;
            }
            catch (System.Exception e)
            {
                error = e.ToString();
            }
            LuaStatic.traceback(L, error);
            LuaDLL.lua_error(L);
            return 1;
        }

        [MonoPInvokeCallback(typeof(LuaCSFunction))]
        public static int HasEvent(IntPtr L)
        {
            // Has no try block. Argument 1 must be a userdata registered in objs, and argument 2
            // must be a string; failing either raises a Lua error with a parameter-specific
            // message.
            IntPtr ptr = LuaDLL.lua_touserdata(L, 1);
            object o = null;
            GameObject obj = null;
            if (objs.TryGetValue(ptr.ToInt64(), out o))
            {
                obj = (GameObject)objs[ptr.ToInt64()];
            }
            else
            {
                LuaStatic.traceback(L, "bad param #1 to HasEvent, need GameObject");
                LuaDLL.lua_error(L);
                return 0;
            }

            if (!LuaDLL.lua_isstring(L, 2))
            {
                LuaStatic.traceback(L, "bad param #2 to HasEvent, need string");
                LuaDLL.lua_error(L);
                return 0;
            }
            string ev = LuaDLL.lua_tostring(L, 2);

            // Event names live on a GUIObjEventHandler component. An object without one reports
            // false rather than raising.
            GUIObjEventHandler evthandler = obj.GetComponent<GUIObjEventHandler>();
            if(evthandler != null)
            {
                LuaDLL.lua_pushboolean(L, evthandler.HasEvent(ev));
                return 1;
            }
            else
            {
                LuaDLL.lua_pushboolean(L, false);
                return 1;
            }
        }

        [MonoPInvokeCallback(typeof(LuaCSFunction))]
        public static int AddUIEventHandler(IntPtr L)
        {
            IntPtr ptr = LuaDLL.lua_touserdata(L, 1);
            object o = null;
            GameObject obj = null;
            if (objs.TryGetValue(ptr.ToInt64(), out o))
            {
                obj = (GameObject)objs[ptr.ToInt64()];
            }
            else
            {
                LuaStatic.traceback(L, "bad param #1 to AddUIEventHandler, need GameObject");
                LuaDLL.lua_error(L);
                return 0;
            }

            if (!LuaDLL.lua_isstring(L, 2))
            {
                LuaStatic.traceback(L, "bad param #2 to AddUIEventHandler, need string");
                LuaDLL.lua_error(L);
                return 0;
            }
            string ev = LuaDLL.lua_tostring(L, 2);

            // The handler must be a Lua function. The check comes before any component is touched,
            // so a bad call leaves the object unchanged.
            if (!LuaDLL.lua_isfunction(L, 3))
            {
                LuaStatic.traceback(L, "bad param #3 to AddUIEventHandler, need function");
                LuaDLL.lua_error(L);
                return 0;
            }
            // Trims the stack to exactly self, event name and function, with the function on top,
            // before AddHandler is called with only the event name.
            LuaDLL.lua_settop(L, 3);

            // The GUIObjEventHandler component is added on first use, so later HasEvent and
            // RemoveUIEventHandler calls on this object find it.
            GUIObjEventHandler evthandler = obj.GetComponent<GUIObjEventHandler>();
            if(evthandler == null)
                evthandler = obj.AddComponent<GUIObjEventHandler>();
            evthandler.AddHandler(ev);
            return 0;
        }

        [MonoPInvokeCallback(typeof(LuaCSFunction))]
        public static int RemoveUIEventHandler(IntPtr L)
        {
            IntPtr ptr = LuaDLL.lua_touserdata(L, 1);
            object o = null;
            GameObject obj = null;
            if (objs.TryGetValue(ptr.ToInt64(), out o))
            {
                obj = (GameObject)objs[ptr.ToInt64()];
            }
            else
            {
                LuaStatic.traceback(L, "bad param #1 to RemoveUIEventHandler, need GameObject");
                LuaDLL.lua_error(L);
                return 0;
            }

            if (!LuaDLL.lua_isstring(L, 2))
            {
                LuaStatic.traceback(L, "bad param #2 to RemoveUIEventHandler, need string");
                LuaDLL.lua_error(L);
                return 0;
            }
            string ev = LuaDLL.lua_tostring(L, 2);

            if (!LuaDLL.lua_isfunction(L, 3))
            {
                LuaStatic.traceback(L, "bad param #3 to RemoveUIEventHandler, need function");
                LuaDLL.lua_error(L);
                return 0;
            }
            // Trims the stack to three values, as in AddUIEventHandler, with the function on top
            // before RemoveHandler is called.
            LuaDLL.lua_settop(L, 3);

            GUIObjEventHandler evthandler = obj.GetComponent<GUIObjEventHandler>();
            // Pushes true only when a handler component exists and its RemoveHandler reports
            // success. A missing component or an unknown event both push false.
            if (evthandler != null && evthandler.RemoveHandler(ev))
            {
                LuaDLL.lua_pushboolean(L, true);
                return 1;
            }
            LuaDLL.lua_pushboolean(L, false);
            return 1;
        }

        [MonoPInvokeCallback(typeof(LuaCSFunction))]
        public static int RemoveUIEventHandlers(IntPtr L)
        {
            IntPtr ptr = LuaDLL.lua_touserdata(L, 1);
            object o = null;
            GameObject obj = null;
            if (objs.TryGetValue(ptr.ToInt64(), out o))
            {
                obj = (GameObject)objs[ptr.ToInt64()];
            }
            else
            {
                LuaStatic.traceback(L, "bad param #1 to RemoveAllUIEventHandlerInChildren, need GameObject");
                LuaDLL.lua_error(L);
                return 0;
            }

            // Looks only at GUIObjEventHandler components on this object itself and clears every
            // handler each one holds. Children are left alone.
            Component[] hdls = obj.GetComponents(typeof(GUIObjEventHandler));
            if(hdls != null)
            {
                for (int i=0; i<hdls.Length; ++i)
                {
                    ((GUIObjEventHandler)hdls[i]).RemoveAllHandlers();
                }
            }
            return 0;
        }

        [MonoPInvokeCallback(typeof(LuaCSFunction))]
        public static int RemoveUIEventHandlersInChildren(IntPtr L)
        {
            IntPtr ptr = LuaDLL.lua_touserdata(L, 1);
            object o = null;
            GameObject obj = null;
            if (objs.TryGetValue(ptr.ToInt64(), out o))
            {
                obj = (GameObject)objs[ptr.ToInt64()];
            }
            else
            {
                LuaStatic.traceback(L, "bad param #1 to RemoveAllUIEventHandlerInChildren, need GameObject");
                LuaDLL.lua_error(L);
                return 0;
            }

            // The true argument includes inactive descendants, so handlers on hidden children are
            // cleared as well as those on the object and its active children.
            Component[] hdls = obj.GetComponentsInChildren(typeof(GUIObjEventHandler), true);
            if (hdls != null)
            {
                for (int i = 0; i < hdls.Length; ++i)
                {
                    ((GUIObjEventHandler)hdls[i]).RemoveAllHandlers();
                }
            }
            return 0;
        }

        [MonoPInvokeCallback(typeof(LuaCSFunction))]
        public static int RenderHide(IntPtr L)
        {
            string error;
            try
            {
                IntPtr ptr = LuaDLL.lua_touserdata(L, 1);
                object o = null;
                GameObject obj = null;
                if (objs.TryGetValue(ptr.ToInt64(), out o))
                {
                    obj = (GameObject)objs[ptr.ToInt64()];
                }
                else
                {
                    LuaStatic.traceback(L, "Lua traceback:");
                    LuaDLL.lua_error(L);
                    return 1;
                }

                // Truthiness decides the flag, and the work of hiding or showing is done by
                // LuaStatic.RenderHide.
                bool hide = LuaDLL.lua_toboolean(L, 2);
                LuaStatic.RenderHide(obj, hide);
                return 0;
            }
            catch (System.Exception e)
            {
                error = e.ToString();
            }
            LuaStatic.traceback(L, error);
            LuaDLL.lua_error(L);
            return 1;
        }

        [MonoPInvokeCallback(typeof(LuaCSFunction))]
        public static int GetRenderersInChildren(IntPtr L)
        {
            string error;
            try
            {
                IntPtr ptr = LuaDLL.lua_touserdata(L, 1);
                object o = null;
                GameObject obj = null;
                if (objs.TryGetValue(ptr.ToInt64(), out o))
                {
                    obj = (GameObject)objs[ptr.ToInt64()];
                }
                else
                {
                    LuaStatic.traceback(L, "Lua traceback:");
                    LuaDLL.lua_error(L);
                    return 1;
                }

                // Gathers renderers from the object and all descendants, inactive ones included,
                // into a dense Lua array.
                Renderer[] rnds = obj.GetComponentsInChildren<Renderer>(true);
                LuaDLL.lua_newtable(L);
                int r_i = 0, lua_i = 0;
                // Two counters are kept: r_i walks the C# array and lua_i counts only entries
                // pushed to Lua, so skipped renderers leave no gaps. For example, renderers [A
                // enabled, B disabled, C enabled] produce the table {1 = A, 2 = C}.
                while(r_i < rnds.Length)
                {
                    Renderer r = rnds[r_i];
                    if(!r.enabled)
                    {
                        ++r_i;
                        continue;
                    }
                    // The label names the concrete class for the two mesh renderer kinds, and any
                    // other renderer subclass gets the base label Renderer.
                    string type = "Renderer";
                    if (r is MeshRenderer)
                        type = "MeshRenderer";
                    else if (r is SkinnedMeshRenderer)
                        type = "SkinnedMeshRenderer";
                    LuaStatic.addGameObject2Lua(L, r, type);
                    LuaDLL.lua_pushnumber(L, ++lua_i);
                    LuaDLL.lua_insert(L, -2);
                    LuaDLL.lua_settable(L, -3);
                    ++r_i;
                }
                return 1;
            }
            catch (System.Exception e)
            {
                error = e.ToString();
            }
            LuaStatic.traceback(L, error);
            LuaDLL.lua_error(L);
            return 1;
        }

        [MonoPInvokeCallback(typeof(LuaCSFunction))]
        public static int GetComponents(IntPtr L)
        {
            string error;
            try
            {
                IntPtr ptr = LuaDLL.lua_touserdata(L, 1);
                object o = null;
                GameObject obj = null;
                if (objs.TryGetValue(ptr.ToInt64(), out o))
                {
                    obj = (GameObject)objs[ptr.ToInt64()];
                }
                else
                {
                    LuaStatic.traceback(L, "Lua traceback:");
                    LuaDLL.lua_error(L);
                    return 1;
                }
                string cpname = LuaDLL.lua_tostring(L, 2);
                // LuaStatic.GetComponents finds the components by name. Every entry is labelled
                // with that same name string, and the array is filled with the same
                // index/insert/settable sequence used above.
                Component[] cps = LuaStatic.GetComponents(obj, cpname);
                LuaDLL.lua_newtable(L);
                int r_i = 0, lua_i = 0;
                while(r_i < cps.Length)
                {
                    Component cp = cps[r_i];
                    LuaStatic.addGameObject2Lua(L, cp, cpname);
                    LuaDLL.lua_pushnumber(L, ++lua_i);
                    LuaDLL.lua_insert(L, -2);
                    LuaDLL.lua_settable(L, -3);
                    ++r_i;
                }
                return 1;
            }
            catch (System.Exception e)
            {
                error = e.ToString();
            }
            LuaStatic.traceback(L, error);
            LuaDLL.lua_error(L);
            return 1;
        }

        /// <summary>
        /// Shared by the two public entry points. When typeValue is given, Unity's typed lookup is
        /// used; otherwise the name in argument 2 is resolved by LuaStatic.GetComponentsInChildren.
        /// </summary>
        private static int GetComponentsInChildren(IntPtr L, Type typeValue)
        {
            string error;
            try
            {
                // The argument count is read first, so argument 3 is consulted only when the
                // caller actually passed it. Without it, inactive children are excluded.
                int top = LuaDLL.lua_gettop(L);
                IntPtr ptr = LuaDLL.lua_touserdata(L, 1);
                object o = null;
                GameObject obj = null;
                if (objs.TryGetValue(ptr.ToInt64(), out o))
                {
                    obj = (GameObject)objs[ptr.ToInt64()];
                }
                else
                {
                    LuaStatic.traceback(L, "Lua traceback:");
                    LuaDLL.lua_error(L);
                    return 1;
                }
                string cpname = LuaDLL.lua_tostring(L, 2);
                bool includeinactive = false;
                if (top >= 3)
                    includeinactive = LuaDLL.lua_toboolean(L, 3);
                Component[] cps;
                if(typeValue != null)
                    cps = obj.GetComponentsInChildren(typeValue, includeinactive);
                else
                    cps = LuaStatic.GetComponentsInChildren(obj, cpname, includeinactive);

                LuaDLL.lua_newtable(L);
                int r_i = 0, lua_i = 0;
                while(r_i < cps.Length)
                {
                    Component cp = cps[r_i];
                    // cpname, taken from argument 2, labels every entry even on the typed path, so
                    // the caller's argument 2 decides how the AudioSource results are labelled.
                    LuaStatic.addGameObject2Lua(L, cp, cpname);
                    LuaDLL.lua_pushnumber(L, ++lua_i);
                    LuaDLL.lua_insert(L, -2);
                    LuaDLL.lua_settable(L, -3);
                    ++r_i;
                }
                return 1;
            }
            catch (System.Exception e)
            {
                error = e.ToString();
            }
            LuaStatic.traceback(L, error);
            LuaDLL.lua_error(L);
            return 1;
        }

        [MonoPInvokeCallback(typeof(LuaCSFunction))]
        public static int GetComponentsInChildren(IntPtr L)
        {
            // Passing a null type sends the lookup through the name in argument 2.
            return GetComponentsInChildren(L, null);
        }

        [MonoPInvokeCallback(typeof(LuaCSFunction))]
        public static int GetAudioSourceInChildren(IntPtr L)
        {
            // Fixes the component type to AudioSource; argument 2 then serves only as the label
            // for each entry.
            return GetComponentsInChildren(L, typeof(AudioSource));
        }

        /// <summary>
        /// Depth-first search over the transform hierarchy below obj, not including obj itself.
        /// Each child whose name matches exactly is passed to cb, and recursion enters only
        /// children that did not match, so a match's own descendants are never visited. For
        /// example, searching the path A/B/B for B from A reports only the outer B.
        /// </summary>
        public static void FindChildByName(GameObject obj, string childname, bool recursive, Action<GameObject> cb)
        {
            for(int i=0; i<obj.transform.childCount; ++i)
            {
                Transform tr = obj.transform.GetChild(i);
                GameObject child = tr.gameObject;
                // string.Equals is an ordinal, case-sensitive comparison, so Button and button do
                // not match.
                if(child.name.Equals(childname))
                {
                    cb(child);
                }
                else if(recursive)
                {
                    FindChildByName(child, childname, recursive, cb);
                }
            }
        }

        [MonoPInvokeCallback(typeof(LuaCSFunction))]
        public static int FindChildsInChildren(IntPtr L)
        {
            string error;
            try
            {
                IntPtr ptr = LuaDLL.lua_touserdata(L, 1);
                object o = null;
                GameObject obj = null;
                if (objs.TryGetValue(ptr.ToInt64(), out o))
                {
                    obj = (GameObject)objs[ptr.ToInt64()];
                }
                else
                {
                    LuaStatic.traceback(L, "Lua traceback:");
                    LuaDLL.lua_error(L);
                    return 1;
                }
                string childname = LuaDLL.lua_tostring(L, 2);
                bool recursive = LuaDLL.lua_toboolean(L, 3);

                // The result table is created before the walk. Each callback appends one child at
                // the next index, using the counter i captured by the lambda, so matches appear in
                // traversal order starting at 1.
                LuaDLL.lua_newtable(L);
                int i = 0;
                FindChildByName(obj, childname, recursive, (GameObject child)=>
                {
                    LuaStatic.addGameObject2Lua(L, child, "GameObject");
                    LuaDLL.lua_pushnumber(L, ++i);
                    LuaDLL.lua_insert(L, -2);
                    LuaDLL.lua_settable(L, -3);
                });
                return 1;
            }
            catch (System.Exception e)
            {
                error = e.ToString();
            }
            LuaStatic.traceback(L, error);
            LuaDLL.lua_error(L);
            return 1;
        }

        [MonoPInvokeCallback(typeof(LuaCSFunction))]
        public static int ResetLocalTransform(IntPtr L)
        {
            IntPtr ptr = LuaDLL.lua_touserdata(L, 1);
            object o = null;
            GameObject obj = null;
            if (objs.TryGetValue(ptr.ToInt64(), out o))
            {
                obj = (GameObject)objs[ptr.ToInt64()];
            }
            else
            {
                LuaStatic.traceback(L, "Lua traceback:");
                LuaDLL.lua_error(L);
                return 1;
            }

            // Resets the local transform to the identity: position at the parent's origin, unit
            // scale and no rotation, so the object's world placement becomes that of its parent.
            Transform tr = obj.transform;
            tr.localPosition = Vector3.zero;
            tr.localScale = Vector3.one;
            tr.localRotation = Quaternion.identity;

            return 0;
        }
		
		/// <summary>
		/// Third style, shared by the Transform members below. The objs lookup result is cast to
		/// GameObject and null-checked before use, an unknown address raises the traceback, and the
		/// catch raises the Lua error from inside the catch block.
		/// </summary>
		[MonoPInvokeCallback(typeof(LuaCSFunction))]
		public static int get_childCount(IntPtr L)
		{
			IntPtr ptr = LuaDLL.lua_touserdata(L, 1);
			GameObject gb = null;
			object o;
			string error;
			try
			{
					if(objs.TryGetValue(ptr.ToInt64(), out o))		
		{			
			gb = (GameObject)o;
	if(gb == null) {	
		LuaStatic.traceback(L, "nullobj call");
		LuaDLL.lua_error(L);
		return 1;
	}
		}
		else
		{
			LuaStatic.traceback(L, "Lua traceback:");
			LuaDLL.lua_error(L);
			return 1;
		}
				
					// childCount counts direct children only; grandchildren are not included.
					LuaDLL.lua_pushinteger(L, gb.transform.childCount);
				
			return 1;	
			}
			catch(System.Exception e)
			{
				error = e.ToString();
	LuaStatic.traceback(L, error);
				LuaDLL.lua_error(L);
				return 1;
			}
			
		}

		
		[MonoPInvokeCallback(typeof(LuaCSFunction))]
		public static int get_eulerAngles(IntPtr L)
		{
			IntPtr ptr = LuaDLL.lua_touserdata(L, 1);
			GameObject gb = null;
			object o;
			string error;
			try
			{
					if(objs.TryGetValue(ptr.ToInt64(), out o))		
		{			
			gb = (GameObject)o;
	if(gb == null) {	
		LuaStatic.traceback(L, "nullobj call");
		LuaDLL.lua_error(L);
		return 1;
	}
		}
		else
		{
			LuaStatic.traceback(L, "Lua traceback:");
			LuaDLL.lua_error(L);
			return 1;
		}
				
					// Vectors go out through WriteVector3ToLua and come in through
					// ReadVector3FromLua, while quaternions and matrices are pushed as labelled
					// values through addGameObject2Lua.
					LuaStatic.WriteVector3ToLua(L, gb.transform.eulerAngles);
				
			return 1;	
			}
			catch(System.Exception e)
			{
				error = e.ToString();
	LuaStatic.traceback(L, error);
				LuaDLL.lua_error(L);
				return 1;
			}
			
		}
		
		[MonoPInvokeCallback(typeof(LuaCSFunction))]
		public static int set_eulerAngles(IntPtr L)
		{
			IntPtr ptr = LuaDLL.lua_touserdata(L, 1);
			GameObject gb = null;
			object o;
			string error;
			try
			{
					if(objs.TryGetValue(ptr.ToInt64(), out o))		
		{			
			gb = (GameObject)o;
	if(gb == null) {	
		LuaStatic.traceback(L, "nullobj call");
		LuaDLL.lua_error(L);
		return 1;
	}
		}
		else
		{
			LuaStatic.traceback(L, "Lua traceback:");
			LuaDLL.lua_error(L);
			return 1;
		}
				
				Vector3 arg0=new Vector3();
				
	// Argument 2 is read as a Vector3 of Euler angles in degrees and applied in world space.
	arg0 = LuaStatic.ReadVector3FromLua(L,2);
			gb.transform.eulerAngles = arg0;
			
			// Stores the same GameObject reference back under the key it was read from, so the map
			// entry still points to this object.
			objs[ptr.ToInt64()] = gb;
				
			return 0;	
			}
			catch(System.Exception e)
			{
				error = e.ToString();
	LuaStatic.traceback(L, error);
				LuaDLL.lua_error(L);
				return 1;
			}
			
		}

		
		[MonoPInvokeCallback(typeof(LuaCSFunction))]
		public static int get_forward(IntPtr L)
		{
			IntPtr ptr = LuaDLL.lua_touserdata(L, 1);
			GameObject gb = null;
			object o;
			string error;
			try
			{
					if(objs.TryGetValue(ptr.ToInt64(), out o))		
		{			
			gb = (GameObject)o;
	if(gb == null) {	
		LuaStatic.traceback(L, "nullobj call");
		LuaDLL.lua_error(L);
		return 1;
	}
		}
		else
		{
			LuaStatic.traceback(L, "Lua traceback:");
			LuaDLL.lua_error(L);
			return 1;
		}
				
					LuaStatic.WriteVector3ToLua(L, gb.transform.forward);
				
			return 1;	
			}
			catch(System.Exception e)
			{
				error = e.ToString();
	LuaStatic.traceback(L, error);
				LuaDLL.lua_error(L);
				return 1;
			}
			
		}
		
		[MonoPInvokeCallback(typeof(LuaCSFunction))]
		public static int set_forward(IntPtr L)
		{
			IntPtr ptr = LuaDLL.lua_touserdata(L, 1);
			GameObject gb = null;
			object o;
			string error;
			try
			{
					if(objs.TryGetValue(ptr.ToInt64(), out o))		
		{			
			gb = (GameObject)o;
	if(gb == null) {	
		LuaStatic.traceback(L, "nullobj call");
		LuaDLL.lua_error(L);
		return 1;
	}
		}
		else
		{
			LuaStatic.traceback(L, "Lua traceback:");
			LuaDLL.lua_error(L);
			return 1;
		}
				
				Vector3 arg0=new Vector3();
				
	arg0 = LuaStatic.ReadVector3FromLua(L,2);
			// Assigning forward rotates the object so that its local z axis points along the given
			// vector. The vector's length does not matter.
			gb.transform.forward = arg0;
			
			objs[ptr.ToInt64()] = gb;
				
			return 0;	
			}
			catch(System.Exception e)
			{
				error = e.ToString();
	LuaStatic.traceback(L, error);
				LuaDLL.lua_error(L);
				return 1;
			}
			
		}

		
		[MonoPInvokeCallback(typeof(LuaCSFunction))]
		public static int get_hasChanged(IntPtr L)
		{
			IntPtr ptr = LuaDLL.lua_touserdata(L, 1);
			GameObject gb = null;
			object o;
			string error;
			try
			{
					if(objs.TryGetValue(ptr.ToInt64(), out o))		
		{			
			gb = (GameObject)o;
	if(gb == null) {	
		LuaStatic.traceback(L, "nullobj call");
		LuaDLL.lua_error(L);
		return 1;
	}
		}
		else
		{
			LuaStatic.traceback(L, "Lua traceback:");
			LuaDLL.lua_error(L);
			return 1;
		}
				
					// Unity sets hasChanged whenever the transform is modified and does not clear
					// it on its own. Lua code clears it through set_hasChanged after reacting.
					LuaDLL.lua_pushboolean(L, gb.transform.hasChanged);
				
			return 1;	
			}
			catch(System.Exception e)
			{
				error = e.ToString();
	LuaStatic.traceback(L, error);
				LuaDLL.lua_error(L);
				return 1;
			}
			
		}
		
		[MonoPInvokeCallback(typeof(LuaCSFunction))]
		public static int set_hasChanged(IntPtr L)
		{
			IntPtr ptr = LuaDLL.lua_touserdata(L, 1);
			GameObject gb = null;
			object o;
			string error;
			try
			{
					if(objs.TryGetValue(ptr.ToInt64(), out o))		
		{			
			gb = (GameObject)o;
	if(gb == null) {	
		LuaStatic.traceback(L, "nullobj call");
		LuaDLL.lua_error(L);
		return 1;
	}
		}
		else
		{
			LuaStatic.traceback(L, "Lua traceback:");
			LuaDLL.lua_error(L);
			return 1;
		}
							// Truthiness again: only nil or false clear the flag.
							gb.transform.hasChanged = LuaDLL.lua_toboolean(L, 2);
			objs[ptr.ToInt64()] = gb;
				
			return 0;	
			}
			catch(System.Exception e)
			{
				error = e.ToString();
	LuaStatic.traceback(L, error);
				LuaDLL.lua_error(L);
				return 1;
			}
			
		}

		
		[MonoPInvokeCallback(typeof(LuaCSFunction))]
		public static int get_localEulerAngles(IntPtr L)
		{
			IntPtr ptr = LuaDLL.lua_touserdata(L, 1);
			GameObject gb = null;
			object o;
			string error;
			try
			{
					if(objs.TryGetValue(ptr.ToInt64(), out o))		
		{			
			gb = (GameObject)o;
	if(gb == null) {	
		LuaStatic.traceback(L, "nullobj call");
		LuaDLL.lua_error(L);
		return 1;
	}
		}
		else
		{
			LuaStatic.traceback(L, "Lua traceback:");
			LuaDLL.lua_error(L);
			return 1;
		}
				
					// Local Euler angles are relative to the parent and, like the world ones, are
					// in degrees.
					LuaStatic.WriteVector3ToLua(L, gb.transform.localEulerAngles);
				
			return 1;	
			}
			catch(System.Exception e)
			{
				error = e.ToString();
	LuaStatic.traceback(L, error);
				LuaDLL.lua_error(L);
				return 1;
			}
			
		}
		
		[MonoPInvokeCallback(typeof(LuaCSFunction))]
		public static int set_localEulerAngles(IntPtr L)
		{
			IntPtr ptr = LuaDLL.lua_touserdata(L, 1);
			GameObject gb = null;
			object o;
			string error;
			try
			{
					if(objs.TryGetValue(ptr.ToInt64(), out o))		
		{			
			gb = (GameObject)o;
	if(gb == null) {	
		LuaStatic.traceback(L, "nullobj call");
		LuaDLL.lua_error(L);
		return 1;
	}
		}
		else
		{
			LuaStatic.traceback(L, "Lua traceback:");
			LuaDLL.lua_error(L);
			return 1;
		}
				
				Vector3 arg0=new Vector3();
				
	arg0 = LuaStatic.ReadVector3FromLua(L,2);
			gb.transform.localEulerAngles = arg0;
			
			objs[ptr.ToInt64()] = gb;
				
			return 0;	
			}
			catch(System.Exception e)
			{
				error = e.ToString();
	LuaStatic.traceback(L, error);
				LuaDLL.lua_error(L);
				return 1;
			}
			
		}

		
		[MonoPInvokeCallback(typeof(LuaCSFunction))]
		public static int get_localPosition(IntPtr L)
		{
			IntPtr ptr = LuaDLL.lua_touserdata(L, 1);
			GameObject gb = null;
			object o;
			string error;
			try
			{
					if(objs.TryGetValue(ptr.ToInt64(), out o))		
		{			
			gb = (GameObject)o;
	if(gb == null) {	
		LuaStatic.traceback(L, "nullobj call");
		LuaDLL.lua_error(L);
		return 1;
	}
		}
		else
		{
			LuaStatic.traceback(L, "Lua traceback:");
			LuaDLL.lua_error(L);
			return 1;
		}
				
					// localPosition is relative to the parent's transform and equals the world
					// position for an object with no parent.
					LuaStatic.WriteVector3ToLua(L, gb.transform.localPosition);
				
			return 1;	
			}
			catch(System.Exception e)
			{
				error = e.ToString();
	LuaStatic.traceback(L, error);
				LuaDLL.lua_error(L);
				return 1;
			}
			
		}
		
		[MonoPInvokeCallback(typeof(LuaCSFunction))]
		public static int set_localPosition(IntPtr L)
		{
			IntPtr ptr = LuaDLL.lua_touserdata(L, 1);
			GameObject gb = null;
			object o;
			string error;
			try
			{
					if(objs.TryGetValue(ptr.ToInt64(), out o))		
		{			
			gb = (GameObject)o;
	if(gb == null) {	
		LuaStatic.traceback(L, "nullobj call");
		LuaDLL.lua_error(L);
		return 1;
	}
		}
		else
		{
			LuaStatic.traceback(L, "Lua traceback:");
			LuaDLL.lua_error(L);
			return 1;
		}
				
				Vector3 arg0=new Vector3();
				
	arg0 = LuaStatic.ReadVector3FromLua(L,2);
			gb.transform.localPosition = arg0;
			
			objs[ptr.ToInt64()] = gb;
				
			return 0;	
			}
			catch(System.Exception e)
			{
				error = e.ToString();
	LuaStatic.traceback(L, error);
				LuaDLL.lua_error(L);
				return 1;
			}
			
		}

		
		[MonoPInvokeCallback(typeof(LuaCSFunction))]
		public static int get_localRotation(IntPtr L)
		{
			IntPtr ptr = LuaDLL.lua_touserdata(L, 1);
			GameObject gb = null;
			object o;
			string error;
			try
			{
					if(objs.TryGetValue(ptr.ToInt64(), out o))		
		{			
			gb = (GameObject)o;
	if(gb == null) {	
		LuaStatic.traceback(L, "nullobj call");
		LuaDLL.lua_error(L);
		return 1;
	}
		}
		else
		{
			LuaStatic.traceback(L, "Lua traceback:");
			LuaDLL.lua_error(L);
			return 1;
		}
				
					// Quaternions leave as labelled values, not as tables, so set_localRotation
					// expects one back as a userdata registered in objs.
					LuaStatic.addGameObject2Lua(L,gb.transform.localRotation,"Quaternion");
				
			return 1;	
			}
			catch(System.Exception e)
			{
				error = e.ToString();
	LuaStatic.traceback(L, error);
				LuaDLL.lua_error(L);
				return 1;
			}
			
		}
		
		[MonoPInvokeCallback(typeof(LuaCSFunction))]
		public static int set_localRotation(IntPtr L)
		{
			IntPtr ptr = LuaDLL.lua_touserdata(L, 1);
			GameObject gb = null;
			object o;
			string error;
			try
			{
					if(objs.TryGetValue(ptr.ToInt64(), out o))		
		{			
			gb = (GameObject)o;
	if(gb == null) {	
		LuaStatic.traceback(L, "nullobj call");
		LuaDLL.lua_error(L);
		return 1;
	}
		}
		else
		{
			LuaStatic.traceback(L, "Lua traceback:");
			LuaDLL.lua_error(L);
			return 1;
		}
				
				Quaternion arg0=new Quaternion();
				
	// A non-nil argument 2 must be a userdata whose address is registered in objs and holds a
	// boxed Quaternion, so the cast unboxes it. A nil argument leaves arg0 as the default
	// Quaternion, all four components zero, which is then assigned.
	if(!LuaDLL.lua_isnil(L,2)){
	IntPtr arg0_ptr =LuaDLL.lua_touserdata(L,2);
	arg0=(Quaternion)objs[arg0_ptr.ToInt64()];
	}
			gb.transform.localRotation = arg0;
			
			objs[ptr.ToInt64()] = gb;
				
			return 0;	
			}
			catch(System.Exception e)
			{
				error = e.ToString();
	LuaStatic.traceback(L, error);
				LuaDLL.lua_error(L);
				return 1;
			}
			
		}

		
		[MonoPInvokeCallback(typeof(LuaCSFunction))]
		public static int get_localScale(IntPtr L)
		{
			IntPtr ptr = LuaDLL.lua_touserdata(L, 1);
			GameObject gb = null;
			object o;
			string error;
			try
			{
					if(objs.TryGetValue(ptr.ToInt64(), out o))		
		{			
			gb = (GameObject)o;
	if(gb == null) {	
		LuaStatic.traceback(L, "nullobj call");
		LuaDLL.lua_error(L);
		return 1;
	}
		}
		else
		{
			LuaStatic.traceback(L, "Lua traceback:");
			LuaDLL.lua_error(L);
			return 1;
		}
				
					LuaStatic.WriteVector3ToLua(L, gb.transform.localScale);
				
			return 1;	
			}
			catch(System.Exception e)
			{
				error = e.ToString();
	LuaStatic.traceback(L, error);
				LuaDLL.lua_error(L);
				return 1;
			}
			
		}
		
		[MonoPInvokeCallback(typeof(LuaCSFunction))]
		public static int set_localScale(IntPtr L)
		{
			IntPtr ptr = LuaDLL.lua_touserdata(L, 1);
			GameObject gb = null;
			object o;
			string error;
			try
			{
					if(objs.TryGetValue(ptr.ToInt64(), out o))		
		{			
			gb = (GameObject)o;
	if(gb == null) {	
		LuaStatic.traceback(L, "nullobj call");
		LuaDLL.lua_error(L);
		return 1;
	}
		}
		else
		{
			LuaStatic.traceback(L, "Lua traceback:");
			LuaDLL.lua_error(L);
			return 1;
		}
				
				Vector3 arg0=new Vector3();
				
	arg0 = LuaStatic.ReadVector3FromLua(L,2);
			// The scale is applied in the parent's space; there is no setter for lossyScale.
			gb.transform.localScale = arg0;
			
			objs[ptr.ToInt64()] = gb;
				
			return 0;	
			}
			catch(System.Exception e)
			{
				error = e.ToString();
	LuaStatic.traceback(L, error);
				LuaDLL.lua_error(L);
				return 1;
			}
			
		}

		
		[MonoPInvokeCallback(typeof(LuaCSFunction))]
		public static int get_localToWorldMatrix(IntPtr L)
		{
			IntPtr ptr = LuaDLL.lua_touserdata(L, 1);
			GameObject gb = null;
			object o;
			string error;
			try
			{
					if(objs.TryGetValue(ptr.ToInt64(), out o))		
		{			
			gb = (GameObject)o;
	if(gb == null) {	
		LuaStatic.traceback(L, "nullobj call");
		LuaDLL.lua_error(L);
		return 1;
	}
		}
		else
		{
			LuaStatic.traceback(L, "Lua traceback:");
			LuaDLL.lua_error(L);
			return 1;
		}
				
					// The matrix is pushed as a labelled value rather than being converted to a
					// Lua table.
					LuaStatic.addGameObject2Lua(L,gb.transform.localToWorldMatrix,"Matrix4x4");
				
			return 1;	
			}
			catch(System.Exception e)
			{
				error = e.ToString();
	LuaStatic.traceback(L, error);
				LuaDLL.lua_error(L);
				return 1;
			}
			
		}

		
		[MonoPInvokeCallback(typeof(LuaCSFunction))]
		public static int get_lossyScale(IntPtr L)
		{
			IntPtr ptr = LuaDLL.lua_touserdata(L, 1);
			GameObject gb = null;
			object o;
			string error;
			try
			{
					if(objs.TryGetValue(ptr.ToInt64(), out o))		
		{			
			gb = (GameObject)o;
	if(gb == null) {	
		LuaStatic.traceback(L, "nullobj call");
		LuaDLL.lua_error(L);
		return 1;
	}
		}
		else
		{
			LuaStatic.traceback(L, "Lua traceback:");
			LuaDLL.lua_error(L);
			return 1;
		}
				
					// lossyScale is the world scale Unity derives from the whole parent chain and
					// is read-only.
					LuaStatic.WriteVector3ToLua(L, gb.transform.lossyScale);
				
			return 1;	
			}
			catch(System.Exception e)
			{
				error = e.ToString();
	LuaStatic.traceback(L, error);
				LuaDLL.lua_error(L);
				return 1;
			}
			
		}

		
		[MonoPInvokeCallback(typeof(LuaCSFunction))]
		public static int get_parent(IntPtr L)
		{
			IntPtr ptr = LuaDLL.lua_touserdata(L, 1);
			GameObject gb = null;
			object o;
			string error;
			try
			{
					if(objs.TryGetValue(ptr.ToInt64(), out o))		
		{			
			gb = (GameObject)o;
	if(gb == null) {	
		LuaStatic.traceback(L, "nullobj call");
		LuaDLL.lua_error(L);
		return 1;
	}
		}
		else
		{
			LuaStatic.traceback(L, "Lua traceback:");
			LuaDLL.lua_error(L);
			return 1;
		}
                // A top-level object has no parent, so null is pushed, still with the GameObject
                // label.
                Transform pent = gb.transform.parent;
                LuaStatic.addGameObject2Lua(L, pent != null ? pent.gameObject : null, "GameObject");
			return 1;	
			}
			catch(System.Exception e)
			{
				error = e.ToString();
	LuaStatic.traceback(L, error);
				LuaDLL.lua_error(L);
				return 1;
			}
			
		}
		
		[MonoPInvokeCallback(typeof(LuaCSFunction))]
		public static int set_parent(IntPtr L)
		{
			IntPtr ptr = LuaDLL.lua_touserdata(L, 1);
			GameObject gb = null;
			object o;
			string error;
			try
			{
					if(objs.TryGetValue(ptr.ToInt64(), out o))		
		{			
			gb = (GameObject)o;
	if(gb == null) {	
		LuaStatic.traceback(L, "nullobj call");
		LuaDLL.lua_error(L);
		return 1;
	}
		}
		else
		{
			LuaStatic.traceback(L, "Lua traceback:");
			LuaDLL.lua_error(L);
			return 1;
		}
		
				Transform arg0=null;
				
	// Argument 2 is a GameObject handle, not a Transform: its userdata address is looked up in
	// objs, and its transform becomes the new parent. A nil argument leaves arg0 null, which moves
	// the object to the scene root.
	if(!LuaDLL.lua_isnil(L,2)){
	IntPtr arg0_ptr =LuaDLL.lua_touserdata(L,2);
	GameObject inst_arg0=(GameObject)objs[arg0_ptr.ToInt64()];
    arg0=inst_arg0.transform;
	}
			gb.transform.parent = arg0;
			
			objs[ptr.ToInt64()] = gb;
				
			return 0;	
			}
			catch(System.Exception e)
			{
				error = e.ToString();
	LuaStatic.traceback(L, error);
				LuaDLL.lua_error(L);
				return 1;
			}
			
		}

		
		[MonoPInvokeCallback(typeof(LuaCSFunction))]
		public static int get_position(IntPtr L)
		{
			IntPtr ptr = LuaDLL.lua_touserdata(L, 1);
			GameObject gb = null;
			object o;
			string error;
			try
			{
					if(objs.TryGetValue(ptr.ToInt64(), out o))		
		{			
			gb = (GameObject)o;
	if(gb == null) {	
		LuaStatic.traceback(L, "nullobj call");
		LuaDLL.lua_error(L);
		return 1;
	}
		}
		else
		{
			LuaStatic.traceback(L, "Lua traceback:");
			LuaDLL.lua_error(L);
			return 1;
		}
				
					LuaStatic.WriteVector3ToLua(L, gb.transform.position);
				
			return 1;	
			}
			catch(System.Exception e)
			{
				error = e.ToString();
	LuaStatic.traceback(L, error);
				LuaDLL.lua_error(L);
				return 1;
			}
			
		}
		
		[MonoPInvokeCallback(typeof(LuaCSFunction))]
		public static int set_position(IntPtr L)
		{
			IntPtr ptr = LuaDLL.lua_touserdata(L, 1);
			GameObject gb = null;
			object o;
			string error;
			try
			{
					if(objs.TryGetValue(ptr.ToInt64(), out o))		
		{			
			gb = (GameObject)o;
	if(gb == null) {	
		LuaStatic.traceback(L, "nullobj call");
		LuaDLL.lua_error(L);
		return 1;
	}
		}
		else
		{
			LuaStatic.traceback(L, "Lua traceback:");
			LuaDLL.lua_error(L);
			return 1;
		}
				
				Vector3 arg0=new Vector3();
				
	arg0 = LuaStatic.ReadVector3FromLua(L,2);
			// Sets the world position; the local position is recomputed from the current parent.
			gb.transform.position = arg0;
			
			objs[ptr.ToInt64()] = gb;
				
			return 0;	
			}
			catch(System.Exception e)
			{
				error = e.ToString();
	LuaStatic.traceback(L, error);
				LuaDLL.lua_error(L);
				return 1;
			}
			
		}

		
		[MonoPInvokeCallback(typeof(LuaCSFunction))]
		public static int get_right(IntPtr L)
		{
			IntPtr ptr = LuaDLL.lua_touserdata(L, 1);
			GameObject gb = null;
			object o;
			string error;
			try
			{
					if(objs.TryGetValue(ptr.ToInt64(), out o))		
		{			
			gb = (GameObject)o;
	if(gb == null) {	
		LuaStatic.traceback(L, "nullobj call");
		LuaDLL.lua_error(L);
		return 1;
	}
		}
		else
		{
			LuaStatic.traceback(L, "Lua traceback:");
			LuaDLL.lua_error(L);
			return 1;
		}
				
					LuaStatic.WriteVector3ToLua(L, gb.transform.right);
				
			return 1;	
			}
			catch(System.Exception e)
			{
				error = e.ToString();
	LuaStatic.traceback(L, error);
				LuaDLL.lua_error(L);
				return 1;
			}
			
		}
		
		[MonoPInvokeCallback(typeof(LuaCSFunction))]
		public static int set_right(IntPtr L)
		{
			IntPtr ptr = LuaDLL.lua_touserdata(L, 1);
			GameObject gb = null;
			object o;
			string error;
			try
			{
					if(objs.TryGetValue(ptr.ToInt64(), out o))		
		{			
			gb = (GameObject)o;
	if(gb == null) {	
		LuaStatic.traceback(L, "nullobj call");
		LuaDLL.lua_error(L);
		return 1;
	}
		}
		else
		{
			LuaStatic.traceback(L, "Lua traceback:");
			LuaDLL.lua_error(L);
			return 1;
		}
				
				Vector3 arg0=new Vector3();
				
	arg0 = LuaStatic.ReadVector3FromLua(L,2);
			// Assigning right rotates the object so that its local x axis points along the given
			// vector.
			gb.transform.right = arg0;
			
			objs[ptr.ToInt64()] = gb;
				
			return 0;	
			}
			catch(System.Exception e)
			{
				error = e.ToString();
	LuaStatic.traceback(L, error);
				LuaDLL.lua_error(L);
				return 1;
			}
			
		}

		
		[MonoPInvokeCallback(typeof(LuaCSFunction))]
		public static int get_root(IntPtr L)
		{
			IntPtr ptr = LuaDLL.lua_touserdata(L, 1);
			GameObject gb = null;
			object o;
			string error;
			try
			{
					if(objs.TryGetValue(ptr.ToInt64(), out o))		
		{			
			gb = (GameObject)o;
	if(gb == null) {	
		LuaStatic.traceback(L, "nullobj call");
		LuaDLL.lua_error(L);
		return 1;
	}
		}
		else
		{
			LuaStatic.traceback(L, "Lua traceback:");
			LuaDLL.lua_error(L);
			return 1;
		}
				
					// Transform.root returns the object's own transform when it has no parent, so
					// a top-level object reports itself.
					if(gb.transform.root == null)
						LuaStatic.addGameObject2Lua(L,null,string.Empty);
					else
						LuaStatic.addGameObject2Lua(L,gb.transform.root.gameObject,"GameObject");
				
			return 1;	
			}
			catch(System.Exception e)
			{
				error = e.ToString();
	LuaStatic.traceback(L, error);
				LuaDLL.lua_error(L);
				return 1;
			}
			
		}
		
		[MonoPInvokeCallback(typeof(LuaCSFunction))]
		public static int get_rotation(IntPtr L)
		{
			IntPtr ptr = LuaDLL.lua_touserdata(L, 1);
			GameObject gb = null;
			object o;
			string error;
			try
			{
					if(objs.TryGetValue(ptr.ToInt64(), out o))		
		{			
			gb = (GameObject)o;
	if(gb == null) {	
		LuaStatic.traceback(L, "nullobj call");
		LuaDLL.lua_error(L);
		return 1;
	}
		}
		else
		{
			LuaStatic.traceback(L, "Lua traceback:");
			LuaDLL.lua_error(L);
			return 1;
		}
				
					LuaStatic.addGameObject2Lua(L,gb.transform.rotation,"Quaternion");
				
			return 1;	
			}
			catch(System.Exception e)
			{
				error = e.ToString();
	LuaStatic.traceback(L, error);
				LuaDLL.lua_error(L);
				return 1;
			}
			
		}
		
		[MonoPInvokeCallback(typeof(LuaCSFunction))]
		public static int set_rotation(IntPtr L)
		{
			IntPtr ptr = LuaDLL.lua_touserdata(L, 1);
			GameObject gb = null;
			object o;
			string error;
			try
			{
					if(objs.TryGetValue(ptr.ToInt64(), out o))		
		{			
			gb = (GameObject)o;
	if(gb == null) {	
		LuaStatic.traceback(L, "nullobj call");
		LuaDLL.lua_error(L);
		return 1;
	}
		}
		else
		{
			LuaStatic.traceback(L, "Lua traceback:");
			LuaDLL.lua_error(L);
			return 1;
		}
				
				Quaternion arg0=new Quaternion();
				
	// Same rules as set_localRotation: argument 2 must be a quaternion userdata registered in
	// objs, and nil assigns the all-zero default.
	if(!LuaDLL.lua_isnil(L,2)){
	IntPtr arg0_ptr =LuaDLL.lua_touserdata(L,2);
	arg0=(Quaternion)objs[arg0_ptr.ToInt64()];
	}
			gb.transform.rotation = arg0;
			
			objs[ptr.ToInt64()] = gb;
				
			return 0;	
			}
			catch(System.Exception e)
			{
				error = e.ToString();
	LuaStatic.traceback(L, error);
				LuaDLL.lua_error(L);
				return 1;
			}
			
		}

		
		[MonoPInvokeCallback(typeof(LuaCSFunction))]
		public static int get_up(IntPtr L)
		{
			IntPtr ptr = LuaDLL.lua_touserdata(L, 1);
			GameObject gb = null;
			object o;
			string error;
			try
			{
					if(objs.TryGetValue(ptr.ToInt64(), out o))		
		{			
			gb = (GameObject)o;
	if(gb == null) {	
		LuaStatic.traceback(L, "nullobj call");
		LuaDLL.lua_error(L);
		return 1;
	}
		}
		else
		{
			LuaStatic.traceback(L, "Lua traceback:");
			LuaDLL.lua_error(L);
			return 1;
		}
				
					LuaStatic.WriteVector3ToLua(L, gb.transform.up);
				
			return 1;	
			}
			catch(System.Exception e)
			{
				error = e.ToString();
	LuaStatic.traceback(L, error);
				LuaDLL.lua_error(L);
				return 1;
			}
			
		}
		
		[MonoPInvokeCallback(typeof(LuaCSFunction))]
		public static int set_up(IntPtr L)
		{
			IntPtr ptr = LuaDLL.lua_touserdata(L, 1);
			GameObject gb = null;
			object o;
			string error;
			try
			{
					if(objs.TryGetValue(ptr.ToInt64(), out o))		
		{			
			gb = (GameObject)o;
	if(gb == null) {	
		LuaStatic.traceback(L, "nullobj call");
		LuaDLL.lua_error(L);
		return 1;
	}
		}
		else
		{
			LuaStatic.traceback(L, "Lua traceback:");
			LuaDLL.lua_error(L);
			return 1;
		}
				
				Vector3 arg0=new Vector3();
				
	arg0 = LuaStatic.ReadVector3FromLua(L,2);
			// Assigning up rotates the object so that its local y axis points along the given
			// vector.
			gb.transform.up = arg0;
			
			objs[ptr.ToInt64()] = gb;
				
			return 0;	
			}
			catch(System.Exception e)
			{
				error = e.ToString();
	LuaStatic.traceback(L, error);
				LuaDLL.lua_error(L);
				return 1;
			}
			
		}

		
		[MonoPInvokeCallback(typeof(LuaCSFunction))]
		public static int get_worldToLocalMatrix(IntPtr L)
		{
			IntPtr ptr = LuaDLL.lua_touserdata(L, 1);
			GameObject gb = null;
			object o;
			string error;
			try
			{
					if(objs.TryGetValue(ptr.ToInt64(), out o))		
		{			
			gb = (GameObject)o;
	if(gb == null) {	
		LuaStatic.traceback(L, "nullobj call");
		LuaDLL.lua_error(L);
		return 1;
	}
		}
		else
		{
			LuaStatic.traceback(L, "Lua traceback:");
			LuaDLL.lua_error(L);
			return 1;
		}
				
					// The world-to-local matrix is pushed as a labelled Matrix4x4 value, like its
					// local-to-world counterpart.
					LuaStatic.addGameObject2Lua(L,gb.transform.worldToLocalMatrix,"Matrix4x4");
				
			return 1;	
			}
			catch(System.Exception e)
			{
				error = e.ToString();
	LuaStatic.traceback(L, error);
				LuaDLL.lua_error(L);
				return 1;
			}
			
		}
		
		[MonoPInvokeCallback(typeof(LuaCSFunction))]
		public static int DetachChildren(IntPtr L)
		{
			IntPtr ptr = LuaDLL.lua_touserdata(L, 1);
			GameObject gb = null;
			object o;
			string error;
			try
			{
					if(objs.TryGetValue(ptr.ToInt64(), out o))		
		{			
			gb = (GameObject)o;
	if(gb == null) {	
		LuaStatic.traceback(L, "nullobj call");
		LuaDLL.lua_error(L);
		return 1;
	}
		}
		else
		{
			LuaStatic.traceback(L, "Lua traceback:");
			LuaDLL.lua_error(L);
			return 1;
		}
				
				
			// Moves every direct child to the scene root. The children keep their world placement.
			gb.transform.DetachChildren();
			
			objs[ptr.ToInt64()] = gb;
				
			return 0;	
			}
			catch(System.Exception e)
			{
				error = e.ToString();
	LuaStatic.traceback(L, error);
				LuaDLL.lua_error(L);
				return 1;
			}
			
		}
	
		[MonoPInvokeCallback(typeof(LuaCSFunction))]
		public static int GetChild(IntPtr L)
		{
			IntPtr ptr = LuaDLL.lua_touserdata(L, 1);
			GameObject gb = null;
			object o;
			string error;
			try
			{
					if(objs.TryGetValue(ptr.ToInt64(), out o))		
		{			
			gb = (GameObject)o;
	if(gb == null) {	
		LuaStatic.traceback(L, "nullobj call");
		LuaDLL.lua_error(L);
		return 1;
	}
		}
		else
		{
			LuaStatic.traceback(L, "Lua traceback:");
			LuaDLL.lua_error(L);
			return 1;
		}
				
				int index=0;
	// The index is zero-based, as Unity counts children. An index outside 0..childCount-1 makes
	// Unity throw, and the catch turns that into a Lua error.
	index =  LuaDLL.lua_tointeger(L, 2);
        Transform arg1 = gb.transform.GetChild(index);
        if (arg1 == null)
            LuaStatic.addGameObject2Lua(L, null, string.Empty);
        else
            LuaStatic.addGameObject2Lua(L, arg1.gameObject, "GameObject");
			objs[ptr.ToInt64()] = gb;
				
			return 1;	
			}
			catch(System.Exception e)
			{
				error = e.ToString();
	LuaStatic.traceback(L, error);
				LuaDLL.lua_error(L);
				return 1;
			}
			
		}

		
		[MonoPInvokeCallback(typeof(LuaCSFunction))]
		public static int InverseTransformDirection(IntPtr L)
		{
			IntPtr ptr = LuaDLL.lua_touserdata(L, 1);
			GameObject gb = null;
			object o;
			string error;
			try
			{
					if(objs.TryGetValue(ptr.ToInt64(), out o))		
		{			
			gb = (GameObject)o;
	if(gb == null) {	
		LuaStatic.traceback(L, "nullobj call");
		LuaDLL.lua_error(L);
		return 1;
	}
		}
		else
		{
			LuaStatic.traceback(L, "Lua traceback:");
			LuaDLL.lua_error(L);
			return 1;
		}
				
				Vector3 arg0=new Vector3();
				
	// Converts a direction from world to local space using rotation only. Position and scale do
	// not affect the result.
	Vector3 arg1 =new Vector3();
	arg1 = LuaStatic.ReadVector3FromLua(L,2);
			arg0 = arg1;
			Vector3 result = gb.transform.InverseTransformDirection(arg0);
			LuaStatic.WriteVector3ToLua(L, result);
			objs[ptr.ToInt64()] = gb;
				
			return 1;	
			}
			catch(System.Exception e)
			{
				error = e.ToString();
	LuaStatic.traceback(L, error);
				LuaDLL.lua_error(L);
				return 1;
			}
			
		}
		
		[MonoPInvokeCallback(typeof(LuaCSFunction))]
		public static int InverseTransformPoint(IntPtr L)
		{
			IntPtr ptr = LuaDLL.lua_touserdata(L, 1);
			GameObject gb = null;
			object o;
			string error;
			try
			{
					if(objs.TryGetValue(ptr.ToInt64(), out o))		
		{			
			gb = (GameObject)o;
	if(gb == null) {	
		LuaStatic.traceback(L, "nullobj call");
		LuaDLL.lua_error(L);
		return 1;
	}
		}
		else
		{
			LuaStatic.traceback(L, "Lua traceback:");
			LuaDLL.lua_error(L);
			return 1;
		}
				
				Vector3 arg0=new Vector3();
				
	Vector3 arg1 =new Vector3();
	// Converts a point from world to local space, undoing position, rotation and scale. For
	// example, an unrotated, unscaled object at (1,0,0) maps the world point (1,0,2) to (0,0,2).
	arg1 = LuaStatic.ReadVector3FromLua(L,2);
			arg0 = arg1;
			Vector3 result = gb.transform.InverseTransformPoint(arg0);
			LuaStatic.WriteVector3ToLua(L, result);
			objs[ptr.ToInt64()] = gb;
				
			return 1;	
			}
			catch(System.Exception e)
			{
				error = e.ToString();
	LuaStatic.traceback(L, error);
				LuaDLL.lua_error(L);
				return 1;
			}
			
		}
		
		[MonoPInvokeCallback(typeof(LuaCSFunction))]
		public static int IsChildOf(IntPtr L)
		{
			IntPtr ptr = LuaDLL.lua_touserdata(L, 1);
			GameObject gb = null;
			object o;
			string error;
			try
			{
					if(objs.TryGetValue(ptr.ToInt64(), out o))		
		{			
			gb = (GameObject)o;
	if(gb == null) {	
		LuaStatic.traceback(L, "nullobj call");
		LuaDLL.lua_error(L);
		return 1;
	}
		}
		else
		{
			LuaStatic.traceback(L, "Lua traceback:");
			LuaDLL.lua_error(L);
			return 1;
		}
				
				GameObject arg0=null;
				
	if(!LuaDLL.lua_isnil(L,2)){
	IntPtr arg0_ptr =LuaDLL.lua_touserdata(L,2);
	GameObject inst_arg0=(GameObject)objs[arg0_ptr.ToInt64()];
    arg0=inst_arg0;
	}
				// Unity's IsChildOf is also true when the transform is the argument itself, so an
				// object reports true for itself.
				bool ret=gb.transform.IsChildOf(arg0.transform);
			LuaDLL.lua_pushboolean(L, ret);
			objs[ptr.ToInt64()] = gb;
				
			return 1;	
			}
			catch(System.Exception e)
			{
				error = e.ToString();
	LuaStatic.traceback(L, error);
				LuaDLL.lua_error(L);
				return 1;
			}
			
		}
		
		[MonoPInvokeCallback(typeof(LuaCSFunction))]
		public static int LookAt(IntPtr L)
		{
			IntPtr ptr = LuaDLL.lua_touserdata(L, 1);
			GameObject gb = null;
			object o;
			string error;
			try
			{
					if(objs.TryGetValue(ptr.ToInt64(), out o))		
		{			
			gb = (GameObject)o;
	if(gb == null) {	
		LuaStatic.traceback(L, "nullobj call");
		LuaDLL.lua_error(L);
		return 1;
	}
		}
		else
		{
			LuaStatic.traceback(L, "Lua traceback:");
			LuaDLL.lua_error(L);
			return 1;
		}
				
				Vector3 arg0=new Vector3();
				
	Vector3 arg1 =new Vector3();
	// Argument 2 is the world point to face, and argument 3 is the world up hint. Both are read as
	// vectors; neither is a GameObject handle.
	arg1 = LuaStatic.ReadVector3FromLua(L,2);
			arg0 = arg1;
			Vector3 arg2=new Vector3();
				
	Vector3 arg3 =new Vector3();
	arg3 = LuaStatic.ReadVector3FromLua(L,3);
			arg2 = arg3;
			gb.transform.LookAt(arg0,arg2);
			
			objs[ptr.ToInt64()] = gb;
				
			return 0;	
			}
			catch(System.Exception e)
			{
				error = e.ToString();
	LuaStatic.traceback(L, error);
				LuaDLL.lua_error(L);
				return 1;
			}
			
		}
		
		[MonoPInvokeCallback(typeof(LuaCSFunction))]
		public static int Rotate(IntPtr L)
		{
			IntPtr ptr = LuaDLL.lua_touserdata(L, 1);
			GameObject gb = null;
			object o;
			string error;
			try
			{
					if(objs.TryGetValue(ptr.ToInt64(), out o))		
		{			
			gb = (GameObject)o;
	if(gb == null) {	
		LuaStatic.traceback(L, "nullobj call");
		LuaDLL.lua_error(L);
		return 1;
	}
		}
		else
		{
			LuaStatic.traceback(L, "Lua traceback:");
			LuaDLL.lua_error(L);
			return 1;
		}
				
				Vector3 arg0=new Vector3();
				
	Vector3 arg1 =new Vector3();
	// Argument 2 holds Euler angles in degrees, applied in the chosen space.
	arg1 = LuaStatic.ReadVector3FromLua(L,2);
			arg0 = arg1;
			Space relativeTo = 0;
			// A number in argument 3 is cast to Space, where Unity's World is 0 and Self is 1;
			// anything else falls back to Self. For example, passing 0 rotates about world axes.
			relativeTo = LuaDLL.lua_isnumber(L, 3) ? (Space)LuaDLL.lua_tointeger(L, 3) : Space.Self;
			gb.transform.Rotate(arg0,relativeTo);
			
			objs[ptr.ToInt64()] = gb;
				
			return 0;	
			}
			catch(System.Exception e)
			{
				error = e.ToString();
	LuaStatic.traceback(L, error);
				LuaDLL.lua_error(L);
				return 1;
			}
			
		}
		
		[MonoPInvokeCallback(typeof(LuaCSFunction))]
		public static int RotateAround(IntPtr L)
		{
			IntPtr ptr = LuaDLL.lua_touserdata(L, 1);
			GameObject gb = null;
			object o;
			string error;
			try
			{
					if(objs.TryGetValue(ptr.ToInt64(), out o))		
		{			
			gb = (GameObject)o;
	if(gb == null) {	
		LuaStatic.traceback(L, "nullobj call");
		LuaDLL.lua_error(L);
		return 1;
	}
		}
		else
		{
			LuaStatic.traceback(L, "Lua traceback:");
			LuaDLL.lua_error(L);
			return 1;
		}
				
				Vector3 arg0=new Vector3();
				
	Vector3 arg1 =new Vector3();
	arg1 = LuaStatic.ReadVector3FromLua(L,2);
			arg0 = arg1;
			Vector3 arg2=new Vector3();
				
	Vector3 arg3 =new Vector3();
	arg3 = LuaStatic.ReadVector3FromLua(L,3);
			arg2 = arg3;
			// The angle is in degrees. The transform rotates about the axis given by argument 3,
			// passing through the world point given by argument 2, which changes both its position
			// and its rotation.
			float angle = 0;
			angle =  (float)LuaDLL.lua_tonumber(L, 4);
			gb.transform.RotateAround(arg0,arg2,angle);
			
			objs[ptr.ToInt64()] = gb;
				
			return 0;	
			}
			catch(System.Exception e)
			{
				error = e.ToString();
	LuaStatic.traceback(L, error);
				LuaDLL.lua_error(L);
				return 1;
			}
			
		}
		
		[MonoPInvokeCallback(typeof(LuaCSFunction))]
		public static int TransformDirection(IntPtr L)
		{
			IntPtr ptr = LuaDLL.lua_touserdata(L, 1);
			GameObject gb = null;
			object o;
			string error;
			try
			{
					if(objs.TryGetValue(ptr.ToInt64(), out o))		
		{			
			gb = (GameObject)o;
	if(gb == null) {	
		LuaStatic.traceback(L, "nullobj call");
		LuaDLL.lua_error(L);
		return 1;
	}
		}
		else
		{
			LuaStatic.traceback(L, "Lua traceback:");
			LuaDLL.lua_error(L);
			return 1;
		}
				
				Vector3 arg0=new Vector3();
				
	Vector3 arg1 =new Vector3();
	arg1 = LuaStatic.ReadVector3FromLua(L,2);
			arg0 = arg1;
			// Converts a direction from local to world space using rotation only. Position and
			// scale do not affect the result.
			Vector3 result = gb.transform.TransformDirection(arg0);
			LuaStatic.WriteVector3ToLua(L, result);
			objs[ptr.ToInt64()] = gb;
				
			return 1;	
			}
			catch(System.Exception e)
			{
				error = e.ToString();
	LuaStatic.traceback(L, error);
				LuaDLL.lua_error(L);
				return 1;
			}
			
		}
		
		[MonoPInvokeCallback(typeof(LuaCSFunction))]
		public static int TransformPoint(IntPtr L)
		{
			IntPtr ptr = LuaDLL.lua_touserdata(L, 1);
			GameObject gb = null;
			object o;
			string error;
			try
			{
					if(objs.TryGetValue(ptr.ToInt64(), out o))		
		{			
			gb = (GameObject)o;
	if(gb == null) {	
		LuaStatic.traceback(L, "nullobj call");
		LuaDLL.lua_error(L);
		return 1;
	}
		}
		else
		{
			LuaStatic.traceback(L, "Lua traceback:");
			LuaDLL.lua_error(L);
			return 1;
		}
				
				Vector3 arg0=new Vector3();
				
	Vector3 arg1 =new Vector3();
	arg1 = LuaStatic.ReadVector3FromLua(L,2);
			arg0 = arg1;
			// Converts a local point to world space, applying scale, rotation and position. For
			// example, an unrotated, unscaled object at (1,0,0) maps the local point (0,0,2) to
			// (1,0,2).
			Vector3 result = gb.transform.TransformPoint(arg0);
			LuaStatic.WriteVector3ToLua(L, result);
			objs[ptr.ToInt64()] = gb;
				
			return 1;	
			}
			catch(System.Exception e)
			{
				error = e.ToString();
	LuaStatic.traceback(L, error);
				LuaDLL.lua_error(L);
				return 1;
			}
			
		}
		
		[MonoPInvokeCallback(typeof(LuaCSFunction))]
		public static int Translate(IntPtr L)
		{
			IntPtr ptr = LuaDLL.lua_touserdata(L, 1);
			GameObject gb = null;
			object o;
			string error;
			try
			{
					if(objs.TryGetValue(ptr.ToInt64(), out o))		
		{			
			gb = (GameObject)o;
	if(gb == null) {	
		LuaStatic.traceback(L, "nullobj call");
		LuaDLL.lua_error(L);
		return 1;
	}
		}
		else
		{
			LuaStatic.traceback(L, "Lua traceback:");
			LuaDLL.lua_error(L);
			return 1;
		}
				
				Vector3 arg0=new Vector3();
				
	Vector3 arg1 =new Vector3();
	arg1 = LuaStatic.ReadVector3FromLua(L,2);
			arg0 = arg1;
			Space relativeTo = 0;
			// The space rule is the same as in Rotate: with no number in argument 3, the offset is
			// applied along the object's own axes.
			relativeTo = LuaDLL.lua_isnumber(L, 3) ? (Space)LuaDLL.lua_tointeger(L, 3) : Space.Self;
			gb.transform.Translate(arg0,relativeTo);
			
			objs[ptr.ToInt64()] = gb;
				
			return 0;	
			}
			catch(System.Exception e)
			{
				error = e.ToString();
	LuaStatic.traceback(L, error);
				LuaDLL.lua_error(L);
				return 1;
			}
			
		}
		
		[MonoPInvokeCallback(typeof(LuaCSFunction))]
		public static int FindDirect(IntPtr L)
		{
			// Has no try block, so an exception thrown below is not turned into a Lua error here.
			// The lookup-and-null-check preamble is the same as in the Transform members above.
			IntPtr ptr = LuaDLL.lua_touserdata(L, 1);
			GameObject gb = null;
			object o;
			if(objs.TryGetValue(ptr.ToInt64(), out o))		
		{			
			gb = (GameObject)o;
	if(gb == null) {	
		LuaStatic.traceback(L, "nullobj call");
		LuaDLL.lua_error(L);
		return 1;
	}
		}
		else
		{
			LuaStatic.traceback(L, "Lua traceback:");
			LuaDLL.lua_error(L);
			return 1;
		}
		
			string name = null;
			name =  LuaDLL.lua_tostring(L, 2);
			// Transform.Find searches direct children by name, or descends a slash-separated path,
			// and also finds inactive children. A miss gives the empty-label null push rather than
			// zero results.
			Transform result = gb.transform.Find(name);
			if(result == null)
				LuaStatic.addGameObject2Lua(L,null,string.Empty);
			else
				LuaStatic.addGameObject2Lua(L,result.gameObject,"GameObject");
			return 1;
		}
	}
}
