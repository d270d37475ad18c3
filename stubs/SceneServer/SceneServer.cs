// Stand-in for the game's scene-bundle CDN (assets.cdn.example): serves the files beside it on 127.0.0.1.
using System;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Threading;

public static class SceneServer
{
	public const string CdnHost = "assets.cdn.example";

	// Serves <folder> on a free loopback port and points the engine's WWW at it (UNITY_WWW_HOSTMAP).
	public static int Start(string folder)
	{
		TcpListener probe = new TcpListener(IPAddress.Loopback, 0);
		probe.Start();
		int port = ((IPEndPoint)probe.LocalEndpoint).Port;
		probe.Stop();
		HttpListener listener = new HttpListener();
		listener.Prefixes.Add("http://127.0.0.1:" + port + "/");
		listener.Start();
		Thread thread = new Thread(() =>
		{
			while (listener.IsListening)
			{
				HttpListenerContext context = listener.GetContext();
				string file = Path.Combine(folder, context.Request.Url.AbsolutePath.TrimStart('/'));
				if (File.Exists(file))
				{
					byte[] data = File.ReadAllBytes(file);
					context.Response.ContentLength64 = data.Length;
					context.Response.OutputStream.Write(data, 0, data.Length);
				}
				else
				{
					context.Response.StatusCode = 404;
				}
				context.Response.Close();
			}
		});
		thread.IsBackground = true;
		thread.Start();
		Environment.SetEnvironmentVariable("UNITY_WWW_HOSTMAP", CdnHost + "=127.0.0.1:" + port);
		return port;
	}
}
