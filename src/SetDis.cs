/*
 * Deactivates its object one second after each enable.
 */
using UnityEngine;

public class SetDis : MonoBehaviour
{
	private void OnEnable()
	{
		base.Invoke("SetDisObj", 1f);
	}

	private void SetDisObj()
	{
		base.gameObject.SetActive(false);
	}
}
