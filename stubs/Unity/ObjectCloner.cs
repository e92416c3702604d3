// Stand-in for the Unity engine: internal deep clone used by Object.Instantiate.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;
using UnityEngine.Events;

namespace UnityEngine
{
	/// <summary>
	/// Clones a GameObject tree with its components. Every instance field of a component (public or not,
	/// declared below the engine's base classes) is copied: references to objects/components of the cloned
	/// tree are re-pointed to their clones, others stay. Arrays, List and Dictionary values and UnityEvents
	/// are copied into new containers (elements re-pointed the same way); delegates bound to an object of
	/// the tree are re-bound to its clone. Awake/OnEnable run on the clone when it is active in the hierarchy.
	/// </summary>
	internal static class ObjectCloner
	{
		const BindingFlags Fields = BindingFlags.DeclaredOnly | BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic;

		internal static Object Clone(Object _original, Transform _parent)
		{
			GameObject rootGo = _original as GameObject;
			Component comp = _original as Component;
			if (rootGo == null && comp != null)
				rootGo = comp.__gameObject;
			if (rootGo == null)
				return _original.copyMembers();

			Dictionary<object, object> map = new Dictionary<object, object>(ReferenceEqualityComparer.Instance);
			List<Component> originals = new List<Component>();
			GameObject clone = cloneTree(rootGo, map, originals);
			clone.name = rootGo.name + "(Clone)";
			for (int i = 0; i < originals.Count; i++)
				copyFields(originals[i], (Component)map[originals[i]], map);

			if (_parent != null)
			{
				clone.__transform.__parent = _parent;
				_parent.__children.Add(clone.__transform);
			}
			if (clone.activeInHierarchy)
				Lifecycle.HierarchyActiveChanged(clone, false);
			return rootGo == _original ? clone : (Object)map[_original];
		}

		static GameObject cloneTree(GameObject _go, Dictionary<object, object> _map, List<Component> _originals)
		{
			GameObject c = new GameObject(_go.name);
			c.__activeSelf = _go.__activeSelf;
			c.__transform.copyValuesFrom(_go.__transform);
			_map[_go] = c;
			_map[_go.__transform] = c.__transform;
			for (int i = 0; i < _go.__components.Count; i++)
			{
				Component oc = _go.__components[i];
				if (oc is Transform)
					continue;
				Component cc = (Component)Activator.CreateInstance(oc.GetType(), true);
				c.attach(cc);
				_map[oc] = cc;
				_originals.Add(oc);
			}
			for (int i = 0; i < _go.__transform.__children.Count; i++)
			{
				GameObject child = cloneTree(_go.__transform.__children[i].__gameObject, _map, _originals);
				child.__transform.__parent = c.__transform;
				c.__transform.__children.Add(child.__transform);
			}
			return c;
		}

		static void copyFields(Component _from, Component _to, Dictionary<object, object> _map)
		{
			for (Type t = _from.GetType(); t != null && t != typeof(MonoBehaviour) && t != typeof(Behaviour) && t != typeof(Component); t = t.BaseType)
			{
				FieldInfo[] fields = t.GetFields(Fields);
				for (int i = 0; i < fields.Length; i++)
					fields[i].SetValue(_to, remap(fields[i].GetValue(_from), _map));
			}
		}

		static object remap(object _v, Dictionary<object, object> _map)
		{
			if (_v == null)
				return null;
			object mapped;
			if (_v is Object)
				return _map.TryGetValue(_v, out mapped) ? mapped : _v;
			if (_v is UnityEventBase)
				return ((UnityEventBase)_v).cloneWith(delegate(Delegate _d) { return remapDelegate(_d, _map); });
			if (_v is Delegate)
				return remapDelegate((Delegate)_v, _map);
			Type type = _v.GetType();
			if (type.IsArray)
			{
				Array src = (Array)_v;
				if (type.GetElementType().IsValueType)
					return src.Clone();
				Array dst = Array.CreateInstance(type.GetElementType(), src.Length);
				for (int i = 0; i < src.Length; i++)
					dst.SetValue(remap(src.GetValue(i), _map), i);
				return dst;
			}
			if (type.IsGenericType && type.GetGenericTypeDefinition() == typeof(List<>))
			{
				IList list = (IList)Activator.CreateInstance(type);
				foreach (object e in (IList)_v)
					list.Add(remap(e, _map));
				return list;
			}
			if (type.IsGenericType && type.GetGenericTypeDefinition() == typeof(Dictionary<,>))
			{
				IDictionary dict = (IDictionary)Activator.CreateInstance(type);
				foreach (DictionaryEntry e in (IDictionary)_v)
					dict.Add(remap(e.Key, _map), remap(e.Value, _map));
				return dict;
			}
			return _v;
		}

		static Delegate remapDelegate(Delegate _d, Dictionary<object, object> _map)
		{
			Delegate[] parts = _d.GetInvocationList();
			Delegate res = null;
			for (int i = 0; i < parts.Length; i++)
			{
				Delegate p = parts[i];
				object target;
				if (p.Target != null && _map.TryGetValue(p.Target, out target))
					p = Delegate.CreateDelegate(p.GetType(), target, p.Method);
				res = Delegate.Combine(res, p);
			}
			return res;
		}
	}
}
