// Stand-in for the Unity engine: UnityEngine.Networking.DownloadHandler and DownloadHandlerBuffer (response body).
using System.Text;

namespace UnityEngine.Networking
{
	/// <summary>Receives the body of the response (filled when the request is done).</summary>
	public class DownloadHandler
	{
		internal byte[] __data;

		/// <summary>The body as UTF-8 text (null before the request is done).</summary>
		public string text
		{
			get { return __data == null ? null : Encoding.UTF8.GetString(__data); }
		}
	}

	/// <summary>Keeps the body in memory.</summary>
	public sealed class DownloadHandlerBuffer : DownloadHandler
	{
	}
}
