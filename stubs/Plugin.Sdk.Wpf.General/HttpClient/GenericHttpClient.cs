// Stand-in for the maker's HTTP client: real HTTP through System.Net.Http, JSON through Newtonsoft.Json.
using System.Text;
using Clients.General.HttpClient.Models;
using Clients.General.HttpClient.Models.Configurations;
using Newtonsoft.Json;
using Net = System.Net.Http;

namespace Clients.General.HttpClient.Interfaces
{
	public interface IGenericHttpClient
	{
		Task<Response<T>> ExecuteAsync<T>(Action<RequestOptions> configure, CancellationToken token = default);
	}
}

namespace Clients.General.HttpClient
{
	public class GenericHttpClient : Interfaces.IGenericHttpClient
	{
		private readonly Net.HttpClient _client;
		private readonly string _baseUrl;
		private readonly JsonSerializerSettings _jsonSettings;

		public GenericHttpClient(HttpClientOptions options, JsonConvertOptions jsonOptions)
		{
			_client = new Net.HttpClient {Timeout = options.Timeout};
			_baseUrl = options.BaseUrl.TrimEnd('/');
			_jsonSettings = new JsonSerializerSettings
			{
				NullValueHandling = jsonOptions.NullValueHandling,
				Formatting = jsonOptions.Formatting
			};
		}

		public async Task<Response<T>> ExecuteAsync<T>(Action<RequestOptions> configure, CancellationToken token = default)
		{
			RequestOptions options = new();
			configure(options);
			using Net.HttpRequestMessage request = new(new Net.HttpMethod(options.Method.ToString().ToUpperInvariant()),
				$"{_baseUrl}/{options.Path.TrimStart('/')}");
			if (options.Body != null)
			{
				request.Content = new Net.StringContent(JsonConvert.SerializeObject(options.Body, _jsonSettings), Encoding.UTF8,
					"application/json");
			}

			using Net.HttpResponseMessage response = await _client.SendAsync(request, token).ConfigureAwait(false);
			if (!response.IsSuccessStatusCode) return new Response<T>();
			string body = await response.Content.ReadAsStringAsync().ConfigureAwait(false);
			return new Response<T> {IsSuccess = true, Body = JsonConvert.DeserializeObject<T>(body, _jsonSettings)};
		}
	}
}
