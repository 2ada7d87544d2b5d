// Stand-in for the maker's HTTP client: its Autofac module.
using Autofac;
using Clients.General.HttpClient.Interfaces;
using Clients.General.HttpClient.Models.Configurations;

namespace Clients.General.HttpClient.DI;

public class AutofacHttpClientModule : Module
{
	public HttpClientOptions HttpClientOptions { get; set; }
	public JsonConvertOptions JsonConvertOptions { get; set; }

	protected override void Load(ContainerBuilder builder)
	{
		builder.Register(_ => new GenericHttpClient(HttpClientOptions, JsonConvertOptions))
			.As<IGenericHttpClient>()
			.SingleInstance();
	}
}
