/*
 * Checks the push service against StartedPlugin.PushWoosh, which records each call as a method
 * name followed by its JSON body. The connection check follows whether the saved keys are
 * accepted. Sends post createMessage and postEvent with the guest's phone as the user. A base URL
 * with nothing listening makes the check false while sends still complete without throwing.
 */
using Plugin.App.Interfaces;
using Xunit;

namespace Plugin.Tests;

public class PushWooshTests
{
	[Fact]
	public async Task CheckConnectionFollowsTheSavedKeys()
	{
		using (StartedPlugin plugin = new(StartedPlugin.Saved()))
			Assert.True(await plugin.Resolve<IPushWooshService>().CheckConnection());
		// Only the auth token differs, so the false result comes from the rejected token.
		using (StartedPlugin plugin = new(StartedPlugin.Saved(authToken: "wrong")))
			Assert.False(await plugin.Resolve<IPushWooshService>().CheckConnection());
	}

	[Fact]
	public async Task SendsReachPushWooshWithTheGuestAsUser()
	{
		using StartedPlugin plugin = new(StartedPlugin.Saved());
		IPushWooshService push = plugin.Resolve<IPushWooshService>();

		await push.SendPush("+79990001122", "Заказ готов", "Заберите латте");
		await push.SendEvent("+79990001122", "Латте");

		// Bodies are compared as exact compact JSON, so the field order, the ru-only texts and
		// send_date "now" all matter.
		Assert.Contains("createMessage {\"notifications\":[{\"content\":{\"ru\":\"Заберите латте\"},\"title\":{\"ru\":\"Заказ готов\"}," +
			"\"send_date\":\"now\",\"ignore_user_timezone\":true,\"users\":[\"+79990001122\"]}]}", StartedPlugin.PushWoosh.Calls);
		Assert.Contains("postEvent {\"userId\":\"+79990001122\",\"attributes\":[{\"Drink\":\"Латте\"}]}", StartedPlugin.PushWoosh.Calls);
	}

	[Fact]
	public async Task WithNothingListeningTheCheckFailsAndSendsDoNotThrow()
	{
		string pushWoosh = Environment.GetEnvironmentVariable("PUSHWOOSH_BASE_URL");
		// The variable is set before the plugin starts and points it at a free local port with
		// nothing listening. It is restored in finally because the environment is shared by the
		// whole process.
		Environment.SetEnvironmentVariable("PUSHWOOSH_BASE_URL", $"http://127.0.0.1:{StartedPlugin.FreePort()}/json/1.3/");
		try
		{
			using StartedPlugin plugin = new(StartedPlugin.Saved());
			IPushWooshService push = plugin.Resolve<IPushWooshService>();

			Assert.False(await push.CheckConnection());
			await push.SendPush("+79990001122", "Заказ готов", "Заберите латте");
			await push.SendEvent("+79990001122", "Латте");
		}
		finally
		{
			Environment.SetEnvironmentVariable("PUSHWOOSH_BASE_URL", pushWoosh);
		}
	}
}
