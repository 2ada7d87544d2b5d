/*
 * Loads its resources on construction and always reports the light theme.
 */
using Plugin.Sdk.Wpf.Services;

namespace Plugin.App.Services;

public class SimpleResourceService : ResourceService
{
	public SimpleResourceService()
	{
		Load();
	}

	protected override bool IsDarkTheme => false;
}
