// Stand-in for the terminal monitoring SDK and its server: each diagnostic item is written to the plugin's log.
using Serilog;
using TerminalMonitoring.Sdk.Models;

namespace TerminalMonitoring.Sdk.Interfaces;

public interface IDiagnosticItemProcessingService
{
	void AcceptModel(DiagnosticItem item);
}

public class DiagnosticItemProcessingService : IDiagnosticItemProcessingService
{
	private readonly ILogger _logger;

	public DiagnosticItemProcessingService(ILogger logger)
	{
		_logger = logger;
	}

	public void AcceptModel(DiagnosticItem item) =>
		_logger.Information("Monitoring accepted {ComponentKey:l} {DiagnosticKey:l} {Id}: success {Success} {Description:l}",
			item.ComponentKey, item.DiagnosticKey, item.Id, item.Success, item.Description);
}
