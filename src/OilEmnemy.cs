/*
 * Component whose Start is empty, so it adds no behaviour of its own.
 */
using UnityEngine;

public class OilEmnemy : MonoBehaviour {

	void Start () {
	
	}
}
