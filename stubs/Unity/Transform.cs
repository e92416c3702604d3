// Stand-in for the Unity engine: UnityEngine.Transform (parent and children, plain position values).
using System.Collections.Generic;

namespace UnityEngine
{
	/// <summary>The place of a GameObject in the tree. Positions and scales are plain stored values.</summary>
	public class Transform : Component
	{
		internal Transform __parent;
		internal readonly List<Transform> __children = new List<Transform>();
		internal Vector3 __localScale = Vector3.one;
		internal Vector3 __eulerAngles;

		public int childCount
		{
			get { return __children.Count; }
		}

		public Vector3 localScale
		{
			get { return __localScale; }
			set { __localScale = value; }
		}

		public Transform GetChild(int index)
		{
			return __children[index];
		}

		/// <summary>Child by name, or by a path "a/b" of names; null if none.</summary>
		public Transform Find(string n)
		{
			Transform t = this;
			string[] parts = n.Split('/');
			for (int p = 0; p < parts.Length && t != null; p++)
			{
				Transform found = null;
				for (int i = 0; i < t.__children.Count; i++)
				{
					if (t.__children[i].name == parts[p])
					{
						found = t.__children[i];
						break;
					}
				}
				t = found;
			}
			return t;
		}

		/// <summary>Moves under p (null = root); sends activation messages where activeInHierarchy changes.</summary>
		public void SetParent(Transform p, bool worldPositionStays)
		{
			if (p == __parent)
				return;
			bool was = __gameObject.activeInHierarchy;
			if (__parent != null)
				__parent.__children.Remove(this);
			__parent = p;
			if (p != null)
				p.__children.Add(this);
			Lifecycle.HierarchyActiveChanged(__gameObject, was);
		}

		public void Rotate(float xAngle, float yAngle, float zAngle)
		{
			__eulerAngles = new Vector3(__eulerAngles.x + xAngle, __eulerAngles.y + yAngle, __eulerAngles.z + zAngle);
		}

		internal virtual void copyValuesFrom(Transform _o)
		{
			__localScale = _o.__localScale;
			__eulerAngles = _o.__eulerAngles;
		}
	}
}
