/*
 * Links the settings form to its view model through ReactiveUI bindings that exist only while the
 * control is active: the two key boxes bind both ways, the port and category lists one way, and
 * all are disposed on deactivation.
 */
using System.Reactive.Disposables;
using System.Windows;
using System.Windows.Controls;
using Plugin.App.Wpf.ViewModels;
using ReactiveUI;

namespace Plugin.App.Wpf.Views
{
	public partial class ConfigurationView : UserControl, IViewFor<ConfigurationViewModel>
	{
		public ConfigurationView()
		{
			InitializeComponent();
			this.WhenActivated(d =>
			{
				// Keeps DataContext equal to ViewModel so plain XAML bindings see the same object.
				this.WhenAnyValue(x => x.ViewModel).BindTo(this, x => x.DataContext).DisposeWith(d);
				this.Bind(ViewModel, vm => vm.PushWooshApplicationKey, v => v.ApplicationKey.Text).DisposeWith(d);
				this.Bind(ViewModel, vm => vm.PushWooshAuthKey, v => v.AuthorizationKey.Text).DisposeWith(d);
				this.OneWayBind(ViewModel, vm => vm.AccessedSerialPorts, v => v.SerialPorts.ItemsSource)
					.DisposeWith(d);
				this.OneWayBind(ViewModel, vm => vm.Categories, v => v.Categories.ItemsSource)
					.DisposeWith(d);
			});
		}

		public ConfigurationViewModel ViewModel
		{
			get => (ConfigurationViewModel)GetValue(ViewModelProperty);
			set => SetValue(ViewModelProperty, value);
		}
		object IViewFor.ViewModel
		{
			get => ViewModel;
			// A value of another type throws InvalidCastException here.
			set => ViewModel = (ConfigurationViewModel)value;
		}
		public static readonly DependencyProperty ViewModelProperty = DependencyProperty.Register(
			"ViewModel", typeof(ConfigurationViewModel), typeof(ConfigurationView));
	}
}
