/*
 * Runs one level's flow: it reads the level number from the scene name, looks up that level's
 * bullet and enemy counts, counts enemy deaths down to a win, and drives a countdown clock that
 * explodes the player when it runs out. On a win it saves unlock progress, best stars and best
 * score in PlayerPrefs, then shows the end panel with stars revealed one by one. Other scripts
 * reach it through the static Instance set in Awake, and ManagerScore reads bulletScence and
 * saveEmnemyScence from it to grade stars. Sounds go through the MusicManager on the object tagged
 * "loading", so most methods need that object to be present.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class ManagerCanvas : MonoBehaviour 
{
	public int ScenceIndex;
	public int sumEmnemyScence;
	public int bulletScence;
	string namelv;
	public bool checkWin;
	/// <summary>
	/// Holds the starting enemy count, because sumEmnemyScence drops on each kill while star
	/// grading needs the original value.
	/// </summary>
	public int saveEmnemyScence;

	public static ManagerCanvas Instance;
	Animator animCanvas;

	public GameObject EndGamePanel;

	public GameObject GamePlayPanel;
	public GameObject PausePanel;
	public GameObject Start1, Start2, Start3;
	public Transform sumBullet;

	public GameObject getScreenLoading;

	public Animator animFade;


	public GameObject tapToShot;

	private string starlevel;
	private string scorelevel;

	int starEndGame;

	int countStar = 0;
	public GameObject StarEndGame;
	public Text StarNeedText;
	public Image BarYellow;


	public GameObject objPanelRateGame;
	public GameObject objLikeThisGame;
	public GameObject objRate;

	void Awake()
	{
		Instance = this;
	}

	/// <summary>
	/// Scene name that FadeOpendLevel loads; NextScence and MenuScence set it before they trigger
	/// the fade.
	/// </summary>
	string levelNeedNext;



	#region PanelEndGame
	public Text hightScorePausePanel, hightScoreEndGamePanel;
	#endregion
	#region PanelSetting
	#endregion
	#region PanelShare
	#endregion
	#region PanelPause
	#endregion

	public void SoundBegine()
	{
		getScreenLoading.GetComponent<MusicManager>().ZombieIdleSound();
		getScreenLoading.GetComponent<MusicManager>().ShotGunReloadSound();
	}

	public void Start() 
	{
		animFade.SetTrigger("fadeO");
		try
		{
			getScreenLoading = GameObject.FindGameObjectWithTag("loading");
		}
		catch
		{

		}
		SoundBegine();
		namelv = this.gameObject.scene.name;
		// Drops the first five characters, so a scene named "level12" gives "12" and ScenceIndex
		// 12; a name in any other form makes int.Parse throw.
		namelv = namelv.Substring(5);
		ScenceIndex = int.Parse(namelv);
		#region SetScenceLevel
		// Per-level bullet and enemy counts for levels 1 to 40; any other index leaves both fields
		// at their previous values.
		switch (ScenceIndex)
		{
			case 1:
				bulletScence = 3;
				sumEmnemyScence = 1;
				break;
			case 2:
				bulletScence = 3;
				sumEmnemyScence = 1;
				break;
			case 3:
				bulletScence = 3;
				sumEmnemyScence = 1;
				break;
			case 4:
				bulletScence = 3;
				sumEmnemyScence = 2;
				break;
			case 5:
				bulletScence = 3;
				sumEmnemyScence = 9;
				break;
			case 6:
				bulletScence = 3;
				sumEmnemyScence = 5;
				break;
			case 7:
				bulletScence = 5;
				sumEmnemyScence = 7;
				break;
			case 8:
				bulletScence = 3;
				sumEmnemyScence = 7;
				break;
			case 9:
				bulletScence = 4;
				sumEmnemyScence = 4;
				break;
			case 10:
				bulletScence = 3;
				sumEmnemyScence = 4;
				break;
			case 11:
				bulletScence = 3;
				sumEmnemyScence = 6;
				break;
			case 12:
				bulletScence = 6;
				sumEmnemyScence = 5;
				break;
			case 13:
				bulletScence = 4;
				sumEmnemyScence = 2;
				break;
			case 14:
				bulletScence = 4;
				sumEmnemyScence = 2;
				break;
			case 15:
				bulletScence = 4;
				sumEmnemyScence = 4;
				break;
			case 16:
				bulletScence = 5;
				sumEmnemyScence = 5;
				break;
			case 17:
				bulletScence = 5;
				sumEmnemyScence = 8;
				break;
			case 18:
				bulletScence = 4;
				sumEmnemyScence = 5;
				break;
			case 19:
				bulletScence = 5;
				sumEmnemyScence = 6;
				break;
			case 20:
				bulletScence = 3;
				sumEmnemyScence = 3;
				break;			

			case 21:
				bulletScence = 4;
				sumEmnemyScence = 5;
				break;
			case 22:
				bulletScence = 3;
				sumEmnemyScence = 1;
				break;
			case 23:
				bulletScence = 5;
				sumEmnemyScence = 8;
				break;
			case 24:
				bulletScence = 4;
				sumEmnemyScence = 5;
				break;
			case 25:
				bulletScence = 4;
				sumEmnemyScence = 8;
				break;
			case 26:
				bulletScence = 6;
				sumEmnemyScence = 6;
				break;
			case 27:
				bulletScence = 5;
				sumEmnemyScence = 5;
				break;
			case 28:
				bulletScence = 4;
				sumEmnemyScence = 5;
				break;
			case 29:
				bulletScence = 2;
				sumEmnemyScence = 3;
				break;
			case 30:
				bulletScence = 3;
				sumEmnemyScence = 1;
				break;

			case 31:
				bulletScence = 3;
				sumEmnemyScence = 1;
				break;
			case 32:
				bulletScence = 3;
				sumEmnemyScence = 1;
				break;
			case 33:
				bulletScence = 3;
				sumEmnemyScence = 3;
				break;
			case 34:
				bulletScence = 5;
				sumEmnemyScence = 3;
				break;
			case 35:
				bulletScence = 4;
				sumEmnemyScence = 2;
				break;
			case 36:
				bulletScence = 3;
				sumEmnemyScence = 3;
				break;
			case 37:
				bulletScence = 3;
				sumEmnemyScence = 2;
				break;
			case 38:
				bulletScence = 3;
				sumEmnemyScence = 2;
				break;
			case 39:
				bulletScence = 3;
				sumEmnemyScence = 3;
				break;
			case 40:
				bulletScence = 3;
				sumEmnemyScence = 6;
				break;

		}
        #endregion
        BulletUI.Instance.SetBulletStart(bulletScence);
		animCanvas = this.GetComponent<Animator>();
		// Copied after the switch, so it holds the full enemy count before any kill.
		saveEmnemyScence = sumEmnemyScence;
        // Entering a level other than the stored one resets the restart counter that RestartScence
        // uses, so restarts are counted per level.
        if (PlayerPrefs.GetInt("SenceIndex") != ScenceIndex)
        {
            PlayerPrefs.SetInt("SenceIndex", ScenceIndex);
            PlayerPrefs.Save();
            PlayerPrefs.SetInt("countAds", 0);
            PlayerPrefs.Save();
        }
	}

	public void SetOutOfAmmo()
	{
		animCanvas.SetTrigger("ammo");
	}

	public void DieEmnemy()
	{
		// Each kill lowers the remaining count; at zero the level is won, the clock is stopped
		// through finishClock, and EndGame runs three seconds later.
		sumEmnemyScence--;
		if (sumEmnemyScence <= 0)
		{
			finishClock = true;
			if (ScenceIndex == 1)
			{
				if (tapToShot != null)
				{
					tapToShot.SetActive(false);
				}
				
			}
			Player.Instance.SetOffLazer();
			checkWin = true;
			BulletUI.Instance.SetScoreBulletEndGame();
			Invoke("EndGame", 3f);
		}
	}
	#region RateGame
	public void OkRate()
	{
		Application.OpenURL("https://play.google.com/store/apps/details?id=APP_ID_PLACEHOLDER");
        objPanelRateGame.SetActive(false);
    }
	public void LikeRate()
    {
		objLikeThisGame.SetActive(false);
		objRate.SetActive(true);
    }
	public void LateRate()
    {
		objPanelRateGame.SetActive(false);
    }
	#endregion
	public void EndGame()
	{
        AdmodADS.instance.ShowFullBaner();
        if (PlayerPrefs.GetInt("ads") == 0 && ScenceIndex == 6)
		{
			objPanelRateGame.SetActive(true);
			PlayerPrefs.SetInt("ads", 1);
			PlayerPrefs.Save();
		}
		// Levels 1 to 20 and levels 21 to 40 keep separate unlock keys, each storing the next
		// playable level within its group; winning level 25 stores 25 - 20 + 1 = 6 in "openlock2".
		// The value only rises, so replaying an earlier level never relocks later ones.
		if (ScenceIndex <= 20)
		{
			if (ScenceIndex + 1 > PlayerPrefs.GetInt("openlock1"))
			{
				PlayerPrefs.SetInt("openlock1", ScenceIndex + 1);
				PlayerPrefs.Save();
			}
		}
		else
		{
			if (ScenceIndex - 20 + 1 > PlayerPrefs.GetInt("openlock2"))
			{
				PlayerPrefs.SetInt("openlock2", ScenceIndex - 20 + 1);
				PlayerPrefs.Save();
			}
		}
		
		getScreenLoading.GetComponent<MusicManager>().EndGameSound();
		starEndGame = ManagerScore.Instance.SetScoreStar();
		starlevel = "starlevel" + ScenceIndex;
		// Stars and score are kept as per-level bests and are overwritten only when beaten.
		if (PlayerPrefs.GetInt(starlevel) < starEndGame)
		{
			PlayerPrefs.SetInt(starlevel, starEndGame);
			PlayerPrefs.Save();
		}
		scorelevel = "scorelevel" + ScenceIndex;
		if (PlayerPrefs.GetInt(scorelevel) < ManagerScore.Instance.scoreTarget)
		{
			PlayerPrefs.SetInt(scorelevel, ManagerScore.Instance.scoreTarget);
			PlayerPrefs.Save();
		}
		// For the first group, sums the best stars of levels 1 to 20; below 30 it shows how many
		// are missing, so 24 stars gives "6 MORE STARS NEEDED" and a bar fill of 24 / 30 = 0.8.
		if (ScenceIndex <= 20)
		{
			for (int i = 0; i < 20; i++)
			{
				starlevel = "starlevel" + (i + 1);
				countStar += PlayerPrefs.GetInt(starlevel);
			}
			if (countStar < 30)
			{
				if (!StarEndGame.activeInHierarchy)
				{
					StarEndGame.SetActive(true);
				}
				StarNeedText.text = (30 - countStar) + " MORE STARS NEEDED";
				BarYellow.fillAmount = (float) countStar / 30;
			}
			else
			{
				if (StarEndGame.activeInHierarchy)
				{
					StarEndGame.SetActive(false);
				}			
			}
		}
		else
		{
			StarEndGame.SetActive(false);

		}

		scorelevel = "scorelevel" + ScenceIndex;
		hightScoreEndGamePanel.text = "Hight Score - " + PlayerPrefs.GetInt(scorelevel);

		EndGamePanel.SetActive(true);
		GamePlayPanel.SetActive(false);
		// Stars appear one at a time through delayed calls, each with its own sound; any result
		// below 2 shows a single star.
		if (starEndGame == 3)
		{
			Invoke("Star1Lv", 0.5f);
			Invoke("Star2Lv", 0.8f);
			Invoke("Star3Lv", 1.3f);
		}
		else if (starEndGame == 2)
		{
			Invoke("Star1Lv", 0.5f);
			Invoke("Star2Lv", 1f);
		}
		else
		{
			Invoke("Star1Lv", 0.5f);
		}
	}

	void Star1Lv()
	{
		getScreenLoading.GetComponent<MusicManager>().StarSound();
		Start1.SetActive(true);
	}
	void Star2Lv()
	{
		getScreenLoading.GetComponent<MusicManager>().StarSound();
		Start2.SetActive(true);
	}
	void Star3Lv()
	{
		getScreenLoading.GetComponent<MusicManager>().StarSound();
		Start3.SetActive(true);
	}

	/// <summary>
	/// Time.timeScale is global and survives scene loads, so it is set back here in case the pause
	/// panel left it at 0.
	/// </summary>
	public void RestartScence()
	{		
		if (Time.timeScale != 1)
		{
			Time.timeScale = 1;
		}
        // Counts restarts of the current level; on the third restart the full-screen ad is shown
        // and the counter goes back to 0.
        if (PlayerPrefs.GetInt("SenceIndex") == ScenceIndex)
        {
            PlayerPrefs.SetInt("countAds", PlayerPrefs.GetInt("countAds") + 1);
            PlayerPrefs.Save();
            if (PlayerPrefs.GetInt("countAds") >= 3)
            {
                AdmodADS.instance.ShowFullBaner();
                PlayerPrefs.SetInt("countAds", 0);
                PlayerPrefs.Save();
            }
        }
        getScreenLoading.GetComponent<MusicManager>().ButtonSound();
		string namelv = "level" + ScenceIndex;
		SceneManager.LoadScene(namelv);
	}

	public void NextScence()
	{
		if (Time.timeScale != 1)
		{
			Time.timeScale = 1;
		}
		getScreenLoading.GetComponent<MusicManager>().ButtonSound();
		// After level 40 the next scene is "Congratulation" instead of another level.
		if (ScenceIndex < 40)
		{
			levelNeedNext = "level" + (ScenceIndex + 1);
		}
		else
		{
			levelNeedNext = "Congratulation";
		}
		// The scene is not loaded here; FadeOpendLevel loads levelNeedNext later.
		animFade.SetTrigger("fade");
	}


	public void FadeOpendLevel()
	{
		SceneManager.LoadScene(levelNeedNext);
	}

	public void SetFight()
	{
		getScreenLoading.GetComponent<MusicManager>().FightSound();
	}
	public void SetPlayerDie()
	{
		getScreenLoading.GetComponent<MusicManager>().ExPlayerSound();
	}

	public void PauseScence()
	{
		getScreenLoading.GetComponent<MusicManager>().ButtonSound();
		starlevel = "starlevel" + ScenceIndex;
		// Shows the star graphic that matches this level's saved best: children 6, 7 and 8 of the
		// panel's second child stand for 1, 2 and 3 stars.
		if (PlayerPrefs.GetInt(starlevel) > 0)
		{
			if (PlayerPrefs.GetInt(starlevel) == 1)
			{
				PausePanel.transform.GetChild(1).transform.GetChild(6).gameObject.SetActive(true);
			}
			else if (PlayerPrefs.GetInt(starlevel) == 2)
			{
				PausePanel.transform.GetChild(1).transform.GetChild(7).gameObject.SetActive(true);
			}
			else if (PlayerPrefs.GetInt(starlevel) == 3)
			{
				PausePanel.transform.GetChild(1).transform.GetChild(8).gameObject.SetActive(true);
			}
		}

		scorelevel = "scorelevel" + ScenceIndex;
		hightScorePausePanel.text = "Hight Score - " + PlayerPrefs.GetInt(scorelevel);
		GamePlayPanel.SetActive(false);
		PausePanel.SetActive(true);
		// Freezes physics and time-scaled updates while paused; ContinueScence sets it back to 1.
		Time.timeScale = 0;
	}

	public void ContinueScence()
	{
		getScreenLoading.GetComponent<MusicManager>().ButtonSound();
		Time.timeScale = 1;
		PausePanel.SetActive(false);
		GamePlayPanel.SetActive(true);
	}

	public void MenuScence()
	{
		if (Time.timeScale != 1)
		{
			Time.timeScale = 1;
		}
		// Without the loading object nothing happens here, not even the fade to the menu.
		if (getScreenLoading != null)
		{
			getScreenLoading.GetComponent<MusicManager>().ButtonSound();
			levelNeedNext = "Menu";
			animFade.SetTrigger("fade");
		}
	}

	public Text textClockSecond, textClockMinute;

	public float timerdelay = 0.02f;
	float timercount;
	/// <summary>
	/// Seconds count down from 99, and the minute field starts at 8; SetClock lowers the minute
	/// once before the clock starts, so the display begins at 07.
	/// </summary>
	int indexClockSecond = 99, indexClockMinute = 8;

	public void SetClock()
	{
		indexClockMinute--;
		textClockMinute.text = "0" + indexClockMinute + ":";
		// Starts the countdown; DieEmnemy sets the flag again on a win, which halts Update's
		// ticking.
		finishClock = false;
	}
	bool finishClock = true;
	void Update()
	{
		if (!finishClock)
		{
			timercount += Time.deltaTime;
			// Each time more than timerdelay seconds have built up, one is taken from the second
			// counter and the accumulator starts again from zero.
			if (timercount > timerdelay)
			{
				timercount = 0;
				indexClockSecond--;
				if (indexClockSecond < 10)
				{
					textClockSecond.text = "0" + indexClockSecond;
				}
				else
				{
					textClockSecond.text = "" + indexClockSecond;
				}
				if (indexClockSecond <= 0)
				{
					// When both counters reach zero the clock stops, the player-death sound plays
					// and the player explodes; otherwise the seconds wrap to 99 and one minute is
					// taken off.
					if (indexClockMinute <= 0 && indexClockSecond <= 0)
					{
						finishClock = true;
						SetPlayerDie();
						Player.Instance.ExplosionPlayer();
						return;
					}
					else
					{
						indexClockSecond = 99;
						indexClockMinute--;
					}
					// Minutes below 10 get a leading zero, so 7 shows as "07:".
					if (indexClockMinute < 10)
					{
						textClockMinute.text = "0" + indexClockMinute + ":";
					}
					else
					{
						textClockMinute.text = indexClockMinute + ": ";
					}
				}
			}
		}
	}

}
