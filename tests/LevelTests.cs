/*
 * Plays levels through the Play helpers, presses the pointer and advances frames. It then checks
 * the level's starting values, aiming and firing, the player's patrol, the countdown clock, pause,
 * scene loads and the rate prompts. Scene changes are checked only after further frames, because
 * the SceneManager here applies a load at the start of the next frame. Printed captures console
 * output, since Application.OpenURL here prints the address instead of opening it.
 */
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

// Jobs 9, 10, 15, 16 and 17: level start, aiming and shooting, the clock, pause and scene changes,
// rate prompts.
public class LevelTests
{
	/// <summary>
	/// Turns the x axis by the world rotation and returns its heading from Atan2, in degrees from
	/// -180 to 180. The flipped scale is not read.
	/// </summary>
	static float Angle(Transform t)
	{
		Vector3 right = t.rotation * new Vector3(1, 0, 0);
		return Mathf.Atan2(right.y, right.x) * Mathf.Rad2Deg;
	}

	[Fact]
	public void LevelStartsWithAmmoEnemiesSoundsClockAndShooting()
	{
		ManagerCanvas level = Play.Level(12, () =>
		{
			// The stored index of 3 and ad count of 2 are expected to become 12 and 0 once level
			// 12 starts.
			PlayerPrefs.SetInt("SenceIndex", 3);
			PlayerPrefs.SetInt("countAds", 2);
		});
		Assert.Equal(6, level.bulletScence);
		Assert.Equal(5, level.sumEmnemyScence);
		Assert.Equal(6, BulletUI.Instance.Bullet.Count(b => b.activeSelf));
		MusicManager music = Play.Music;
		Assert.True(music.zombieIdle.isPlaying && music.shotGunReload.isPlaying && music.fight.isPlaying);
		Assert.Equal(12, PlayerPrefs.GetInt("SenceIndex"));
		Assert.Equal(0, PlayerPrefs.GetInt("countAds"));
		Assert.Equal("07:", level.textClockMinute.text);
		Assert.True(Player.Instance.isBegineGame);
	}

	[Fact]
	public void PlayerAimsAndAReleaseFiresTowardThePointer()
	{
		ManagerCanvas level = Play.Level(1);
		Player player = Player.Instance;
		// A pointer 4 right and 1 up gives atan(1/4) ≈ 14°, which falls within the asserted 12 to
		// 16.
		Vector3 pointer = player.Aim.position + new Vector3(4, 1, 0);
		Play.Press(pointer, true);
		Assert.True(player.Laser.activeSelf);
		// The first press shows the laser; the second, still held, is followed by the asserts on
		// facing and aim.
		Play.Press(pointer, true);
		Assert.Equal(1, player.transform.localScale.x);
		Assert.InRange(Angle(player.Aim), 12, 16);
		Play.Press(pointer, false);
		Assert.False(player.Laser.activeSelf);
		Transform bullet = level.sumBullet.GetChild(0);
		Vector2 velocity = bullet.GetComponent<Rigidbody2D>().velocity;
		Assert.Equal(15, velocity.magnitude, 2);
		Vector3 toPointer = (pointer - player.pointShot.position).normalized;
		// A dot product above 0.99 allows the bullet to be at most about 8° off the pointer
		// direction.
		Assert.True(Vector3.Dot(toPointer, velocity.normalized) > 0.99f);
		Assert.Equal(2, BulletUI.Instance.Bullet.Count(b => b.activeSelf));
		Assert.True(Play.Music.shotGun.isPlaying);
	}

	[Theory]
	[InlineData(3, 3, 32)]
	[InlineData(3, -3, -17)]
	[InlineData(-3, 3, -32)]
	[InlineData(-3, -3, 17)]
	public void HeadFollowsThePointerWithinItsLimits(float x, float y, float head)
	{
		Play.Level(1);
		Player player = Player.Instance;
		Play.Press(player.Aim.position + new Vector3(x, y, 0), true);
		Play.Press(player.Aim.position + new Vector3(x, y, 0), true);
		Assert.Equal(x > 0 ? 1 : -1, player.transform.localScale.x);
		// Pointers at 45° give 32 up and -17 down. Facing left, Angle ignores the mirrored scale,
		// so the expected signs swap.
		Assert.Equal(head, Angle(player.Head), 1);
	}

	[Fact]
	public void APressWithNoAmmoPlaysTheOutOfAmmoAnimation()
	{
		ManagerCanvas level = Play.Level(1);
		Vector3 sky = Player.Instance.transform.position + new Vector3(-2, 6, 0);
		for (int i = 0; i < 3; i++)
		{
			Play.Shoot(sky);
		}
		Assert.Equal(3, level.sumBullet.childCount);
		Play.Press(sky, true);
		Assert.False(Player.Instance.Laser.activeSelf);
		// The Animator here makes a trigger's name its current state, so this checks that the
		// "ammo" trigger was set.
		Assert.True(level.GetComponent<Animator>().GetCurrentAnimatorStateInfo(0).IsName("ammo"));
	}

	[Fact]
	public void PlayerPatrolsBetweenItsTargets()
	{
		Play.Level(1);
		Player player = Player.Instance;
		foreach (Transform next in new[] { player.targetPlayer1, player.targetPlayer2 })
		{
			Transform reached = player.targetSet;
			// Each leg gets up to 150 frames of 0.02 s, which is 3 s. When the target switches,
			// the player must be within 0.1 of the target it just left.
			for (int i = 0; i < 150 && player.targetSet != next; i++)
			{
				EngineHost.Frame(0.02f);
			}
			Assert.Same(next, player.targetSet);
			Assert.True(Vector3.Distance(player.transform.position, reached.position) < 0.1f);
		}
	}

	[Fact]
	public void ClockCountsDownAndAtZeroThePlayerExplodes()
	{
		ManagerCanvas level = Play.Level(1);
		Play.Frames(0.2f);
		Assert.Equal("07:", level.textClockMinute.text);
		Assert.InRange(int.Parse(level.textClockSecond.text), 88, 96);
		// Up to 800 frames of 0.03 s, which is 24 s, until the player is deactivated.
		for (int i = 0; i < 800 && Player.Instance.gameObject.activeSelf; i++)
		{
			EngineHost.Frame(0.03f);
		}
		Assert.Equal("00:", level.textClockMinute.text);
		Assert.Equal("00", level.textClockSecond.text);
		Assert.False(Player.Instance.gameObject.activeSelf);
		Assert.True(Play.Music.exPlayer.isPlaying);
	}

	[Fact]
	public void PauseShowsStoredStarsAndHoldsTimeUntilContinue()
	{
		ManagerCanvas level = Play.Level(1, () =>
		{
			PlayerPrefs.SetInt("starlevel1", 2);
			PlayerPrefs.SetInt("scorelevel1", 5000);
		});
		level.PauseScence();
		// Child 7 of the panel's child 1 must be active for 2 stored stars. Reordering that
		// hierarchy changes which object this reads.
		Assert.True(level.PausePanel.transform.GetChild(1).GetChild(7).gameObject.activeSelf);
		Assert.Equal("Hight Score - 5000", level.hightScorePausePanel.text);
		Assert.False(level.GamePlayPanel.activeSelf);
		string clock = level.textClockSecond.text;
		Play.Frames(0.5f);
		Assert.Equal(clock, level.textClockSecond.text);
		level.ContinueScence();
		Play.Frames(0.5f);
		Assert.NotEqual(clock, level.textClockSecond.text);
		Assert.True(level.GamePlayPanel.activeSelf && !level.PausePanel.activeSelf);
	}

	[Fact]
	public void RestartReloadsTheLevelWithAnAdEveryThirdTime()
	{
		Play.Level(1);
		int ads = AdmodADS.instance.fullBanersAsked;
		for (int i = 1; i <= 3; i++)
		{
			ManagerCanvas before = ManagerCanvas.Instance;
			before.PauseScence();
			// Time.timeScale must be 1 right after restart, even though the level was paused.
			before.RestartScence();
			Assert.Equal(1, Time.timeScale);
			Play.Frames(0.1f);
			Assert.NotSame(before, ManagerCanvas.Instance);
			Assert.Equal("Level1", SceneManager.GetActiveScene().name);
			// Of three restarts, only the third asks for a full-screen ad, and the counter is back
			// to 0 afterwards.
			Assert.Equal(i == 3 ? ads + 1 : ads, AdmodADS.instance.fullBanersAsked);
		}
		Assert.Equal(0, PlayerPrefs.GetInt("countAds"));
	}

	[Theory]
	[InlineData(1, "Level2")]
	[InlineData(40, "Congratulation")]
	public void NextFadesToTheFollowingScene(int n, string next)
	{
		Play.Level(n).NextScence();
		// 0.6 s lets the fade finish and the load take effect; level 40 leads to the
		// Congratulation scene.
		Play.Frames(0.6f);
		Assert.Equal(next, SceneManager.GetActiveScene().name);
	}

	[Fact]
	public void MenuFadesToTheMenu()
	{
		Play.Level(1).MenuScence();
		Play.Frames(0.6f);
		Assert.Equal("Menu", SceneManager.GetActiveScene().name);
	}

	[Fact]
	public void MenuDoesNothingWithoutTheLoadingObject()
	{
		ManagerCanvas level = Play.Level(1);
		level.getScreenLoading = null;
		Time.timeScale = 0;
		// With no loading object, the menu call still sets the time scale to 1 but loads nothing.
		level.MenuScence();
		Assert.Equal(1, Time.timeScale);
		Play.Frames(1);
		Assert.Equal("Level1", SceneManager.GetActiveScene().name);
	}

	static string Printed(System.Action act)
	{
		// Swaps Console.Out for a StringWriter around the action and then puts the old writer
		// back.
		TextWriter console = System.Console.Out;
		StringWriter output = new StringWriter();
		System.Console.SetOut(output);
		act();
		System.Console.SetOut(console);
		return output.ToString();
	}

	[Fact]
	public void LevelRatePromptOpensTheStoreOrHides()
	{
		ManagerCanvas level = Play.Level(1);
		level.objPanelRateGame.SetActive(true);
		level.LikeRate();
		Assert.True(!level.objLikeThisGame.activeSelf && level.objRate.activeSelf);
		Assert.Contains("OpenURL https://play.google.com/store/apps/details?id=", Printed(level.OkRate));
		Assert.False(level.objPanelRateGame.activeSelf);
		level.objPanelRateGame.SetActive(true);
		// LateRate must print nothing, so it opens no address, and hide the panel.
		Assert.Equal("", Printed(level.LateRate));
		Assert.False(level.objPanelRateGame.activeSelf);
	}

	[Fact]
	public void CongratulationRatePromptHidesOrGoesToTheMenu()
	{
		Play.Scene("Congratulation");
		RateGame rate = Scenes.rateGame;
		Assert.Contains("OpenURL", Printed(rate.OK));
		Assert.False(rate.gameObject.activeSelf);
		rate.gameObject.SetActive(true);
		rate.Later();
		Assert.False(rate.gameObject.activeSelf);
		Assert.Contains("OpenURL", Printed(rate.OKCon));
		Play.Frames(0.1f);
		Assert.Equal("Menu", SceneManager.GetActiveScene().name);
		// Congratulation is loaded again because OKCon has already moved to Menu.
		Play.Scene("Congratulation");
		Scenes.rateGame.LaterCon();
		Play.Frames(0.1f);
		Assert.Equal("Menu", SceneManager.GetActiveScene().name);
	}
}
