/*
 * Checks the entry point's lifetime. After start every listed service resolves, the nomenclature
 * is already cached and a plugins-menu button is registered. After Dispose the stop is logged, the
 * button is gone and the container throws on resolve.
 */
using Autofac;
using Clients.General.HttpClient.Interfaces;
using LazyCache;
using Plugin.App.Interfaces;
using Plugin.App.Services;
using Xunit;

namespace Plugin.Tests;

public class StartTests
{
	[Fact]
	public void EntryPointStartsThePluginAndDisposeStopsIt()
	{
		// This is not in a using block, because the test disposes the plugin itself partway
		// through and then checks the result.
		StartedPlugin plugin = new();
		foreach (Type service in new[]
		         {
			         typeof(IAppCache), typeof(IDeviceService), typeof(IKitchenOrderService), typeof(IStickPrinterService),
			         typeof(IPushWooshService), typeof(INomenclatureService), typeof(IProductGroupService), typeof(IGenericHttpClient)
		         })
		{
			Assert.NotNull(plugin.EntryPoint.Container.Resolve(service));
		}

		Assert.NotNull(plugin.Resolve<IAppCache>().Get<Dictionary<Guid, string>>("Nomenclature"));
		Assert.True(plugin.Restaurant.Host.PluginsMenu.ContainsKey("iiko-braleria-servesticker"));

		plugin.Dispose();

		Assert.Contains("INFO Plugin stopped", plugin.Restaurant.Host.LogLines);
		Assert.Empty(plugin.Restaurant.Host.PluginsMenu);
		Assert.Throws<ObjectDisposedException>(() => plugin.Resolve<IDeviceService>());
	}
}
