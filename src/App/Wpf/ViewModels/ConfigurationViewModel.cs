using System;
using System.Collections.ObjectModel;
using System.Reactive;
using System.Reactive.Disposables;
using System.Reactive.Linq;
using System.Threading;
using System.Threading.Tasks;
using System.Windows.Threading;
using Plugin.App.Interfaces;
using Plugin.App.Models;
using Plugin.Sdk.Services;
using Plugin.Sdk.Wpf.ViewModels;
using ReactiveUI;
using ReactiveUI.Fody.Helpers;
using Resto.Front.Api.UI;
using Splat;
using ILogger = Serilog.ILogger;

namespace Plugin.App.Wpf.ViewModels;

/// <summary>
/// Конфигурация плагина
/// </summary>
public class ConfigurationViewModel : ReactiveObject, IRoutableViewModel, IEnableLogger, IDisposable
{
    private readonly ILogger _logger;

    private readonly IDeviceService _deviceService;

    private readonly IPushWooshService _pushWooshService;
    
    private readonly IStickPrinterService _stickPrinterService;

    private readonly IViewManager _viewManager;

    private readonly ConfigurationService<PluginConfiguration> _configurationService;

    /// <summary>
    /// Null when the host screen is not an AppRouterScreen.
    /// </summary>
    private Dispatcher? Dispatcher
        => (HostScreen as AppRouterScreen)?.View.Dispatcher;

    /// <summary>
    /// Ключ приложения PushWoosh
    /// </summary>
    [Reactive]
    public string PushWooshApplicationKey { get; set; }

    /// <summary>
    /// Авторизационный ключ PushWoosh
    /// </summary>
    [Reactive]
    public string PushWooshAuthKey { get; set; }

    /// <summary>
    /// Адрес приветственной страницы
    /// </summary>
    [Reactive]
    public string WelcomeUri { get; set; } = null!;
    
    /// <summary>
    /// Получает или задает выбранный СОМ-порт
    /// </summary>
    [Reactive]
    public string SelectedSerialPort { get; set; } = null!;
    
    /// <summary>
    /// Получает или задает список доступных портов, которые можно использовать на компьютере 
    /// </summary>
    [Reactive]
    public ObservableCollection<string> AccessedSerialPorts { get; set; } = null!;
    
    /// <summary>
    /// Получает или задает список категорий для выбора в плагине
    /// </summary>
    [Reactive]
    public ObservableCollection<ViewSelectCategory> Categories { get; set; } = null!;

    /// <summary>
    /// Getting configuration
    /// </summary>
    private ReactiveCommand<Unit, Unit> LoadCommand { get; }

    /// <summary>
    /// Saves configuration data.
    /// </summary>
    public ReactiveCommand<Unit, Unit> SaveCommand { get; }
    
    private readonly CompositeDisposable _disposables = new CompositeDisposable();
    
    private readonly CancellationTokenSource _cancellationTokenSource = new CancellationTokenSource();

    /// <inheritdoc />
    public ConfigurationViewModel(
        ILogger logger,
        IDeviceService deviceService,
        IViewManager viewManager,
        IScreen screen,
        IStickPrinterService stickPrinterService,
        IPushWooshService pushWooshService,
        ConfigurationService<PluginConfiguration> configurationService)
    {
        _logger = logger;
        _deviceService = deviceService;
        _stickPrinterService = stickPrinterService;
        _pushWooshService = pushWooshService;
        _viewManager = viewManager;
        HostScreen = screen;
        _configurationService = configurationService;

        // Both commands are disposed with the view model through _disposables.
        LoadCommand = ReactiveCommand.CreateFromObservable(LoadConfiguration)
            .DisposeWith(_disposables);

        SaveCommand = ReactiveCommand.CreateFromObservable(SaveConfiguration)
            .DisposeWith(_disposables);

        // Loading starts as soon as the view model is built, so ports and the saved port are
        // filled before the screen is first shown. The token only stops the wait on the result;
        // the constructor does not block on it.
        LoadCommand.Execute().RunAsync(_cancellationTokenSource.Token);
    }

    private IObservable<Unit> SaveConfiguration()
    {
        // The task body is empty, so executing this command changes no settings.
        return Observable.StartAsync(
            () => Task.Factory.StartNew(() =>
            {
            }),
            RxApp.MainThreadScheduler);
    }

    private IObservable<Unit> LoadConfiguration()
    {
        // The configuration read and the port query run on a pool thread;
        // RxApp.MainThreadScheduler only controls where the completion is signalled, so the bound
        // properties are set through the view's dispatcher when there is one.
        return Observable.StartAsync(
            () => Task.Factory.StartNew(() =>
            {
                var configuration = _configurationService.Get();
                var ports = new ObservableCollection<string>(_deviceService.GetAccessComPorts());

                // The port list is assigned before the selected port so that a bound selector
                // already holds the saved name when the selection arrives. If the saved port is
                // absent from the list, the selection has nothing to match.
                Action assign = () =>
                {
                    AccessedSerialPorts = ports;
                    SelectedSerialPort = configuration.SerialPortName;
                };
                if (Dispatcher is { } dispatcher) dispatcher.Invoke(assign); else assign();
            }),
            RxApp.MainThreadScheduler);
    }

    /// <inheritdoc />
    public void Dispose()
    {
        // Only the commands are released here; the cancellation token source is not cancelled or
        // disposed.
        _disposables?.Dispose();
    }

    /// <inheritdoc />
    public string? UrlPathSegment { get; }

    /// <inheritdoc />
    public IScreen HostScreen { get; }
}
