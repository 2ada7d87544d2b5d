namespace Plugin.App.Models;

/// <summary>
/// Guest check-in data, stored on the order as JSON.
/// </summary>
public class CheckinData
{
	public string FirstName { get; set; }
}
