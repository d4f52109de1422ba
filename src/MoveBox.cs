/*
 * When an object tagged "wheel" enters this trigger, it is stopped and its gravity turned off, its
 * BoxIronSmall component is enabled if it has one, and it is moved to positionStart.
 */
using UnityEngine;

public class MoveBox : MonoBehaviour 
{
	public Transform positionStart;
	void OnTriggerEnter2D(Collider2D collision)
	{
		if (collision.gameObject.tag == "wheel")
		{
			if (collision.gameObject.GetComponent<Rigidbody2D>() != null)
			{
				if (collision.gameObject.GetComponent<Rigidbody2D>().gravityScale!=0)
				{
					collision.gameObject.GetComponent<Rigidbody2D>().velocity = new Vector2(0, 0);
					collision.gameObject.GetComponent<Rigidbody2D>().gravityScale = 0;
				}
			}
			if (collision.gameObject.GetComponent<BoxIronSmall>() != null)
			{
				collision.gameObject.GetComponent<BoxIronSmall>().enabled = true;
			}
			collision.transform.position = positionStart.position;
		}
	}
}
