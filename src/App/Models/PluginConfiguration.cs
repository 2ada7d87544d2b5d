/*
 * Plugin settings stored as XML: serial port name, product group ids, welcome address, PushWoosh
 * keys.
 */
namespace Plugin.App.Models;

/// <summary>
/// Settings kept in servesticker_config.xml.
/// </summary>
public class PluginConfiguration
{
	public string SerialPortName { get; set; }

	public List<Guid> ProductGroups { get; set; }

	public string WelcomeUri { get; set; }

	public PushWoosh.PushWooshConfiguration PushWoosh { get; set; }
}
