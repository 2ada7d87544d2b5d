// Stand-in for iikoFront's kitchen orders: cooking items, product, compound and modifier items.
using Resto.Front.Api.Data.Assortment;

namespace Resto.Front.Api.Data.Kitchen;

public enum KitchenOrderItemProcessingStatus
{
	Idle,
	Processing,
	Processed,
	Served
}

public interface IKitchenOrder
{
	Guid Id { get; }
	Guid BaseOrderId { get; }
	IReadOnlyList<IKitchenOrderCookingItem> Items { get; }
}

public interface IKitchenOrderCookingItem
{
	Guid Id { get; }
	KitchenOrderItemProcessingStatus ProcessingStatus { get; }
}

public interface IKitchenOrderProductItem : IKitchenOrderCookingItem
{
	IProduct Product { get; }
}

public interface IKitchenOrderCompoundItem : IKitchenOrderCookingItem
{
	IReadOnlyList<IKitchenOrderModifierItem> CommonModifiers { get; }
}

public interface IKitchenOrderModifierItem
{
	IProduct Product { get; }
}

public class KitchenOrder : IKitchenOrder
{
	public Guid Id { get; set; } = Guid.NewGuid();
	public Guid BaseOrderId { get; set; }
	public IReadOnlyList<IKitchenOrderCookingItem> Items { get; set; }
}

public abstract class KitchenOrderCookingItem : IKitchenOrderCookingItem
{
	public Guid Id { get; set; } = Guid.NewGuid();
	public KitchenOrderItemProcessingStatus ProcessingStatus { get; set; }
}

public class KitchenOrderProductItem : KitchenOrderCookingItem, IKitchenOrderProductItem
{
	public IProduct Product { get; set; }
}

public class KitchenOrderCompoundItem : KitchenOrderCookingItem, IKitchenOrderCompoundItem
{
	public IReadOnlyList<IKitchenOrderModifierItem> CommonModifiers { get; set; }
}

public class KitchenOrderModifierItem : IKitchenOrderModifierItem
{
	public IProduct Product { get; set; }
}
