/*
 * Keeps a pool of bullet particle objects taken from the children of TransBulletPartical and
 * places the first inactive one at a hit point.
 */
using System.Collections.Generic;
using UnityEngine;

public class ParticalBullet : MonoBehaviour {

	public static ParticalBullet Instance;
	public Transform TransBulletPartical;
	public List<GameObject> BulletPartical = new List<GameObject>();

	// Use this for initialization
	void Start() 
	{
		Instance = this;

		for(int i = 0; i < TransBulletPartical.childCount; i++)
		{
			BulletPartical.Add(TransBulletPartical.GetChild(i).gameObject);
		}
	}

	public void SetPartical(Vector3 point)
	{
		for (int i = 0; i < BulletPartical.Count; i++)
		{
			// Only an inactive object is reused, so when every one is active nothing is shown; the
			// rotation makes it face from the point toward the world origin.
			if (!BulletPartical[i].gameObject.activeInHierarchy)
			{
				BulletPartical[i].gameObject.transform.position = point;
				BulletPartical[i].gameObject.transform.rotation = Quaternion.LookRotation(-point);
				BulletPartical[i].gameObject.SetActive(true);
				break;
			}
		}
	}
}
