// Stand-in for the Unity engine: internal delivery of the script messages (Awake, OnEnable, OnDisable, OnDestroy ...).
using System;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
	/// <summary>Finds message methods by reflection (any visibility, base classes too) and sends them.</summary>
	internal static class Lifecycle
	{
		static readonly Dictionary<Type, Dictionary<string, MethodInfo>> s_messages = new Dictionary<Type, Dictionary<string, MethodInfo>>();

		/// <summary>The parameterless instance method of that name on the type or a base below MonoBehaviour, or null.</summary>
		internal static MethodInfo FindMessage(Type _type, string _name)
		{
			Dictionary<string, MethodInfo> byName;
			if (!s_messages.TryGetValue(_type, out byName))
			{
				byName = new Dictionary<string, MethodInfo>();
				s_messages[_type] = byName;
			}
			MethodInfo m;
			if (byName.TryGetValue(_name, out m))
				return m;
			const BindingFlags flags = BindingFlags.DeclaredOnly | BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic;
			for (Type t = _type; t != null && t != typeof(MonoBehaviour); t = t.BaseType)
			{
				m = t.GetMethod(_name, flags, null, Type.EmptyTypes, null);
				if (m != null)
					break;
			}
			byName[_name] = m;
			return m;
		}

		/// <summary>Calls the message if the script has it; an exception is logged, as Unity does. Returns the method's result.</summary>
		internal static object Send(MonoBehaviour _mb, string _message)
		{
			MethodInfo m = FindMessage(_mb.GetType(), _message);
			if (m == null)
				return null;
			try
			{
				return m.Invoke(_mb, BindingFlags.DoNotWrapExceptions, null, null, null);
			}
			catch (Exception e)
			{
				Debug.LogException(e);
				return null;
			}
		}

		internal static void AwakeAndEnable(MonoBehaviour _mb)
		{
			if (_mb.__destroyed)
				return;
			if (!_mb.__awoken)
			{
				_mb.__awoken = true;
				Send(_mb, "Awake");
			}
			if (!_mb.__enableSent && !_mb.__destroyed && _mb.__gameObject.activeInHierarchy)
			{
				_mb.__enableSent = true;
				Send(_mb, "OnEnable");
			}
		}

		internal static void Disable(MonoBehaviour _mb)
		{
			if (_mb.__enableSent)
			{
				_mb.__enableSent = false;
				Send(_mb, "OnDisable");
			}
		}

		/// <summary>Called after a change that may have changed _go's activeInHierarchy (was = before).</summary>
		internal static void HierarchyActiveChanged(GameObject _go, bool _was)
		{
			bool now = _go.activeInHierarchy;
			if (now == _was)
				return;
			if (now)
				activateTree(_go);
			else
				deactivateTree(_go);
		}

		static void activateTree(GameObject _go)
		{
			Component[] comps = _go.__components.ToArray();
			for (int i = 0; i < comps.Length; i++)
			{
				if (!_go.activeInHierarchy)
					return;
				MonoBehaviour mb = comps[i] as MonoBehaviour;
				if (mb != null)
					AwakeAndEnable(mb);
			}
			Transform[] children = _go.__transform.__children.ToArray();
			for (int i = 0; i < children.Length; i++)
			{
				GameObject child = children[i].__gameObject;
				if (child.__activeSelf && child.activeInHierarchy)
					activateTree(child);
			}
		}

		static void deactivateTree(GameObject _go)
		{
			Component[] comps = _go.__components.ToArray();
			for (int i = 0; i < comps.Length; i++)
			{
				MonoBehaviour mb = comps[i] as MonoBehaviour;
				if (mb != null)
				{
					Disable(mb);
					EngineLoop.StopCoroutines(mb);
				}
			}
			Transform[] children = _go.__transform.__children.ToArray();
			for (int i = 0; i < children.Length; i++)
			{
				GameObject child = children[i].__gameObject;
				if (child.__activeSelf)
					deactivateTree(child);
			}
		}

		/// <summary>Destroys now: OnDisable and OnDestroy to the scripts and to those of all descendants, then unlinks.</summary>
		internal static void DestroyNow(Object _o)
		{
			if (_o.__destroyed)
				return;
			GameObject go = _o as GameObject;
			if (go != null)
			{
				destroyGameObject(go);
				return;
			}
			Component c = _o as Component;
			if (c != null)
			{
				if (c is Transform)
				{
					Debug.LogError("Can't destroy Transform component of '" + c.name + "'. If you want to destroy the game object, please call 'Destroy' on the game object instead.");
					return;
				}
				destroyComponent(c);
				if (c.__gameObject != null)
					c.__gameObject.__components.Remove(c);
				return;
			}
			// Any other object is only flagged as destroyed; unlike Unity, where a destroyed
			// object compares equal to null, the reference here stays non-null.
			_o.__destroyed = true;
		}

		static void destroyComponent(Component _c)
		{
			_c.__destroyed = true;
			MonoBehaviour mb = _c as MonoBehaviour;
			if (mb == null)
				return;
			Disable(mb);
			EngineLoop.StopCoroutines(mb);
			EngineLoop.CancelInvokes(mb);
			if (mb.__awoken)
				Send(mb, "OnDestroy");
			EngineLoop.UnregisterBehaviour(mb);
		}

		static void destroyGameObject(GameObject _go)
		{
			_go.__destroyed = true;
			Component[] comps = _go.__components.ToArray();
			for (int i = 0; i < comps.Length; i++)
				destroyComponent(comps[i]);
			Transform[] children = _go.__transform.__children.ToArray();
			for (int i = 0; i < children.Length; i++)
				destroyGameObject(children[i].__gameObject);
			Transform p = _go.__transform.__parent;
			if (p != null)
			{
				p.__children.Remove(_go.__transform);
				_go.__transform.__parent = null;
			}
			EngineLoop.UnregisterObject(_go);
		}
	}
}
