/*
 * Drives levels through the Play helpers and engine frames, then checks bullets against walls,
 * ropes and destroy triggers, enemy limb hits, the win sequence with its end panel, saved
 * PlayerPrefs and stars, and the score display. Targets are built by Ahead, which puts a tagged
 * circle collider on the bullet's current path so the physics step reports the overlap when the
 * bullet reaches it. The lambdas handed to Play.Level set PlayerPrefs values that the asserts then
 * show the level reading and updating.
 */
using System.Linq;
using UnityEngine;
using Xunit;

// Jobs 11 to 14: the bullet, enemy hits, winning a level, score and stars.
public class CombatTests
{
	// Fires at a point away from the enemy and returns the bullet.
	static Rigidbody2D ShootIntoTheSky(ManagerCanvas level)
	{
		// The offset points up and to the player's left. The last child of sumBullet is taken, so
		// this relies on the shot adding its bullet as the newest child.
		Play.Shoot(Player.Instance.transform.position + new Vector3(-2, 6, 0));
		return level.sumBullet.GetChild(level.sumBullet.childCount - 1).GetComponent<Rigidbody2D>();
	}

	/// <summary>
	/// The object gets no Rigidbody2D; the overlap still counts because the bullet has one, and the
	/// physics step needs a body on at least one side. The circles touch once the centres are
	/// closer than 0.1 plus the bullet's radius. At 15 units per second and a 0.02 s physics step,
	/// the bullet moves 0.3 per step.
	/// </summary>
	static T Ahead<T>(Rigidbody2D bullet, float distance, string tag, float radius = 0.1f) where T : Collider2D, new()
	{
		GameObject o = new GameObject(tag) { tag = tag };
		o.transform.position = bullet.transform.position + (Vector3)(bullet.velocity.normalized * distance);
		T collider = o.AddComponent<T>();
		collider.radius = radius;
		return collider;
	}

	[Fact]
	public void WallHitsSoundAndShowAnEffectAndTheTenthRemovesTheBullet()
	{
		ManagerCanvas level = Play.Level(1);
		Rigidbody2D bullet = ShootIntoTheSky(level);
		// Nine walls along the starting path, 0.7 apart, from 1 to 6.6 units ahead.
		for (int i = 0; i < 9; i++)
		{
			Ahead<CircleCollider2D>(bullet, 1 + 0.7f * i, "colider");
		}
		// At 15 units per second, 0.6 s covers 9 units, past the farthest wall at 6.6.
		Play.Frames(0.6f);
		Assert.True(Play.Music.bulletWall.isPlaying);
		GameObject effect = ParticalBullet.Instance.BulletPartical[0];
		Assert.True(effect.activeSelf);
		Assert.Equal(15, bullet.velocity.magnitude, 2);
		// The tenth wall hit is expected to stop the bullet, disable its collider and hide its
		// first child. The bullet object and the effect are then expected to be gone one second
		// later.
		Ahead<CircleCollider2D>(bullet, 0.5f, "colider");
		Play.Frames(0.1f);
		Assert.Equal(0, bullet.velocity.magnitude);
		Assert.False(bullet.GetComponent<CircleCollider2D>().enabled);
		Assert.False(bullet.transform.GetChild(0).gameObject.activeSelf);
		Play.Frames(1);
		Assert.False(bullet.gameObject.activeSelf);
		Assert.False(effect.activeSelf);
	}

	[Fact]
	public void SpeedGoesBackToFifteenAfterLeavingASurface()
	{
		Rigidbody2D bullet = ShootIntoTheSky(Play.Level(1));
		// The surface lies 0.6 ahead, and the speed is cut to 5 before the bullet reaches it. It
		// still reaches the surface within the frames, after about 0.12 s.
		Ahead<CircleCollider2D>(bullet, 0.6f, "colider");
		bullet.velocity = bullet.velocity.normalized * 5;
		Play.Frames(0.5f);
		Assert.Equal(15, bullet.velocity.magnitude, 2);
	}

	[Fact]
	public void BulletCutsRopesAndOilRopes()
	{
		Rigidbody2D bullet = ShootIntoTheSky(Play.Level(1));
		CircleCollider2D rope = Ahead<CircleCollider2D>(bullet, 1, "rope");
		rope.isTrigger = true;
		rope.gameObject.AddComponent<HingeJoint2D>();
		Transform load = new GameObject("load").transform;
		Transform holder = new GameObject("holder").transform;
		// The rope and the load become siblings under one holder. The test expects the rope hit to
		// leave the load with no parent.
		rope.transform.SetParent(holder);
		load.SetParent(holder);
		CircleCollider2D oilRope = Ahead<CircleCollider2D>(bullet, 2, "oilrope");
		oilRope.isTrigger = true;
		oilRope.gameObject.AddComponent<HingeJoint2D>();
		oilRope.gameObject.AddComponent<DistanceJoint2D>();
		// 0.3 s at 15 units per second covers 4.5 units, past both the rope at 1 and the oil rope
		// at 2.
		Play.Frames(0.3f);
		Assert.Null(load.parent);
		Assert.False(rope.GetComponent<HingeJoint2D>().enabled);
		Assert.False(oilRope.GetComponent<HingeJoint2D>().enabled);
		Assert.False(oilRope.GetComponent<DistanceJoint2D>().enabled);
	}

	[Fact]
	public void WhenEveryRoundIsSpentAndEveryBulletGoneTheReloadArrowShows()
	{
		ManagerCanvas level = Play.Level(1);
		// Level 1 has three rounds. Each bullet meets a destroybullet trigger one unit ahead,
		// about 0.07 s away, so 0.2 s is enough for it to stop. The arrow must stay hidden while
		// any bullet remains.
		for (int i = 0; i < 3; i++)
		{
			Rigidbody2D bullet = ShootIntoTheSky(level);
			Ahead<CircleCollider2D>(bullet, 1, "destroybullet").isTrigger = true;
			Play.Frames(0.2f);
			Assert.Equal(0, bullet.velocity.magnitude);
			Assert.False(BulletUI.Instance.arrowReload.activeSelf);
		}
		Play.Frames(1.5f);
		Assert.True(level.sumBullet.GetChild(2).gameObject.activeSelf == false);
		Assert.True(BulletUI.Instance.arrowReload.activeSelf);
	}

	[Theory]
	[InlineData("head", 2000, 2)]
	[InlineData("aimleft", 1000, 1)]
	public void ALimbHitKillsScoresBleedsAndFreesTheLimb(string limbTag, int points, int flyText)
	{
		ManagerCanvas level = Play.Level(1);
		EmnemyControler enemy = Play.Enemy;
		// The head expects 2000 points and the Fly2000 pool; the left arm expects 1000 and the
		// Fly1000 pool.
		GameObject limb = limbTag == "head" ? enemy.Head : enemy.AimLeft;
		Play.Shoot(limb.transform.position);
		Play.Frames(0.65f);
		Assert.True(Play.Music.dieEmenemy.isPlaying);
		Assert.Equal(0, level.sumEmnemyScence);
		Assert.Equal(points, ManagerScore.Instance.scoreTarget);
		Assert.True((flyText == 2 ? ManagerScore.Instance.Fly2000 : ManagerScore.Instance.Fly1000)[0].activeSelf);
		// The blood effect is expected as the limb's first child.
		Assert.Equal("Blood01", limb.transform.GetChild(0).gameObject.name);
		Assert.False(limb.GetComponent<HingeJoint2D>().enabled);
		Assert.Equal(1, limb.GetComponent<Rigidbody2D>().gravityScale);
		Assert.False(limb.GetComponent<CapsuleCollider2D>().isTrigger);
		Assert.True(Player.Instance.pointShotIg.GetComponent<SpriteRenderer>().color.a < 0.05f);
	}

	[Fact]
	public void ASecondLimbIsOnlyPushed()
	{
		ManagerCanvas level = Play.Level(4);
		EmnemyControler enemy = Play.Enemy;
		Play.Shoot(enemy.Head.transform.position);
		Play.Frames(0.6f);
		Play.Shoot(enemy.LegRight.transform.position);
		Play.Frames(0.6f);
		Assert.Equal(1, level.sumEmnemyScence);
		Assert.Equal(2000, ManagerScore.Instance.scoreTarget);
		Assert.True(enemy.LegRight.GetComponent<HingeJoint2D>().enabled);
		Assert.False(ManagerScore.Instance.Fly1000[0].activeSelf);
		// Reads the private field named check through reflection. If that field is renamed,
		// GetField gives null and the next line throws.
		var hit = typeof(EmnemyBullet).GetField("check", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance);
		Assert.True((bool)hit.GetValue(enemy.LegRight.GetComponent<EmnemyBullet>()));
	}

	[Fact]
	public void WinningGivesRoundBonusesThenEndsTheLevelWithStarsOneByOne()
	{
		ManagerCanvas level = Play.Level(1);
		int ads = AdmodADS.instance.fullBanersAsked;
		Play.Shoot(Play.Enemy.Head.transform.position);
		// 0.5 s is enough for the hit and the win flag; the bonuses and the end panel follow on
		// later frames.
		Play.Frames(0.5f);
		Assert.False(Player.Instance.Laser.activeSelf);
		Assert.True(level.checkWin);
		Play.Frames(2);
		// 8000 is the 2000 head shot plus two 3000 bonuses, which fits the two rounds left of
		// level 1's three. That is why the second Fly3000 entry is active.
		Assert.Equal(8000, ManagerScore.Instance.scoreTarget);
		Assert.True(ManagerScore.Instance.Fly3000[1].activeSelf);
		Assert.False(level.EndGamePanel.activeSelf);
		Play.Frames(1.5f);
		Assert.True(level.EndGamePanel.activeSelf && !level.GamePlayPanel.activeSelf);
		Assert.Equal(ads + 1, AdmodADS.instance.fullBanersAsked);
		Assert.False(level.objPanelRateGame.activeSelf);
		Assert.Equal(2, PlayerPrefs.GetInt("openlock1"));
		Assert.Equal(3, PlayerPrefs.GetInt("starlevel1"));
		Assert.Equal(8000, PlayerPrefs.GetInt("scorelevel1"));
		// Three stars out of thirty gives 27 still needed and a bar of 3/30 = 0.1.
		Assert.Equal("27 MORE STARS NEEDED", level.StarNeedText.text);
		Assert.Equal(0.1f, level.BarYellow.fillAmount, 3);
		Assert.Equal("Hight Score - 8000", level.hightScoreEndGamePanel.text);
		GameObject[] stars = { level.Start1, level.Start2, level.Start3 };
		Assert.Equal(new[] { true, false, false }, stars.Select(s => s.activeSelf));
		Assert.True(Play.Music.star.isPlaying);
		// The stars appear one at a time, the second after 0.4 s and the third after 0.5 s more.
		Play.Frames(0.4f);
		Assert.Equal(new[] { true, true, false }, stars.Select(s => s.activeSelf));
		Play.Frames(0.5f);
		Assert.Equal(new[] { true, true, true }, stars.Select(s => s.activeSelf));
	}

	[Fact]
	public void TheRatePanelShowsOnTheFirstWinOfLevelSixOnly()
	{
		ManagerCanvas level = Play.Level(6);
		// EndGame is called directly, with no shot, so the test runs the end sequence alone.
		level.EndGame();
		Assert.True(level.objPanelRateGame.activeSelf);
		level.objPanelRateGame.SetActive(false);
		level.EndGame();
		Assert.False(level.objPanelRateGame.activeSelf);
	}

	[Fact]
	public void AStageTwoWinUnlocksWithinItsStageAndKeepsTheBest()
	{
		ManagerCanvas level = Play.Level(23, () =>
		{
			PlayerPrefs.SetInt("starlevel23", 3);
			PlayerPrefs.SetInt("scorelevel23", 99000);
			PlayerPrefs.SetInt("openlock1", 7);
			PlayerPrefs.SetInt("openlock2", 2);
		});
		level.EndGame();
		// openlock2 moves from 2 to 4 while openlock1 stays 7, so the unlock goes only to the
		// stage-two key. The stored 3 stars and 99000 outrank this shotless win and are kept.
		Assert.Equal(4, PlayerPrefs.GetInt("openlock2"));
		Assert.Equal(7, PlayerPrefs.GetInt("openlock1"));
		Assert.Equal(3, PlayerPrefs.GetInt("starlevel23"));
		Assert.Equal("Hight Score - 99000", level.hightScoreEndGamePanel.text);
		Assert.False(level.StarEndGame.activeSelf);
	}

	[Fact]
	public void ThirtyStageOneStarsHideTheStarsNeeded()
	{
		ManagerCanvas level = Play.Level(1, () =>
		{
			// Ten levels with three stars each make the thirty stars that the test name refers to.
			for (int i = 2; i <= 11; i++)
			{
				PlayerPrefs.SetInt("starlevel" + i, 3);
			}
		});
		level.EndGame();
		Assert.True(level.EndGamePanel.activeSelf);
		Assert.False(level.StarEndGame.activeSelf);
	}

	[Fact]
	public void ShownScoreClimbsInEightHundredsThenHundreds()
	{
		Play.Level(1);
		ManagerScore score = ManagerScore.Instance;
		score.SetScore(1700);
		var shown = new System.Collections.Generic.List<string>();
		// Twenty frames of 0.03 s, recording the text only when it changes. A target of 1700 shows
		// 800, then 1600, then the last 100.
		for (int i = 0; i < 20; i++)
		{
			EngineHost.Frame(0.03f);
			if (shown.LastOrDefault() != score.scoreText.text)
			{
				shown.Add(score.scoreText.text);
			}
		}
		Assert.Equal(new[] { "800", "1600", "1700" }, shown);
	}

	[Fact]
	public void FlyTextTakesTheNextObjectOfItsPool()
	{
		Play.Level(1);
		ManagerScore score = ManagerScore.Instance;
		// A second call with the same kind takes the next pool entry, index 1, at x = 4.
		score.FlyText(3, new Vector3(1, 2, 0));
		score.FlyText(3, new Vector3(4, 5, 0));
		Assert.True(score.Fly3000[1].activeSelf);
		Assert.Equal(4, score.Fly3000[1].transform.position.x);
		Assert.False(score.Fly1000[0].activeSelf || score.Fly2000[0].activeSelf);
	}

	[Theory]
	[InlineData(7200, 3)]
	[InlineData(7100, 2)]
	[InlineData(4400, 1)]
	public void StarsComeFromTheScoreThresholds(int points, int stars)
	{
		Play.Level(1);
		ManagerScore.Instance.SetScore(points);
		Assert.Equal(stars, ManagerScore.Instance.SetScoreStar());
	}
}
