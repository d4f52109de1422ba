using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Moves scrollRect to the page a button asks for, a step each frame, and sets iscompletescroll
/// once it is there. The pageCount pages are evenly spaced from 0 to 1.
/// </summary>
public class ScrollSnapRect : MonoBehaviour
{
	private void Update()
	{
		if (!this.iscompletescroll)
		{
			float target = (float)this.targetPage / (this.pageCount - 1);
			this.scrollRect.horizontalNormalizedPosition = Mathf.MoveTowards(this.scrollRect.horizontalNormalizedPosition, target, this.speed * Time.deltaTime);
			if (this.scrollRect.horizontalNormalizedPosition == target)
			{
				this.iscompletescroll = true;
			}
		}
	}

	public void SetFromButton(int index)
	{
		this.targetPage = index;
	}

	public ScrollRect scrollRect;

	public int pageCount;

	public float speed;

	public bool iscompletescroll = true;

	private int targetPage;
}
