/*
 * When a "bullet" or "oil" object enters while the first child is active, it hides the sprite,
 * activates the second child 0.1 seconds later and deactivates both children after one second, so
 * later hits are ignored.
 */
using UnityEngine;

public class OilObj : MonoBehaviour {

	public SpriteRenderer sp;
	void OnTriggerEnter2D(Collider2D collision)
	{
		if (collision.gameObject.tag == "bullet" || collision.gameObject.tag =="oil")
		{
			if (transform.GetChild(0).gameObject.activeInHierarchy)
			{
				sp.enabled = false;
				Invoke("SetEnbOil", 0.1f);
				Invoke("SetDisOil", 1f);
			}
		}
	}

	void SetDisOil()
	{
		transform.GetChild(1).gameObject.SetActive(false);
		transform.GetChild(0).gameObject.SetActive(false);
	}

	void SetEnbOil()
	{
		transform.GetChild(1).gameObject.SetActive(true);
	}

}
