// Stand-in for the cross-promotion server, which can't be had: an HTTP server on this machine that
// answers the game's cross.getApps request with the apps of a data file (PromoServer/apps.json beside
// the program), for the asking app's platform and without the asking app, and serves the icons they
// list (PromoServer/icons).
using System;
using System.Collections.Specialized;
using System.IO;
using System.Net;
using System.Text;
using System.Text.Json.Nodes;
using System.Threading.Tasks;
using System.Web;

namespace StandIn
{
	public sealed class PromoServer : IDisposable
	{
		private static readonly string folder = Path.Combine(AppContext.BaseDirectory, "PromoServer");

		private readonly HttpListener listener = new HttpListener();
		private readonly string address;
		private readonly string appsFile;

		/// <summary>Starts answering at the address (host:port, such as 127.0.0.1:8765) with the apps of the file, apps.json when none is given.</summary>
		public PromoServer(string address, string appsFile = null)
		{
			this.address = address;
			this.appsFile = appsFile ?? Path.Combine(folder, "apps.json");
			listener.Prefixes.Add("http://" + address + "/");
			listener.Start();
			Task.Run(Serve);
		}

		public void Dispose()
		{
			listener.Close();
		}

		private async Task Serve()
		{
			while (listener.IsListening)
			{
				HttpListenerContext context;
				try
				{
					context = await listener.GetContextAsync();
				}
				catch (Exception) when (!listener.IsListening)
				{
					return;
				}
				using (HttpListenerResponse response = context.Response)
				{
					byte[] body = Answer(context.Request);
					response.StatusCode = body != null ? 200 : 404;
					if (body != null)
					{
						response.OutputStream.Write(body, 0, body.Length);
					}
				}
			}
		}

		/// <summary>The body that answers the request; null when there is nothing at its path.</summary>
		private byte[] Answer(HttpListenerRequest request)
		{
			string path = request.Url.AbsolutePath;
			if (path.StartsWith("/icons/"))
			{
				string file = Path.Combine(folder, "icons", Path.GetFileName(path));
				return File.Exists(file) ? File.ReadAllBytes(file) : null;
			}
			if (path != "/appusers/" || request.QueryString["method"] != "cross.getApps")
			{
				return null;
			}
			NameValueCollection form;
			using (StreamReader reader = new StreamReader(request.InputStream))
			{
				form = HttpUtility.ParseQueryString(reader.ReadToEnd());
			}
			JsonArray apps = new JsonArray();
			foreach (JsonNode app in JsonNode.Parse(File.ReadAllText(appsFile))["apps"].AsArray())
			{
				if ((string)app["platform"] == form["platform"] && (string)app["promo_app_id"] != form["id"])
				{
					JsonObject item = app.DeepClone().AsObject();
					item.Remove("platform");
					item["icon"] = "http://" + address + "/" + (string)app["icon"];
					apps.Add(item);
				}
			}
			JsonObject answer = new JsonObject { ["data"] = new JsonObject { ["apps"] = apps } };
			return Encoding.UTF8.GetBytes(answer.ToJsonString());
		}
	}
}
