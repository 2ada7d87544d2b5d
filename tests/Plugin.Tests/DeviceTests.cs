/*
 * Checks the device service against a scanner port. Lines written to the port arrive through the
 * Connect observable, one per line ending. They stop arriving once the subscription is disposed. A
 * port that does not exist gives an error through OnError and is reported as unavailable.
 */
using System.Collections.Concurrent;
using Plugin.App.Interfaces;
using Xunit;

namespace Plugin.Tests;

public class DeviceTests
{
	[Fact]
	public void ConnectDeliversTheScannersLinesUntilDisposed()
	{
		using StartedPlugin plugin = new();
		using ScannerPty scanner = new();
		IDeviceService device = plugin.Resolve<IDeviceService>();
		BlockingCollection<string> lines = new();

		Assert.True(device.IsPortAvailable(scanner.Port));
		IDisposable subscription = device.Connect(scanner.Port).Subscribe(lines.Add);
		// The payload mixes a CRLF and a bare LF ending, and both lines must arrive with the
		// terminator removed.
		scanner.Send("4600001\r\n4600002\n");

		// Each take waits up to five seconds, so a slow read does not fail the test, and the order
		// of the takes checks the order of the lines.
		Assert.True(lines.TryTake(out string first, 5000));
		Assert.True(lines.TryTake(out string second, 5000));
		Assert.Equal(new[] {"4600001", "4600002"}, new[] {first, second});

		subscription.Dispose();
		scanner.Send("4600003\n");
		// One quiet second after disposal is taken to show that the reader no longer forwards
		// lines.
		Assert.False(lines.TryTake(out _, 1000));
	}

	[Fact]
	public void AMissingPortIsAnError()
	{
		using StartedPlugin plugin = new();
		IDeviceService device = plugin.Resolve<IDeviceService>();
		Exception error = null;

		device.Connect("/tmp/no-such-scanner").Subscribe(_ => { }, e => error = e).Dispose();

		Assert.NotNull(error);
		Assert.False(device.IsPortAvailable("/tmp/no-such-scanner"));
		Assert.NotNull(device.GetAccessComPorts());
	}
}
