using System;
using System.Collections;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;
using Xunit;

// The window tests share one display and one Worker callback path: run them one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Finder.Tests
{
	/// <summary>
	/// A request the test site answered.
	/// </summary>
	public class SeenRequest
	{
		public string Path;
		public string Method;
		public string UserAgent;
		public string Authorization;
		public string Body;
	}

	/// <summary>
	/// Pages served at a free port, reached at 127.0.0.1 or any other loopback address, and for
	/// any host name when asked as a proxy; records every request it answers. A path it does not
	/// hold answers 404, unless Handle answers it first.
	/// </summary>
	public class TestSite : IDisposable
	{
		public readonly string Root;
		public readonly ArrayList Requests = ArrayList.Synchronized(new ArrayList());
		public Func<HttpListenerContext, SeenRequest, bool> Handle;
		public int DelayMilliseconds;

		private readonly Hashtable pages = Hashtable.Synchronized(new Hashtable());
		private readonly HttpListener listener = new HttpListener();

		public TestSite()
		{
			TcpListener probe = new TcpListener(IPAddress.Loopback, 0);
			probe.Start();
			int port = ((IPEndPoint)probe.LocalEndpoint).Port;
			probe.Stop();

			Root = "http://127.0.0.1:" + port + "/";
			listener.Prefixes.Add("http://*:" + port + "/");
			listener.Start();
			Thread thread = new Thread(Serve);
			thread.IsBackground = true;
			thread.Start();
		}

		public void Add(string path, string html)
		{
			Add(path, "text/html", html);
		}

		public void Add(string path, string contentType, string body)
		{
			pages[path] = new string[] { contentType, body };
		}

		public SeenRequest[] RequestsFor(string path)
		{
			ArrayList found = new ArrayList();
			foreach (SeenRequest r in Requests.ToArray())
				if (r.Path == path)
					found.Add(r);
			return (SeenRequest[])found.ToArray(typeof(SeenRequest));
		}

		private void Serve()
		{
			while (listener.IsListening)
			{
				HttpListenerContext context;
				try
				{
					context = listener.GetContext();
				}
				catch
				{
					return;
				}
				SeenRequest seen = new SeenRequest();
				seen.Path = context.Request.Url.AbsolutePath;
				seen.Method = context.Request.HttpMethod;
				seen.UserAgent = context.Request.UserAgent;
				seen.Authorization = context.Request.Headers["Authorization"];
				seen.Body = new StreamReader(context.Request.InputStream).ReadToEnd();
				Requests.Add(seen);
				if (DelayMilliseconds > 0)
					Thread.Sleep(DelayMilliseconds);

				try
				{
					if (Handle == null || !Handle(context, seen))
					{
						string[] page = (string[])pages[seen.Path];
						if (page == null)
							Answer(context, 404, "text/html", "<html>Not found</html>");
						else
							Answer(context, 200, page[0], page[1]);
					}
				}
				catch
				{
					// The crawler may drop a connection it no longer wants.
				}
			}
		}

		public static void Answer(HttpListenerContext context, int status, string contentType, string body)
		{
			byte[] bytes = Encoding.UTF8.GetBytes(body);
			context.Response.StatusCode = status;
			context.Response.ContentType = contentType + "; charset=utf-8";
			context.Response.ContentLength64 = bytes.Length;
			context.Response.OutputStream.Write(bytes, 0, bytes.Length);
			context.Response.Close();
		}

		public void Dispose()
		{
			listener.Close();
		}
	}
}
