using System.Collections.Generic;
using Autofac;
using LazyCache;
using Plugin.App.Extensions;
using Plugin.App.Interfaces;
using Plugin.App.Services;
using Plugin.Sdk.Interfaces;

namespace Plugin
{
	public class FrontPlugin : IFrontPlugin
	{
		public Dictionary<string, string> GetTags(IComponentContext context)
		{
			return new Dictionary<string, string>();
		}

		/// <summary>
		/// Every service without SingleInstance gets a new object per resolve.
		/// </summary>
		public void Configuration(ContainerBuilder builder)
		{
			// Регистрация сервиса кэширования
			builder.Register(context => new CachingService())
				.As<IAppCache>()
				.SingleInstance();

			builder.RegisterType<DeviceService>().As<IDeviceService>();
			
			builder.RegisterType<KitchenOrderService>().As<IKitchenOrderService>();
			
			// Регистрация сервиса печати стикера
			builder.RegisterType<StickPrinterService>().As<IStickPrinterService>();
			
			// Регистрация сервиса отправки запуша
			builder.RegisterType<PushWooshService>().As<IPushWooshService>();
			
			// Регистрация сервиса для работы с номенклатурой
			builder.RegisterType<NomenclatureService>().As<INomenclatureService>();
			
			// Регистрация сервиса для работы с группами продуктов
			builder.RegisterType<ProductGroupService>().As<Plugin.App.Services.IProductGroupService>().SingleInstance();
			
			// Base URL (PUSHWOOSH_BASE_URL when set) and one-minute timeout for the push client;
			// null JSON fields are dropped from requests.
			builder.RegisterModule(new Clients.General.HttpClient.DI.AutofacHttpClientModule
			{
				HttpClientOptions = new Clients.General.HttpClient.Models.Configurations.HttpClientOptions
				{
					BaseUrl = Environment.GetEnvironmentVariable("PUSHWOOSH_BASE_URL") ?? "https://api.pushwoosh.com/json/1.3/",
					Timeout = 1.ToMinutes()
				},
				JsonConvertOptions = new Clients.General.HttpClient.Models.Configurations.JsonConvertOptions
				{
					NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore,
					Formatting = Newtonsoft.Json.Formatting.None
				}
			});
		}

		/// <summary>
		/// Runs once at startup in a fixed order: the category list loads before the push check,
		/// and product groups load last. Any exception from these calls escapes Run.
		/// </summary>
		public void Run(IContainer container, System.Reactive.Disposables.CompositeDisposable subscription)
		{
			// Выполняем загрузку справочника номенклатуры
			container.Resolve<INomenclatureService>().GetCategories();
			
			// Тестовый запрос для проверки ключей PushWoosh
			_ = container.Resolve<IPushWooshService>().CheckConnection().Result;
			// ProductGroupService is a single instance, so groups loaded here stay with the one
			// object every later resolve gets; null is passed as the argument.
			container.Resolve<Plugin.App.Services.IProductGroupService>().GetProductGroups(null);
		}

		public void Stop(IContainer container) { }
	}
}
