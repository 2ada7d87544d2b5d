/*
 * Plugin entry point that binds FrontPlugin and GeneralConstantsService to the WPF host base and
 * carries the license module id.
 */
using System.Reflection;
using Autofac;
using Resto.Front.Api.Attributes;
using Plugin.App.Services;
using Plugin.Sdk;
using Serilog;
using Serilog.Events;

namespace Plugin
{
	[PluginLicenseModuleId(21016318)]
	public sealed class EntryPoint: EntryPointWpfV8<FrontPlugin, GeneralConstantsService>
	{
		protected override LoggerConfiguration GetLoggerConfiguration()
		{
			// Bare configuration with no sinks or levels set.
			return new LoggerConfiguration();
		}

		public override ContainerBuilder PreBuild(ContainerBuilder builder, Assembly assembly)
		{
			return base.PreBuild(builder, assembly);
		}
	}
}
