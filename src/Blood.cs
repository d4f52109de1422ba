/*
 * A scene singleton, set in Awake, that spawns blood prefabs on request and attaches them to a
 * given transform.
 */
using UnityEngine;

public class Blood : MonoBehaviour
{
    public static Blood Instance;
    public GameObject objBlood01, objBlood02;
    float angle;
    void Awake()
    {
        Instance = this;
    }

    public void SetBlood01(Vector3 po, Vector3 dir,Transform parent)
    {
       var obj= Instantiate(objBlood01,po, Quaternion.FromToRotation(Vector3.forward, dir));
       obj.transform.SetParent(parent);
    }
}
