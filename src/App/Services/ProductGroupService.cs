using Resto.Front.Api;
using Resto.Front.Api.Data.Assortment;

namespace Plugin.App.Services;

public interface IProductGroupService
{
	IReadOnlyList<IProductGroup> GetProductGroups(Guid? parentGroupId);
}

public class ProductGroupService : IProductGroupService
{
	private readonly IOperationService _operationService;
	private IReadOnlyList<IProductGroup> _productGroups;

	public ProductGroupService(IOperationService operationService)
	{
		_operationService = operationService;
	}

	/// <summary>
	/// The groups whose parent is the given group, the top level for null; the host is read once.
	/// </summary>
	public IReadOnlyList<IProductGroup> GetProductGroups(Guid? parentGroupId)
	{
		_productGroups ??= _operationService.GetAllProductGroups();
		return _productGroups.Where(g => g.Parent?.Id == parentGroupId).ToList();
	}
}
