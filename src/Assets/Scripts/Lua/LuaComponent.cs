/*
 * Exposes UnityEngine.Component to Lua as static callbacks that each read their target from Lua
 * stack slot 1, act on it, push any result and return how many results they pushed. A null target
 * makes every callback except get_isnil push a traceback and raise a Lua error instead. Register
 * collects the callbacks into a table published as the global mtComponent. It also publishes a
 * proxy, mtpComponent, whose __index points at that table. SetMtLink then chains mtComponent under
 * mtpObject and builds the global Component table through the Lua function createcstable, so it
 * needs both globals to exist before it runs.
 */
using System;
using UnityEngine;
using LuaInterface;

namespace LuaInterface
{
	/// <summary>
	/// Holds static callbacks only; its one field is a reference to the dictionary owned by
	/// LuaStatic.
	/// </summary>
	public class LuaComponent
	{
		/// <summary>
		/// Same dictionary instance as LuaStatic.objs, keyed by the address of a Lua userdata as a
		/// long; get_isnil looks handles up here directly.
		/// </summary>
		public static readonly System.Collections.Generic.Dictionary<long, object> objs = LuaStatic.objs;
		
		/// <summary>
		/// Shows the pattern every component getter below follows: argument 1 is the Lua-side
		/// handle, one value is pushed, and returning 1 tells Lua that one result is on the stack.
		/// </summary>
		[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
		public static int get_animation(IntPtr L)	//Component
		{
			// The as cast yields null both when the handle resolves to nothing and when it
			// resolves to a non-Component, so both cases land in the error branch.
			UnityEngine.Component obj = Funcs.GetObj(L, 1) as UnityEngine.Component;
			if(obj != null)
			{
				// The comparison uses Unity's overloaded equality for UnityEngine.Object, so a
				// missing or destroyed component takes this branch as well as a true null.
				if(obj.animation == null)
				{
					// Null is still pushed through addGameObject2Lua with an empty type name, so
					// this path also leaves exactly one result for the returned count of 1.
					LuaStatic.addGameObject2Lua(L, null, string.Empty);
				}else
				{
					// The string is the Lua-side type name attached to the pushed object; each
					// getter passes the name of the component type its property returns.
					LuaStatic.addGameObject2Lua(L, obj.animation, "Animation");
				}
			}else
			{
				// Reports the failed call with a traceback before lua_error raises it as a Lua
				// error in the calling script.
				LuaStatic.traceback(L, "nullobj call");
				LuaDLL.lua_error(L);
			}
			return 1;
		}

		[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
		public static int get_audio(IntPtr L)	//Component
		{
			UnityEngine.Component obj = Funcs.GetObj(L, 1) as UnityEngine.Component;
			if(obj != null)
			{
				if(obj.audio == null)
				{
					LuaStatic.addGameObject2Lua(L, null, string.Empty);
				}else
				{
					LuaStatic.addGameObject2Lua(L, obj.audio, "AudioSource");
				}
			}else
			{
				LuaStatic.traceback(L, "nullobj call");
				LuaDLL.lua_error(L);
			}
			return 1;
		}

		[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
		public static int get_camera(IntPtr L)	//Component
		{
			UnityEngine.Component obj = Funcs.GetObj(L, 1) as UnityEngine.Component;
			if(obj != null)
			{
				if(obj.camera == null)
				{
					LuaStatic.addGameObject2Lua(L, null, string.Empty);
				}else
				{
					LuaStatic.addGameObject2Lua(L, obj.camera, "Camera");
				}
			}else
			{
				LuaStatic.traceback(L, "nullobj call");
				LuaDLL.lua_error(L);
			}
			return 1;
		}

		[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
		public static int get_collider(IntPtr L)	//Component
		{
			UnityEngine.Component obj = Funcs.GetObj(L, 1) as UnityEngine.Component;
			if(obj != null)
			{
				if(obj.collider == null)
				{
					LuaStatic.addGameObject2Lua(L, null, string.Empty);
				}else
				{
					LuaStatic.addGameObject2Lua(L, obj.collider, "Collider");
				}
			}else
			{
				LuaStatic.traceback(L, "nullobj call");
				LuaDLL.lua_error(L);
			}
			return 1;
		}

		[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
		public static int get_collider2D(IntPtr L)	//Component
		{
			UnityEngine.Component obj = Funcs.GetObj(L, 1) as UnityEngine.Component;
			if(obj != null)
			{
				if(obj.collider2D == null)
				{
					LuaStatic.addGameObject2Lua(L, null, string.Empty);
				}else
				{
					LuaStatic.addGameObject2Lua(L, obj.collider2D, "Collider2D");
				}
			}else
			{
				LuaStatic.traceback(L, "nullobj call");
				LuaDLL.lua_error(L);
			}
			return 1;
		}

		[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
		public static int get_constantForce(IntPtr L)	//Component
		{
			UnityEngine.Component obj = Funcs.GetObj(L, 1) as UnityEngine.Component;
			if(obj != null)
			{
				if(obj.constantForce == null)
				{
					LuaStatic.addGameObject2Lua(L, null, string.Empty);
				}else
				{
					LuaStatic.addGameObject2Lua(L, obj.constantForce, "ConstantForce");
				}
			}else
			{
				LuaStatic.traceback(L, "nullobj call");
				LuaDLL.lua_error(L);
			}
			return 1;
		}

		[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
		public static int get_gameObject(IntPtr L)	//Component
		{
			UnityEngine.Component obj = Funcs.GetObj(L, 1) as UnityEngine.Component;
			if(obj != null)
			{
				if(obj.gameObject == null)
				{
					LuaStatic.addGameObject2Lua(L, null, string.Empty);
				}else
				{
					LuaStatic.addGameObject2Lua(L, obj.gameObject, "GameObject");
				}
			}else
			{
				LuaStatic.traceback(L, "nullobj call");
				LuaDLL.lua_error(L);
			}
			return 1;
		}

		[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
		public static int get_guiText(IntPtr L)	//Component
		{
			UnityEngine.Component obj = Funcs.GetObj(L, 1) as UnityEngine.Component;
			if(obj != null)
			{
				if(obj.guiText == null)
				{
					LuaStatic.addGameObject2Lua(L, null, string.Empty);
				}else
				{
					LuaStatic.addGameObject2Lua(L, obj.guiText, "GUIText");
				}
			}else
			{
				LuaStatic.traceback(L, "nullobj call");
				LuaDLL.lua_error(L);
			}
			return 1;
		}

		[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
		public static int get_guiTexture(IntPtr L)	//Component
		{
			UnityEngine.Component obj = Funcs.GetObj(L, 1) as UnityEngine.Component;
			if(obj != null)
			{
				if(obj.guiTexture == null)
				{
					LuaStatic.addGameObject2Lua(L, null, string.Empty);
				}else
				{
					LuaStatic.addGameObject2Lua(L, obj.guiTexture, "GUITexture");
				}
			}else
			{
				LuaStatic.traceback(L, "nullobj call");
				LuaDLL.lua_error(L);
			}
			return 1;
		}

		[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
		public static int get_hingeJoint(IntPtr L)	//Component
		{
			UnityEngine.Component obj = Funcs.GetObj(L, 1) as UnityEngine.Component;
			if(obj != null)
			{
				if(obj.hingeJoint == null)
				{
					LuaStatic.addGameObject2Lua(L, null, string.Empty);
				}else
				{
					LuaStatic.addGameObject2Lua(L, obj.hingeJoint, "HingeJoint");
				}
			}else
			{
				LuaStatic.traceback(L, "nullobj call");
				LuaDLL.lua_error(L);
			}
			return 1;
		}

		[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
		public static int get_light(IntPtr L)	//Component
		{
			UnityEngine.Component obj = Funcs.GetObj(L, 1) as UnityEngine.Component;
			if(obj != null)
			{
				if(obj.light == null)
				{
					LuaStatic.addGameObject2Lua(L, null, string.Empty);
				}else
				{
					LuaStatic.addGameObject2Lua(L, obj.light, "Light");
				}
			}else
			{
				LuaStatic.traceback(L, "nullobj call");
				LuaDLL.lua_error(L);
			}
			return 1;
		}

		[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
		public static int get_particleEmitter(IntPtr L)	//Component
		{
			UnityEngine.Component obj = Funcs.GetObj(L, 1) as UnityEngine.Component;
			if(obj != null)
			{
				if(obj.particleEmitter == null)
				{
					LuaStatic.addGameObject2Lua(L, null, string.Empty);
				}else
				{
					LuaStatic.addGameObject2Lua(L, obj.particleEmitter, "ParticleEmitter");
				}
			}else
			{
				LuaStatic.traceback(L, "nullobj call");
				LuaDLL.lua_error(L);
			}
			return 1;
		}

		[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
		public static int get_particleSystem(IntPtr L)	//Component
		{
			UnityEngine.Component obj = Funcs.GetObj(L, 1) as UnityEngine.Component;
			if(obj != null)
			{
				if(obj.particleSystem == null)
				{
					LuaStatic.addGameObject2Lua(L, null, string.Empty);
				}else
				{
					LuaStatic.addGameObject2Lua(L, obj.particleSystem, "ParticleSystem");
				}
			}else
			{
				LuaStatic.traceback(L, "nullobj call");
				LuaDLL.lua_error(L);
			}
			return 1;
		}

		[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
		public static int get_renderer(IntPtr L)	//Component
		{
			UnityEngine.Component obj = Funcs.GetObj(L, 1) as UnityEngine.Component;
			if(obj != null)
			{
				if(obj.renderer == null)
				{
					LuaStatic.addGameObject2Lua(L, null, string.Empty);
				}else
				{
					LuaStatic.addGameObject2Lua(L, obj.renderer, "Renderer");
				}
			}else
			{
				LuaStatic.traceback(L, "nullobj call");
				LuaDLL.lua_error(L);
			}
			return 1;
		}

		[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
		public static int get_rigidbody(IntPtr L)	//Component
		{
			UnityEngine.Component obj = Funcs.GetObj(L, 1) as UnityEngine.Component;
			if(obj != null)
			{
				if(obj.rigidbody == null)
				{
					LuaStatic.addGameObject2Lua(L, null, string.Empty);
				}else
				{
					LuaStatic.addGameObject2Lua(L, obj.rigidbody, "Rigidbody");
				}
			}else
			{
				LuaStatic.traceback(L, "nullobj call");
				LuaDLL.lua_error(L);
			}
			return 1;
		}

		[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
		public static int get_rigidbody2D(IntPtr L)	//Component
		{
			UnityEngine.Component obj = Funcs.GetObj(L, 1) as UnityEngine.Component;
			if(obj != null)
			{
				if(obj.rigidbody2D == null)
				{
					LuaStatic.addGameObject2Lua(L, null, string.Empty);
				}else
				{
					LuaStatic.addGameObject2Lua(L, obj.rigidbody2D, "Rigidbody2D");
				}
			}else
			{
				LuaStatic.traceback(L, "nullobj call");
				LuaDLL.lua_error(L);
			}
			return 1;
		}

		[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
		public static int get_tag(IntPtr L)	//Component
		{
			UnityEngine.Component obj = Funcs.GetObj(L, 1) as UnityEngine.Component;
			if(obj != null)
			{
				// Tags are plain strings, so the value is pushed directly with lua_pushstring
				// instead of going through addGameObject2Lua.
				LuaDLL.lua_pushstring(L, obj.tag);
			}else
			{
				LuaStatic.traceback(L, "nullobj call");
				LuaDLL.lua_error(L);
			}
			return 1;
		}

		[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
		public static int set_tag(IntPtr L)	//Component
		{
			UnityEngine.Component obj = Funcs.GetObj(L, 1) as UnityEngine.Component;
			if(obj != null)
			{
				// Argument 2 holds the new tag text.
				obj.tag = LuaDLL.lua_tostring(L, 2);
			}else
			{
				LuaStatic.traceback(L, "nullobj call");
				LuaDLL.lua_error(L);
				return 1;
			}
			// A setter leaves nothing for Lua, so success reports zero results; only the error
			// path returns 1.
			return 0;
		}

		[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
		public static int get_transform(IntPtr L)	//Component
		{
			UnityEngine.Component obj = Funcs.GetObj(L, 1) as UnityEngine.Component;
			if(obj != null)
			{
				if(obj.transform == null)
				{
					LuaStatic.addGameObject2Lua(L, null, string.Empty);
				}else
				{
					LuaStatic.addGameObject2Lua(L, obj.transform, "Transform");
				}
			}else
			{
				LuaStatic.traceback(L, "nullobj call");
				LuaDLL.lua_error(L);
			}
			return 1;
		}

		[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
		public static int CompareTag(IntPtr L)	//Component
		{
			UnityEngine.Component obj = Funcs.GetObj(L, 1) as UnityEngine.Component;
			if(obj != null)
			{
				string tag = null;	//System.String
				// Argument 2 is the tag to test; the boolean from Component.CompareTag becomes the
				// single result.
				tag = LuaDLL.lua_tostring(L, 2);
				bool result = obj.CompareTag(tag);	//UnityEngine.Component:CompareTag(System.String tag)
				LuaDLL.lua_pushboolean(L, result);
			}else
			{
				LuaStatic.traceback(L, "nullobj call");
				LuaDLL.lua_error(L);
			}
			return 1;
		}

		[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
		public static int GetComponent(IntPtr L)	//Component
		{
			UnityEngine.Component obj = Funcs.GetObj(L, 1) as UnityEngine.Component;
			if(obj != null)
			{
				string type = null;	//System.String
				type = LuaDLL.lua_tostring(L, 2);
				// The lookup goes by type name, so the Lua caller passes a string such as
				// "Rigidbody" instead of a type object.
				UnityEngine.Component result = obj.GetComponent(type);	//UnityEngine.Component:GetComponent(System.String type)
				if(result == null)
				{
					LuaStatic.addGameObject2Lua(L, null, string.Empty);
				}else
				{
					// The caller's own string becomes the Lua type name of the pushed result, so
					// GetComponent("Light") pushes the found component labelled "Light".
					LuaStatic.addGameObject2Lua(L, result, type);
				}
			}else
			{
				LuaStatic.traceback(L, "nullobj call");
				LuaDLL.lua_error(L);
			}
			return 1;
		}

		[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
		public static int SendMessage(IntPtr L)	//Component
		{
			UnityEngine.Component obj = Funcs.GetObj(L, 1) as UnityEngine.Component;
			if(obj != null)
			{
				string methodName = null;	//System.String
				// Argument 2 names the method Unity will call on every MonoBehaviour of the
				// component's GameObject.
				methodName = LuaDLL.lua_tostring(L, 2);
				object value = null;	//System.Object
				// A nil argument 3 sends no payload; any other value is resolved through
				// Funcs.GetObj and passed to the receiving method.
				if(!LuaDLL.lua_isnil(L, 3))
				{
					value = Funcs.GetObj(L, 3);
				}else{
					value = null;
				}
				UnityEngine.SendMessageOptions options = UnityEngine.SendMessageOptions.RequireReceiver;	//UnityEngine.SendMessageOptions
				// Argument 4 replaces the default and is cast straight to the enum: 0 means
				// RequireReceiver and 1 DontRequireReceiver, and a missing argument reads as 0
				// through lua_tointeger.
				options = (UnityEngine.SendMessageOptions)LuaDLL.lua_tointeger(L, 4);
				obj.SendMessage(methodName, value, options);	//UnityEngine.Component:SendMessage(System.String methodName, System.Object value, UnityEngine.SendMessageOptions options)
			}else
			{
				LuaStatic.traceback(L, "nullobj call");
				LuaDLL.lua_error(L);
				return 1;
			}
			// SendMessage gives Lua nothing back, so success reports zero results.
			return 0;
		}

		/// <summary>
		/// Reports whether the handle at argument 1 still refers to a live Component, reading the
		/// raw userdata address from objs rather than calling Funcs.GetObj, so it has no
		/// null-target error path.
		/// </summary>
		[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
		public static int get_isnil(IntPtr L)
		{
			IntPtr us=LuaDLL.lua_touserdata(L,1);
			
			UnityEngine.Component obj=null;
			
			object dobj = null;
			if (objs.TryGetValue(us.ToInt64(), out dobj))
			{
				obj=(UnityEngine.Component)dobj;
				// obj==null uses Unity's overloaded equality, so a stored component that has been
				// destroyed reports true, just as a stored null does.
				LuaDLL.lua_pushboolean(L, (obj==null));
			}else
			{
				// A handle with no entry in objs also reports true.
				LuaDLL.lua_pushboolean(L, true);
			}
			return 1;		
		}

		public static void Register(IntPtr L)
		{
			// This table becomes mtComponent; after each callback push the table sits at -2 for
			// lua_setfield, which pops the callback and leaves the table back on top.
			LuaDLL.lua_newtable(L);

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

			LuaDLL.lua_pushstdcallcfunction(L, get_gameObject);
			LuaDLL.lua_setfield(L, -2, "get_gameObject");

			LuaDLL.lua_pushstdcallcfunction(L, get_guiText);
			LuaDLL.lua_setfield(L, -2, "get_guiText");

			LuaDLL.lua_pushstdcallcfunction(L, get_guiTexture);
			LuaDLL.lua_setfield(L, -2, "get_guiTexture");

			LuaDLL.lua_pushstdcallcfunction(L, get_hingeJoint);
			LuaDLL.lua_setfield(L, -2, "get_hingeJoint");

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

			LuaDLL.lua_pushstdcallcfunction(L, CompareTag);
			LuaDLL.lua_setfield(L, -2, "CompareTag");

			LuaDLL.lua_pushstdcallcfunction(L, GetComponent);
			LuaDLL.lua_setfield(L, -2, "GetComponent");

			LuaDLL.lua_pushstdcallcfunction(L, SendMessage);
			LuaDLL.lua_setfield(L, -2, "SendMessage");
            LuaDLL.lua_pushstdcallcfunction(L, get_isnil);
            LuaDLL.lua_setfield(L,-2, "get_isnil");

            // unbind maps to LuaStatic.removeGameObjectFrameCache, the same callback LuaDynamicObj
            // registers under that name.
            LuaDLL.lua_pushstdcallcfunction(L, LuaStatic.removeGameObjectFrameCache);
            LuaDLL.lua_setfield(L, -2, "unbind");

			// A copy goes to the global mtComponent so that the original stays on the stack for
			// the proxy built next.
			LuaDLL.lua_pushvalue(L, -1);
            LuaDLL.lua_setglobal(L, "mtComponent");

            // The proxy table: its __index is set to mtComponent, now at -2, so field lookups on
            // mtpComponent fall through to the callbacks.
            LuaDLL.lua_newtable(L);

            LuaDLL.lua_pushvalue(L, -2);
            LuaDLL.lua_setfield(L, -2, "__index");

			// Publishing the proxy as mtpComponent pops it off the stack.
			LuaDLL.lua_setglobal(L, "mtpComponent");

            // Removes the remaining mtComponent, so Register leaves the stack height as it found
            // it.
            LuaDLL.lua_pop(L, 1);
		}

		/// <summary>
		/// Reads the globals mtComponent and mtpObject, so this Register and the one that publishes
		/// mtpObject must both run first.
		/// </summary>
		public static void SetMtLink(IntPtr L)
		{
            LuaDLL.lua_getglobal(L, "mtComponent");
            LuaDLL.lua_getglobal(L, "mtpObject");
            // Sets mtpObject as the metatable of mtComponent, linking the Component callbacks to
            // the Object layer; the call pops mtpObject and leaves mtComponent on the stack.
            LuaDLL.lua_setmetatable(L, -2); //mtComponent
            // The first new table carries the type name and the __gc hook LuaStatic.GameObjectGC.
            LuaDLL.lua_newtable(L);
			//注册元表信息，以免被反射到的类型找不到元表。
			LuaDLL.lua_pushstring(L, "Component");
			LuaDLL.lua_setfield(L, -2, "name");			
            LuaDLL.lua_pushstdcallcfunction(L, LuaStatic.GameObjectGC);
            LuaDLL.lua_setfield(L, -2, "__gc");
            LuaDLL.lua_newtable(L);
            LuaDLL.lua_getglobal(L, "createcstable");
            // The stack is now mtComponent, info table, second table, createcstable, and each push
            // moves the next slot to -4. The call therefore becomes createcstable(mtComponent,
            // info table, second table).
            LuaDLL.lua_pushvalue(L, -4);
            LuaDLL.lua_pushvalue(L, -4);
            LuaDLL.lua_pushvalue(L, -4);
            // Runs createcstable in protected mode with three arguments and no results, popping
            // the function and its arguments.
            LuaDLL.lua_pcall(L, 3, 0, 0);
            // Pops the second table and makes it the metatable of the info table, which setglobal
            // then publishes as Component.
            LuaDLL.lua_setmetatable(L, -2);
            LuaDLL.lua_setglobal(L, "Component");
            // Removes mtComponent, the last item left from the first getglobal.
            LuaDLL.lua_pop(L, 1);
        }

	}
}
