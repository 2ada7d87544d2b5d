// Plays iikoFront for the plugin: fills the in-memory host with a small restaurant, starts the plugin
// and stops it when Enter is pressed or standard input ends.
using FrontHost;

Restaurant restaurant = new();
restaurant.Host.ConfigsDirectory = Path.GetFullPath(args.Length > 0 ? args[0] : "configs");
restaurant.Host.Install();

using (Plugin.EntryPoint entryPoint = new())
{
	Console.WriteLine($"Plugins menu: {string.Join(", ", restaurant.Host.PluginsMenu.Keys)}");
	Console.WriteLine("Press Enter to stop");
	Console.ReadLine();
}
