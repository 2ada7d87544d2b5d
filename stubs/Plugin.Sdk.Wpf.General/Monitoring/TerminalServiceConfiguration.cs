// Stand-in for the terminal service SDK's configuration: the host terminal's id.
using Resto.Front.Api;

namespace TerminalService.Sdk.Interfaces;

public interface ITerminalServiceConfiguration
{
	Guid DeviceGuid { get; }
}

public class TerminalServiceConfiguration : ITerminalServiceConfiguration
{
	private readonly IOperationService _operationService;

	public TerminalServiceConfiguration(IOperationService operationService)
	{
		_operationService = operationService;
	}

	public Guid DeviceGuid => _operationService.GetHostTerminal().Id;
}
