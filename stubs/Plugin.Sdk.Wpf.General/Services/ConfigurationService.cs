// Stand-in for the maker's SDK settings service: one XML file in the host's configs folder.
using System.IO;
using System.Xml.Serialization;
using LazyCache;
using Plugin.Sdk.Models;
using Serilog;

namespace Plugin.Sdk.Services;

public abstract class ConfigurationService<T> where T : class
{
	private readonly GeneralTerminalInfo _generalTerminal;
	private readonly IAppCache _appCache;
	private readonly ILogger _logger;

	protected ConfigurationService(GeneralTerminalInfo generalTerminal, IAppCache appCache, ILogger logger)
	{
		_generalTerminal = generalTerminal;
		_appCache = appCache;
		_logger = logger;
	}

	protected abstract T GetDefaultConfig();

	protected abstract string ConfigFileName { get; }

	/// <summary>
	/// Reads the file, or writes the defaults to it when there is none; the result is cached.
	/// </summary>
	public T Get() => _appCache.GetOrAdd(ConfigFileName, () =>
	{
		string path = Path.Combine(_generalTerminal.ConfigsDirectory, ConfigFileName);
		XmlSerializer serializer = new(typeof(T));
		if (File.Exists(path))
		{
			using FileStream file = File.OpenRead(path);
			return (T)serializer.Deserialize(file);
		}

		T config = GetDefaultConfig();
		Directory.CreateDirectory(_generalTerminal.ConfigsDirectory);
		using (FileStream file = File.Create(path))
		{
			serializer.Serialize(file, config);
		}

		_logger.Information("Default settings written to {Path}", path);
		return config;
	});
}
