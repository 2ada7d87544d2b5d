// Stand-in for the maker's SDK services over the host's API.
using Plugin.Sdk.Extensions;
using Plugin.Sdk.Interfaces;
using Resto.Front.Api;
using Resto.Front.Api.Data.Orders;
using Serilog;

namespace Plugin.Sdk.Services;

public class SafeExternalDataService : ISafeExternalDataService
{
	private readonly ILogger _logger;
	private readonly IOperationService _operationService;

	public SafeExternalDataService(ILogger logger, IOperationService operationService)
	{
		_logger = logger;
		_operationService = operationService;
	}

	/// <summary>
	/// Null for a null order, and when the host throws.
	/// </summary>
	public string SafeGetExternalData(string key, IOrder order)
	{
		if (order == null) return null;
		try
		{
			return _operationService.TryGetOrderExternalDataByKey(order, key);
		}
		catch (Exception exception)
		{
			_logger.WithoutSentry().Error(exception, "External data {Key} of order {OrderId} is not available", key, order.Id);
			return null;
		}
	}
}

public class AssortmentService : IAssortmentService
{
	private readonly IOperationService _operationService;

	public AssortmentService(IOperationService operationService)
	{
		_operationService = operationService;
	}

	/// <summary>
	/// Ids of the products included in a menu section of this restaurant.
	/// </summary>
	public HashSet<Guid> GetProductIdsByHostRestraunt() => new(_operationService.GetAllProducts()
		.Where(p => _operationService.GetIncludedInMenuSectionsByProduct(p).Any()).Select(p => p.Id));
}
