// Stand-in for the maker's touch input: a description over a text box whose Text binds two-way.
using System.ComponentModel;
using System.Windows.Controls;

namespace Plugin.Sdk.Wpf.Controls;

public class TouchInputWithDescription : UserControl, INotifyPropertyChanged
{
	private readonly TextBlock _description = new();
	private readonly TextBox _input = new();

	public TouchInputWithDescription()
	{
		_description.SetResourceReference(TextBlock.ForegroundProperty, "ForegroundBrush");
		_input.SetResourceReference(BackgroundProperty, "BackgroundBrush");
		_input.SetResourceReference(ForegroundProperty, "ForegroundBrush");
		_input.TextChanged += (_, _) => PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(nameof(Text)));
		Content = new StackPanel {Children = {_description, _input}};
	}

	public event PropertyChangedEventHandler PropertyChanged;

	public string Description
	{
		get => _description.Text;
		set => _description.Text = value;
	}

	public string Text
	{
		get => _input.Text;
		set => _input.Text = value;
	}
}
