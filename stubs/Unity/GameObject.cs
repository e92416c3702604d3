// Stand-in for the Unity engine: UnityEngine.GameObject (active flag, components, transform tree).
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	/// <summary>
	/// A node of the scene: an active flag, a RectTransform (every object has one here) and components.
	/// </summary>
	public class GameObject : Object
	{
		internal readonly List<Component> __components = new List<Component>();
		internal RectTransform __transform;
		internal bool __activeSelf = true;

		public GameObject(string name)
		{
			this.name = name;
			__transform = new RectTransform();
			__transform.__gameObject = this;
			__components.Add(__transform);
			EngineLoop.RegisterObject(this);
		}

		public Transform transform
		{
			get { return __transform; }
		}

		public GameObject gameObject
		{
			get { return this; }
		}

		public bool activeSelf
		{
			get { return __activeSelf; }
		}

		/// <summary>True when this object and all its parents are active.</summary>
		public bool activeInHierarchy
		{
			get
			{
				GameObject g = this;
				while (g != null)
				{
					if (!g.__activeSelf)
						return false;
					Transform p = g.__transform.__parent;
					g = p == null ? null : p.__gameObject;
				}
				return true;
			}
		}

		/// <summary>Sets the active flag; sends Awake/OnEnable or OnDisable where activeInHierarchy changes.</summary>
		public void SetActive(bool value)
		{
			if (value == __activeSelf)
				return;
			bool was = activeInHierarchy;
			__activeSelf = value;
			Lifecycle.HierarchyActiveChanged(this, was);
		}

		public T AddComponent<T>() where T : Component
		{
			return (T)AddComponent(typeof(T));
		}

		/// <summary>Adds a component; on an object active in the hierarchy Awake and OnEnable run before it returns.</summary>
		public Component AddComponent(Type componentType)
		{
			if (typeof(Transform).IsAssignableFrom(componentType))
				return __transform;
			Component c = (Component)Activator.CreateInstance(componentType, true);
			attach(c);
			MonoBehaviour mb = c as MonoBehaviour;
			if (mb != null && activeInHierarchy)
				Lifecycle.AwakeAndEnable(mb);
			return c;
		}

		internal void attach(Component _c)
		{
			_c.__gameObject = this;
			__components.Add(_c);
			MonoBehaviour mb = _c as MonoBehaviour;
			if (mb != null)
				EngineLoop.RegisterBehaviour(mb);
		}

		public T GetComponent<T>()
		{
			for (int i = 0; i < __components.Count; i++)
			{
				if (__components[i] is T)
					return (T)(object)__components[i];
			}
			return default(T);
		}

		public T[] GetComponents<T>()
		{
			List<T> res = new List<T>();
			collect<T>(res);
			return res.ToArray();
		}

		/// <summary>First component of type T on this object or its descendants (depth first); inactive ones only if asked.</summary>
		public T GetComponentInChildren<T>(bool includeInactive = false)
		{
			T[] all = GetComponentsInChildren<T>(includeInactive);
			return all.Length > 0 ? all[0] : default(T);
		}

		public T[] GetComponentsInChildren<T>(bool includeInactive = false)
		{
			List<T> res = new List<T>();
			if (includeInactive || activeInHierarchy)
				collectInChildren<T>(res, includeInactive);
			return res.ToArray();
		}

		/// <summary>First component of type T on this object or its parents (active or not).</summary>
		public T GetComponentInParent<T>()
		{
			GameObject g = this;
			while (g != null)
			{
				T c = g.GetComponent<T>();
				if (c != null)
					return c;
				Transform p = g.__transform.__parent;
				g = p == null ? null : p.__gameObject;
			}
			return default(T);
		}

		void collect<T>(List<T> _res)
		{
			for (int i = 0; i < __components.Count; i++)
			{
				if (__components[i] is T)
					_res.Add((T)(object)__components[i]);
			}
		}

		void collectInChildren<T>(List<T> _res, bool _includeInactive)
		{
			collect<T>(_res);
			List<Transform> children = __transform.__children;
			for (int i = 0; i < children.Count; i++)
			{
				GameObject child = children[i].__gameObject;
				if (_includeInactive || child.__activeSelf)
					child.collectInChildren<T>(_res, _includeInactive);
			}
		}
	}
}
