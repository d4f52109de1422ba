/*
 * On start, turns the object about z so that its x axis points at Target; 57.29578 converts
 * radians to degrees.
 */
using UnityEngine;

public class TestRota : MonoBehaviour
{
	private void Start()
	{
		Vector3 vector = this.Target.position - base.transform.position;
		this.angle = Mathf.Atan2(vector.y, vector.x) * 57.29578f;
		base.transform.rotation = Quaternion.Euler(new Vector3(0f, 0f, this.angle));
	}

	public Transform Target;

	private float angle;
}
