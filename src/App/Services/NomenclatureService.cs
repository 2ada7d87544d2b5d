/*
 * Decides whether kitchen items are on sale by looking at their product's category. GetCategories
 * builds a map from category id to name, using only products whose ids the assortment service
 * returns, and caches it for two hours under one key. ProductAvailable and ProductsAvailable both
 * check items against that shared map. An item passes only if it is a product item whose category
 * is in the map.
 */
using LazyCache;
using Microsoft.Extensions.Caching.Memory;
using Plugin.App.Extensions;
using Plugin.App.Interfaces;
using Plugin.Sdk.Extensions;
using Plugin.Sdk.Interfaces;
using Resto.Front.Api;
using Resto.Front.Api.Data.Assortment;
using Resto.Front.Api.Data.Common;
using Resto.Front.Api.Data.Kitchen;
using Serilog;

namespace Plugin.App.Services;

public class NomenclatureService : INomenclatureService
{
	private readonly ILogger _logger;
	private readonly IAssortmentService _assortmentService;
	private readonly IAppCache _cache;
	private readonly IOperationService _operationService;

	public NomenclatureService(ILogger logger, IAssortmentService assortmentService, IAppCache cache, IOperationService operationService)
	{
		_logger = logger;
		_assortmentService = assortmentService;
		_cache = cache;
		_operationService = operationService;
	}

	public Dictionary<Guid, string> GetCategories()
	{
		return _cache.GetOrAdd("Nomenclature", (ctx) =>
		{
			try
			{
				// The expiry is set inside the factory, so it applies to this entry and runs two
				// hours from when the entry is created.
				ctx.AbsoluteExpirationRelativeToNow = 2.ToHours();
				var items = _operationService.GetAllProducts();
				var products = _assortmentService.GetProductIdsByHostRestraunt();
				// Keeps listed products that have a category, then collapses categories by id,
				// taking the first of each group, so ToDictionary never sees a duplicate key. For
				// example, three products in category A and one in category B give a map with two
				// entries.
				return items.Where(q => products.Contains(q.Id))
					.Where(entity => entity.Category != null)
					.Select(s => s.Category)
					.GroupBy(s => s.Id).Select(s => s.First()).ToDictionary(q => q.Id, q => q.Name);
			}
			catch (Exception exception)
			{
				_logger.WithoutSentry().Error(exception, exception.Message);
				// Rethrows after logging, so callers of GetCategories and both availability checks
				// see the failure.
				throw;
			}
		});
	}

	public bool ProductAvailable(IKitchenOrderCookingItem kitchenItem)
	{
		// Only product items can pass. Any other kind of cooking item gives false.
		if (kitchenItem is not IKitchenOrderProductItem product) return false;

		Dictionary<Guid, string> categories = GetCategories();

		// A product with no category is never on sale.
		return product.Product.Category != null && categories.TryGetValue(product.Product.Category.Id, out _);
	}

	public IReadOnlyList<IKitchenOrderCookingItem> ProductsAvailable(IEnumerable<IKitchenOrderCookingItem> kitchenItems)
	{
		// Empty input returns right away without touching the cache or the front services.
		if (!kitchenItems.Any()) return Array.Empty<IKitchenOrderCookingItem>();

		Dictionary<Guid, string> categories = GetCategories();

		List<IKitchenOrderCookingItem> resultItems = new();

		// OfType drops items that are not product items, which is the same rule as
		// ProductAvailable. The result keeps the input order.
		foreach (IKitchenOrderProductItem item in kitchenItems.OfType<IKitchenOrderProductItem>())
		{
			if (item.Product.Category != null && categories.TryGetValue(item.Product.Category.Id, out _))
			{
				resultItems.Add(item);
			}
		}

		return resultItems;
	}
}
