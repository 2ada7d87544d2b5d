// Stand-in for iikoFront's orders.
namespace Resto.Front.Api.Data.Orders;

public interface IOrder
{
	Guid Id { get; }
	int Number { get; }
}

public class Order : IOrder
{
	public Guid Id { get; set; } = Guid.NewGuid();
	public int Number { get; set; }
}
