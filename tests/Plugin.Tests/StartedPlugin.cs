/*
 * Test fixtures that start the plugin on a fresh in-memory host for each test. The static
 * constructor starts one PushWoosh test server on a free loopback port and sets PUSHWOOSH_BASE_URL
 * to it before any plugin is built. Each StartedPlugin gets its own temp configs folder,
 * optionally holding a saved settings file. It then lets the test arrange the restaurant, resets
 * LazyCache's shared cache, installs the host and creates EntryPoint last. Disposing a
 * StartedPlugin disposes EntryPoint. ScannerPty links two pseudo-terminals through socat, so text
 * a test writes reaches a serial port path. Test parallelization is off because the cache provider
 * and the environment variable are process-wide.
 */
using System.Diagnostics;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Xml.Serialization;
using Autofac;
using FrontHost;
using LazyCache;
using LazyCache.Providers;
using Microsoft.Extensions.Caching.Memory;
using Plugin.App.Models;
using Plugin.App.Models.PushWoosh;
using PushWoosh;

[assembly: Xunit.CollectionBehavior(DisableTestParallelization = true)]

namespace Plugin.Tests;

/// <summary>
/// The plugin that EntryPoint starts on the example's restaurant, as iikoFront starts it.
/// </summary>
public sealed class StartedPlugin : IDisposable
{
	public const string ApplicationKey = "test-application";
	public const string AuthToken = "test-token";
	public static readonly PushWooshServer PushWoosh;

	static StartedPlugin()
	{
		int port = FreePort();
		PushWoosh = new PushWooshServer(port, ApplicationKey, AuthToken);
		Environment.SetEnvironmentVariable("PUSHWOOSH_BASE_URL", $"http://127.0.0.1:{port}/json/1.3/");
	}

	/// <summary>
	/// Starts the plugin with the settings file written first when one is given.
	/// </summary>
	public StartedPlugin(PluginConfiguration saved = null, Action<Restaurant> arrange = null)
	{
		// A new random folder for each instance, so no settings file carries over between tests.
		Restaurant.Host.ConfigsDirectory = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString("N"));
		if (saved != null)
		{
			Directory.CreateDirectory(Restaurant.Host.ConfigsDirectory);
			using FileStream file = File.Create(Path.Combine(Restaurant.Host.ConfigsDirectory, "servesticker_config.xml"));
			new XmlSerializer(typeof(PluginConfiguration)).Serialize(file, saved);
		}

		arrange?.Invoke(Restaurant);
		// LazyCache keeps one static cache for every CachingService; a new host gets a new cache.
		CachingService.DefaultCacheProvider = new Lazy<ICacheProvider>(() =>
			new MemoryCacheProvider(new MemoryCache(new MemoryCacheOptions())));
		Restaurant.Host.Install();
		EntryPoint = new EntryPoint();
	}

	public Restaurant Restaurant { get; } = new();

	public EntryPoint EntryPoint { get; }

	public T Resolve<T>() => EntryPoint.Container.Resolve<T>();

	public static PluginConfiguration Saved(string serialPortName = "COM4", string authToken = AuthToken) => new()
	{
		SerialPortName = serialPortName,
		ProductGroups = new List<Guid>(),
		WelcomeUri = "https://welcome.test/",
		PushWoosh = new PushWooshConfiguration {ApplicationKey = ApplicationKey, AuthorizationKey = authToken}
	};

	public static int FreePort()
	{
		// Port 0 lets the OS pick a free port; the listener stops at once, so only the number is
		// kept.
		TcpListener listener = new(IPAddress.Loopback, 0);
		listener.Start();
		int port = ((IPEndPoint)listener.LocalEndpoint).Port;
		listener.Stop();
		return port;
	}

	public void Dispose() => EntryPoint.Dispose();
}

/// <summary>
/// The scanner's stand-in: a socat pty pair; what is written to Port-in reaches Port.
/// </summary>
public sealed class ScannerPty : IDisposable
{
	private readonly Process _socat;

	public ScannerPty()
	{
		_socat = Process.Start("socat", $"pty,raw,echo=0,link={Port} pty,raw,echo=0,link={Port}-in");
		// Waits up to 100 × 50 ms = 5 s for socat to create both links, then goes on even if they
		// are missing.
		for (int i = 0; i < 100 && !(File.Exists(Port) && File.Exists(Port + "-in")); i++) Thread.Sleep(50);
	}

	public string Port { get; } = Path.Combine(Path.GetTempPath(), "scanner-" + Guid.NewGuid().ToString("N"));

	public void Send(string text)
	{
		using FileStream input = File.OpenWrite(Port + "-in");
		byte[] bytes = System.Text.Encoding.ASCII.GetBytes(text);
		input.Write(bytes, 0, bytes.Length);
	}

	public void Dispose() => _socat.Kill();
}
