// Stand-in for the Unity engine: UnityEngine.Networking.UnityWebRequest (real HTTP through HttpClient).
using System;
using System.Collections.Generic;

namespace UnityEngine.Networking
{
	/// <summary>
	/// An HTTP request sent on a background task by SendWebRequest. result/error/responseCode and the
	/// downloadHandler's data are set when isDone turns true.
	/// </summary>
	public class UnityWebRequest
	{
		public enum Result
		{
			InProgress = 0,
			Success = 1,
			ConnectionError = 2,
			ProtocolError = 3
		}

		readonly string __url;
		readonly string __method;
		readonly List<KeyValuePair<string, string>> __headers = new List<KeyValuePair<string, string>>();
		HttpJob __job;

		public UnityWebRequest(string url, string method)
		{
			__url = url;
			__method = method;
		}

		public UploadHandler uploadHandler { get; set; }

		public DownloadHandler downloadHandler { get; set; }

		public void SetRequestHeader(string name, string value)
		{
			__headers.Add(new KeyValuePair<string, string>(name, value));
		}

		/// <summary>Starts the request; yield the returned operation in a coroutine to wait for it.</summary>
		public UnityWebRequestAsyncOperation SendWebRequest()
		{
			if (__job != null)
				throw new InvalidOperationException("UnityWebRequest has already been sent; its request cannot be sent again.");
			byte[] body = uploadHandler == null ? null : uploadHandler.__data;
			DownloadHandler dh = downloadHandler;
			__job = HttpJob.Start(__method, __url, __headers, body, delegate(HttpJob _job)
			{
				if (dh != null)
					dh.__data = _job.data;
			});
			return new UnityWebRequestAsyncOperation(this);
		}

		public bool isDone
		{
			get { return __job != null && __job.isDone; }
		}

		public Result result
		{
			get
			{
				if (!isDone)
					return Result.InProgress;
				if (__job.transportError != null)
					return Result.ConnectionError;
				if (__job.status >= 400)
					return Result.ProtocolError;
				return Result.Success;
			}
		}

		/// <summary>Null on success; "HTTP/1.1 404 Not Found" style for an HTTP error; a message when no answer came.</summary>
		public string error
		{
			get
			{
				if (!isDone)
					return null;
				if (__job.transportError != null)
					return __job.transportError;
				if (__job.status >= 400)
					return "HTTP/1.1 " + __job.status + " " + __job.reason;
				return null;
			}
		}

		/// <summary>The HTTP status, 0 when no answer came.</summary>
		public long responseCode
		{
			get { return isDone ? __job.status : 0; }
		}
	}
}
