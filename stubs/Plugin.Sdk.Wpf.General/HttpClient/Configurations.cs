// Stand-in for the maker's HTTP client: its settings.
using Newtonsoft.Json;

namespace Clients.General.HttpClient.Models.Configurations;

public class HttpClientOptions
{
	public string BaseUrl { get; set; }
	public TimeSpan Timeout { get; set; }
}

public class JsonConvertOptions
{
	public NullValueHandling NullValueHandling { get; set; }
	public Formatting Formatting { get; set; }
}
