// Stand-in for the Unity engine: UnityEngine.Resources (this build has no bundled assets).
using System;

namespace UnityEngine
{
	/// <summary>No assets are bundled: Load answers null, LoadAll an empty array.</summary>
	public static class Resources
	{
		public static Object Load(string path, Type systemTypeInstance)
		{
			return null;
		}

		public static T[] LoadAll<T>(string path) where T : Object
		{
			return new T[0];
		}

		public static AsyncOperation UnloadUnusedAssets()
		{
			AsyncOperation op = new AsyncOperation();
			op.__done = true;
			return op;
		}
	}
}
