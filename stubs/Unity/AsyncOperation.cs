// Stand-in for the Unity engine: UnityEngine.AsyncOperation (scene loads, asset unloads, web requests).
namespace UnityEngine
{
	/// <summary>An operation that completes later; a coroutine yielding it waits until isDone.</summary>
	public class AsyncOperation : YieldInstruction
	{
		internal bool __done;

		internal AsyncOperation()
		{
		}

		public bool isDone
		{
			get { return getDone(); }
		}

		internal virtual bool getDone()
		{
			return __done;
		}
	}
}
