/*
 * PushWoosh contract: check the connection, or post a product event or send a push, both keyed by
 * client phone.
 */
namespace Plugin.App.Interfaces;

public interface IPushWooshService
{
	Task<bool> CheckConnection();

	Task SendEvent(string clientPhone, string productName, CancellationToken token = default);

	Task SendPush(string clientPhone, string title, string message, CancellationToken token = default);
}
