/*
 * Drives the start screen and level-select menus for two states of 20 levels each. On Start it
 * seeds default progress keys in PlayerPrefs, totals saved stars per state and unlocks the second
 * state at 30 stars or a fully opened first state. It then numbers, stars and unlocks each level
 * button from saved values. Button handlers swap panels and backgrounds and play a click through
 * the MusicManager on the object tagged "loading". LoadLevel checks a level number against its
 * state's unlock count, stores the scene name and fires the fade trigger, and FadeOpenLevel later
 * loads that scene.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
using Facebook.Unity;

public class ManagerCanvasStart : MonoBehaviour
{

    public Transform state1;
    public Transform state2;
    public Transform transListState1_1;
    public Transform transListState1_2;
    public Transform transListState2_1;
    public Transform transListState2_2;
    /// <summary>
    /// Scratch string for building PlayerPrefs keys such as "starlevel7" or "scorelevel7" inside
    /// the Start loops.
    /// </summary>
    string startIndex;
    /// <summary>
    /// Filled in Start from the children of transListState1_1 and then transListState1_2, so index
    /// i is level i + 1; together they must hold at least 20 buttons for the star and unlock loops.
    /// </summary>
    public List<GameObject> ListState1 = new List<GameObject>();
    /// <summary>
    /// Filled from transListState2_1 and then transListState2_2; index i is level i + 21, so index
    /// 0 is level 21.
    /// </summary>
    public List<GameObject> ListState2 = new List<GameObject>();
    /// <summary>
    /// Found by the "loading" tag in Start; every click and sound method calls its MusicManager
    /// component, so it must be set before those run.
    /// </summary>
    public GameObject getScreenObj;
    public Text StarMenuCountTextState1;
    public Text StarMenuCountTextState2;
    int countStar1;
    int countStar2;
    /// <summary>
    /// Static, so it keeps its value across scene loads; LoadLevel sets it when a level is accepted
    /// and SetMenuState1 checks it.
    /// </summary>
    public static bool isGamePlaying = false;

    public AudioSource BackgroundMusic;
    public GameObject Bg1;
    public GameObject Bg2;
    public GameObject LockState2;
    public GameObject UnLockState2;

    public GameObject ObjStartPanel;
    public GameObject ObjMenuPanel;
    public GameObject ObjState1Panel;
    public GameObject ObjState2Panel;

    /// <summary>
    /// Holds the tapped button's text, then "Level" plus that text once LoadLevel accepts it;
    /// FadeOpenLevel loads this name.
    /// </summary>
    string stringlevel;
    public Animator animFade;

    public GameObject objOnSound;
    public GameObject objOffSound;
    // Use this for initialization
    void Start()
    {
        if (!PlayerPrefs.HasKey("SenceIndex"))
        {
            PlayerPrefs.SetInt("SenceIndex", 0);
            PlayerPrefs.Save();
        }
        if (!PlayerPrefs.HasKey("countAds"))
        {
            PlayerPrefs.SetInt("countAds", 0);
            PlayerPrefs.Save();
        }
        try
        {
            // An exception from the tag lookup is swallowed, leaving getScreenObj with its
            // Inspector value.
            getScreenObj = GameObject.FindGameObjectWithTag("loading");
        }
        catch (System.Exception)
        {

        }
        // GetInt returns 0 for a missing key, so on a first run OffSound runs and starts
        // BackgroundMusic, and the key is only written afterwards; any nonzero value runs OnSound,
        // which stops the music.
        if (PlayerPrefs.GetInt("sound") == 0)
        {
            OffSound();
        }
        else
        {
            OnSound();
        }
        if (!PlayerPrefs.HasKey("sound"))
        {
            PlayerPrefs.SetInt("sound", 0);
            PlayerPrefs.Save();
        }
        if (!PlayerPrefs.HasKey("ads"))
        {
            PlayerPrefs.SetInt("ads", 0);
            PlayerPrefs.Save();
        }
        // Both unlock counters start at 1, so level 1 of each state is open on a first run.
        if (!PlayerPrefs.HasKey("openlock1"))
        {
            PlayerPrefs.SetInt("openlock1", 1);
            PlayerPrefs.Save();
        }
        if (!PlayerPrefs.HasKey("openlock2"))
        {
            PlayerPrefs.SetInt("openlock2", 1);
            PlayerPrefs.Save();
        }

        // When the first star key is absent, all 40 star keys and all 40 score keys are seeded
        // with 0.
        if (!PlayerPrefs.HasKey("starlevel1"))
        {
            for (int i = 0; i < 40; i++)
            {
                startIndex = "starlevel" + (i + 1).ToString();
                PlayerPrefs.SetInt(startIndex, 0);
                PlayerPrefs.Save();
            }
            for (int i = 0; i < 40; i++)
            {
                startIndex = "scorelevel" + (i + 1).ToString();
                PlayerPrefs.SetInt(startIndex, 0);
                PlayerPrefs.Save();
            }
        }

        // Stars are summed for levels 1 to 20; each level holds 0 to 3 stars, which gives the 60
        // maximum shown in the label.
        for (int i = 0; i < 20; i++)
        {
            startIndex = "starlevel" + (i + 1).ToString();
            countStar1 = countStar1 + PlayerPrefs.GetInt(startIndex);
        }

        StarMenuCountTextState1.text = countStar1.ToString() + "/60";
        // For example, 30 of 60 stars or an openlock1 of 20 or more hides LockState2 and shows
        // UnLockState2, and PlayState2 only opens while LockState2 is inactive.
        if (countStar1 >= 30 || PlayerPrefs.GetInt("openlock1") >= 20)
        {
            LockState2.SetActive(false);
            UnLockState2.SetActive(true);
        }

        // Levels 21 to 40 form the second state and get their own total, which does not affect the
        // lock above.
        for (int i = 20; i < 40; i++)
        {
            startIndex = "starlevel" + (i + 1).ToString();
            countStar2 = countStar2 + PlayerPrefs.GetInt(startIndex);
        }
        StarMenuCountTextState2.text = countStar2.ToString() + "/60";

        for (int i = 0; i < transListState1_1.childCount; i++)
        {
            ListState1.Add(transListState1_1.GetChild(i).gameObject);
        }
        for (int i = 0; i < transListState1_2.childCount; i++)
        {
            ListState1.Add(transListState1_2.GetChild(i).gameObject);
        }

        for (int i = 0; i < transListState2_1.childCount; i++)
        {
            ListState2.Add(transListState2_1.GetChild(i).gameObject);
        }
        for (int i = 0; i < transListState2_2.childCount; i++)
        {
            ListState2.Add(transListState2_2.GetChild(i).gameObject);
        }

        // Each button's child 0 holds Text children 1 and 2, and both get the 1-based level number
        // here; its children 6, 7 and 8 mark 1, 2 and 3 stars.
        for (int i = 0; i < ListState1.Count; i++)
        {
            ListState1[i].transform.GetChild(0).transform.GetChild(1).GetComponent<Text>().text = (i + 1).ToString();
            ListState1[i].transform.GetChild(0).transform.GetChild(2).GetComponent<Text>().text = (i + 1).ToString();
        }
        for (int i = 0; i < 20; i++)
        {
            startIndex = "starlevel" + (i + 1).ToString();
            if (PlayerPrefs.GetInt(startIndex) > 0)
            {
                // At most one star marker is activated per level, and a saved value outside 1 to 3
                // shows none.
                if (PlayerPrefs.GetInt(startIndex) == 1)
                {
                    ListState1[i].transform.GetChild(0).transform.GetChild(6).gameObject.SetActive(true);
                }
                else if (PlayerPrefs.GetInt(startIndex) == 2)
                {
                    ListState1[i].transform.GetChild(0).transform.GetChild(7).gameObject.SetActive(true);
                }
                else if (PlayerPrefs.GetInt(startIndex) == 3)
                {
                    ListState1[i].transform.GetChild(0).transform.GetChild(8).gameObject.SetActive(true);
                }
            }
        }
        for (int i = 0; i < 20; i++)
        {
            startIndex = "starlevel" + (i + 21).ToString();
            if (PlayerPrefs.GetInt(startIndex) > 0)
            {
                if (PlayerPrefs.GetInt(startIndex) == 1)
                {
                    ListState2[i].transform.GetChild(0).transform.GetChild(6).gameObject.SetActive(true);
                }
                else if (PlayerPrefs.GetInt(startIndex) == 2)
                {
                    ListState2[i].transform.GetChild(0).transform.GetChild(7).gameObject.SetActive(true);
                }
                else if (PlayerPrefs.GetInt(startIndex) == 3)
                {
                    ListState2[i].transform.GetChild(0).transform.GetChild(8).gameObject.SetActive(true);
                }
            }
        }

        for (int i = 0; i < ListState2.Count; i++)
        {
            ListState2[i].transform.GetChild(0).transform.GetChild(1).GetComponent<Text>().text = (i + 1).ToString();
            // Child 1 gets the number within the state (1 to 20) and child 2 the global level
            // number (21 to 40).
            ListState2[i].transform.GetChild(0).transform.GetChild(2).GetComponent<Text>().text = (i + 21).ToString();
        }

        // openlock1 counts the unlocked levels of the first state; for each one, child 1 is shown
        // and child 0 hidden. A value above 20 is clamped, so 25 unlocks all 20 buttons without
        // indexing past the list.
        if (PlayerPrefs.GetInt("openlock1") <= 20)
        {
            for (int i = 0; i < PlayerPrefs.GetInt("openlock1"); i++)
            {
                ListState1[i].transform.GetChild(0).transform.GetChild(1).gameObject.SetActive(true);
                ListState1[i].transform.GetChild(0).transform.GetChild(0).gameObject.SetActive(false);
            }
        }
        else
        {
            for (int i = 0; i < 20; i++)
            {
                ListState1[i].transform.GetChild(0).transform.GetChild(1).gameObject.SetActive(true);
                ListState1[i].transform.GetChild(0).transform.GetChild(0).gameObject.SetActive(false);
            }
        }

        // The second state is unlocked the same way from openlock2, and a value of 0 or less
        // unlocks no buttons.
        if (PlayerPrefs.GetInt("openlock2") <= 20)
        {
            for (int i = 0; i < PlayerPrefs.GetInt("openlock2"); i++)
            {
                ListState2[i].transform.GetChild(0).transform.GetChild(1).gameObject.SetActive(true);
                ListState2[i].transform.GetChild(0).transform.GetChild(0).gameObject.SetActive(false);
            }
        }
        else
        {
            for (int i = 0; i < 20; i++)
            {
                ListState2[i].transform.GetChild(0).transform.GetChild(1).gameObject.SetActive(true);
                ListState2[i].transform.GetChild(0).transform.GetChild(0).gameObject.SetActive(false);
            }
        }
    }

    public void PlayMenu()
    {
        getScreenObj.GetComponent<MusicManager>().ButtonSound();
        ObjStartPanel.SetActive(false);
        ObjMenuPanel.SetActive(true);
    }
    public void PlayState1()
    {
        getScreenObj.GetComponent<MusicManager>().ButtonSound();
        ObjState1Panel.SetActive(true);
        ObjMenuPanel.SetActive(false);
        Bg1.SetActive(true);
        Bg2.SetActive(false);
    }
    public void PlayState2()
    {
        // The lock object's active state, set in Start, gates the second state, and a tap while it
        // is locked plays no click.
        if (!LockState2.activeInHierarchy)
        {
            getScreenObj.GetComponent<MusicManager>().ButtonSound();
            ObjState2Panel.SetActive(true);
            ObjMenuPanel.SetActive(false);
            Bg1.SetActive(false);
            Bg2.SetActive(true);
        }
    }
    public void BackState1()
    {
        getScreenObj.GetComponent<MusicManager>().ButtonSound();
        ObjState1Panel.SetActive(false);
        ObjMenuPanel.SetActive(true);
    }
    public void BackState2()
    {
        getScreenObj.GetComponent<MusicManager>().ButtonSound();
        ObjState2Panel.SetActive(false);
        ObjMenuPanel.SetActive(true);
    }
    public void BackStartGame()
    {
        getScreenObj.GetComponent<MusicManager>().ButtonSound();
        ObjStartPanel.SetActive(true);
        ObjMenuPanel.SetActive(false);
    }

    /// <summary>
    /// Expects the global level number as text, and int.Parse throws on anything else. Numbers up
    /// to 20 are checked against openlock1 and higher ones, minus 20, against openlock2: with
    /// openlock2 at 3, level 23 passes and level 24 does not. A locked level leaves stringlevel as
    /// the bare number and fires nothing.
    /// </summary>
    public void LoadLevel(Text textlevel)
    {
        stringlevel = textlevel.text;

        if (int.Parse(stringlevel) <= 20)
        {
            if (int.Parse(stringlevel) <= PlayerPrefs.GetInt("openlock1"))
            {
                getScreenObj.GetComponent<MusicManager>().ButtonSound();
                stringlevel = "Level" + stringlevel;
                isGamePlaying = true;
                // Only the trigger fires here; the scene loads when FadeOpenLevel is called.
                animFade.SetTrigger("fade");
            }
        }
        else
        {
            if (int.Parse(stringlevel) - 20 <= PlayerPrefs.GetInt("openlock2"))
            {
                getScreenObj.GetComponent<MusicManager>().ButtonSound();
                stringlevel = "Level" + stringlevel;
                isGamePlaying = true;
                animFade.SetTrigger("fade");
            }
        }

    }
    /// <summary>
    /// Must follow an accepted LoadLevel; for example, the text "7" makes this load scene "Level7".
    /// </summary>
    public void FadeOpenLevel()
    {
        SceneManager.LoadScene(stringlevel);

    }
    public void SetMenuState1()
    {
        // Reopens the first state's panel only after some level was started, because the static
        // flag survives scene loads; PlayState1 plays its own click after this one.
        if (isGamePlaying == true)
        {
            getScreenObj.GetComponent<MusicManager>().ButtonSound();
            PlayState1();
        }
    }


    /// <summary>
    /// Shows objOffSound, hides objOnSound, stops BackgroundMusic and calls SetOffSound; the saved
    /// "sound" key is not changed here.
    /// </summary>
    public void OnSound()
    {
        objOnSound.SetActive(false);
        objOffSound.SetActive(true);
        BackgroundMusic.Stop();
        getScreenObj.GetComponent<MusicManager>().SetOffSound();
    }
    /// <summary>
    /// Counterpart of OnSound, which Start runs when "sound" is 0 or missing; it also leaves
    /// PlayerPrefs unchanged.
    /// </summary>
    public void OffSound()
    {
        objOnSound.SetActive(true);
        objOffSound.SetActive(false);
        BackgroundMusic.Play();
        getScreenObj.GetComponent<MusicManager>().SetOnSound();
    }

    /// <summary>
    /// These three handlers only play the click sound.
    /// </summary>
    public void ShareFacebook()
    {
        getScreenObj.GetComponent<MusicManager>().ButtonSound();
    }
    public void RateApp()
    {
        getScreenObj.GetComponent<MusicManager>().ButtonSound();
    }
    public void LeaderBroad()
    {
        getScreenObj.GetComponent<MusicManager>().ButtonSound();

    }
}
