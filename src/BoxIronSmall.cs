using UnityEngine;

public class BoxIronSmall : MonoBehaviour
{
    public float speed;

    // Update is called once per frame
    void Update()
    {
        // Falls along the box's own down axis at speed units per second.
        transform.Translate(0, -speed*Time.deltaTime, 0);
    }
}
