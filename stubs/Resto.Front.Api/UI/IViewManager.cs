// Stand-in for iikoFront's view manager, handed to a plugins-menu button; the plugin only passes it on.
namespace Resto.Front.Api.UI;

public interface IViewManager
{
}
