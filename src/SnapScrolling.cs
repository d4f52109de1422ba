/*
 * Lays out the child panels of sumPanPrefab in a row and keeps this object's RectTransform snapped
 * to one of them. Update records press and release points in world space; a short swipe after a
 * drag began steps selectedPanID by one and sets istype. Without a flick, FixedUpdate picks the
 * pan nearest the content's x. FixedUpdate then eases anchoredPosition toward the selected pan
 * while no drag is active and ScrollRect speed is at most 400, and shows only the IgHandle and
 * IgBg entries for that pan. Scrolling sets isScrolling, which suspends the easing.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;

public class SnapScrolling : MonoBehaviour
{
    #region Header
    [Header("Controllers")]
    #endregion
    #region Range
    [Range(1, 50)]
    #endregion
    public int panCount;
    #region Range
    /// <summary>
    /// Gap added between neighbouring panels in Start, on top of panPrefab's width.
    /// </summary>
    [Range(0, 4000)]
    #endregion
    public int panOffset;
    #region Range
    /// <summary>
    /// Multiplied by the fixed time step to give the SmoothStep fraction; a value of 10 with a 0.02
    /// s step gives t = 0.2.
    /// </summary>
    [Range(0f, 20f)]
    #endregion
    public float snapSpeed;
    #region Range
    [Range(0, 10)]
    #endregion
    public float scaleOffset;
    #region Range
    [Range(1f, 20f)]
    #endregion
    public float scaleSpeed;
    #region Header
    [Header("Other Objects")]
    #endregion
    public GameObject panPrefab;
    /// <summary>
    /// Its horizontal speed gates the easing, and its inertia is switched off by FixedUpdate and
    /// back on by Scrolling(true).
    /// </summary>
    public ScrollRect scrollRect;
    private GameObject[] instPans;
    /// <summary>
    /// Holds the panels in hierarchy order, and its Count selects the last pan for the edge checks
    /// in FixedUpdate.
    /// </summary>
    private List<GameObject> instPansList = new List<GameObject>();
    /// <summary>
    /// Entry i stays active only while pan i is selected, and every other entry is deactivated.
    /// </summary>
    public List<GameObject> IgHandle = new List<GameObject>();
    /// <summary>
    /// Follows the same rule as IgHandle but may be empty, and an empty list ends FixedUpdate early
    /// whenever the selection changes.
    /// </summary>
    public List<GameObject> IgBg = new List<GameObject>();
    /// <summary>
    /// Target anchored positions, one per pan: the negated local position of each panel after
    /// layout, with entry 0 left at (0, 0).
    /// </summary>
    private Vector2[] pansPos;
    private Vector2[] pansScale;
    public Transform sumPanPrefab;
    private RectTransform contentRect;
    private Vector2 contentVector;
    private int selectedPanID;
    private bool isScrolling;
    /// <summary>
    /// The last selection applied to the indicators; it starts at 0 like selectedPanID, so nothing
    /// is toggled until the selection first changes.
    /// </summary>
    private int saveHandle;

    public float speedTouch;
    /// <summary>
    /// These transforms are moved to the press and release points so that the swipe can be measured
    /// in world units.
    /// </summary>
    public Transform pointBegine;
    public Transform pointEnd;
    /// <summary>
    /// Set after a counted flick, and it keeps FixedUpdate in the flick branch until
    /// Scrolling(true) clears it.
    /// </summary>
    bool istype;
    /// <summary>
    /// Cleared on every press and set by Scrolling(true), so only a drag begun since the press can
    /// count as a flick.
    /// </summary>
    bool isDragged;
    /// <summary>
    /// The straight-line world distance of the last release from its press, which includes vertical
    /// movement.
    /// </summary>
    float d;




    #region Start
    void Start()
    {
        // This component's own RectTransform is the one moved during snapping.
        contentRect = GetComponent<RectTransform>();


       
        // pansPos is sized by panCount, which must be at least sumPanPrefab's child count or the
        // layout and nearest-pan loops index past the array.
        instPans = new GameObject[panCount];
        pansPos = new Vector2[panCount];
        pansScale = new Vector2[panCount];

        // The panels are collected in hierarchy order, which defines pan indices and the
        // left-to-right layout.
        for (int i = 0; i < sumPanPrefab.childCount; i++)
        {
            instPansList.Add(sumPanPrefab.GetChild(i).gameObject);
        }

        // Each panel after the first is placed one panPrefab width plus panOffset to the right of
        // the previous one and keeps its own y. With a width of 500, an offset of 100 and the
        // first panel at x 0, the panels land at 600 and 1200, giving pansPos x values of -600 and
        // -1200.
        for (int i = 0; i < instPansList.Count; i++)
        {
            if (i == 0)
            {
                continue;
            }
            instPansList[i].transform.localPosition = new Vector2(instPansList[i - 1].transform.localPosition.x + panPrefab.GetComponent<RectTransform>().sizeDelta.x + panOffset, instPansList[i].transform.localPosition.y);
            pansPos[i] = -instPansList[i].transform.localPosition;
        }
    }
    #endregion

    #region Update
    void Update()
    {
        // A press clears isDragged and stores the world point; the conversion needs a camera
        // tagged as the main camera.
        if (Input.GetMouseButtonDown(0))
        {
            isDragged = false;
            pointBegine.position = new Vector3(Camera.main.ScreenToWorldPoint(Input.mousePosition).x, Camera.main.ScreenToWorldPoint(Input.mousePosition).y, 0.0f);
        }
        if (Input.GetMouseButtonUp(0))
        {
            pointEnd.position = new Vector3(Camera.main.ScreenToWorldPoint(Input.mousePosition).x, Camera.main.ScreenToWorldPoint(Input.mousePosition).y, 0.0f);
            d = Vector3.Distance(pointBegine.transform.position, pointEnd.position);
            // Only a swipe between 1 and 8 world units on this scroll view (a drag of it began
            // since the press) counts as a page flick. Longer drags are left to ScrollRect and
            // nearest-pan snapping.
            if (d < 8.0f && d > 1f && isDragged)
            {

                // A view tagged "scrollmenu" has three pans (0 to 2) and any other view has two (0
                // and 1). A swipe whose end x is greater moves to the previous pan and any other
                // swipe moves to the next, clamped at the ends, so a leftward swipe on pan 2 stays
                // on 2. A selection outside the listed cases is left unchanged.
                if (this.gameObject.tag == "scrollmenu")
                {
                    if (pointBegine.position.x < pointEnd.position.x)
                    {
                        switch (selectedPanID)
                        {
                            case 0:
                                {
                                    selectedPanID = 0;
                                }
                                break;
                            case 1:
                                {
                                    selectedPanID = 0;
                                }
                                break;
                            case 2:
                                {
                                    selectedPanID = 1;
                                }
                                break;
                        }
                    }
                    else
                    {
                        switch (selectedPanID)
                        {
                            case 0:
                                {
                                    selectedPanID = 1;
                                }
                                break;
                            case 1:
                                {
                                    selectedPanID = 2;
                                }
                                break;
                            case 2:
                                {
                                    selectedPanID = 2;
                                }
                                break;
                        }
                    }
                }
                else
                {
                    if (pointBegine.position.x < pointEnd.position.x)
                    {
                        switch (selectedPanID)
                        {
                            case 0:
                                {
                                    selectedPanID = 0;
                                }
                                break;
                            case 1:
                                {
                                    selectedPanID = 0;
                                }
                                break;
                        }
                    }
                    else
                    {
                        switch (selectedPanID)
                        {
                            case 0:
                                {
                                    selectedPanID = 1;
                                }
                                break;
                            case 1:
                                {
                                    selectedPanID = 1;
                                }
                                break;
                        }
                    }
                }
                // istype stays true until Scrolling(true), so FixedUpdate keeps steering to this
                // pan even after later short taps.
                istype = true;
            }
        }
        
    }
    #endregion

    #region FixedUpdate
    void FixedUpdate()
    {

        // The flick branch, where both swipe directions run the same steps toward the chosen pan.
        if (istype)
        {
            if (pointBegine.position.x < pointEnd.position.x)
            {
                // Inertia is dropped while no drag is active and the content sits at or past the
                // first or last pan; with a positive width plus offset, pansPos x falls as the
                // index rises, so these are the two ends.
                if ((contentRect.anchoredPosition.x >= pansPos[0].x && !isScrolling) || (contentRect.anchoredPosition.x <= pansPos[instPansList.Count - 1].x && !isScrolling))
                {
                    scrollRect.inertia = false;
                }
                float scrollVelocity = Mathf.Abs(scrollRect.velocity.x);

                // if velocity reaches some value and you're still scrolling the pan wont stop, so i made this
                if (scrollVelocity < 400 && !isScrolling)
                    scrollRect.inertia = false;

                // If scroll velocity is below 400 , and not scrolling, snap to closest pan
                if (isScrolling || scrollVelocity > 400)
                    return;

                // Lerping scroll rect position to locked pan position
                contentVector.x = Mathf.SmoothStep(contentRect.anchoredPosition.x, pansPos[selectedPanID].x, (snapSpeed + speedTouch) * Time.fixedDeltaTime);
                // Only x is ever written into contentVector, so its y stays 0 and each snap also
                // sets the anchored y to 0.
                contentRect.anchoredPosition = contentVector;

                // The indicators are rewritten only when the selection differs from the one last
                // applied.
                if (saveHandle != selectedPanID)
                {
                    saveHandle = selectedPanID;
                    for (int i = 0; i < IgHandle.Count; i++)
                    {
                        if (i == selectedPanID)
                        {
                            if (!IgHandle[i].gameObject.activeInHierarchy)
                            {
                                IgHandle[i].gameObject.SetActive(true);
                            }
                        }
                        else
                        {
                            IgHandle[i].gameObject.SetActive(false);
                        }
                    }

                    // An empty IgBg returns from FixedUpdate here and skips the shared easing step
                    // at the end on this call.
                    if (IgBg.Count < 1)
                    {
                        return;
                    }

                    for (int i = 0; i < IgBg.Count; i++)
                    {
                        if (i == selectedPanID)
                        {
                            if (!IgBg[i].gameObject.activeInHierarchy)
                            {
                                IgBg[i].gameObject.SetActive(true);
                            }
                        }
                        else
                        {
                            IgBg[i].gameObject.SetActive(false);
                        }
                    }
                }
            }
            else
            {
                // These are the same steps as the other swipe direction above.
                if ((contentRect.anchoredPosition.x >= pansPos[0].x && !isScrolling) || (contentRect.anchoredPosition.x <= pansPos[instPansList.Count - 1].x && !isScrolling))
                {
                    scrollRect.inertia = false;
                }
                float scrollVelocity = Mathf.Abs(scrollRect.velocity.x);

                // if velocity reaches some value and you're still scrolling the pan wont stop, so i made this
                if (scrollVelocity < 400 && !isScrolling)
                    scrollRect.inertia = false;

                // If scroll velocity is below 400 , and not scrolling, snap to closest pan
                if (isScrolling || scrollVelocity > 400)
                    return;

                // Lerping scroll rect position to locked pan position
                contentVector.x = Mathf.SmoothStep(contentRect.anchoredPosition.x, pansPos[selectedPanID].x, (snapSpeed + speedTouch) * Time.fixedDeltaTime);
                contentRect.anchoredPosition = contentVector;

                if (saveHandle != selectedPanID)
                {
                    saveHandle = selectedPanID;
                    for (int i = 0; i < IgHandle.Count; i++)
                    {
                        if (i == selectedPanID)
                        {
                            if (!IgHandle[i].gameObject.activeInHierarchy)
                            {
                                IgHandle[i].gameObject.SetActive(true);
                            }
                        }
                        else
                        {
                            IgHandle[i].gameObject.SetActive(false);
                        }
                    }
                    if (IgBg.Count < 1)
                    {
                        return;
                    }

                    for (int i = 0; i < IgBg.Count; i++)
                    {
                        if (i == selectedPanID)
                        {
                            if (!IgBg[i].gameObject.activeInHierarchy)
                            {
                                IgBg[i].gameObject.SetActive(true);
                            }
                        }
                        else
                        {
                            IgBg[i].gameObject.SetActive(false);
                        }
                    }
                }
            }
        }
        else
        {
            // The non-flick branch, which selects whichever pan is closest to the content's
            // current x.
            if ((contentRect.anchoredPosition.x >= pansPos[0].x && !isScrolling) || (contentRect.anchoredPosition.x <= pansPos[instPansList.Count - 1].x && !isScrolling))
            {
                scrollRect.inertia = false;
            }

            // Starting at 1000 means that content more than 1000 units from every pan keeps the
            // previous selection. For example, at x -350 with pans at 0 and -600, the distances
            // are 350 and 250, so pan 1 is selected.
            float nearestPos = 1000;

            for (int i = 0; i < sumPanPrefab.childCount; i++)
            {
                float distance = Mathf.Abs(contentRect.anchoredPosition.x - pansPos[i].x);
                if (distance < nearestPos)
                {
                    nearestPos = distance;
                    selectedPanID = i;

                }
            }
            if (saveHandle != selectedPanID)
            {
                saveHandle = selectedPanID;
                for (int i = 0; i < IgHandle.Count; i++)
                {
                    if (i == selectedPanID)
                    {
                        if (!IgHandle[i].gameObject.activeInHierarchy)
                        {
                            IgHandle[i].gameObject.SetActive(true);
                        }
                    }
                    else
                    {
                        IgHandle[i].gameObject.SetActive(false);
                    }
                }
                if (IgBg.Count < 1)
                {
                    return;
                }

                for (int i = 0; i < IgBg.Count; i++)
                {
                    if (i == selectedPanID)
                    {
                        if (!IgBg[i].gameObject.activeInHierarchy)
                        {
                            IgBg[i].gameObject.SetActive(true);
                        }
                    }
                    else
                    {
                        IgBg[i].gameObject.SetActive(false);
                    }
                }
            }

        }


        // Every call that gets here runs this step: after a flick it is a second ease using
        // snapSpeed alone, and otherwise it is the only ease.
        float scrollVelocity2 = Mathf.Abs(scrollRect.velocity.x);

        // if velocity reaches some value and you're still scrolling the pan wont stop, so i made this
        if (scrollVelocity2 < 400 && !isScrolling)
            scrollRect.inertia = false;

        // If scroll velocity is below 400 , and not scrolling, snap to closest pan
        if (isScrolling || scrollVelocity2 > 400)
            return;

        // Lerping scroll rect position to locked pan position
        contentVector.x = Mathf.SmoothStep(contentRect.anchoredPosition.x, pansPos[selectedPanID].x, snapSpeed * Time.fixedDeltaTime);
        // SmoothStep clamps t to 0..1 and eases it, so t = 0.2 moves the content 0.2² × (3 − 0.4)
        // = 0.104 of the remaining gap per fixed step, approaching the pan without overshooting.
        contentRect.anchoredPosition = contentVector;     
       

    }
    #endregion

    #region Scrolling
    /// <summary>
    /// Meant to be wired to drag begin (true) and drag end (false). Starting a drag cancels a
    /// pending flick, lets the release count as a flick of this view and restores inertia for
    /// free scrolling.
    /// </summary>
    public void Scrolling(bool scroll)
    {
        isScrolling = scroll;
        if (scroll)
        {
            isDragged = true;
            istype = false;
            // This class turns inertia on only here; FixedUpdate switches it off once the drag has
            // ended and speed falls below 400, or once the content reaches an end pan.
            scrollRect.inertia = true;
            
        }
    }

  

    #endregion


}
