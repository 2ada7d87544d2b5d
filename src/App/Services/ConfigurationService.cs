/*
 * Supplies the plugin configuration through the base SDK configuration service. It gives that
 * service a fallback configuration object and the XML file name to keep it under. The constructor
 * only passes its dependencies through to the base class.
 */
using LazyCache;
using Plugin.App.Models;
using Plugin.Sdk.Models;
using Serilog;

namespace Plugin.App.Services;

public class ConfigurationService : Sdk.Services.ConfigurationService<PluginConfiguration>
{
	public ConfigurationService(GeneralTerminalInfo generalTerminal, IAppCache appCache, ILogger logger) : base(generalTerminal, appCache, logger)
	{
	}

	protected override PluginConfiguration GetDefaultConfig()
	{
		// ProductGroups is an empty list rather than null, so code that iterates it gets no
		// entries instead of a null reference.
		return new PluginConfiguration
		{
			SerialPortName = "COM4",
			ProductGroups = new List<Guid>(),
			WelcomeUri = "http://localhost",
			PushWoosh = new PushWoosh.PushWooshConfiguration
			{
				ApplicationKey = "<PUSHWOOSH_APPLICATION_KEY>",
				AuthorizationKey = "<PUSHWOOSH_AUTHORIZATION_KEY>"
			}
		};
	}

	protected override string ConfigFileName => "servesticker_config.xml";
}
