// Stand-in for iikoFront's licence attribute; the host's licence check is not rebuilt and nothing grants a licence.
namespace Resto.Front.Api.Attributes;

[AttributeUsage(AttributeTargets.Class)]
public sealed class PluginLicenseModuleIdAttribute : Attribute
{
	public PluginLicenseModuleIdAttribute(int moduleId)
	{
		ModuleId = moduleId;
	}

	public int ModuleId { get; }
}
