/*
 * Runs three health checks (push service reachability, serial port availability and sticker
 * printer presence) and turns each result into a DiagnosticItem. GetDiagnosticItems builds the
 * items in that order. It stamps each one with a fresh id, the terminal's device guid and the
 * component key, then hands it to the item processing service before returning the list. The
 * plugin configuration is read once in the constructor, so the port that gets checked is the one
 * configured when this service was created.
 */
using Plugin.App.Interfaces;
using Plugin.App.Models;
using Plugin.Sdk.Interfaces;
using Plugin.Sdk.Services;
using TerminalMonitoring.Sdk.Interfaces;
using TerminalMonitoring.Sdk.Models;
using TerminalService.Sdk.Interfaces;

namespace Plugin.App.Services;

public class DiagnosticService : IDiagnosticService
{
	private readonly IDeviceService _deviceService;
	private readonly IPushWooshService _pushWooshService;
	private readonly IStickPrinterService _stickPrinterService;
	private readonly IDiagnosticItemProcessingService _diagnosticItemProcessingService;
	private readonly ITerminalServiceConfiguration _terminalServiceConfiguration;
	private readonly IGeneralConstantsService _constantsService;
	private readonly PluginConfiguration _pluginConfiguration;

	public DiagnosticService(IDeviceService deviceService, IPushWooshService pushWooshService,
		IStickPrinterService stickPrinterService, IDiagnosticItemProcessingService diagnosticItemProcessingService,
		ConfigurationService<PluginConfiguration> configurationService, ITerminalServiceConfiguration terminalServiceConfiguration,
		IGeneralConstantsService constantsService)
	{
		_deviceService = deviceService;
		_pushWooshService = pushWooshService;
		_stickPrinterService = stickPrinterService;
		_diagnosticItemProcessingService = diagnosticItemProcessingService;
		_terminalServiceConfiguration = terminalServiceConfiguration;
		_constantsService = constantsService;
		_pluginConfiguration = configurationService.Get();
	}

	public IEnumerable<DiagnosticItem> GetDiagnosticItems()
	{
		// The checks run one after another on the calling thread. The push check waits for its
		// HTTP request, so the whole call lasts at least as long as that request.
		List<DiagnosticItem> items = new()
		{
            DiagnosticAccessPushWoosh(), DiagnosticAccessSerialPort(), DiagnosticAccessStickerPrinter()
        };

		foreach (DiagnosticItem item in items)
		{
			item.Id = Guid.NewGuid();
			item.TerminalId = _terminalServiceConfiguration.DeviceGuid;
			item.ComponentKey = _constantsService.ComponentKey;

			// Each item is passed on only after its id, terminal and component fields are filled.
			_diagnosticItemProcessingService.AcceptModel(item);
		}

		return items;
	}

	private DiagnosticItem DiagnosticAccessStickerPrinter()
	{
		DiagnosticItem item = new()
		{
			DiagnosticKey = "access_sticker_printer",
			ExecutionTime = DateTimeOffset.UtcNow,
		};

		// Success only means that a sticker printer reference was found. The printer's actual
		// state is never queried.
		bool success = _stickPrinterService.IsPrinterAvailable();

		item.Success = success;
		// An empty description marks success. Only failures carry a message for the user.
		item.Description = success
			? string.Empty
			: "Не определить принтер этикеток, проверьте настройки оборудования";
		return item;
	}

	private DiagnosticItem DiagnosticAccessPushWoosh()
	{
		DiagnosticItem item = new()
		{
			DiagnosticKey = "access_push_woosh",
			ExecutionTime = DateTimeOffset.UtcNow,
		};

		// Result waits for the async check. CheckConnection catches its own exceptions and returns
		// false, so network failures come back as false here rather than as a thrown exception.
		bool success = _pushWooshService.CheckConnection().Result;

		item.Success = success;
		item.Description = success
			? string.Empty
			: "Отправка push уведомлений не возможна, проверьте настройки доступа и доступность интернет подключения";
		return item;
	}

	private DiagnosticItem DiagnosticAccessSerialPort()
	{
		DiagnosticItem item = new()
		{
			DiagnosticKey = "access_serial_port",
			ExecutionTime = DateTimeOffset.UtcNow,
		};
		// Uses IsPortAvailable's default speed of 115200. Only whether the port opens and closes
		// decides the result.
		bool success = _deviceService.IsPortAvailable(_pluginConfiguration.SerialPortName);

		item.Success = success;
		item.Description = success
			? string.Empty
			: "Не удалось выполнить подключение к сканеру по порту " + _pluginConfiguration.SerialPortName;
		return item;
	}

	public void Dispose()
	{
	}
}
