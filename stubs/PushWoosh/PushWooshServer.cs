// Stand-in for PushWoosh's JSON API 1.3 (listTestDevices, postEvent, createMessage), served on 127.0.0.1.
// Usage: mono PushWoosh.exe PORT APPLICATION_KEY AUTH_TOKEN
using System.Collections.Concurrent;
using System.IO;
using System.Net;
using System.Text;
using Newtonsoft.Json.Linq;

namespace PushWoosh;

public sealed class PushWooshServer : IDisposable
{
	private static readonly string[] Methods = {"listTestDevices", "postEvent", "createMessage"};
	private readonly HttpListener _listener = new();
	private readonly string _applicationKey;
	private readonly string _authToken;

	public PushWooshServer(int port, string applicationKey, string authToken)
	{
		_applicationKey = applicationKey;
		_authToken = authToken;
		_listener.Prefixes.Add($"http://127.0.0.1:{port}/");
		_listener.Start();
		Task.Run(Serve);
	}

	/// <summary>
	/// One line a valid call: the method and what the request carried besides the keys.
	/// </summary>
	public ConcurrentQueue<string> Calls { get; } = new();

	public static void Main(string[] args)
	{
		using PushWooshServer server = new(int.Parse(args[0]), args[1], args[2]);
		Console.WriteLine($"PushWoosh stand-in on http://127.0.0.1:{args[0]}/json/1.3/");
		Thread.Sleep(Timeout.Infinite);
	}

	private async Task Serve()
	{
		while (_listener.IsListening)
		{
			HttpListenerContext context;
			try
			{
				context = await _listener.GetContextAsync();
			}
			catch (Exception)
			{
				return;
			}

			Answer(context);
		}
	}

	private void Answer(HttpListenerContext context)
	{
		string method = context.Request.Url.AbsolutePath.Replace("/json/1.3/", "");
		string answer = null;
		if (context.Request.HttpMethod == "POST" && context.Request.Url.AbsolutePath.StartsWith("/json/1.3/") &&
		    Methods.Contains(method))
		{
			using StreamReader reader = new(context.Request.InputStream);
			JObject request = JObject.Parse(reader.ReadToEnd())["request"] as JObject ?? new JObject();
			bool valid = (string)request["application"] == _applicationKey && (string)request["auth"] == _authToken;
			answer = valid ? "{\"status_code\":200,\"status_message\":\"OK\"}" : "{\"status_code\":210,\"status_message\":\"Access denied\"}";
			// Unlike PushWoosh, nothing is delivered or stored: a valid call is only printed and
			// queued in Calls, and an invalid one changes nothing but the answer.
			if (valid)
			{
				request.Remove("application");
				request.Remove("auth");
				string call = $"{method} {request.ToString(Newtonsoft.Json.Formatting.None)}";
				Console.WriteLine(call);
				Calls.Enqueue(call);
			}
		}

		context.Response.StatusCode = answer == null ? 404 : 200;
		byte[] body = Encoding.UTF8.GetBytes(answer ?? "Not found");
		context.Response.OutputStream.Write(body, 0, body.Length);
		context.Response.Close();
	}

	public void Dispose() => _listener.Close();
}
