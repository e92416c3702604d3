// Stand-in for the Unity engine: UnityEngine.Vector3 (mutable struct).
namespace UnityEngine
{
	/// <summary>A 3D vector with public fields.</summary>
	public struct Vector3
	{
		public float x;
		public float y;
		public float z;

		public Vector3(float x, float y, float z)
		{
			this.x = x;
			this.y = y;
			this.z = z;
		}

		public static Vector3 one
		{
			get { return new Vector3(1, 1, 1); }
		}
	}
}
