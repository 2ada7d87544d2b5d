// Stand-in for the terminal monitoring SDK's diagnostic item.
namespace TerminalMonitoring.Sdk.Models;

public class DiagnosticItem
{
	public Guid Id { get; set; }
	public Guid TerminalId { get; set; }
	public string ComponentKey { get; set; }
	public string DiagnosticKey { get; set; }
	public DateTimeOffset ExecutionTime { get; set; }
	public bool Success { get; set; }
	public string Description { get; set; }
}
