// Stand-in for the Unity engine: UnityEngine.WWW, the legacy download object (real HTTP GET).
namespace UnityEngine
{
	/// <summary>Starts a GET at construction; a coroutine yielding it waits until isDone.</summary>
	public class WWW
	{
		readonly HttpJob __job;

		public WWW(string url)
		{
			__job = HttpJob.Start("GET", url, null, null, null);
		}

		public bool isDone
		{
			get { return __job.isDone; }
		}

		/// <summary>Null on success; "404 Not Found" style text for an HTTP error; a message when no answer came.</summary>
		public string error
		{
			get
			{
				if (!__job.isDone)
					return null;
				if (__job.transportError != null)
					return __job.transportError;
				if (__job.status >= 400)
					return __job.status + " " + __job.reason;
				return null;
			}
		}

		/// <summary>A new texture decoded from the bytes; when they are not an image, an 8x8 texture (as Unity gives). Null until done.</summary>
		public Texture2D texture
		{
			get
			{
				if (!__job.isDone)
					return null;
				Texture2D tex = new Texture2D(8, 8);
				tex.LoadImage(__job.data);
				return tex;
			}
		}
	}
}
