/*
 * Builds the sample data that the in-memory host serves: three categories, four products of which
 * three have ids in MenuProductIds, a product-group tree, and one order with a kitchen order tied
 * to it. The constructor adds everything to Host at once, so the data is in place before Program
 * sets the configs folder and creates the plugin.
 */
using Resto.Front.Api;
using Resto.Front.Api.Data.Assortment;
using Resto.Front.Api.Data.Kitchen;
using Resto.Front.Api.Data.Orders;
using Resto.Front.Api.Data.Print;

namespace FrontHost;

/// <summary>
/// A small restaurant in the in-memory host: what iikoFront would hold.
/// </summary>
public class Restaurant
{
	public InMemoryHost Host { get; } = new() {StickerPrinter = new PrinterQueueRef {Name = "Sticker printer"}};
	public ProductCategory Drinks { get; } = new() {Name = "Напитки"};
	public ProductCategory Desserts { get; } = new() {Name = "Десерты"};
	public ProductCategory Grill { get; } = new() {Name = "Гриль"};
	public Product Latte { get; }
	public Product Cheesecake { get; }
	public Product Steak { get; }
	public Product Syrup { get; }
	public Order Order { get; } = new() {Number = 42};
	public KitchenOrderProductItem LatteItem { get; }
	public KitchenOrderCompoundItem CompoundItem { get; }
	public KitchenOrder KitchenOrder { get; }

	public Restaurant()
	{
		Latte = new Product {Name = "Латте", Category = Drinks};
		Cheesecake = new Product {Name = "Чизкейк", Category = Desserts};
		Syrup = new Product {Name = "Сироп", Category = Drinks};
		// On the menu of another restaurant only.
		Steak = new Product {Name = "Стейк", Category = Grill};
		Host.Products.AddRange(new[] {Latte, Cheesecake, Syrup, Steak});
		Host.MenuProductIds.UnionWith(new[] {Latte.Id, Cheesecake.Id, Syrup.Id});

		ProductGroup kitchen = new() {Name = "Кухня"};
		ProductGroup bar = new() {Name = "Бар"};
		// The third group's parent is bar, so kitchen and bar are the parentless top level and
		// that group is bar's only child.
		Host.ProductGroups.AddRange(new[] {kitchen, bar, new ProductGroup {Name = "Кофе", Parent = bar}});

		LatteItem = new KitchenOrderProductItem {Product = Latte};
		CompoundItem = new KitchenOrderCompoundItem
		{
			CommonModifiers = new[] {new KitchenOrderModifierItem {Product = Syrup}, new KitchenOrderModifierItem {Product = Latte}}
		};
		// BaseOrderId holds Order's id, the same id that keys the check-in JSON below.
		KitchenOrder = new KitchenOrder {BaseOrderId = Order.Id, Items = new IKitchenOrderCookingItem[] {LatteItem, CompoundItem}};
		Host.KitchenOrders.Add(KitchenOrder);
		Host.Orders.Add(Order);
		Host.ExternalData[(Order.Id, "CheckinData")] = "{\"FirstName\":\"Анна\"}";
	}
}
