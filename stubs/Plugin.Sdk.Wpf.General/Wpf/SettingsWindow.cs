// Stand-in for the maker's settings window: the plugin's routed view model in a window on an STA thread of its own.
using System.Reactive.Linq;
using System.Reflection;
using System.Windows;
using System.Windows.Controls;
using Autofac;
using Plugin.Sdk.Wpf.Services;
using Plugin.Sdk.Wpf.ViewModels;
using ReactiveUI;
using Resto.Front.Api.UI;
using Splat;

namespace Plugin.Sdk.Wpf;

internal static class SettingsWindow
{
	public static void Show(IContainer container, Assembly assembly, IViewManager viewManager)
	{
		Thread thread = new(() =>
		{
			Locator.CurrentMutable.RegisterViewsForViewModels(assembly);
			Locator.CurrentMutable.RegisterConstant<IActivationForViewFetcher>(new ActivationForViewFetcher());
			Window window = new() {Width = 600, Height = 800};
			AppRouterScreen screen = new(window);
			IRoutableViewModel viewModel = container.Resolve<IRoutableViewModel>(TypedParameter.From(viewManager),
				TypedParameter.From<IScreen>(screen));
			screen.Router.Navigate.Execute(viewModel).Subscribe();
			IViewFor view = ViewLocator.Current.ResolveView(viewModel);
			view!.ViewModel = viewModel;
			window.Resources.MergedDictionaries.Add((ResourceDictionary)container.Resolve<ResourceService>().Resources);
			window.SetResourceReference(Control.BackgroundProperty, "BackgroundBrush");
			window.Content = view;
			window.Closed += (_, _) => (viewModel as IDisposable)?.Dispose();
			window.ShowDialog();
		});
		thread.SetApartmentState(ApartmentState.STA);
		thread.Start();
	}

	/// <summary>
	/// Stands in for ReactiveUI.WPF's fetcher (not served): a WPF element is active while it is loaded.
	/// </summary>
	private sealed class ActivationForViewFetcher : IActivationForViewFetcher
	{
		public int GetAffinityForView(Type view) => typeof(FrameworkElement).IsAssignableFrom(view) ? 10 : 0;

		public IObservable<bool> GetActivationForView(IActivatableView view)
		{
			// Unlike ReactiveUI.WPF's fetcher, which returns an empty sequence for a view that is
			// not a FrameworkElement, this cast throws for such a view.
			FrameworkElement element = (FrameworkElement)view;
			return Observable.Merge(
				Observable.FromEventPattern<RoutedEventHandler, RoutedEventArgs>(h => element.Loaded += h, h => element.Loaded -= h)
					.Select(_ => true),
				Observable.FromEventPattern<RoutedEventHandler, RoutedEventArgs>(h => element.Unloaded += h, h => element.Unloaded -= h)
					.Select(_ => false));
		}
	}
}
