/*
 * Contract: find a kitchen order by id, and move one of its items to processed or served, with a
 * bool for success.
 */
using Resto.Front.Api.Data.Kitchen;

namespace Plugin.App.Interfaces;

public interface IKitchenOrderService
{
	bool ItemToProcessed(IKitchenOrder kitchenOrder, IKitchenOrderCookingItem kitchenOrderPosition);

	bool ItemToServed(IKitchenOrder kitchenOrder, IKitchenOrderCookingItem kitchenOrderPosition);

	IKitchenOrder GetKitchenOrder(Guid kitchenOrderId);
}
