/*
 * Serial-port contract; note that Connect defaults to 9600 bps while IsPortAvailable defaults to
 * 115200.
 */
using System.IO.Ports;

namespace Plugin.App.Interfaces;

public interface IDeviceService : IDisposable
{
	IReadOnlyList<string> GetAccessComPorts();

	IObservable<string> Connect(string portName, int bps = 9600, Parity parity = Parity.None, int dataBits = 8,
		StopBits stopBits = StopBits.One);

	bool IsPortAvailable(string portName, int bps = 115200);
}
