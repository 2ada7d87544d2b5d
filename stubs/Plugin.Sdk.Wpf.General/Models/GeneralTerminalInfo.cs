// Stand-in for the maker's SDK terminal info: where the plugin keeps its settings.
namespace Plugin.Sdk.Models;

public class GeneralTerminalInfo
{
	public GeneralTerminalInfo(string configsDirectory)
	{
		ConfigsDirectory = configsDirectory;
	}

	public string ConfigsDirectory { get; }
}
