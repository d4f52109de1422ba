/*
 * Destroys the game object of any 2D collider entering this trigger.
 */
using UnityEngine;

public class DestroyEverything : MonoBehaviour
{
    void OnTriggerEnter2D(Collider2D collision)
    {
        Destroy(collision.gameObject);
    }
}
