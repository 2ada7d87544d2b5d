/*
 * Calls the PushWoosh HTTP API through a generic HTTP client. It supports a connectivity check,
 * sending a drink event for a user, and sending a push message to one user. Each call builds a
 * JSON POST body that carries the application key and auth token, using the configuration read
 * once at construction, and sets the endpoint path. No exception escapes: the check returns false,
 * and the two senders log the error and return.
 */
using Clients.General.HttpClient;
using Clients.General.HttpClient.Interfaces;
using Clients.General.HttpClient.Models;
using Plugin.App.Interfaces;
using Plugin.App.Models;
using Plugin.App.Models.PushWoosh;
using Plugin.Sdk.Extensions;
using Plugin.Sdk.Services;
using Serilog;

namespace Plugin.App.Services;

public class PushWooshService : IPushWooshService
{
	private readonly ILogger _logger;
	private readonly PluginConfiguration _config;
	private readonly IGenericHttpClient _client;

	public PushWooshService(ILogger logger, ConfigurationService<PluginConfiguration> config, IGenericHttpClient client)
	{
		_logger = logger;
		_config = config.Get();
		_client = client;
	}

	public async Task<bool> CheckConnection()
	{
		try
		{
			Request<SendDataBase> request = new()
			{
				Data = new SendDataBase
				{
					ApplicationKey = _config.PushWoosh.ApplicationKey,
					AuthToken = _config.PushWoosh.AuthorizationKey,
				}
			};

			Response<Response> result = await _client.ExecuteAsync<Response>(r =>
			{
				r.Body = request;
				r.ContentType = ContentType.Json;
				r.Method = HttpMethod.Post;
				r.Path = "/listTestDevices";
			});

			// Counts as reachable only when the request succeeded and the response body reports
			// status code 200. A null body fails the property pattern, so the result is false.
			return result is {IsSuccess: true, Body.StatusCode: 200};
		}
		catch (Exception exception)
		{
			_logger.WithoutSentry().Error(exception, exception.Message);
			return false;
		}
	}

	/// <summary>
	/// The response is not read, so only thrown exceptions are logged.
	/// </summary>
	public async Task SendEvent(string clientPhone, string productName, CancellationToken token = default)
	{
		try
		{
			// The client's phone number is sent as the user id. The product name goes out as a
			// single Drink attribute.
			Request<EventRequest> request = new()
			{
				Data = new EventRequest
				{
					ApplicationKey = _config.PushWoosh.ApplicationKey,
					AuthToken = _config.PushWoosh.AuthorizationKey,
					UserId = clientPhone,
					Attributes = new List<EventAttribute>
					{
						new EventAttribute
						{
							Drink = productName,
						}
					}
				}
			};

			await _client.ExecuteAsync<Response>(r =>
			{
				r.Method = HttpMethod.Post;
				r.Body = request;
				r.Path = "/postEvent";
				r.ContentType = ContentType.Json;
			}, token);
		}
		catch (Exception exception)
		{
			_logger.WithoutSentry().Error(exception, exception.Message);
		}
	}

	public async Task SendPush(string clientPhone, string title, string message, CancellationToken token = default)
	{
		try
		{
			// Builds one notification aimed at exactly one user, identified by the phone number.
			Request<NotificationRequest> request = new Request<NotificationRequest>
			{
				Data = new NotificationRequest
				{
					ApplicationKey = _config.PushWoosh.ApplicationKey,
					AuthToken = _config.PushWoosh.AuthorizationKey,
					Notifications = new List<Notification>(1)
					{
						new Notification()
						{
							// Title and content are filled only in the Ru field. SendDate "now"
							// and IgnoreUserTimeZone are set on every message.
							Content = new LangDataObject() {Ru = message},
							Title = new LangDataObject {Ru = title},
							SendDate = "now",
							IgnoreUserTimeZone = true,
							Users = new List<string>(1) {clientPhone}
						}
					},
				}
			};

			await _client.ExecuteAsync<Response>(r =>
			{
				r.Method = HttpMethod.Post;
				r.Body = request;
				r.Path = "/createMessage";
				r.ContentType = ContentType.Json;
			}, token);
		}
		catch (Exception exception)
		{
			_logger.WithoutSentry().Error(exception, exception.Message);
		}
	}
}
