/*
 * Checks sticker printing through the host log, where each print becomes one INFO line holding the
 * markup. Also checks the settings file written on first start. Printed builds the expected line:
 * the printer name, then a left element of rows without formatting.
 */
using System.IO;
using System.Xml.Linq;
using System.Xml.Serialization;
using Plugin.App.Interfaces;
using Plugin.App.Models;
using Xunit;

namespace Plugin.Tests;

public class StickPrinterTests
{
	private static string Printed(params object[] rows) =>
		"INFO Print on Sticker printer: " + new XElement("left", rows).ToString(SaveOptions.DisableFormatting);

	[Fact]
	public void PrintSendsTheStickerWithTheGuestModifiersAndQrCode()
	{
		using StartedPlugin plugin = new(StartedPlugin.Saved());
		var restaurant = plugin.Restaurant;

		plugin.Resolve<IStickPrinterService>().Print(restaurant.KitchenOrder, restaurant.CompoundItem);

		// Exactly one print line, so a single call must not print twice.
		Assert.Single(restaurant.Host.LogLines, line => line.StartsWith("INFO Print on"));
		// With check-in data, the first row joins order number 42 and the guest name with a
		// backslash. One row per name follows. The QR code joins the saved welcome address with
		// the kitchen order and item ids.
		Assert.Contains(Printed(new XElement("row", "42 \\ Анна"), new XElement("row", "Сироп"), new XElement("row", "Латте"),
			new XElement("qrcode", $"https://welcome.test?orderId={restaurant.KitchenOrder.Id}&positionId={restaurant.CompoundItem.Id}")),
			restaurant.Host.LogLines);
	}

	[Fact]
	public void AnOrderWithoutCheckinDataPrintsItsNumber()
	{
		using StartedPlugin plugin = new(arrange: r => r.Host.ExternalData.Clear());
		var restaurant = plugin.Restaurant;

		plugin.Resolve<IStickPrinterService>().Print(restaurant.KitchenOrder, restaurant.LatteItem);

		Assert.Contains(Printed(new XElement("row", "Заказ: 42"), new XElement("row", "Латте"),
			new XElement("qrcode", $"http://localhost?orderId={restaurant.KitchenOrder.Id}&positionId={restaurant.LatteItem.Id}")),
			restaurant.Host.LogLines);
	}

	[Fact]
	public void TheFirstStartWritesTheDefaultSettings()
	{
		using StartedPlugin plugin = new();

		using FileStream file = File.OpenRead(Path.Combine(plugin.Restaurant.Host.ConfigsDirectory, "servesticker_config.xml"));
		// The file is read back with the same XmlSerializer type, so the defaults are checked the
		// way the plugin would load them.
		PluginConfiguration saved = (PluginConfiguration)new XmlSerializer(typeof(PluginConfiguration)).Deserialize(file);
		Assert.Equal("COM4", saved.SerialPortName);
		Assert.Equal("http://localhost", saved.WelcomeUri);
		Assert.Equal("<PUSHWOOSH_APPLICATION_KEY>", saved.PushWoosh.ApplicationKey);
	}
}
