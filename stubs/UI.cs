// Stand-in for Unity's UI components that src/ calls; they hold their values, nothing is drawn.
namespace UnityEngine.UI
{
	public sealed class Text : Behaviour
	{
		public string text = "";
	}

	public sealed class Image : Behaviour
	{
		public float fillAmount = 1;
	}

	// Holds its position and settings; the host or a test moves it as a drag would.
	public sealed class ScrollRect : Behaviour
	{
		public float horizontalNormalizedPosition;
		public bool inertia = true;
		public Vector2 velocity;
	}
}
