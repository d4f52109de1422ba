/*
 * Controls the shooter: optional back-and-forth movement between two targets, facing the pointer's
 * side, turning the aim and head toward the pointer, and press-hold-release shooting. A press
 * shows the laser when BulletUI's first bullet slot is active, or reports no ammo; release fires
 * only if the laser is still shown. A shot spawns a bullet under sumBullet at speed 15, plays the
 * shot animations and shows one smoke effect. SetEnableArrow checks half a second later whether
 * every spawned bullet is gone before re-enabling the reload arrow.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public class Player : MonoBehaviour
{
	private void Awake()
	{
		// Other scripts reach the player through this static field; if several Player objects
		// wake, the last one wins.
		Player.Instance = this;
	}

	public void SetOffLazer()
	{
		if (this.Laser.activeInHierarchy)
		{
			this.Laser.SetActive(false);
		}
		if (this.pointShotIg.gameObject.activeInHierarchy)
		{
			this.pointShotIg.gameObject.SetActive(false);
		}
	}

	private void Start()
	{
		this.SetAngle();
		this.sumBullet = ManagerCanvas.Instance.sumBullet;
		// Movement starts toward targetPlayer2, but Update moves the player only when both targets
		// are assigned.
		this.targetSet = this.targetPlayer2;
		if (this.targetPlayer1 != null && this.targetPlayer2 != null)
		{
			this.isMovePlayer = true;
		}
		// Smoke objects are collected once here; ShotEmnemy reuses them instead of spawning new
		// ones.
		for (int i = 0; i < this.TrasSumSmock.childCount; i++)
		{
			this.SumSmock.Add(this.TrasSumSmock.GetChild(i).gameObject);
		}
	}

	public void SetPointImage()
	{
		if (!this.isTouchEnter)
		{
			base.StartCoroutine(this.DelayColor());
		}
	}

	private IEnumerator DelayColor()
	{
		Color colorPointShot = this.pointShotIg.gameObject.GetComponent<SpriteRenderer>().color;
		// Ten steps of -0.1 alpha at 0.02 s each fade the marker over about 0.2 s; a new aim
		// during the fade restores alpha 1 and stops it.
		for (int i = 0; i < 10; i++)
		{
			colorPointShot.a -= 0.1f;
			this.pointShotIg.gameObject.GetComponent<SpriteRenderer>().color = colorPointShot;
			yield return new WaitForSeconds(0.02f);
			if (this.isTouchEnter)
			{
				colorPointShot.a = 1f;
				this.pointShotIg.gameObject.GetComponent<SpriteRenderer>().color = colorPointShot;
				break;
			}
		}
		yield break;
	}

	private void Update()
	{
		if (this.isMovePlayer)
		{
			base.transform.position = Vector3.MoveTowards(base.transform.position, this.targetSet.position, this.speedMoverTargetPlayer * Time.deltaTime);
			// Within 0.1 units of the current target the player switches to the other one, so it
			// moves back and forth between them.
			if (Vector3.Distance(base.transform.position, this.targetSet.position) < 0.1f)
			{
				if (this.targetSet == this.targetPlayer1)
				{
					this.targetSet = this.targetPlayer2;
				}
				else
				{
					this.targetSet = this.targetPlayer1;
				}
			}
		}
		// localScale.x is kept at exactly 1 or -1 by the pointer's side; SetAngle uses this sign
		// to pick its mirrored formula.
		if (Camera.main.ScreenToWorldPoint(Input.mousePosition).x > base.transform.position.x)
		{
			if (base.transform.localScale.x != 1f)
			{
				base.transform.localScale = new Vector3(1f, 1f, 1f);
			}
		}
		else if (base.transform.localScale.x != -1f)
		{
			base.transform.localScale = new Vector3(-1f, 1f, 1f);
		}
		if (this.isTouchEnter)
		{
			this.SetAngle();
		}
		// A touch over a UI element ends this frame's handling here, so taps on buttons never aim
		// or shoot; facing and angle above are still updated.
		for (int i = 0; i < Input.touchCount; i++)
		{
			this.t = Input.GetTouch(i);
			if (EventSystem.current.IsPointerOverGameObject(this.t.fingerId))
			{
				return;
			}
		}
		if (Input.GetMouseButtonDown(0) && ManagerCanvas.Instance.sumEmnemyScence > 0 && this.isBegineGame)
		{
			this.isDownShot = true;
			Color color = this.pointShotIg.gameObject.GetComponent<SpriteRenderer>().color;
			if (color.a != 1f && !ManagerCanvas.Instance.checkWin)
			{
				color.a = 1f;
				this.pointShotIg.gameObject.GetComponent<SpriteRenderer>().color = color;
			}
			// An active first bullet slot means ammo is left; ischeckMouse marks this press as a
			// valid aim so holding can set isTouchEnter.
			if (BulletUI.Instance.Bullet[0].gameObject.activeInHierarchy)
			{
				this.Laser.SetActive(true);
				this.ischeckMouse = true;
			}
			else if (ManagerCanvas.Instance.GamePlayPanel.activeInHierarchy && !ManagerCanvas.Instance.checkWin)
			{
				ManagerCanvas.Instance.SetOutOfAmmo();
			}
		}
		if (Input.GetMouseButtonUp(0) && ManagerCanvas.Instance.sumEmnemyScence > 0 && this.isBegineGame && this.isDownShot)
		{
			this.isDownShot = false;
			// The laser must still be active, so SetOffLazer during a hold cancels the shot.
			if (BulletUI.Instance.Bullet[0].gameObject.activeInHierarchy && !ManagerCanvas.Instance.checkWin && this.Laser.activeInHierarchy)
			{
				this.ShotEmnemy();
				BulletUI.Instance.SetGun();
			}
			this.Laser.SetActive(false);
			this.ischeckMouse = false;
			this.isTouchEnter = false;
		}
		if (Input.GetMouseButton(0) && ManagerCanvas.Instance.sumEmnemyScence > 0 && this.isBegineGame)
		{
			// The marker follows the pointer in world space with z forced to 0; ShotEmnemy aims at
			// it.
			this.pointShotIg.position = new Vector3(Camera.main.ScreenToWorldPoint(Input.mousePosition).x, Camera.main.ScreenToWorldPoint(Input.mousePosition).y, 0f);
			if (BulletUI.Instance.Bullet[0].gameObject.activeInHierarchy && this.ischeckMouse)
			{
				this.isTouchEnter = true;
			}
		}
	}

	private void ShotEmnemy()
	{
		GameObject gameObject = UnityEngine.Object.Instantiate<GameObject>(this.bulletObj, this.pointShot.position, this.pointShot.rotation);
		gameObject.transform.SetParent(this.sumBullet);
		// For a marker (3,4) away from the muzzle, the normalized direction is (0.6,0.8) and the
		// velocity is (9,12).
		Vector3 normalized = this.pointShotIg.position - this.pointShot.position;
		normalized.Normalize();
		gameObject.GetComponent<Rigidbody2D>().velocity = normalized * 15f;
		ManagerCanvas.Instance.getScreenLoading.GetComponent<MusicManager>().ShotGunSound();
		this.animHead.SetTrigger("shot");
		this.animLeg.SetTrigger("shot");
		this.animAim.SetTrigger("shot");
		// Only the first inactive smoke object is enabled; if all are active, no smoke is shown.
		for (int i = 0; i < this.SumSmock.Count; i++)
		{
			if (!this.SumSmock[i].activeInHierarchy)
			{
				this.SumSmock[i].SetActive(true);
				return;
			}
		}
	}

	public void SetEnableArrow()
	{
		base.Invoke("DelayEnableArrow", 0.5f);
	}

	private void DelayEnableArrow()
	{
		// The arrow returns only when exactly bulletScence bullets have been spawned and none is
		// still active.
		if (this.sumBullet.childCount != ManagerCanvas.Instance.bulletScence)
		{
			return;
		}
		for (int i = 0; i < this.sumBullet.childCount; i++)
		{
			if (this.sumBullet.GetChild(i).gameObject.activeInHierarchy)
			{
				return;
			}
		}
		BulletUI.Instance.SetActiveArrow();
	}

	private void SetAngle()
	{
		// Facing left (scale x -1) reverses the vector, so the angle is measured in the mirrored
		// frame; 57.29578 converts radians to degrees.
		if (base.transform.localScale.x != 1f)
		{
			Vector3 vector = this.Aim.transform.position - new Vector3(Camera.main.ScreenToWorldPoint(Input.mousePosition).x, Camera.main.ScreenToWorldPoint(Input.mousePosition).y, 0f);
			this.angle = Mathf.Atan2(vector.y, vector.x) * 57.29578f;
		}
		else
		{
			Vector3 vector2 = new Vector3(Camera.main.ScreenToWorldPoint(Input.mousePosition).x, Camera.main.ScreenToWorldPoint(Input.mousePosition).y, 0f) - this.Aim.transform.position;
			this.angle = Mathf.Atan2(vector2.y, vector2.x) * 57.29578f;
		}
		this.Aim.transform.rotation = Quaternion.Euler(new Vector3(0f, 0f, this.angle));
		// The aim gets the raw angle, but the head is limited to [-32, 17] facing left and [-17,
		// 32] facing right; a 45° pointer facing right turns the head to 32.
		if (base.transform.localScale.x != 1f)
		{
			if (this.angle < -32f)
			{
				this.angle = -32f;
			}
			else if (this.angle > 17f)
			{
				this.angle = 17f;
			}
			if (this.angle >= -32f && this.angle <= 17f)
			{
				this.Head.transform.rotation = Quaternion.Euler(new Vector3(0f, 0f, this.angle));
				return;
			}
		}
		else
		{
			if (this.angle > 32f)
			{
				this.angle = 32f;
			}
			else if (this.angle < -17f)
			{
				this.angle = -17f;
			}
			if (this.angle <= 32f && this.angle >= -17f)
			{
				this.Head.transform.rotation = Quaternion.Euler(new Vector3(0f, 0f, this.angle));
			}
		}
	}

	public void ExplosionPlayer()
	{
		// The death prefab is spawned at the player's position before the player is hidden.
		UnityEngine.Object.Instantiate<GameObject>(this.PlayerDie, base.transform.position, Quaternion.identity);
		base.gameObject.SetActive(false);
	}

	public static Player Instance;

	public Transform Head;

	public Transform Aim;

	public Transform Body;

	private bool ischeckMouse;

	private bool isTouchEnter;

	public Transform pointShotIg;

	public GameObject Laser;

	public Transform TrasSumSmock;

	public List<GameObject> SumSmock = new List<GameObject>();

	public Animator animHead;

	public Animator animAim;

	public Animator animLeg;

	public Transform targetPlayer1;

	public Transform targetPlayer2;

	public Transform targetSet;

	public bool isMovePlayer;

	public float speedMoverTargetPlayer;

	public bool isBegineGame;

	private Touch t;

	public bool isDownShot;

	public GameObject bulletObj;

	public Transform pointShot;

	private Vector3 dirBullet;

	public Transform sumBullet;

	public float angle;

	private float angleChanger;

	public GameObject PlayerDie;
}
