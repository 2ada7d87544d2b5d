// Stand-in for iikoFront's plugin API (Resto.Front.Api V8): the members that the plugin calls.
using Resto.Front.Api.Data.Assortment;
using Resto.Front.Api.Data.Common;
using Resto.Front.Api.Data.Kitchen;
using Resto.Front.Api.Data.Orders;
using Resto.Front.Api.Data.Print;
using Resto.Front.Api.UI;

namespace Resto.Front.Api;

public interface IFrontPlugin : IDisposable
{
}

/// <summary>
/// Set by whoever plays the host before the plugin is created.
/// </summary>
public static class PluginContext
{
	/// <summary>
	/// Unlike iikoFront, which assigns these itself, nothing in this stub does, so each stays null
	/// until assigned.
	/// </summary>
	public static IOperationService Operations { get; set; }
	public static IIntegrationService Integration { get; set; }
	public static ILog Log { get; set; }
}

public interface IIntegrationService
{
	string GetConfigsDirectoryPath();
}

public interface ILog
{
	void Info(string message);
	void Warn(string message);
	void Error(string message);
}

public interface IOperationService
{
	IReadOnlyList<IProduct> GetAllProducts();
	IReadOnlyList<IProductGroup> GetAllProductGroups();
	IReadOnlyList<string> GetIncludedInMenuSectionsByProduct(IProduct product);
	IKitchenOrder TryGetKitchenOrderById(Guid kitchenOrderId);
	bool ChangeKitchenOrderItemsProcessingStatus(IKitchenOrder kitchenOrder, IReadOnlyList<IKitchenOrderCookingItem> cookingItems,
		IReadOnlyList<IKitchenOrderModifierItem> modifierItems, KitchenOrderItemProcessingStatus status);
	IOrder TryGetOrderById(Guid orderId);
	string TryGetOrderExternalDataByKey(IOrder order, string key);
	IPrinterQueueRef TryGetStickerPrinter();
	void Print(IPrinterQueueRef printer, Document document);
	ITerminal GetHostTerminal();
	IDisposable AddButtonToPluginsMenu(string caption, Action<IViewManager> callback);
}
