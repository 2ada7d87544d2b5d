// Stand-in for iikoFront itself: an in-memory host that the example and the tests fill.
using System.Collections.Concurrent;
using System.Xml.Linq;
using Resto.Front.Api.Data.Assortment;
using Resto.Front.Api.Data.Common;
using Resto.Front.Api.Data.Kitchen;
using Resto.Front.Api.Data.Orders;
using Resto.Front.Api.Data.Print;
using Resto.Front.Api.UI;

namespace Resto.Front.Api;

public class InMemoryHost : IOperationService, IIntegrationService, ILog
{
	public List<IProduct> Products { get; } = new();
	public List<IProductGroup> ProductGroups { get; } = new();
	/// <summary>
	/// Products included in this restaurant's menu sections, that is on sale here.
	/// </summary>
	public HashSet<Guid> MenuProductIds { get; } = new();
	public List<IKitchenOrder> KitchenOrders { get; } = new();
	public List<IOrder> Orders { get; } = new();
	public Dictionary<(Guid OrderId, string Key), string> ExternalData { get; } = new();
	public IPrinterQueueRef StickerPrinter { get; set; }
	public ITerminal Terminal { get; set; } = new Terminal();
	public string ConfigsDirectory { get; set; }
	public ConcurrentDictionary<string, Action<IViewManager>> PluginsMenu { get; } = new();
	public ConcurrentQueue<string> LogLines { get; } = new();

	/// <summary>
	/// Sets PluginContext to this host, as iikoFront does before it loads a plugin.
	/// </summary>
	public void Install()
	{
		PluginContext.Operations = this;
		PluginContext.Integration = this;
		PluginContext.Log = this;
	}

	public IReadOnlyList<IProduct> GetAllProducts() => Products.ToList();

	public IReadOnlyList<IProductGroup> GetAllProductGroups() => ProductGroups.ToList();

	/// <summary>
	/// Any product in MenuProductIds gets one section with a fixed name, whereas iikoFront returns
	/// the names of the menu sections that actually include it.
	/// </summary>
	public IReadOnlyList<string> GetIncludedInMenuSectionsByProduct(IProduct product) =>
		MenuProductIds.Contains(product.Id) ? new[] {"Menu"} : Array.Empty<string>();

	public IKitchenOrder TryGetKitchenOrderById(Guid kitchenOrderId) => KitchenOrders.FirstOrDefault(o => o.Id == kitchenOrderId);

	/// <summary>
	/// False for an unknown order or item; throws for a null order.
	/// </summary>
	public bool ChangeKitchenOrderItemsProcessingStatus(IKitchenOrder kitchenOrder, IReadOnlyList<IKitchenOrderCookingItem> cookingItems,
		IReadOnlyList<IKitchenOrderModifierItem> modifierItems, KitchenOrderItemProcessingStatus status)
	{
		IKitchenOrder order = TryGetKitchenOrderById(kitchenOrder.Id);
		List<KitchenOrderCookingItem> items = cookingItems
			.Select(i => order?.Items.OfType<KitchenOrderCookingItem>().FirstOrDefault(h => h.Id == i.Id)).ToList();
		if (items.Contains(null)) return false;
		items.ForEach(i => i.ProcessingStatus = status);
		return true;
	}

	public IOrder TryGetOrderById(Guid orderId) => Orders.FirstOrDefault(o => o.Id == orderId);

	public string TryGetOrderExternalDataByKey(IOrder order, string key) =>
		ExternalData.TryGetValue((order.Id, key), out string value) ? value : null;

	public IPrinterQueueRef TryGetStickerPrinter() => StickerPrinter;

	/// <summary>
	/// Only logs the markup as a single unformatted INFO line and prints nothing, whereas iikoFront
	/// sends the document to the printer.
	/// </summary>
	public void Print(IPrinterQueueRef printer, Document document)
	{
		if (printer == null) throw new ArgumentNullException(nameof(printer));
		Info($"Print on {printer.Name}: {document.Markup.ToString(SaveOptions.DisableFormatting)}");
	}

	public ITerminal GetHostTerminal() => Terminal;

	public IDisposable AddButtonToPluginsMenu(string caption, Action<IViewManager> callback)
	{
		PluginsMenu[caption] = callback;
		return new MenuButton(() => PluginsMenu.TryRemove(caption, out _));
	}

	public string GetConfigsDirectoryPath() => ConfigsDirectory;

	public void Info(string message) => Write("INFO", message);

	public void Warn(string message) => Write("WARN", message);

	public void Error(string message) => Write("ERROR", message);

	private void Write(string level, string message)
	{
		LogLines.Enqueue($"{level} {message}");
		Console.WriteLine($"{DateTime.Now:HH:mm:ss} {level} {message}");
	}

	private sealed class MenuButton : IDisposable
	{
		private readonly Action _remove;

		public MenuButton(Action remove)
		{
			_remove = remove;
		}

		public void Dispose() => _remove();
	}
}
