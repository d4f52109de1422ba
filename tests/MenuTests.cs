/*
 * Drives the Menu scene through Play.Scene, which starts a fresh run, applies the optional
 * PlayerPrefs changes, loads the scene and advances 0.1 s before any check. Each test then reads
 * ManagerCanvasStart's panels, texts, markers and audio sources, or calls its button handlers
 * directly. Face reaches into a level button's inner children, whose child indices the tests read
 * as number texts and star, open or locked markers.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

// Jobs 1 to 4: the menu's progress, navigation, level start and sound.
public class MenuTests
{
	static ManagerCanvasStart Menu => Scenes.menu;
	/// <summary>
	/// Stage 1 picks ListState1 and any other stage ListState2; level is 1-based, so level 1 reads
	/// index 0, and the button's first child holds the markers read below.
	/// </summary>
	static Transform Face(int stage, int level) => (stage == 1 ? Menu.ListState1 : Menu.ListState2)[level - 1].transform.GetChild(0);

	[Fact]
	public void FirstRunWritesTheDefaults()
	{
		Play.Scene("Menu");
		Assert.Equal(1, PlayerPrefs.GetInt("openlock1"));
		Assert.Equal(1, PlayerPrefs.GetInt("openlock2"));
		Assert.True(PlayerPrefs.HasKey("starlevel40") && PlayerPrefs.HasKey("scorelevel40") && PlayerPrefs.HasKey("sound"));
		// With no stars saved the count reads 0 of 60, matching twenty levels at up to three stars
		// each.
		Assert.Equal("0/60", Menu.StarMenuCountTextState1.text);
	}

	[Fact]
	public void MenuShowsStarsLevelsAndUnlockedButtons()
	{
		Play.Scene("Menu", () =>
		{
			PlayerPrefs.SetInt("starlevel1", 3);
			PlayerPrefs.SetInt("starlevel2", 1);
			PlayerPrefs.SetInt("starlevel21", 2);
			PlayerPrefs.SetInt("openlock1", 3);
		});
		// Stage 1 sums levels 1 and 2 as 3 + 1 = 4; level 21 is stage 2's first level, so stage 2
		// shows its 2.
		Assert.Equal("4/60", Menu.StarMenuCountTextState1.text);
		Assert.Equal("2/60", Menu.StarMenuCountTextState2.text);
		Assert.Equal("20", Face(1, 20).GetChild(2).GetComponent<Text>().text);
		// On stage 2, child 1 holds the number inside the stage and child 2 the overall number, so
		// the twentieth button shows 20 and 40.
		Assert.Equal("20", Face(2, 20).GetChild(1).GetComponent<Text>().text);
		Assert.Equal("40", Face(2, 20).GetChild(2).GetComponent<Text>().text);
		// Child 8, 6 and 7 light up for three, one and two stars respectively, matching the values
		// set above.
		Assert.True(Face(1, 1).GetChild(8).gameObject.activeSelf);
		Assert.True(Face(1, 2).GetChild(6).gameObject.activeSelf);
		Assert.True(Face(2, 1).GetChild(7).gameObject.activeSelf);
		// openlock1 of 3 opens level 3 (child 0 hidden, child 1 shown) while level 4 keeps child
		// 0; stage 2's level 1 is open through the default openlock2 of 1.
		Assert.False(Face(1, 3).GetChild(0).gameObject.activeSelf);
		Assert.True(Face(1, 3).GetChild(1).gameObject.activeSelf);
		Assert.True(Face(1, 4).GetChild(0).gameObject.activeSelf);
		Assert.False(Face(2, 1).GetChild(0).gameObject.activeSelf);
		Assert.True(Face(2, 2).GetChild(0).gameObject.activeSelf);
		// Four stars and openlock1 of 3 meet neither threshold, so stage 2 stays locked.
		Assert.True(Menu.LockState2.activeSelf);
	}

	/// <summary>
	/// Ten three-star levels give 30 stars and open stage 2 alone; nine give 27, which needs
	/// openlock1 to reach 20.
	/// </summary>
	[Theory]
	[InlineData(10, 1, true)]
	[InlineData(9, 20, true)]
	[InlineData(9, 19, false)]
	public void StageTwoOpensAtThirtyStarsOrTwentyOpenLevels(int threeStarLevels, int openlock1, bool open)
	{
		Play.Scene("Menu", () =>
		{
			PlayerPrefs.SetInt("openlock1", openlock1);
			for (int i = 1; i <= threeStarLevels; i++)
			{
				PlayerPrefs.SetInt("starlevel" + i, 3);
			}
		});
		Assert.Equal(open, Menu.UnLockState2.activeSelf);
		Assert.Equal(!open, Menu.LockState2.activeSelf);
		// The stage-2 panel and background only appear when the stage is open.
		Menu.PlayMenu();
		Menu.PlayState2();
		Assert.Equal(open, Menu.ObjState2Panel.activeSelf);
		Assert.Equal(open, Menu.Bg2.activeSelf);
	}

	[Fact]
	public void NavigationSwitchesPanelsWithAClickSound()
	{
		Play.Scene("Menu");
		AudioSource click = Play.Music.button;
		// Stopping the source first means isPlaying afterwards proves this very call played the
		// click.
		void Clicked(System.Action button)
		{
			click.Stop();
			button();
			Assert.True(click.isPlaying);
		}
		Clicked(Menu.PlayMenu);
		Assert.False(Menu.ObjStartPanel.activeSelf);
		Assert.True(Menu.ObjMenuPanel.activeSelf);
		Clicked(Menu.PlayState1);
		Assert.True(Menu.ObjState1Panel.activeSelf && Menu.Bg1.activeSelf && !Menu.Bg2.activeSelf && !Menu.ObjMenuPanel.activeSelf);
		Clicked(Menu.BackState1);
		Assert.True(!Menu.ObjState1Panel.activeSelf && Menu.ObjMenuPanel.activeSelf);
		Clicked(Menu.BackState2);
		Assert.True(!Menu.ObjState2Panel.activeSelf && Menu.ObjMenuPanel.activeSelf);
		Clicked(Menu.BackStartGame);
		Assert.True(Menu.ObjStartPanel.activeSelf && !Menu.ObjMenuPanel.activeSelf);
		Clicked(Menu.ShareFacebook);
		Clicked(Menu.RateApp);
		Clicked(Menu.LeaderBroad);
	}

	[Fact]
	public void SetMenuStateOneOpensTheLevelListOnlyAfterALevelWasStarted()
	{
		Play.Scene("Menu");
		// The flag is static, so it is reset because it would otherwise carry over from an earlier
		// test; while false, SetMenuState1 leaves the list closed.
		ManagerCanvasStart.isGamePlaying = false;
		Menu.SetMenuState1();
		Assert.False(Menu.ObjState1Panel.activeSelf);
		Menu.LoadLevel(Face(1, 1).GetChild(2).GetComponent<Text>());
		Menu.SetMenuState1();
		Assert.True(Menu.ObjState1Panel.activeSelf);
	}

	[Fact]
	public void AnOpenLevelButtonLoadsItsLevelAfterTheFade()
	{
		Play.Scene("Menu");
		Menu.LoadLevel(Face(1, 1).GetChild(2).GetComponent<Text>());
		Assert.True(Menu.animFade.GetCurrentAnimatorStateInfo(0).IsName("fade"));
		Play.Frames(0.6f);
		Assert.Equal("Level1", SceneManager.GetActiveScene().name);
	}

	[Theory]
	[InlineData(1, 2)]
	[InlineData(2, 22)]
	public void ALockedLevelDoesNothing(int stage, int level)
	{
		Play.Scene("Menu");
		// Level 2 on stage 1 and level 22 (stage 2's second) are locked under the default
		// openlocks of 1, so neither a load nor a click sound follows.
		Menu.LoadLevel(Face(stage, level > 20 ? level - 20 : level).GetChild(2).GetComponent<Text>());
		Play.Frames(1);
		Assert.Equal("Menu", SceneManager.GetActiveScene().name);
		Assert.False(Play.Music.button.isPlaying);
	}

	[Fact]
	public void SoundOffStopsMusicAndEverySoundAlsoAfterAReload()
	{
		Play.Scene("Menu");
		Assert.True(Menu.BackgroundMusic.isPlaying);
		// OnSound is the call that silences, and it stores 1 under "sound".
		Menu.OnSound();
		Assert.False(Menu.BackgroundMusic.isPlaying);
		Assert.Equal(1, PlayerPrefs.GetInt("sound"));
		Assert.True(Menu.objOffSound.activeSelf && !Menu.objOnSound.activeSelf);
		// Loaded straight through SceneManager rather than Play.Scene, so the run and its saved
		// setting carry over and the music stays off after the reload.
		SceneManager.LoadScene("Menu");
		Play.Frames(0.1f);
		Assert.False(Menu.BackgroundMusic.isPlaying);
		Menu.PlayMenu();
		Assert.False(Play.Music.button.isPlaying);
		Menu.OffSound();
		Assert.True(Menu.BackgroundMusic.isPlaying);
		Assert.Equal(0, PlayerPrefs.GetInt("sound"));
		Menu.PlayState1();
		Assert.True(Play.Music.button.isPlaying);
	}
}
