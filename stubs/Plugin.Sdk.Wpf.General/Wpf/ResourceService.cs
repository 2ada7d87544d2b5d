// Stand-in for the maker's theme resources: the brushes of the light or the dark theme.
using System.Collections;
using System.Windows;
using System.Windows.Media;

namespace Plugin.Sdk.Wpf.Services;

public abstract class ResourceService
{
	/// <summary>
	/// The theme's ResourceDictionary once loaded; typed as IDictionary so that this type loads where WPF is
	/// missing (Mono).
	/// </summary>
	public IDictionary Resources { get; private set; }

	protected abstract bool IsDarkTheme { get; }

	protected void Load()
	{
		Resources = new ResourceDictionary
		{
			["BackgroundBrush"] = new SolidColorBrush(IsDarkTheme ? Colors.Black : Colors.White),
			["ForegroundBrush"] = new SolidColorBrush(IsDarkTheme ? Colors.White : Colors.Black)
		};
	}
}
