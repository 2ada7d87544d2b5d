/*
 * Checks that GetProductGroups returns the child groups of a parent id, with null giving the top
 * level. The groups come from one read at start, so a group added to the host afterwards never
 * appears.
 */
using Plugin.App.Services;
using Resto.Front.Api.Data.Assortment;
using Xunit;

namespace Plugin.Tests;

public class ProductGroupTests
{
	[Fact]
	public void GetProductGroupsGivesTheChildrenOfAGroupFromOneRead()
	{
		using StartedPlugin plugin = new();
		var host = plugin.Restaurant.Host;
		IProductGroupService groups = plugin.Resolve<IProductGroupService>();
		host.ProductGroups.Add(new ProductGroup {Name = "Added after the start"});

		Assert.Equal(new[] {"Кухня", "Бар"}, groups.GetProductGroups(null).Select(g => g.Name));
		Assert.Equal(new[] {"Кофе"}, groups.GetProductGroups(host.ProductGroups[1].Id).Select(g => g.Name));
		Assert.Empty(groups.GetProductGroups(host.ProductGroups[0].Id));
	}
}
