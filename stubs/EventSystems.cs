// Stand-in for Unity's EventSystem: there is no UI input here, so no pointer is over the UI.
namespace UnityEngine.EventSystems
{
	public sealed class EventSystem
	{
		public static EventSystem current { get; } = new EventSystem();
		public bool IsPointerOverGameObject(int pointerId) => false;
	}
}
