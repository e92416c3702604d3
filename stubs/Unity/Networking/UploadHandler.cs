// Stand-in for the Unity engine: UnityEngine.Networking.UploadHandler and UploadHandlerRaw (request body).
namespace UnityEngine.Networking
{
	/// <summary>The body of a request.</summary>
	public class UploadHandler
	{
		internal byte[] __data;

		public byte[] data
		{
			get { return __data; }
		}

		/// <summary>Content-Type of the body when no Content-Type header is set (default application/octet-stream).</summary>
		public string contentType { get; set; }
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
