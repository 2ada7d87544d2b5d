/*
 * Contract: categories as an id-to-name map, and product availability for one kitchen item or
 * several.
 */
using Resto.Front.Api.Data.Kitchen;

namespace Plugin.App.Interfaces;

public interface INomenclatureService
{
	Dictionary<Guid, string> GetCategories();

	bool ProductAvailable(IKitchenOrderCookingItem kitchenItem);

	IReadOnlyList<IKitchenOrderCookingItem> ProductsAvailable(IEnumerable<IKitchenOrderCookingItem> kitchenItems);
}
