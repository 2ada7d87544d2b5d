// Stand-in for the maker's SDK interfaces: what a plugin implements and the services the SDK hands it.
using System.Reactive.Disposables;
using Autofac;
using Resto.Front.Api.Data.Orders;
using TerminalMonitoring.Sdk.Models;

namespace Plugin.Sdk.Interfaces;

public interface IFrontPlugin
{
	Dictionary<string, string> GetTags(IComponentContext context);
	void Configuration(ContainerBuilder builder);
	void Run(IContainer container, CompositeDisposable subscription);
	void Stop(IContainer container);
}

public interface IGeneralConstantsService
{
	/// <summary>
	/// Seconds between two diagnostic runs.
	/// </summary>
	int ConectionInterval { get; }
	string ComponentKey { get; }
}

public interface IDiagnosticService : IDisposable
{
	IEnumerable<DiagnosticItem> GetDiagnosticItems();
}

public interface ISafeExternalDataService
{
	string SafeGetExternalData(string key, IOrder order);
}

public interface IAssortmentService
{
	HashSet<Guid> GetProductIdsByHostRestraunt();
}
