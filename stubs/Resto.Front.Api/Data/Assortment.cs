// Stand-in for iikoFront's assortment data: products, their categories and groups.
namespace Resto.Front.Api.Data.Assortment;

public interface IProductCategory
{
	Guid Id { get; }
	string Name { get; }
}

public interface IProduct
{
	Guid Id { get; }
	string Name { get; }
	IProductCategory Category { get; }
}

public interface IProductGroup
{
	Guid Id { get; }
	string Name { get; }
	IProductGroup Parent { get; }
}

public class ProductCategory : IProductCategory
{
	/// <summary>
	/// Ids here are fresh random Guids; iikoFront's come from its stored assortment.
	/// </summary>
	public Guid Id { get; set; } = Guid.NewGuid();
	public string Name { get; set; }
}

public class Product : IProduct
{
	public Guid Id { get; set; } = Guid.NewGuid();
	public string Name { get; set; }
	public IProductCategory Category { get; set; }
}

public class ProductGroup : IProductGroup
{
	public Guid Id { get; set; } = Guid.NewGuid();
	public string Name { get; set; }
	public IProductGroup Parent { get; set; }
}
