/*
 * Handles serial port access: it lists port names, checks whether a port can be opened, and
 * exposes the text lines a port sends as an observable. Connect does nothing until something
 * subscribes. Each subscription then opens its own SerialPort and reads lines on a background task
 * until the port closes or a read fails. Disposing the subscription closes and disposes that port.
 * The calls share no state.
 */
using System.IO.Ports;
using System.Reactive;
using System.Reactive.Disposables;
using System.Reactive.Linq;
using Plugin.App.Interfaces;
using Plugin.Sdk.Extensions;
using Serilog;

namespace Plugin.App.Services;

public class DeviceService : IDeviceService
{
	private readonly ILogger _logger;

	public DeviceService(ILogger logger)
	{
		_logger = logger;
	}

	/// <summary>
	/// If the system query fails, the error is logged without Sentry and an empty array is returned
	/// instead of an exception.
	/// </summary>
	public IReadOnlyList<string> GetAccessComPorts()
	{
		try
		{
			return SerialPort.GetPortNames();
		}
		catch (Exception exception)
		{
			_logger.WithoutSentry().Error(exception, "Ошибка при получении списка COM портов");
			return Array.Empty<string>();
		}
	}

	public IObservable<string> Connect(string portName, int bps = 9600, Parity parity = Parity.None, int dataBits = 8,
		StopBits stopBits = StopBits.One)
	{
		// Observable.Create defers all the work to subscription time, so the port is created and
		// opened once per subscriber, not when Connect is called.
		return Observable.Create<string>(observer =>
		{
			SerialPort port = new(portName, bps, parity, dataBits, stopBits);

			try
			{
				port.Open();
				_logger.Information("[{service}] Connect to [{port}] port is success", nameof(DeviceService), portName);
			}
			catch (Exception exception)
			{
				_logger.Error(exception, "[{service}] Connect to [{port}] port is error", nameof(DeviceService), portName);
				observer.OnError(exception);
			}

			// The blocking ReadLine loop runs through Observable.Start, so subscribing returns
			// right away. Each line loses its trailing carriage return before it is pushed, so a
			// received "123\r" arrives as "123".
			Observable.Start(() =>
			{
				try
				{
					while (port.IsOpen)
					{
						string data = port.ReadLine();
						observer.OnNext(data.TrimEnd('\r'));
						_logger.Information("[{service}] Read line: {data}", nameof(DeviceService), data);
					}
				}
				catch (Exception exception)
				{
					// A read failure ends the loop and reaches the observer as OnError; after disposal
					// closes the port, the observer is already detached.
					_logger.Error(exception, "[{service}] Read line: {error}", nameof(DeviceService), exception.Message);
					observer.OnError(exception);
				}
			});

			// Closing the port here is what ends the background loop, because the loop's condition
			// checks IsOpen.
			return Disposable.Create(() =>
			{
				if (port.IsOpen)
				{
					port.Close();
					_logger.Information("[{service}] Close [{port}] port", nameof(DeviceService), portName);
				}

				port.Dispose();
			});
		});
	}

	/// <summary>
	/// Checks the port by opening and closing it at the given speed. Any exception turns into false
	/// plus a warning that is logged without Sentry.
	/// </summary>
	public bool IsPortAvailable(string portName, int bps = 115200)
	{
		try
		{
			using SerialPort port = new SerialPort(portName, bps);
			port.Open();
			port.Close();
			return true;
		}
		catch (Exception exception)
		{
			_logger.WithoutSentry().Warning(exception, "Не удалось открыть подключение к порту - [{0}]", portName);
			return false;
		}
	}

	public void Dispose()
	{
	}
}
