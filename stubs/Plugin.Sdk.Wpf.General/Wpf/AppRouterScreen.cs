// Stand-in for the maker's WPF router screen: ReactiveUI's IScreen and the window that shows it.
using System.Windows;
using ReactiveUI;

namespace Plugin.Sdk.Wpf.ViewModels;

public class AppRouterScreen : ReactiveObject, IScreen
{
	public AppRouterScreen(Window view)
	{
		View = view;
	}

	public RoutingState Router { get; } = new();

	public Window View { get; }
}
