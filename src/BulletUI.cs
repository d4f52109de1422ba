/*
 * Ammo display singleton. SetBulletStart must run first: it fills Bullet and BulletMove from the
 * children of trasBullet and trasBulletMove and shows the first index bullets. Each SetGun removes
 * the front bullet, reparents it under trasGuned and sets check, so Update slides the trasBullet
 * row toward target, the next BulletMove slot. DelayScore scores still-active bullets, and
 * ArrowReloadEnable notifies Player only when none are active.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class BulletUI : MonoBehaviour
{
    public static BulletUI Instance;
    public Transform trasBullet,trasBulletMove,trasGuned;
    public List<GameObject> Bullet = new List<GameObject>();
    public List<GameObject> BulletMove = new List<GameObject>();
    public GameObject arrowReload;
    bool check;
    public Transform target;
    public float speed;
    int indexMove;
    void Awake()
    {
        Instance = this;
    }
    public void SetBulletStart(int index)
    {
        for(int i = 0; i < trasBullet.childCount; i++)
        {
            Bullet.Add(trasBullet.GetChild(i).gameObject);
        }
        for (int i = 0; i < trasBulletMove.childCount; i++)
        {
            BulletMove.Add(trasBulletMove.GetChild(i).gameObject);
        }
        // Slots are used from last to first, so indexMove starts at the final slot and SetGun
        // decrements it.
        indexMove = BulletMove.Count - 1;
        SetBullet(index);
        Bullet[0].gameObject.GetComponent<Animator>().SetTrigger("lendan");
        target.position = Bullet[0].gameObject.transform.position;
    }

    // Update is called once per frame
    void Update()
    {
        if (check)
        {
            float step = speed*Time.deltaTime;
            trasBullet.position = Vector3.MoveTowards(trasBullet.position, target.position, step);
            // Exact equality is reached because MoveTowards lands on the target once the remaining
            // distance is within step.
            if(trasBullet.position == target.position)
            {
                check = false;
            }
        }
    }

    public void SetBullet(int count)
    {
        for (int i = 0; i < count; i++)
        {
            Bullet[i].gameObject.SetActive(true);
        }
    }

    public void SetGun()
    {
        if (Bullet.Count > 0)
        {
            Bullet[0].gameObject.GetComponent<Animator>().SetTrigger("gun");
            Bullet[0].transform.SetParent(trasGuned);
            // Removing shifts the list, so the next bullet becomes Bullet[0] and gets the lendan
            // trigger below.
            Bullet.Remove(Bullet[0]);
            check =true;
            if (Bullet.Count>0)
            {
                Bullet[0].gameObject.GetComponent<Animator>().SetTrigger("lendan");
                target.position = BulletMove[indexMove].transform.position;
                indexMove--;
            }
           
        }
    }

    public void SetScoreBulletEndGame()
    {
        StartCoroutine(DelayScore());
    }

    IEnumerator DelayScore()
    {
        yield return new WaitForSeconds(0.5f);
        // Each active bullet waits 0.5 s more, then plays a sound, shows a fly text and adds 3000;
        // two active bullets finish about 1.5 s after the call.
        if (Bullet.Count>0)
        {
            for (int i = 0; i < Bullet.Count; i++)
            {
                if (Bullet[i].activeInHierarchy)
                {
                    yield return new WaitForSeconds(0.5f);
                    ManagerCanvas.Instance.getScreenLoading.GetComponent<MusicManager>().BulletFlySound();
                    ManagerScore.Instance.FlyText(3,Bullet[i].transform.position);
                    ManagerScore.Instance.SetScore(3000);
                }
            }
        }
    }

    public void ArrowReloadEnable()
    {
        for(int i = 0; i < Bullet.Count; i++)
        {
            if (Bullet[i].activeInHierarchy)
            {
                return;
            }
        }
        Player.Instance.SetEnableArrow();
    }

    public void SetActiveArrow()
    {
        if (!arrowReload.activeInHierarchy && ManagerCanvas.Instance.sumEmnemyScence > 0)
        {
            arrowReload.SetActive(true);

        }
    }
}
