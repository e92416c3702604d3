// Stand-in for the Unity engine: UnityEngine.Networking.UnityWebRequestAsyncOperation.
namespace UnityEngine.Networking
{
	/// <summary>Returned by SendWebRequest; done when the request is.</summary>
	public sealed class UnityWebRequestAsyncOperation : AsyncOperation
	{
		readonly UnityWebRequest __request;

		internal UnityWebRequestAsyncOperation(UnityWebRequest _request)
		{
			__request = _request;
		}

		internal override bool getDone()
		{
			return __request.isDone;
		}
	}
}
