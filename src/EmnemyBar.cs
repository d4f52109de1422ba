/*
 * Each frame this object's x follows barIronMoveX and its y follows barIronMoveY, for whichever is
 * set, while its other coordinates keep their values.
 */
using UnityEngine;

public class EmnemyBar : MonoBehaviour
{
    public Transform barIronMoveX;
    public Transform barIronMoveY;
    public Transform barIronMove;


    // Use this for initialization
    void Start()
    {
        // With both set, barIronMove gets barIronMoveX, but Update reads the two source fields
        // directly, so both axes still follow.
        if (barIronMoveX != null)
        {
            barIronMove = barIronMoveX;
        }
        else if (barIronMoveY != null)
        {
            barIronMove = barIronMoveY;
        }
    }

    // Update is called once per frame
    void Update()
    {
        if (barIronMoveX != null)
        {
            transform.position = new Vector3(barIronMoveX.position.x, transform.position.y, transform.position.z);
        }
        if (barIronMoveY != null)
        {
            transform.position = new Vector3(transform.position.x, barIronMoveY.position.y, transform.position.z);
        }
    }
}
