// Stand-in for the game's ad host (adhost.example), which can't be had here: serves the files of
// www/ beside it by the request's path, and answers 404 for anything else. The game reaches it
// through the standard proxy setting, so the URLs in the scripts stay as they are.
using System;
using System.Diagnostics;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Threading.Tasks;

public static class AdHost {
	/// <summary>
	/// Serves on a free port of this machine, in the background, and returns the port.
	/// </summary>
	public static int Start() {
		var probe = new TcpListener(IPAddress.Loopback, 0);
		probe.Start();
		int port = ((IPEndPoint)probe.LocalEndpoint).Port;
		probe.Stop();
		var listener = new HttpListener();
		// A proxied request names adhost.example as its host, so any host is taken.
		listener.Prefixes.Add("http://*:" + port + "/");
		listener.Start();
		Task.Run(async () => {
			while (true)
				Serve(await listener.GetContextAsync());
		});
		return port;
	}

	static void Serve(HttpListenerContext context) {
		string path = Path.Combine(AppContext.BaseDirectory, "www", context.Request.Url.AbsolutePath.TrimStart('/'));
		if (File.Exists(path)) {
			byte[] body = File.ReadAllBytes(path);
			context.Response.OutputStream.Write(body, 0, body.Length);
		} else {
			context.Response.StatusCode = 404;
		}
		context.Response.Close();
	}

	/// <summary>
	/// Runs the command given while serving, with http_proxy pointed here; stops after it.
	/// </summary>
	static int Main(string[] args) {
		var command = new ProcessStartInfo(args[0], args[1..]);
		command.Environment["http_proxy"] = "http://127.0.0.1:" + Start();
		using (Process process = Process.Start(command)) {
			process.WaitForExit();
			return process.ExitCode;
		}
	}
}
