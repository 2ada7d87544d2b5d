/*
 * Checks that categories come only from groups whose products are in this restaurant's menu, and
 * that they are computed once. Also checks that a kitchen item counts as available only when it is
 * a product item whose product falls in such a category.
 */
using Plugin.App.Interfaces;
using Resto.Front.Api.Data.Kitchen;
using Xunit;

namespace Plugin.Tests;

public class NomenclatureTests
{
	[Fact]
	public void GetCategoriesGivesEachCategoryOnSaleHereOnceAndIsCached()
	{
		using StartedPlugin plugin = new();
		var restaurant = plugin.Restaurant;
		INomenclatureService nomenclature = plugin.Resolve<INomenclatureService>();
		Dictionary<Guid, string> expected = new() {[restaurant.Drinks.Id] = "Напитки", [restaurant.Desserts.Id] = "Десерты"};

		Assert.Equal(expected, nomenclature.GetCategories());
		// The steak goes into the menu after the first call, yet the second call gives the same
		// result, which shows the categories are served from cache.
		restaurant.Host.MenuProductIds.Add(restaurant.Steak.Id);
		Assert.Equal(expected, nomenclature.GetCategories());
	}

	[Fact]
	public void OnlyProductItemsOfCategoriesOnSaleAreAvailable()
	{
		using StartedPlugin plugin = new();
		var restaurant = plugin.Restaurant;
		INomenclatureService nomenclature = plugin.Resolve<INomenclatureService>();
		KitchenOrderProductItem steakItem = new() {Product = restaurant.Steak};
		// This product is not in the host's lists, so it can belong to no category on sale.
		KitchenOrderProductItem breadItem = new() {Product = new Resto.Front.Api.Data.Assortment.Product {Name = "Хлеб"}};

		Assert.True(nomenclature.ProductAvailable(restaurant.LatteItem));
		Assert.False(nomenclature.ProductAvailable(steakItem));
		Assert.False(nomenclature.ProductAvailable(breadItem));
		Assert.False(nomenclature.ProductAvailable(restaurant.CompoundItem));
		// ProductsAvailable filters a mixed list with the same test as ProductAvailable and keeps
		// only the latte item.
		Assert.Equal(new[] {restaurant.LatteItem},
			nomenclature.ProductsAvailable(new IKitchenOrderCookingItem[] {steakItem, breadItem, restaurant.LatteItem, restaurant.CompoundItem}));
		Assert.Empty(nomenclature.ProductsAvailable(new[] {steakItem}));
		Assert.Empty(nomenclature.ProductsAvailable(Array.Empty<IKitchenOrderCookingItem>()));
	}
}
