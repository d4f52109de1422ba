/*
 * Launches the object once on start with a random whole-number velocity: x from 5 to 9, y from 20
 * to 34.
 */
using UnityEngine;

public class AddForcePlayer : MonoBehaviour {

	public Rigidbody2D rb;
	// Use this for initialization
	void Start () 
	{
		rb = GetComponent<Rigidbody2D>();
		int random = Random.Range(20, 35);
		int random1 = Random.Range(5, 10);
		rb.velocity = new Vector3(random1, random, 0);
	}
}
