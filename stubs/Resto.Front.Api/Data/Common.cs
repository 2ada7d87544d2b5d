// Stand-in for iikoFront's terminal data.
namespace Resto.Front.Api.Data.Common;

public interface ITerminal
{
	Guid Id { get; }
}

public class Terminal : ITerminal
{
	public Guid Id { get; set; } = Guid.NewGuid();
}
