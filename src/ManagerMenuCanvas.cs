/*
 * After each mouse release, snaps a horizontal ScrollRect to one of three stops (0, 0.52 and 1),
 * choosing the next stop in the drag's direction. It also keeps BarBlurMenu's local x at the
 * scroll position times 100, so 0.52 places it at 52.
 */
using UnityEngine;

public class ManagerMenuCanvas : MonoBehaviour
{

    public UnityEngine.UI.ScrollRect myScrollRect;

    float yDistancePoint;

    float yRate;

    float currentScrollRect;

    float step;

    bool isscroll;

    float timer;

    float targetScroll;

    float timerDelay = 0.01f;

    public float speed;

    bool isMovePoint1;

    bool isUp;

    public UnityEngine.UI.Image BgYellow;
    public Transform BarBlurMenu;

    bool isdir;
    Vector3 up;
    Vector3 down;
    void Update()
    {

        // Rounded to two decimals so that comparisons with 0.52 and the 0.02 steps below land
        // exactly; for example, 0.517 becomes 0.52.
        currentScrollRect = Mathf.Round(myScrollRect.horizontalNormalizedPosition * 100f) / 100f;

        if (currentScrollRect <= 0.52f)
        {
            BarBlurMenu.localPosition = new Vector3(currentScrollRect * 100f, BarBlurMenu.localPosition.y, BarBlurMenu.localPosition.z);
        }
        else
        {
            BarBlurMenu.localPosition = new Vector3(currentScrollRect * 100f, BarBlurMenu.localPosition.y, BarBlurMenu.localPosition.z);
        }
        // The release is handled before the press in the same frame and compares its world x with
        // the point stored at the last press. A rightward drag goes to the lower stop (0.40 goes
        // to 0, and 0.70 to 0.52); any other drag goes to the higher one (0.40 goes to 0.52, and
        // 0.52 to 1).
        if (Input.GetMouseButtonUp(0))
        {
            up = new Vector3(Camera.main.ScreenToWorldPoint(Input.mousePosition).x, Camera.main.ScreenToWorldPoint(Input.mousePosition).y, 0.0f);

            if (up.x - down.x > 0)
            {
                if (currentScrollRect <= 0.52f)
                {
                    targetScroll = 0;
                }
                else if (currentScrollRect > 0.52f)
                {
                    targetScroll = 0.52f;
                }
            }
            else
            {
                if (currentScrollRect < 0.52f)
                {
                    targetScroll = 0.52f;
                }
                else if (currentScrollRect >= 0.52f)
                {
                    targetScroll = 1;
                }
            }
            if (targetScroll == 0.52f)
            {
                isMovePoint1 = true;
            }
            else
            {
                isMovePoint1 = false;
            }
            isUp = true;
            // Already on the chosen stop, there is nothing to snap.
            isscroll = currentScrollRect != targetScroll;
        }
        if (Input.GetMouseButtonDown(0))
        {
            isUp = false;
            down = new Vector3(Camera.main.ScreenToWorldPoint(Input.mousePosition).x, Camera.main.ScreenToWorldPoint(Input.mousePosition).y, 0.0f);
        }
        if (isscroll)
        {
            timer += Time.deltaTime;
            // At most one step runs per frame because the timer resets each time. Each step moves
            // 0.02 toward the target and stops on reaching or passing it, so going from 0.40 to
            // 0.52 takes six steps.
            if (timer > timerDelay)
            {
                timer = 0;
                if (currentScrollRect < targetScroll)
                {
                    isdir = true;
                }
                else if (currentScrollRect > targetScroll)
                {
                    isdir = false;
                }
                if (isdir)
                {
                    // Rounding again keeps the position on the 0.01 grid that the stop comparisons
                    // rely on.
                    myScrollRect.horizontalNormalizedPosition = Mathf.Round((myScrollRect.horizontalNormalizedPosition + 0.02f) * 100f) / 100f;
                    if (myScrollRect.horizontalNormalizedPosition >= targetScroll)
                    {
                        isscroll = false;
                    }
                }
                else
                {
                    myScrollRect.horizontalNormalizedPosition = Mathf.Round((myScrollRect.horizontalNormalizedPosition - 0.02f) * 100f) / 100f;
                    if (myScrollRect.horizontalNormalizedPosition <= targetScroll)
                    {
                        isscroll = false;
                    }
                }
            }
        }
    }
}
