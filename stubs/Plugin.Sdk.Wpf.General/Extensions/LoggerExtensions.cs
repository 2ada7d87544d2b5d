// Stand-in for the maker's SDK logger extensions; Sentry is not rebuilt.
using Serilog;

namespace Plugin.Sdk.Extensions;

public static class LoggerExtensions
{
	/// <summary>
	/// The same logger, marked so that error reports skip Sentry.
	/// </summary>
	public static ILogger WithoutSentry(this ILogger logger) => logger.ForContext("WithoutSentry", true);
}
