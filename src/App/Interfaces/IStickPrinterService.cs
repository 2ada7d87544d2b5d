/*
 * Sticker printer contract: an availability check and printing one kitchen-order item.
 */
using Resto.Front.Api.Data.Kitchen;

namespace Plugin.App.Interfaces;

public interface IStickPrinterService
{
	bool IsPrinterAvailable();

	void Print(IKitchenOrder kitchenOrder, IKitchenOrderCookingItem position);
}
