/*
 * Holds the hit state that one enemy's body parts share, and reacts to the enemy's first hit. On
 * the first trigger contact with a bullet, wheel or oil object, it sets check, plays the enemy
 * death sound, notifies ManagerCanvas and updates the player's point image. Setting check also
 * stops EmnemyClimpMove on the same object. SetGravity, called from EmnemyBullet, moves each
 * assigned limb to layer 9 and makes it a solid body with gravity 1 again.
 */
using UnityEngine;

public class EmnemyControler : MonoBehaviour {
    /// <summary>
    /// Set by EmnemyBullet when the first part is knocked away; while it is true, later hits only
    /// push parts, with no score.
    /// </summary>
    public bool isFlyBody;
    public GameObject Hat;
    public GameObject Head;
    public GameObject AimLeft;
    public GameObject AimRight;
    public GameObject LegLeft;
    public GameObject LegRight;
    public GameObject Stomach;
    /// <summary>
    /// Becomes true on the first qualifying trigger contact; EmnemyClimpMove reads it to stop
    /// moving.
    /// </summary>
    public bool check;
    public Animator animEmnemy;
	// Use this for initialization
	void Start () {
        if (animEmnemy != null)
        {
            if (transform.root.gameObject.tag == "climpsky")
            {
                if (!animEmnemy.GetCurrentAnimatorStateInfo(0).IsName("du"))
                {
                    animEmnemy.SetTrigger("du");
                }
            }
            else
            {
                if (!animEmnemy.GetCurrentAnimatorStateInfo(0).IsName("bo"))
                {
                    animEmnemy.SetTrigger("bo");
                }
            }
        }
    }
	
    void OnTriggerEnter2D(Collider2D other)
    {
        if (other.gameObject.tag == "bullet" || other.gameObject.tag == "wheel" || other.gameObject.tag == "oil")
        {
            // The guard makes the death sound, the canvas call and the point update run once per
            // enemy, even if several objects enter.
            if (check == false)
            {
                check = true;
                ManagerCanvas.Instance.getScreenLoading.GetComponent<MusicManager>().DieEmnemySound();
                ManagerCanvas.Instance.DieEmnemy();
                Player.Instance.SetPointImage();
            }
        }
    }

    /// <summary>
    /// Limb fields left null are skipped. Trigger mode and gravity change only when gravity is not
    /// already 1, so a repeat call only sets the layer again.
    /// </summary>
    public void SetGravity()
    {
        if (Head != null)
        {
            Head.gameObject.layer = 9;
            if (Head.GetComponent<Rigidbody2D>().gravityScale != 1)
            {
                // Each assigned limb needs both a Rigidbody2D and a CapsuleCollider2D, since these
                // lookups are not null-checked.
                if (Head.GetComponent<CapsuleCollider2D>().isTrigger)
                {
                    Head.GetComponent<CapsuleCollider2D>().isTrigger = false;
                }
                Head.GetComponent<Rigidbody2D>().gravityScale = 1;
            }
        }
        
        if (AimLeft != null)
        {
            AimLeft.gameObject.layer = 9;
            if (AimLeft.GetComponent<Rigidbody2D>().gravityScale != 1)
            {
                if (AimLeft.GetComponent<CapsuleCollider2D>().isTrigger)
                {
                    AimLeft.GetComponent<CapsuleCollider2D>().isTrigger = false;
                }
                AimLeft.GetComponent<Rigidbody2D>().gravityScale = 1;
            }

        }
        
        if (AimRight != null)
        {
            AimRight.gameObject.layer = 9;
            if (AimRight.GetComponent<Rigidbody2D>().gravityScale != 1)
            {
                if (AimRight.GetComponent<CapsuleCollider2D>().isTrigger)
                {
                    AimRight.GetComponent<CapsuleCollider2D>().isTrigger = false;
                }
                AimRight.GetComponent<Rigidbody2D>().gravityScale = 1;
            }

        }
        
        if (LegLeft != null)
        {
            LegLeft.gameObject.layer = 9;
            if (LegLeft.GetComponent<Rigidbody2D>().gravityScale != 1)
            {
                if (LegLeft.GetComponent<CapsuleCollider2D>().isTrigger)
                {
                    LegLeft.GetComponent<CapsuleCollider2D>().isTrigger = false;
                }
                LegLeft.GetComponent<Rigidbody2D>().gravityScale = 1;
            }

        }
        
        if (LegRight != null)
        {
            LegRight.gameObject.layer = 9;
            if (LegRight.GetComponent<Rigidbody2D>().gravityScale != 1)
            {
                if (LegRight.GetComponent<CapsuleCollider2D>().isTrigger)
                {
                    LegRight.GetComponent<CapsuleCollider2D>().isTrigger = false;
                }
                LegRight.GetComponent<Rigidbody2D>().gravityScale = 1;
            }

        }
       
        // The stomach only changes layer; its body and collider are left as they are.
        if (Stomach != null)
        {
            Stomach.gameObject.layer = 9;
        }


    }
}
