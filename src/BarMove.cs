using UnityEngine;

public class BarMove : MonoBehaviour
{
    public Transform target1, target2;
    public Transform target;
    float step;
    public float speed = 2;
    // Start is called before the first frame update
    void Start()
    {
        // The first leg always heads toward target1.
        target = target1;
    }

    // Update is called once per frame
    void Update()
    {
        step = speed * Time.deltaTime;
        transform.position = Vector3.MoveTowards(transform.position, target.position, step);
        // MoveTowards never overshoots, so the bar always gets within 0.1 and then swaps ends.
        if (Vector3.Distance(transform.position, target.position)<0.1f)
        {
            if (target== target1)
            {
                target = target2;
            }
            else
            {
                target = target1;
            }
        }
    }
}
