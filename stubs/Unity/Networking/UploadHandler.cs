// Stand-in for the Unity engine: UnityEngine.Networking.UploadHandler and UploadHandlerRaw (request body).
namespace UnityEngine.Networking
{
	/// <summary>The body of a request.</summary>
	public class UploadHandler
	{
		internal byte[] __data;
	}

	/// <summary>A body given as bytes.</summary>
	public sealed class UploadHandlerRaw : UploadHandler
	{
		public UploadHandlerRaw(byte[] data)
		{
			__data = data;
		}
	}
}
