/*
 * Button handler that clears the scroll's complete flag, then passes the index to SetFromButton.
 */
using UnityEngine;

public class SetScroll : MonoBehaviour
{
	public void ButtonDown(int index)
	{
		this.scrollSnapRect.iscompletescroll = false;
		this.scrollSnapRect.SetFromButton(index);
	}

	public ScrollSnapRect scrollSnapRect;
}
