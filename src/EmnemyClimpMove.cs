/*
 * Moves an enemy back and forth along a chain of four waypoints for as long as the EmnemyControler
 * on the same object has not been hit. Each frame, Update steps toward the current target at speed
 * units per second. Within 0.1 of the target it picks the next waypoint, sets the x scale from one
 * of the dir fields, and fires that leg's animator trigger unless the root is tagged
 * "climpground". The dirClimp flag records whether the enemy is heading back down the chain, which
 * decides where target2 and target3 lead next.
 */
using UnityEngine;

public class EmnemyClimpMove : MonoBehaviour {
    public Transform target1;
    public Transform target2;
    /// <summary>
    /// Current waypoint; it must refer to one of the four waypoint fields, or Update matches no
    /// branch and moves nothing.
    /// </summary>
    public Transform target;
    public Transform target3; 
  
    public Transform target4;

    /// <summary>
    /// X scale applied when setting off from one waypoint to another, e.g. dir23 when leaving
    /// target2 for target3.
    /// </summary>
    public float dir12;
    public float dir23;
    public float dir21;
    public float dir32;
    public float dir34;
    public float dir43;
    public Animator animEmnemy;
    public float speed;
    float step;
    /// <summary>
    /// False while heading toward target4 and true while heading back toward target1.
    /// </summary>
    bool dirClimp;
    float angle;
    Vector3 vectorToTarget;
	// Use this for initialization
	void Start () {
        target = target2;
        if (animEmnemy != null)
        {
            if (!animEmnemy.GetCurrentAnimatorStateInfo(0).IsName("bo"))
            {
                animEmnemy.SetTrigger("bo");
            }
        }      
    }
	
	// Update is called once per frame
	void Update () {
        // Looks up the controller every frame; once a hit sets its check flag, all movement stops.
        if (GetComponent<EmnemyControler>().check == false)
        {
            // Starting at target2, the order runs 2, 3, 4, 3, 2, 1, 2, 3 and so on; target4 and
            // target1 are the turning points that set and clear dirClimp.
            if (target == target2)
            {
                // The step is frame-rate independent: speed 2 at a 0.02 s frame moves 0.04 units.
                step = speed * Time.deltaTime;
                transform.position = Vector3.MoveTowards(transform.position, target.position, step);
                // MoveTowards never overshoots, so the 0.1 threshold is reached by the frame that
                // lands on the waypoint at the latest.
                if (Vector3.Distance(transform.position, target.position) < 0.1f)
                {
                    if (dirClimp == false)
                    {
                        target = target3;
                        transform.localScale = new Vector3(dir23, 1, 1);
                        // Enemies under a root tagged "climpground" keep their current animation
                        // on every turn.
                        if (transform.root.gameObject.tag != "climpground")
                        {
                            if (animEmnemy != null)
                            {
                                // Checking the current state first keeps a trigger for an
                                // animation that is already playing from being queued.
                                if (!animEmnemy.GetCurrentAnimatorStateInfo(0).IsName("leo"))
                                {
                                    animEmnemy.SetTrigger("leo");
                                }
                            }
                        }
                    }
                    else
                    {
                        target = target1;
                        transform.localScale = new Vector3(dir21, 1, 1);
                        if (transform.root.gameObject.tag != "climpground")
                        {
                            if (animEmnemy != null)
                            {
                                if (!animEmnemy.GetCurrentAnimatorStateInfo(0).IsName("bo"))
                                {
                                    animEmnemy.SetTrigger("bo");
                                }
                            }
                        }
                    }

                }
            }
            else if (target == target1)
            {
                step = speed * Time.deltaTime;
                transform.position = Vector3.MoveTowards(transform.position, target.position, step);
                if (Vector3.Distance(transform.position, target.position) < 0.1f)
                {
                    if (transform.root.gameObject.tag != "climpground")
                    {
                        if (animEmnemy != null)
                        {
                            if (!animEmnemy.GetCurrentAnimatorStateInfo(0).IsName("bo"))
                            {
                                animEmnemy.SetTrigger("bo");
                            }
                        }
                    }
                    // Clearing dirClimp at the bottom turning point sends the next pass from
                    // target2 onward to target3.
                    dirClimp = false;
                    target = target2;
                    transform.localScale = new Vector3(dir12, 1, 1);
                }
            }
            else if (target == target3)
            {
                step = speed * Time.deltaTime;
                transform.position = Vector3.MoveTowards(transform.position, target.position, step);
                if (Vector3.Distance(transform.position, target.position) < 0.1f)
                {
                    if (dirClimp == false)
                    {
                        target = target4;
                        transform.localScale = new Vector3(dir34, 1, 1);

                        if (transform.root.gameObject.tag != "climpground")
                        {
                            if (animEmnemy != null)
                            {
                                if (!animEmnemy.GetCurrentAnimatorStateInfo(0).IsName("du"))
                                {
                                    animEmnemy.SetTrigger("du");
                                }
                            }
                        }
                    }
                    else
                    {

                        target = target2;
                        transform.localScale = new Vector3(dir32, 1, 1);

                        if (transform.root.gameObject.tag != "climpground")
                        {
                            if (animEmnemy != null)
                            {
                                if (!animEmnemy.GetCurrentAnimatorStateInfo(0).IsName("leo"))
                                {
                                    animEmnemy.SetTrigger("leo");
                                }
                            }
                        }
                    }

                }
            }
            else if (target == target4)
            {
                step = speed * Time.deltaTime;
                transform.position = Vector3.MoveTowards(transform.position, target.position, step);
                if (Vector3.Distance(transform.position, target.position) < 0.1f)
                {

  
                    // Setting dirClimp at the top turning point makes target3 send the enemy back
                    // to target2.
                    dirClimp = true;
                    target = target3;
                    transform.localScale = new Vector3(dir43, 1, 1);

                    if (transform.root.gameObject.tag != "climpground")
                    {
                        if (animEmnemy != null)
                        {
                            if (!animEmnemy.GetCurrentAnimatorStateInfo(0).IsName("du"))
                            {
                                animEmnemy.SetTrigger("du");
                            }
                        }
                    }
                }
            } 
        }
    }
    /// <summary>
    /// Returns Euler angles whose z is the slope angle, in degrees, of the line to the target. The
    /// vector is mirrored when the target is not to the right, so the angle stays within -90 to 90:
    /// a target offset of (-1,1) gives a vector of (1,-1) and -45. It also overwrites the
    /// vectorToTarget and angle fields.
    /// </summary>
    Vector3 SetAngleSmoonth(Vector3 target)
    {
        Vector3 vecrotTf = new Vector3(0, 0, 0);
        if (target.x > transform.position.x)
        {
            vectorToTarget = target - transform.position;

        }
        else
        {
            vectorToTarget = transform.position - target;
        }

        angle = Mathf.Atan2(vectorToTarget.y, vectorToTarget.x) * Mathf.Rad2Deg;

        vecrotTf.x = 0;
        vecrotTf.y = 0;
        vecrotTf.z = angle;
        return vecrotTf;
    }
}
