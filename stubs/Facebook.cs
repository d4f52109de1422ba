// Stand-in for the Facebook SDK: ManagerCanvasStart names the namespace and calls nothing in it.
namespace Facebook.Unity
{
}
