/*
 * Slides scrollObj once from its start position toward targetScroll, and resets it when the
 * component is disabled so the slide repeats after it is enabled again.
 */
using UnityEngine;
using UnityEngine.UI;

public class ScrollTarget : MonoBehaviour
{
    public Transform targetScroll;
    public Transform scrollObj;
    public Vector3 poStart;
    public float speed;
    bool isplaying;
    private void OnDisable()
    {
        scrollObj.position = poStart;
        isplaying = false;
    }
    // Use this for initialization
    void Start()
    {
        poStart = scrollObj.position;
    }

    void Update()
    {
        if (!isplaying)
        {
            // speed is the fraction of the remaining distance covered each frame, and the slide
            // stops once it is within 0.1 units.
            scrollObj.position = Vector3.Lerp(scrollObj.position, targetScroll.position, speed);
            if (Vector3.Distance(scrollObj.position, targetScroll.position) < 0.1)
            {
                isplaying = true;
            }
        }
    }
}
