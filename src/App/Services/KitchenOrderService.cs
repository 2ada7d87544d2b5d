/*
 * Moves single kitchen order items into the processed or served state and looks up kitchen orders
 * by id through the front operation service. Both public transitions go through one private
 * helper. That helper wraps the item in a one-element list, passes no modifiers, and turns any
 * exception into a logged false result.
 */
using Plugin.App.Interfaces;
using Plugin.Sdk.Extensions;
using Resto.Front.Api;
using Resto.Front.Api.Data.Kitchen;
using Serilog;

namespace Plugin.App.Services;

public class KitchenOrderService : IKitchenOrderService
{
	private readonly ILogger _logger;
	private readonly IOperationService _operationService;

	public KitchenOrderService(ILogger logger, IOperationService operationService)
	{
		_logger = logger;
		_operationService = operationService;
	}

	private bool ChangeCookingItemStatus(IKitchenOrder kitchenOrder, IKitchenOrderCookingItem kitchenOrderPosition,
		KitchenOrderItemProcessingStatus status)
	{
		try
		{
			// The operation takes lists, so the single item is wrapped in one. An empty modifier
			// list is passed, so no modifier items are named in the status change.
			IReadOnlyList<IKitchenOrderCookingItem> kitchenOrderCookingItems = new List<IKitchenOrderCookingItem>() {kitchenOrderPosition};
			IReadOnlyList<IKitchenOrderModifierItem> modifiers = new List<IKitchenOrderModifierItem>();
			return _operationService.ChangeKitchenOrderItemsProcessingStatus(kitchenOrder, kitchenOrderCookingItems, modifiers, status);
		}
		catch (Exception exception)
		{
			// The failure is logged without Sentry, and callers only see false.
			_logger.WithoutSentry().Error(exception, "Error processing item");
			return false;
		}
	}

	public bool ItemToProcessed(IKitchenOrder kitchenOrder, IKitchenOrderCookingItem kitchenOrderPosition)
	{
		return ChangeCookingItemStatus(kitchenOrder, kitchenOrderPosition,
			KitchenOrderItemProcessingStatus.Processed);
	}

	public bool ItemToServed(IKitchenOrder kitchenOrder, IKitchenOrderCookingItem kitchenOrderPosition)
	{
		return ChangeCookingItemStatus(kitchenOrder, kitchenOrderPosition, KitchenOrderItemProcessingStatus.Served);
	}

	public IKitchenOrder GetKitchenOrder(Guid kitchenOrderId)
	{
		return _operationService.TryGetKitchenOrderById(kitchenOrderId);
	}
}
