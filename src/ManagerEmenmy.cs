/*
 * At start, enables EmnemyClimpMove on the first child of every listed enemy, so each one begins
 * climbing.
 */
using UnityEngine;
using System.Collections.Generic;

public class ManagerEmenmy : MonoBehaviour {
    public List<GameObject> EmnemyIdle = new List<GameObject>();

    // Use this for initialization
    void Start () {

        for (int i = 0; i < EmnemyIdle.Count; i++)
        {

            EmnemyIdle[i].gameObject.transform.GetChild(0).gameObject.GetComponent<EmnemyClimpMove>().enabled = true;

        }
	}
}
