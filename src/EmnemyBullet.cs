/*
 * Handles what happens when a body part of an enemy ragdoll meets objects tagged "wheel" or
 * "bullet". On contact the part's capsule becomes a trigger with zero gravity. A wheel knocks the
 * part away on entry, while a bullet knocks it toward the bullet's position when the bullet
 * leaves. All parts under one root share the EmnemyControler on the root's first child. While its
 * isFlyBody flag is false, a hit also frees the hinge, adds score and shows blood, then sets the
 * flag. That controller's SetGravity then gives the limbs normal gravity again, 0.5 s later for
 * wheels and at once for bullets.
 */
using UnityEngine;

public class EmnemyBullet : MonoBehaviour {
    private CapsuleCollider2D Cap;
    private Rigidbody2D rb;
    private HingeJoint2D hinge;
    /// <summary>
    /// Set by this part's first wheel or bullet hit; while it is false, the hit gate below opens
    /// whatever state the checked descendant is in.
    /// </summary>
    private bool check;
    /// <summary>
    /// Optional object that is shown when this part takes a scoring hit; it may be left empty.
    /// </summary>
    public GameObject BloodBody;

	/// <summary>
	/// Caches the capsule, body and hinge of this part; the handlers below use them without null
	/// checks, so all three must be on the object.
	/// </summary>
	void Start () {
        Cap = GetComponent<CapsuleCollider2D>();
        rb = GetComponent<Rigidbody2D>();
        hinge = GetComponent<HingeJoint2D>();
    }

    /// <summary>
    /// Solid contact with a bullet or wheel turns this capsule into a trigger, so the trigger
    /// callbacks below handle the rest of the contact.
    /// </summary>
    void OnCollisionEnter2D(Collision2D coll)
    {
        if (coll.gameObject.tag == "bullet" || coll.gameObject.tag == "wheel")
        {
            Cap.isTrigger = true;
        }
    }


    void OnCollisionStay(Collision collision)
    {
        if (collision.gameObject.tag == "bullet" || collision.gameObject.tag == "wheel")
        {
            Cap.isTrigger = true;
        }
    }

    /// <summary>
    /// A wheel entering the trigger makes the part weightless and, if the gate passes, knocks the
    /// part away from the wheel.
    /// </summary>
    void OnTriggerEnter2D(Collider2D other)
    {
        if (other.gameObject.tag == "wheel")
        {
            Cap.isTrigger = true;
            if (rb.gravityScale != 0)
            {
                rb.gravityScale = 0;
            }
            // Opens on this part's first hit, and after that only while the object reached from
            // the root's first child through two more first children is active in the hierarchy.
            if (transform.root.transform.GetChild(0).gameObject.transform.GetChild(0).transform.GetChild(0).gameObject.activeInHierarchy || check == false)
            {
                check = true;
                // Points from this part to the wheel and is negated below so the push goes away
                // from it: wheel at (2,0), part at the origin gives (1,0) normalised and a force
                // of (-100,0).
                Vector2 diredfoce = (other.transform.position - transform.position);
                if (!transform.root.transform.GetChild(0).gameObject.GetComponent<EmnemyControler>().isFlyBody)
                {
                    rb.AddForce(diredfoce.normalized * -100f);
                   
                    // The six named limb tags free the part from its hinge; a part with any other
                    // tag stays jointed but still scores.
                    if (gameObject.tag == "aim")
                    {
                        hinge.enabled = false;
                    }
                    else if (gameObject.tag == "head")
                    {
                        hinge.enabled = false;
                    }
                    else if (gameObject.tag == "aimleft")
                    {
                        hinge.enabled = false;
                    }
                    else if (gameObject.tag == "aimright")
                    {
                        hinge.enabled = false;
                    }
                    else if (gameObject.tag == "legleft")
                    {
                        hinge.enabled = false;
                    }
                    else if (gameObject.tag == "legright")
                    {
                        hinge.enabled = false;
                    }
                    // The head scores 2000 with FlyText value 2, and every other part scores 1000
                    // with value 1.
                    if (gameObject.tag == "head")
                    {
                        ManagerScore.Instance.SetScore(2000);
                        ManagerScore.Instance.FlyText(2, transform.position);
                    }
                    else
                    {
                        ManagerScore.Instance.SetScore(1000);
                        ManagerScore.Instance.FlyText(1, transform.position);
                    }
                    if (BloodBody != null)
                    {
                        BloodBody.SetActive(true);
                    }
                    Blood.Instance.SetBlood01(other.transform.position, other.transform.forward, transform);
                    // DelayWheel gives back gravity half a second later, so the limbs stay
                    // weightless while the push carries them.
                    Invoke("DelayWheel", 0.5f);


                }
                else
                {
                    // Once the enemy is already flying, a later wheel hit only gives a
                    // half-strength push, with no score or blood.
                    rb.AddForce(diredfoce.normalized * -50f);
                }
                // The flag lives on the shared controller, so later hits on any part of this enemy
                // take the weaker branch.
                if (!transform.root.transform.GetChild(0).gameObject.GetComponent<EmnemyControler>().isFlyBody)
                {
                    transform.root.transform.GetChild(0).gameObject.GetComponent<EmnemyControler>().isFlyBody = true;
                }
            }
        }
        // Bullets only make the part weightless and non-solid here; the push and the score wait
        // for OnTriggerExit2D.
        if (other.gameObject.tag == "bullet")
        {
            Cap.isTrigger = true;
            if (rb.gravityScale != 0)
            {
                rb.gravityScale = 0;
            }
        }
    }

    /// <summary>
    /// Called through Invoke from the wheel path; it gives solid colliders and gravity back to all
    /// limbs of the enemy.
    /// </summary>
    void DelayWheel()
    {
        transform.root.transform.GetChild(0).gameObject.GetComponent<EmnemyControler>().SetGravity();
    }

    /// <summary>
    /// Keeps trigger mode and zero gravity in force on every frame that a bullet overlaps this
    /// part.
    /// </summary>
    void OnTriggerStay2D(Collider2D other)
    {
        if (other.gameObject.tag == "wheel")
        {
        }
        if (other.gameObject.tag == "bullet")
        {
            Cap.isTrigger = true;
            if (rb.gravityScale != 0)
            {
                rb.gravityScale = 0;
            }
        }
    }


    /// <summary>
    /// When the bullet leaves, the part becomes solid with gravity 1 again, then gets the same
    /// gated hit handling as the wheel path.
    /// </summary>
    void OnTriggerExit2D(Collider2D other)
    {
        if (other.gameObject.tag == "bullet")
        {
            Cap.isTrigger = false;
            if (rb.gravityScale != 1)
            {
                rb.gravityScale = 1;
            }
            if (transform.root.transform.GetChild(0).gameObject.transform.GetChild(0).transform.GetChild(0).gameObject.activeInHierarchy || check == false)
            {
                check = true;
                Vector2 diredfoce = (other.transform.position - transform.position);
                if (!transform.root.transform.GetChild(0).gameObject.GetComponent<EmnemyControler>().isFlyBody)
                {
                    // A positive sign pushes toward the bullet's position at exit: part at the
                    // origin and bullet at (0,3) give (0,1)*600 = (0,600).
                    rb.AddForce((diredfoce.normalized) * 600);
                    if (gameObject.tag == "aim")
                    {
                        hinge.enabled = false;
                    }
                    else if (gameObject.tag == "head")
                    {
                        hinge.enabled = false;
                    }
                    else if (gameObject.tag == "aimleft")
                    {
                        hinge.enabled = false;
                    }
                    else if (gameObject.tag == "aimright")
                    {
                        hinge.enabled = false;
                    }
                    else if (gameObject.tag == "legleft")
                    {
                        hinge.enabled = false;
                    }
                    else if (gameObject.tag == "legright")
                    {
                        hinge.enabled = false;
                    }
                    if (gameObject.tag == "head")
                    {
                        ManagerScore.Instance.SetScore(2000);
                        ManagerScore.Instance.FlyText(2, transform.position);
                    }
                    else
                    {
                        ManagerScore.Instance.SetScore(1000);
                        ManagerScore.Instance.FlyText(1, transform.position);
                    }
                    if (BloodBody != null)
                    {
                        BloodBody.SetActive(true);
                    }
                    Blood.Instance.SetBlood01(other.transform.position, other.transform.forward, transform);
                    // Unlike the wheel path, gravity for the whole enemy comes back at once.
                    transform.root.transform.GetChild(0).gameObject.GetComponent<EmnemyControler>().SetGravity();

                }
                else
                {
                    // An enemy that is already flying gets a push of 400 here, with no score.
                    rb.AddForce(diredfoce.normalized * 400);
                }
                if (!transform.root.transform.GetChild(0).gameObject.GetComponent<EmnemyControler>().isFlyBody)
                {
                    transform.root.transform.GetChild(0).gameObject.GetComponent<EmnemyControler>().isFlyBody = true;
                }
            }
        }
    }
}
