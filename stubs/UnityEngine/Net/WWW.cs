/*
 * Stand-in for UnityEngine.WWW. Not the real engine class: a real HTTP request made with
 * System.Net.Http.HttpClient in the background. WWW(url) is a GET; WWW(url, postData, headers) a POST
 * of that body with those headers. A coroutine that yields it waits until the answer has come
 * (isDone); then text, bytes and error (null on success) hold the answer.
 */
using System;
using System.Collections;
using System.Net.Http;
using System.Text;
using System.Threading.Tasks;

namespace UnityEngine
{
	public class WWW : CustomYieldInstruction
	{
		static readonly HttpClient client = new HttpClient();
		readonly string requestUrl;
		volatile bool done;
		byte[] body;
		string failure;

		public WWW(string url)
		{
			requestUrl = url;
			Send(new HttpRequestMessage(HttpMethod.Get, url));
		}

		public WWW(string url, byte[] postData, Hashtable headers)
		{
			requestUrl = url;
			HttpRequestMessage request = new HttpRequestMessage(HttpMethod.Post, url);
			request.Content = new ByteArrayContent(postData ?? new byte[0]);
			bool typeGiven = false;
			if (headers != null)
			{
				foreach (DictionaryEntry h in headers)
				{
					string name = h.Key.ToString();
					string value = h.Value == null ? "" : h.Value.ToString();
					if (!request.Headers.TryAddWithoutValidation(name, value))
						request.Content.Headers.TryAddWithoutValidation(name, value);
					if (name.Equals("Content-Type", StringComparison.OrdinalIgnoreCase))
						typeGiven = true;
				}
			}
			if (!typeGiven)
				request.Content.Headers.TryAddWithoutValidation("Content-Type", "application/x-www-form-urlencoded");
			Send(request);
		}

		void Send(HttpRequestMessage request)
		{
			Console.WriteLine("[WWW] " + request.Method + " " + requestUrl);
			Task.Run(async () =>
			{
				try
				{
					using (HttpResponseMessage response = await client.SendAsync(request))
					{
						body = await response.Content.ReadAsByteArrayAsync();
						if (!response.IsSuccessStatusCode)
							failure = (int)response.StatusCode + " " + response.ReasonPhrase;
					}
				}
				catch (Exception e)
				{
					failure = e.Message;
				}
				finally
				{
					request.Dispose();
					done = true;
				}
			});
		}

		public string url { get { return requestUrl; } }
		public bool isDone { get { return done; } }
		public byte[] bytes { get { return done && body != null ? body : new byte[0]; } }
		public string text { get { return Encoding.UTF8.GetString(bytes); } }
		/// <summary>Null on success; the failure or the HTTP status otherwise.</summary>
		public string error { get { return done ? failure : null; } }
		public override bool keepWaiting { get { return !done; } }
	}
}
