/*
 * Prints a sticker for one kitchen order item and reports whether a sticker printer is configured.
 * Print looks up the printer, builds a document row by row and sends it. The rows are: a header
 * with the order number (plus the first name from check-in data when the order carries any), then
 * the product name, then each common modifier, then a QR code pointing back to the order item.
 */
using System.Xml.Linq;
using Newtonsoft.Json;
using Plugin.App.Extensions;
using Plugin.App.Interfaces;
using Plugin.App.Models;
using Plugin.Sdk.Interfaces;
using Plugin.Sdk.Services;
using Resto.Front.Api;
using Resto.Front.Api.Data.Kitchen;
using Resto.Front.Api.Data.Orders;
using Resto.Front.Api.Data.Print;
using Serilog;

namespace Plugin.App.Services;

public class StickPrinterService : IStickPrinterService
{
	private readonly ILogger _logger;
	private readonly IOperationService _operationService;
	private readonly ISafeExternalDataService _safeExternalDataService;
	private readonly PluginConfiguration _configuration;

	public StickPrinterService(ILogger logger, IOperationService operationService,
		ISafeExternalDataService safeExternalDataService, ConfigurationService<PluginConfiguration> configurationService)
	{
		_logger = logger;
		_operationService = operationService;
		_safeExternalDataService = safeExternalDataService;
		_configuration = configurationService.Get();
	}

	public bool IsPrinterAvailable()
	{
		IPrinterQueueRef printerRef = _operationService.TryGetStickerPrinter();

		return printerRef != null;
	}

	public void Print(IKitchenOrder kitchenOrder, IKitchenOrderCookingItem position)
	{
		IPrinterQueueRef printerRef = _operationService.TryGetStickerPrinter();

		_operationService.Print(printerRef, GetPrinterDocument(kitchenOrder, position));
	}

	private Document GetPrinterDocument(IKitchenOrder kitchenOrder, IKitchenOrderCookingItem position)
	{
		Document document = new()
		{
			Markup = new XElement("left")
		};

		IOrder order = _operationService.TryGetOrderById(kitchenOrder.BaseOrderId);

		string checkinData = _safeExternalDataService.SafeGetExternalData("CheckinData", order);

		if (checkinData != null)
		{
			CheckinData checkin = JsonConvert.DeserializeObject<CheckinData>(checkinData);

			// The header joins the order number and first name with a backslash. Order 15 prints
			// as "15 \ " followed by the name. The ?. operators leave a blank where order or
			// checkin is null.
			document.AddRowLeftValue($"{order?.Number} \\ {checkin?.FirstName}");
		}
		else
		{
			document.AddRowLeftValue($"Заказ: {order?.Number}");
		}

		// The two type checks are independent, so an item that matches both gets its product row
		// and its modifier rows.
		if (position is IKitchenOrderProductItem product)
		{
			document.AddRowLeftValue(product.Product.Name);
		}

		if (position is IKitchenOrderCompoundItem kitchenOrderCompoundItem)
		{
			foreach (var modifier in kitchenOrderCompoundItem.CommonModifiers)
			{
				document.AddRowLeftValue(modifier.Product.Name);
			}
		}

		// Trailing slashes are trimmed from the configured welcome address before the query is
		// added, so "base/" becomes "base?orderId=…&positionId=…" without a doubled slash.
		document.AddQrCode($"{_configuration.WelcomeUri.TrimEnd('/')}?orderId={kitchenOrder.Id}&positionId={position.Id}");

		return document;
	}
}
