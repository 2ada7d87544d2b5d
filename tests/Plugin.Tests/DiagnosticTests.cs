/*
 * Checks the single diagnostic service, which reports one item each for push notifications, the
 * serial port and the sticker printer. Diagnose holds the checks shared by every run: key order,
 * distinct non-empty ids, terminal and component keys, and a logged acceptance naming each id. The
 * two facts then compare Success and Description for an all-working setup and an all-failing
 * setup.
 */
using Plugin.Sdk.Interfaces;
using TerminalMonitoring.Sdk.Models;
using Xunit;

namespace Plugin.Tests;

public class DiagnosticTests
{
	private static List<DiagnosticItem> Diagnose(StartedPlugin plugin)
	{
		List<DiagnosticItem> items = plugin.Resolve<IEnumerable<IDiagnosticService>>().Single().GetDiagnosticItems().ToList();
		Assert.Equal(new[] {"access_push_woosh", "access_serial_port", "access_sticker_printer"}, items.Select(i => i.DiagnosticKey));
		// Empty ids are dropped before the count, so an item without an id brings the count below
		// 3.
		Assert.Equal(3, items.Select(i => i.Id).Where(id => id != Guid.Empty).Distinct().Count());
		Assert.All(items, item =>
		{
			Assert.Equal(plugin.Restaurant.Host.Terminal.Id, item.TerminalId);
			Assert.Equal("iiko-braleria-servesticker", item.ComponentKey);
			Assert.Contains(plugin.Restaurant.Host.LogLines, line => line.StartsWith("INFO Monitoring accepted") && line.Contains(item.Id.ToString()));
		});
		return items;
	}

	[Fact]
	public void AllUpReportsSuccess()
	{
		using ScannerPty scanner = new();
		using StartedPlugin plugin = new(StartedPlugin.Saved(scanner.Port));

		Assert.All(Diagnose(plugin), item =>
		{
			Assert.True(item.Success);
			Assert.Equal("", item.Description);
		});
	}

	[Fact]
	public void AllDownReportsEachFailure()
	{
		using StartedPlugin plugin = new(arrange: r => r.Host.StickerPrinter = null);

		List<DiagnosticItem> items = Diagnose(plugin);

		Assert.All(items, item => Assert.False(item.Success));
		Assert.Equal(new[]
		{
			"Отправка push уведомлений не возможна, проверьте настройки доступа и доступность интернет подключения",
			"Не удалось выполнить подключение к сканеру по порту COM4",
			"Не определить принтер этикеток, проверьте настройки оборудования"
		}, items.Select(i => i.Description));
	}
}
