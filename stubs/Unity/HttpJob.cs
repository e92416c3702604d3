// Stand-in for the Unity engine: internal HTTP transfer for WWW and UnityWebRequest (shared HttpClient, background task).
using System;
using System.Collections.Generic;
using System.Net.Http;
using System.Threading;
using System.Threading.Tasks;

namespace UnityEngine
{
	/// <summary>One HTTP request run on a background task. Results are readable once isDone is true.</summary>
	internal sealed class HttpJob
	{
		static readonly HttpClient s_client = new HttpClient();
		static int s_inFlight;

		volatile bool __done;
		internal long status;
		internal string reason;
		internal byte[] data;
		/// <summary>Set when no HTTP answer came (connection failure, bad URL).</summary>
		internal string transportError;

		/// <summary>Requests started and not finished (pending work for EngineLoop.RunUntilIdle).</summary>
		internal static int InFlight
		{
			get { return Volatile.Read(ref s_inFlight); }
		}

		internal bool isDone
		{
			get { return __done; }
		}

		/// <summary>
		/// Starts the request; a body is sent as application/octet-stream unless a Content-Type header is given.
		/// _onDone (may be null) runs on the background task before isDone turns true.
		/// </summary>
		internal static HttpJob Start(string _method, string _url, List<KeyValuePair<string, string>> _headers, byte[] _body, Action<HttpJob> _onDone)
		{
			HttpJob job = new HttpJob();
			Interlocked.Increment(ref s_inFlight);
			Task.Run(async delegate()
			{
				try
				{
					using (HttpRequestMessage req = new HttpRequestMessage(new HttpMethod(_method), _url))
					{
						string contentType = "application/octet-stream";
						if (_headers != null)
						{
							for (int i = 0; i < _headers.Count; i++)
							{
								if (string.Equals(_headers[i].Key, "Content-Type", StringComparison.OrdinalIgnoreCase))
									contentType = _headers[i].Value;
								else
									req.Headers.TryAddWithoutValidation(_headers[i].Key, _headers[i].Value);
							}
						}
						if (_body != null)
						{
							req.Content = new ByteArrayContent(_body);
							req.Content.Headers.TryAddWithoutValidation("Content-Type", contentType);
						}
						using (HttpResponseMessage res = await s_client.SendAsync(req).ConfigureAwait(false))
						{
							job.status = (long)res.StatusCode;
							job.reason = res.ReasonPhrase;
							job.data = await res.Content.ReadAsByteArrayAsync().ConfigureAwait(false);
						}
					}
				}
				catch (HttpRequestException)
				{
					job.transportError = "Cannot connect to destination host";
				}
				catch (Exception e)
				{
					job.transportError = e.Message;
				}
				try
				{
					if (_onDone != null)
						_onDone(job);
				}
				finally
				{
					job.__done = true;
					Interlocked.Decrement(ref s_inFlight);
				}
			});
			return job;
		}
	}
}
