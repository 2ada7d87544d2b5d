/*
 * An id and a name, one entry of a category selection.
 */
namespace Plugin.App.Models;

public class ViewSelectCategory
{
	public Guid Id { get; set; }

	public string Name { get; set; }
}
