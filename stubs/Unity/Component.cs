// Stand-in for the Unity engine: UnityEngine.Component, something attached to a GameObject.
namespace UnityEngine
{
	/// <summary>A part of a GameObject; component queries are forwarded to the GameObject.</summary>
	public class Component : Object
	{
		internal GameObject __gameObject;

		public GameObject gameObject
		{
			get { return __gameObject; }
		}

		public Transform transform
		{
			get { return __gameObject == null ? null : __gameObject.transform; }
		}

		/// <summary>The name of the GameObject.</summary>
		public override string name
		{
			get { return __gameObject == null ? base.name : __gameObject.name; }
			set { if (__gameObject == null) base.name = value; else __gameObject.name = value; }
		}

		public T GetComponent<T>()
		{
			return __gameObject.GetComponent<T>();
		}

		public T GetComponentInChildren<T>(bool includeInactive = false)
		{
			return __gameObject.GetComponentInChildren<T>(includeInactive);
		}

		public T[] GetComponentsInChildren<T>(bool includeInactive = false)
		{
			return __gameObject.GetComponentsInChildren<T>(includeInactive);
		}

		public T GetComponentInParent<T>()
		{
			return __gameObject.GetComponentInParent<T>();
		}
	}
}
