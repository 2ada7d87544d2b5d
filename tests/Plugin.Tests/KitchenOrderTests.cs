/*
 * Checks the kitchen order service against the host. GetKitchenOrder returns the host's own
 * object. ItemToProcessed and ItemToServed set the item's status in the host and return false
 * whenever the host refuses the change or throws.
 */
using Plugin.App.Interfaces;
using Resto.Front.Api.Data.Kitchen;
using Xunit;

namespace Plugin.Tests;

public class KitchenOrderTests
{
	[Fact]
	public void ItemsChangeStatusInTheHost()
	{
		using StartedPlugin plugin = new();
		var restaurant = plugin.Restaurant;
		IKitchenOrderService kitchen = plugin.Resolve<IKitchenOrderService>();

		Assert.Same(restaurant.KitchenOrder, kitchen.GetKitchenOrder(restaurant.KitchenOrder.Id));
		// The status is read back from the same item object held by the host, so a true result
		// must come with a real change.
		Assert.True(kitchen.ItemToProcessed(restaurant.KitchenOrder, restaurant.LatteItem));
		Assert.Equal(KitchenOrderItemProcessingStatus.Processed, restaurant.LatteItem.ProcessingStatus);
		Assert.True(kitchen.ItemToServed(restaurant.KitchenOrder, restaurant.CompoundItem));
		Assert.Equal(KitchenOrderItemProcessingStatus.Served, restaurant.CompoundItem.ProcessingStatus);
	}

	[Fact]
	public void RefusedOrFailedChangesAreFalse()
	{
		using StartedPlugin plugin = new();
		var restaurant = plugin.Restaurant;
		IKitchenOrderService kitchen = plugin.Resolve<IKitchenOrderService>();

		Assert.Null(kitchen.GetKitchenOrder(Guid.NewGuid()));
		// The new order has a fresh id that the host does not know, so the host finds no order and
		// refuses, even though the item exists.
		Assert.False(kitchen.ItemToServed(new KitchenOrder {Items = new[] {restaurant.LatteItem}}, restaurant.LatteItem));
		// A fresh item id is not among the order's items, so the host returns false.
		Assert.False(kitchen.ItemToServed(restaurant.KitchenOrder, new KitchenOrderProductItem {Product = restaurant.Latte}));
		// The host throws for a null order.
		Assert.False(kitchen.ItemToProcessed(null, restaurant.LatteItem));
		// None of the failed calls may have changed the shared latte item, so it is still Idle.
		Assert.Equal(KitchenOrderItemProcessingStatus.Idle, restaurant.LatteItem.ProcessingStatus);
	}
}
