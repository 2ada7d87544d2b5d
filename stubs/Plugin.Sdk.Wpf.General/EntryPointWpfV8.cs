// Stand-in for the maker's SDK entry point: what iikoFront creates is started and stopped here.
using System.Reactive.Concurrency;
using System.Reactive.Disposables;
using System.Reactive.Linq;
using System.Reflection;
using Autofac;
using Plugin.Sdk.Interfaces;
using Plugin.Sdk.Models;
using Plugin.Sdk.Services;
using Plugin.Sdk.Wpf;
using Plugin.Sdk.Wpf.Services;
using ReactiveUI;
using Resto.Front.Api;
using Serilog;
using Serilog.Core;
using Serilog.Core.Enrichers;
using Serilog.Events;
using TerminalMonitoring.Sdk.Interfaces;
using TerminalService.Sdk.Interfaces;

namespace Plugin.Sdk;

public abstract class EntryPointWpfV8<TPlugin, TConstants> : Resto.Front.Api.IFrontPlugin
	where TPlugin : Interfaces.IFrontPlugin, new()
	where TConstants : IGeneralConstantsService
{
	private readonly TPlugin _plugin = new();
	private readonly CompositeDisposable _subscriptions = new();
	private ILogger _logger;

	public IContainer Container { get; }

	protected EntryPointWpfV8()
	{
		_logger = GetLoggerConfiguration().WriteTo.Sink(new HostLogSink(PluginContext.Log)).CreateLogger();
		ContainerBuilder builder = new();
		_plugin.Configuration(builder);
		Assembly assembly = typeof(TPlugin).Assembly;
		PreBuild(builder, assembly);
		Container = builder.Build();
		_logger = _logger.ForContext(_plugin.GetTags(Container).Select(t => new PropertyEnricher(t.Key, t.Value)));
		_plugin.Run(Container, _subscriptions);

		IGeneralConstantsService constants = Container.Resolve<IGeneralConstantsService>();
		IDiagnosticService[] diagnostics = Container.Resolve<IEnumerable<IDiagnosticService>>().ToArray();
		_subscriptions.Add(Observable
			.Timer(TimeSpan.Zero, TimeSpan.FromSeconds(constants.ConectionInterval), TaskPoolScheduler.Default)
			.Subscribe(_ => RunDiagnostics(diagnostics)));
		_subscriptions.Add(PluginContext.Operations.AddButtonToPluginsMenu(constants.ComponentKey,
			viewManager => SettingsWindow.Show(Container, assembly, viewManager)));
		_logger.Information("Plugin {ComponentKey:l} started", constants.ComponentKey);
	}

	/// <summary>
	/// The SDK adds the sink that writes to the host's log.
	/// </summary>
	protected virtual LoggerConfiguration GetLoggerConfiguration() => new();

	public virtual ContainerBuilder PreBuild(ContainerBuilder builder, Assembly assembly)
	{
		builder.Register(_ => _logger).As<ILogger>();
		builder.RegisterInstance(PluginContext.Operations).As<IOperationService>();
		builder.RegisterType<TConstants>().As<IGeneralConstantsService>().SingleInstance();
		builder.RegisterInstance(new GeneralTerminalInfo(PluginContext.Integration.GetConfigsDirectoryPath()));
		builder.RegisterType<SafeExternalDataService>().As<ISafeExternalDataService>();
		builder.RegisterType<AssortmentService>().As<IAssortmentService>();
		builder.RegisterType<TerminalServiceConfiguration>().As<ITerminalServiceConfiguration>();
		builder.RegisterType<DiagnosticItemProcessingService>().As<IDiagnosticItemProcessingService>();
		Type[] types = GetLoadableTypes(assembly);
		builder.RegisterTypes(types)
			.Where(t => t.BaseType is {IsGenericType: true} b && b.GetGenericTypeDefinition() == typeof(ConfigurationService<>))
			.As(t => t.BaseType)
			.SingleInstance();
		builder.RegisterTypes(types).AssignableTo<IDiagnosticService>().As<IDiagnosticService>();
		builder.RegisterTypes(types).AssignableTo<ResourceService>().As<ResourceService>();
		builder.RegisterTypes(types).AssignableTo<IRoutableViewModel>().As<IRoutableViewModel>();
		return builder;
	}

	/// <summary>
	/// Where WPF is missing (Mono), the views do not load; the other types are registered all the same.
	/// </summary>
	private static Type[] GetLoadableTypes(Assembly assembly)
	{
		try
		{
			return assembly.GetTypes();
		}
		catch (ReflectionTypeLoadException exception)
		{
			return exception.Types.Where(t => t != null).ToArray();
		}
	}

	private void RunDiagnostics(IEnumerable<IDiagnosticService> diagnostics)
	{
		foreach (IDiagnosticService diagnostic in diagnostics)
		{
			try
			{
				diagnostic.GetDiagnosticItems();
			}
			catch (Exception exception)
			{
				_logger.Error(exception, "Diagnostics of {Service} failed", diagnostic.GetType().Name);
			}
		}
	}

	public void Dispose()
	{
		_plugin.Stop(Container);
		_subscriptions.Dispose();
		_logger.Information("Plugin stopped");
		Container.Dispose();
	}

	private sealed class HostLogSink : ILogEventSink
	{
		private readonly ILog _log;

		public HostLogSink(ILog log)
		{
			_log = log;
		}

		public void Emit(LogEvent logEvent)
		{
			string message = logEvent.Exception == null
				? logEvent.RenderMessage()
				: $"{logEvent.RenderMessage()}: {logEvent.Exception}";
			if (logEvent.Level >= LogEventLevel.Error) _log.Error(message);
			else if (logEvent.Level == LogEventLevel.Warning) _log.Warn(message);
			else _log.Info(message);
		}
	}
}
