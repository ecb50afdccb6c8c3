// Stand-in for the cross-promotion server that share_control asks: an HttpListener on 127.0.0.1, on a free
// port, answering each POST with {"resultCode":C,"key1":"K"}.
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;

public static class CrossServer {
	public static int resultCode;
	public static string key1;
	/// <summary>The last form body posted.</summary>
	public static string posted;

	/// <summary>Starts the server and gives its address.</summary>
	public static string Start(int code, string key) {
		resultCode = code;
		key1 = key;
		TcpListener probe = new TcpListener(IPAddress.Loopback, 0);
		probe.Start();
		string url = "http://127.0.0.1:" + ((IPEndPoint)probe.LocalEndpoint).Port + "/";
		probe.Stop();
		HttpListener listener = new HttpListener();
		listener.Prefixes.Add(url);
		listener.Start();
		new Thread(() => {
			while (true) {
				HttpListenerContext context = listener.GetContext();
				posted = new StreamReader(context.Request.InputStream).ReadToEnd();
				byte[] body = Encoding.UTF8.GetBytes("{\"resultCode\":" + resultCode + ",\"key1\":\"" + key1 + "\"}");
				context.Response.OutputStream.Write(body, 0, body.Length);
				context.Response.Close();
			}
		}) { IsBackground = true }.Start();
		return url;
	}
}
