// Stand-in for the Unity engine: UnityEngine.Object, the base of every engine object (name, Instantiate, Destroy).
using System;

namespace UnityEngine
{
	/// <summary>
	/// Base of engine objects. Equality is plain reference equality; a destroyed object is not null.
	/// </summary>
	public class Object
	{
		string __name = "";
		internal bool __destroyed;

		public virtual string name
		{
			get { return __name; }
			set { __name = value; }
		}

		/// <summary>Clones a GameObject tree (or the tree of a component) with its components; see ObjectCloner.</summary>
		public static T Instantiate<T>(T original) where T : Object
		{
			return Instantiate<T>(original, null);
		}

		/// <summary>Clones and puts the clone under the given parent.</summary>
		public static T Instantiate<T>(T original, Transform parent) where T : Object
		{
			if (original == null)
				throw new ArgumentException("The Object you want to instantiate is null.");
			return (T)ObjectCloner.Clone(original, parent);
		}

		/// <summary>Destroys the object at the end of the current frame (OnDisable/OnDestroy are sent then).</summary>
		public static void Destroy(Object obj)
		{
			if (!ReferenceEquals(obj, null))
				EngineLoop.QueueDestroy(obj);
		}

		internal Object copyMembers()
		{
			return (Object)MemberwiseClone();
		}
	}
}
