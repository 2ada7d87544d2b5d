/*
 * Holds fixed plugin-wide values exposed through IGeneralConstantsService. These are the license
 * module id, the release version and type, the connection interval, the component key and
 * credentials, the error-reporting endpoint, and whether the MQ connection is on.
 */
using Plugin.Sdk.Interfaces;

namespace Plugin.App.Services;

public class GeneralConstantsService : IGeneralConstantsService
{
	public const int PluginLicense = 21016318;
	public const string Version = "0.2.0";
	public string SentryDsn => "https://<SENTRY_KEY>@sentry.example/54";
	public string ReleaseType => "dev";
	public int ConectionInterval => 60;
	public int PluginLicenseModuleId => PluginLicense;
	public string IikoUserPin => "<IIKO_USER_PIN>";

	public string ReleaseVersion => Version;

	public string ComponentKey => "iiko-braleria-servesticker";

	public string ComponentToken => "<COMPONENT_TOKEN>";

	public bool MqConnection => true;
}
