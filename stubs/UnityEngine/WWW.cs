// Stand-in for Unity's WWW and WWWForm: a real HTTP request made with System.Net.Http; a coroutine
// that yields the WWW waits until it is done. The setting WWW_HOSTS (an environment variable such as
// "promo-service.example=127.0.0.1:8765", pairs separated by commas) sends the requests for a host to
// a server on this machine, over plain HTTP. The host's frames run faster than real time, so a
// yielded WWW holds the frame after the one it was yielded in until its response has come (the
// request's own timeout bounds the wait).
using System;
using System.Collections.Generic;
using System.Net.Http;
using System.Text;
using System.Threading.Tasks;

namespace UnityEngine
{
	public class WWWForm
	{
		internal readonly List<KeyValuePair<string, string>> fields = new List<KeyValuePair<string, string>>();

		public void AddField(string fieldName, string value)
		{
			fields.Add(new KeyValuePair<string, string>(fieldName, value));
		}

		public void AddField(string fieldName, int i)
		{
			AddField(fieldName, i.ToString());
		}
	}

	public class WWW : CustomYieldInstruction
	{
		private static readonly HttpClient client = new HttpClient();

		private readonly Task<HttpResponseMessage> request;
		private string errorText;
		private byte[] responseBytes;
		private int yieldFrame = -1;

		/// <summary>Gets the URL.</summary>
		public WWW(string url)
		{
			request = client.GetAsync(Redirect(url));
		}

		/// <summary>Posts the form to the URL.</summary>
		public WWW(string url, WWWForm form)
		{
			request = client.PostAsync(Redirect(url), new FormUrlEncodedContent(form.fields));
		}

		private static string Redirect(string url)
		{
			Uri uri = new Uri(url);
			foreach (string pair in (Environment.GetEnvironmentVariable("WWW_HOSTS") ?? string.Empty).Split(',', StringSplitOptions.RemoveEmptyEntries))
			{
				string[] hostAndAddress = pair.Split('=', 2);
				if (hostAndAddress.Length == 2 && string.Equals(hostAndAddress[0].Trim(), uri.Host, StringComparison.OrdinalIgnoreCase))
				{
					return "http://" + hostAndAddress[1].Trim() + uri.PathAndQuery;
				}
			}
			return url;
		}

		public bool isDone
		{
			get { return request.IsCompleted; }
		}

		public override bool keepWaiting
		{
			get
			{
				if (yieldFrame < 0)
				{
					yieldFrame = Time.frameCount;
				}
				if (Time.frameCount == yieldFrame)
				{
					return true;
				}
				((IAsyncResult)request).AsyncWaitHandle.WaitOne();
				return false;
			}
		}

		/// <summary>Empty while the request runs or when it succeeded; otherwise what went wrong.</summary>
		public string error
		{
			get
			{
				Read();
				return errorText;
			}
		}

		/// <summary>The response's body, as text; empty until it is done.</summary>
		public string text
		{
			get { return Encoding.UTF8.GetString(bytes); }
		}

		/// <summary>The response's body; empty until it is done.</summary>
		public byte[] bytes
		{
			get
			{
				Read();
				return responseBytes ?? new byte[0];
			}
		}

		private void Read()
		{
			if (!isDone || responseBytes != null || errorText != null)
			{
				return;
			}
			if (!request.IsCompletedSuccessfully)
			{
				errorText = request.IsFaulted ? request.Exception.GetBaseException().Message : "Request timeout";
				return;
			}
			HttpResponseMessage response = request.Result;
			responseBytes = response.Content.ReadAsByteArrayAsync().Result;
			if (!response.IsSuccessStatusCode)
			{
				errorText = (int)response.StatusCode + " " + response.ReasonPhrase;
			}
		}
	}
}
