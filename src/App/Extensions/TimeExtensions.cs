/*
 * Turns an int of minutes or hours into a TimeSpan: 2.ToHours() gives two hours.
 */
namespace Plugin.App.Extensions;

public static class TimeExtensions
{
	public static TimeSpan ToMinutes(this int minutes) => TimeSpan.FromMinutes(minutes);

	public static TimeSpan ToHours(this int hours) => TimeSpan.FromHours(hours);
}
