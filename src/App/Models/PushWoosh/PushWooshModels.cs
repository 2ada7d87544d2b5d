/*
 * Newtonsoft.Json shapes of PushWoosh requests and responses. Each body is wrapped in Request<T>
 * under "request", and both request kinds inherit the application key and auth token from
 * SendDataBase. EventRequest carries a user id and attributes, and NotificationRequest carries a
 * list of notifications with Russian title and content. Response reads only status_code.
 */
using Newtonsoft.Json;

namespace Plugin.App.Models.PushWoosh;

public class PushWooshConfiguration
{
	public string ApplicationKey { get; set; }

	public string AuthorizationKey { get; set; }
}

/// <summary>
/// PushWoosh's envelope of every request.
/// </summary>
public class Request<T>
{
	[JsonProperty("request")]
	public T Data { get; set; }
}

public class SendDataBase
{
	[JsonProperty("application")]
	public string ApplicationKey { get; set; }

	[JsonProperty("auth")]
	public string AuthToken { get; set; }
}

public class EventRequest : SendDataBase
{
	[JsonProperty("userId")]
	public string UserId { get; set; }

	[JsonProperty("attributes")]
	public List<EventAttribute> Attributes { get; set; }
}

/// <summary>
/// Drink has no JsonProperty, so under default Newtonsoft.Json settings it is written with the name
/// Drink as it stands.
/// </summary>
public class EventAttribute
{
	public string Drink { get; set; }
}

public class NotificationRequest : SendDataBase
{
	[JsonProperty("notifications")]
	public List<Notification> Notifications { get; set; }
}

public class Notification
{
	[JsonProperty("content")]
	public LangDataObject Content { get; set; }

	[JsonProperty("title")]
	public LangDataObject Title { get; set; }

	[JsonProperty("send_date")]
	public string SendDate { get; set; }

	[JsonProperty("ignore_user_timezone")]
	public bool IgnoreUserTimeZone { get; set; }

	[JsonProperty("users")]
	public List<string> Users { get; set; }
}

public class LangDataObject
{
	[JsonProperty("ru")]
	public string Ru { get; set; }
}

public class Response
{
	[JsonProperty("status_code")]
	public int StatusCode { get; set; }
}
