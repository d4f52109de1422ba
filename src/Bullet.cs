/*
 * Drives a fired projectile that bounces off walls, cuts ropes it passes through and removes
 * itself after its tenth wall hit or on touching a destroy zone. Contact callbacks keep
 * isWallTouch current. Each collision exit schedules a check 0.06 s later that, if the bullet is
 * free, resets its velocity to speed 15 along its own child-1-to-child-2 axis. Disposal stops it,
 * disables its collider and hides child 0, then deactivates it a second later and re-enables the
 * reload arrow.
 */
using System;
using UnityEngine;

public class Bullet : MonoBehaviour
{
	private void Start()
	{
		this.rb = base.GetComponent<Rigidbody2D>();
		this.circleCollider2D = base.GetComponent<CircleCollider2D>();
	}

	private void Update()
	{
		// Child 0 is the visible part; once SetDis hides it, the rotation stops following
		// velocity.
		if (base.transform.GetChild(0).gameObject.activeInHierarchy)
		{
			base.transform.rotation = Quaternion.LookRotation(this.rb.velocity);
		}
	}

	private void OnCollisionEnter2D(Collision2D coll)
	{
		this.isWallTouch = true;
		if (coll.gameObject.tag == "colider")
		{
			ManagerCanvas.Instance.getScreenLoading.GetComponent<MusicManager>().BulletWallSound();
			ParticalBullet.Instance.SetPartical(base.transform.position);
			// countBullet counts wall hits only, so the tenth "colider" hit reaches 10 and
			// disposes the bullet.
			this.countBullet++;
			if (this.countBullet >= 10)
			{
				this.SetDis();
			}
		}
	}

	private void OnCollisionStay2D(Collision2D collision)
	{
		this.isWallTouch = true;
	}

	private void OnTriggerStay2D(Collider2D collision)
	{
		this.isWallTouch = true;
	}

	private void OnTriggerExit2D(Collider2D collision)
	{
		this.isWallTouch = false;
	}

	private void OnTriggerEnter2D(Collider2D collision)
	{
		// Cutting a rope detaches the second child of the rope's root and frees this segment's
		// hinge; the count check ensures GetChild(1) exists.
		if (collision.gameObject.tag == "rope" && collision.transform.root.childCount >= 2)
		{
			collision.transform.root.GetChild(1).parent = null;
			collision.gameObject.GetComponent<HingeJoint2D>().enabled = false;
		}
		if (collision.gameObject.tag == "oilrope" && collision.gameObject.GetComponent<HingeJoint2D>())
		{
			collision.gameObject.GetComponent<HingeJoint2D>().enabled = false;
			collision.gameObject.GetComponent<DistanceJoint2D>().enabled = false;
		}
		if (collision.gameObject.tag == "destroybullet")
		{
			this.SetDis();
		}
	}

	private void OnCollisionExit2D(Collision2D collision)
	{
		// The 0.06 s delay lets stay callbacks in the next physics steps set isWallTouch back to
		// true and so cancel the re-aim while still in contact.
		this.isWallTouch = false;
		base.Invoke("SetAddForce", 0.06f);
	}

	private void SetAddForce()
	{
		if (!this.isWallTouch)
		{
			if (this.countBullet < 10)
			{
				// World-space axis from child 1 to child 2, normalized, so the speed after a
				// bounce is 15 whatever the impact was, matching the launch speed set by Player.
				Vector2 vector = base.transform.GetChild(2).position - base.transform.GetChild(1).position;
				vector.Normalize();
				this.rb.velocity = vector * 15f;
			}
		}
	}

	private void SetDis()
	{
		this.rb.velocity = new Vector3(0f, 0f, 0f);
		base.GetComponent<CircleCollider2D>().enabled = false;
		base.transform.GetChild(0).gameObject.SetActive(false);
		// The one-second wait keeps the object alive after it is hidden; SetDisObj then
		// deactivates it, which Player.DelayEnableArrow checks for.
		base.Invoke("SetDisObj", 1f);
	}

	private void SetDisObj()
	{
		BulletUI.Instance.ArrowReloadEnable();
		base.gameObject.SetActive(false);
	}

	private bool m_rotate;

	private Rigidbody2D rb;

	private CircleCollider2D circleCollider2D;

	private int countBullet;

	private bool isWallTouch;
}
