/*
 * Checks the FPS counter, the enemy's waypoint patrol and a set of moving or reacting props,
 * either inside a level loaded by Play.Level or on bare objects built after EngineHost.Boot.
 * Point, Prop and Body build the plainest objects each prop needs: positioned transforms, a
 * component on such a transform, or a tagged falling body with a collider. Each test steps the
 * engine in 0.02 s frames and asserts positions, velocities, active flags or animator states. Test
 * parallelization is disabled for the assembly, since every test drives the same static engine
 * host, scenes and PlayerPrefs.
 */
using System.Collections.Generic;
using System.Text.RegularExpressions;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

// Jobs 18 to 20: the FPS counter, the enemy patrol and the moving props; props that no level
// builder places are laid out here in their plainest form.
public class PropTests
{
	/// <summary>
	/// An empty object at (x, y, 0), used as a waypoint, a target or a base for a component.
	/// </summary>
	static Transform Point(float x, float y)
	{
		Transform t = new GameObject().transform;
		t.position = new Vector3(x, y, 0);
		return t;
	}

	static T Prop<T>(float x = 0, float y = 0) where T : Component, new() => Point(x, y).gameObject.AddComponent<T>();

	/// <summary>
	/// A dynamic body with a circle collider and the given tag, so it falls under gravity and can
	/// enter a prop's trigger.
	/// </summary>
	static GameObject Body(string tag, float x, float y)
	{
		Rigidbody2D body = Prop<Rigidbody2D>(x, y);
		body.gameObject.tag = tag;
		body.gameObject.AddComponent<CircleCollider2D>();
		return body.gameObject;
	}

	[Fact]
	public void FpsShowsTheRateAndReloadPlayRestartsTheSceneWithTimeRunning()
	{
		ManagerCanvas level = Play.Level(1);
		// The text must be exactly "FPS : " followed by digits.
		Assert.Matches(new Regex(@"^FPS : \d+$"), Scenes.fps.SHOW.text);
		// Pausing first shows that ReLoadPlay itself restores a time scale of 1.
		level.PauseScence();
		Scenes.fps.ReLoadPlay();
		Assert.Equal(1, Time.timeScale);
		Play.Frames(0.1f);
		// A different ManagerCanvas instance proves the level was loaded anew.
		Assert.NotSame(level, ManagerCanvas.Instance);
		Assert.Equal("Level1", SceneManager.GetActiveScene().name);
	}

	[Fact]
	public void EnemyPatrolsItsWaypointsAndStopsWhenHit()
	{
		Play.Level(1);
		EmnemyClimpMove patrol = Scenes.enemy.transform.GetChild(0).GetComponent<EmnemyClimpMove>();
		Animator animator = patrol.animEmnemy;
		Assert.True(patrol.enabled);
		var legs = new List<string>();
		Transform heading = patrol.target;
		// Up to 700 frames (14 s), stopping after six waypoint changes; each leg records the new
		// target, the x scale as facing and the animator state, where anything neither "bo" nor
		// "leo" counts as "du".
		for (int i = 0; i < 700 && legs.Count < 6; i++)
		{
			EngineHost.Frame(0.02f);
			if (patrol.target != heading)
			{
				heading = patrol.target;
				string state = new[] { "bo", "leo", "du" }[animator.GetCurrentAnimatorStateInfo(0).IsName("bo") ? 0 : animator.GetCurrentAnimatorStateInfo(0).IsName("leo") ? 1 : 2];
				legs.Add(heading.name + " " + patrol.transform.localScale.x + " " + state);
			}
		}
		Assert.Equal(new[] { "Waypoint3 1 leo", "Waypoint4 1 du", "Waypoint3 -1 du", "Waypoint2 -1 leo", "Waypoint1 -1 bo", "Waypoint2 1 bo" }, legs);
		// The shot lands 0.3 above the enemy; after 0.6 s its position is taken and must not
		// change over the next second.
		Play.Shoot(Play.Enemy.transform.position + new Vector3(0, 0.3f, 0));
		Play.Frames(0.6f);
		Vector3 stopped = patrol.transform.position;
		Play.Frames(1);
		Assert.Equal(stopped, patrol.transform.position);
	}

	[Fact]
	public void UnderAClimpgroundRootThePatrolSetsNoTrigger()
	{
		Play.Level(1);
		// Retagging the root keeps the patrol on target4 in the "bo" state even after 2.5 s.
		Scenes.enemy.tag = "climpground";
		EmnemyClimpMove patrol = Scenes.enemy.transform.GetChild(0).GetComponent<EmnemyClimpMove>();
		Play.Frames(2.5f);
		Assert.Same(patrol.target4, patrol.target);
		Assert.True(patrol.animEmnemy.GetCurrentAnimatorStateInfo(0).IsName("bo"));
	}

	[Fact]
	public void BarMoveGoesToTheFirstTargetThenTurnsBack()
	{
		EngineHost.Boot();
		BarMove bar = new GameObject("bar").AddComponent<BarMove>();
		bar.target1 = Point(2, 0);
		bar.target2 = Point(-2, 0);
		// At most 60 frames (1.2 s) for the bar to reach x = 2 and switch to target2; the next 20
		// frames carry it back to between 1 and 1.2.
		for (int i = 0; i < 60 && bar.target != bar.target2; i++)
		{
			EngineHost.Frame(0.02f);
		}
		Assert.True(bar.transform.position.x > 1.9f);
		Assert.Same(bar.target2, bar.target);
		for (int i = 0; i < 20; i++)
		{
			EngineHost.Frame(0.02f);
		}
		Assert.InRange(bar.transform.position.x, 1f, 1.2f);
	}

	[Fact]
	public void EmnemyBarFollowsItsBars()
	{
		EngineHost.Boot();
		EmnemyBar follower = Prop<EmnemyBar>(0, 0);
		follower.barIronMoveX = Point(3, 0);
		follower.barIronMoveY = Point(0, -2);
		// One frame is enough for the follower to pick the X bar as its active bar.
		EngineHost.Frame(0.02f);
		Assert.Same(follower.barIronMoveX, follower.barIronMove);
		follower.barIronMoveX.position = new Vector3(4, 9, 0);
		EngineHost.Frame(0.02f);
		// The follower takes x from the X bar (4) and y from the Y bar (-2), ignoring the X bar's
		// y of 9.
		Assert.Equal(new Vector3(4, -2, 0), follower.transform.position);
	}

	[Fact]
	public void BoxIronSmallFallsAlongItsOwnDownAxis()
	{
		EngineHost.Boot();
		BoxIronSmall box = Prop<BoxIronSmall>();
		box.speed = 2;
		// Turned 90 degrees about z, local down (0, -1) points along world +x, so speed 2 for 25
		// frames of 0.02 s gives x = 1, y = 0.
		box.transform.rotation = Quaternion.Euler(new Vector3(0, 0, 90));
		Play.Frames(0.5f);
		Assert.Equal(1, box.transform.position.x, 3);
		Assert.Equal(0, box.transform.position.y, 3);
	}

	[Fact]
	public void MoveBoxSendsAWheelBackToTheStart()
	{
		EngineHost.Boot();
		MoveBox box = Prop<MoveBox>(0, -1);
		box.positionStart = Point(5, 5);
		box.gameObject.AddComponent<CircleCollider2D>().isTrigger = true;
		GameObject wheel = Body("wheel", 0, 0);
		wheel.AddComponent<BoxIronSmall>().enabled = false;
		// Within 0.1 s the wheel must be back at (5, 5), at rest, without gravity and with its
		// BoxIronSmall re-enabled.
		Play.Frames(0.1f);
		Assert.Equal(new Vector3(5, 5, 0), wheel.transform.position);
		Assert.Equal(0, wheel.GetComponent<Rigidbody2D>().velocity.magnitude);
		Assert.Equal(0, wheel.GetComponent<Rigidbody2D>().gravityScale);
		Assert.True(wheel.GetComponent<BoxIronSmall>().enabled);
	}

	[Fact]
	public void AddForcePlayerLaunchesItsBody()
	{
		EngineHost.Boot();
		Rigidbody2D body = Prop<Rigidbody2D>();
		body.gameObject.AddComponent<AddForcePlayer>();
		// Gravity is off so the velocity after one frame comes only from the component's push.
		body.gravityScale = 0;
		EngineHost.Frame(0.02f);
		Assert.InRange(body.velocity.x, 5, 9);
		Assert.InRange(body.velocity.y, 20, 34);
	}

	[Fact]
	public void TestRotaTurnsToItsTarget()
	{
		EngineHost.Boot();
		TestRota rota = Prop<TestRota>(1, 1);
		// The target is straight above, so after one frame the local right axis points up.
		rota.Target = Point(1, 4);
		EngineHost.Frame(0.02f);
		Vector3 right = rota.transform.rotation * new Vector3(1, 0, 0);
		Assert.Equal(1, right.y, 3);
	}

	[Fact]
	public void DestroyEverythingRemovesWhatEnters()
	{
		EngineHost.Boot();
		Prop<DestroyEverything>().gameObject.AddComponent<CircleCollider2D>().isTrigger = true;
		GameObject falling = Body("Untagged", 0, 2);
		Play.Frames(0.6f);
		// Unity's overloaded equality makes a destroyed object compare equal to null.
		Assert.True(falling == null);
	}

	[Theory]
	[InlineData("bullet")]
	[InlineData("oil")]
	public void OilBurstsOnceOnABulletOrOil(string tag)
	{
		EngineHost.Boot();
		OilObj oil = Prop<OilObj>();
		oil.gameObject.AddComponent<CircleCollider2D>().isTrigger = true;
		oil.sp = oil.gameObject.AddComponent<SpriteRenderer>();
		GameObject tank = new GameObject("tank");
		GameObject burst = new GameObject("burst");
		tank.transform.SetParent(oil.transform);
		burst.transform.SetParent(oil.transform);
		burst.SetActive(false);
		// Gravity off keeps the body overlapping the oil's trigger.
		Body(tag, 0, 0).GetComponent<Rigidbody2D>().gravityScale = 0;
		Play.Frames(0.2f);
		Assert.False(oil.sp.enabled);
		Assert.True(burst.activeSelf);
		Play.Frames(1);
		Assert.False(burst.activeSelf || tank.activeSelf);
	}

	[Theory]
	[InlineData(false, 3, 20)]
	[InlineData(true, 3, 4.5f)]
	[InlineData(true, 6, 6)]
	public void LaserEndsAtTheFirstWallOrIsTwentyLong(bool wall, float pointLasers, float length)
	{
		EngineHost.Boot();
		LaserEndGame laser = Prop<LaserEndGame>();
		LineRenderer line = laser.gameObject.AddComponent<LineRenderer>();
		// The beam runs toward x = 20; the untagged collider at (2, 0.2) lies across it yet does
		// not stop it, and a "colider" wall of radius 0.5 at x = 5 ends it at 4.5 when pointLasers
		// is at 3, while pointLasers at 6 gives an end at 6.
		laser.endLazes = Point(20, 0);
		laser.pointLasers = Point(pointLasers, 0);
		Point(2, 0.2f).gameObject.AddComponent<CircleCollider2D>();
		GameObject obstacle = Point(5, 0).gameObject;
		if (wall)
		{
			obstacle.tag = "colider";
			obstacle.AddComponent<CircleCollider2D>();
		}
		Play.Frames(0.1f);
		Assert.Equal(length, line.GetPosition(1).x, 3);
		// With the wall gone, a later frame hits only the plain collider: the beam is 20 long again.
		obstacle.SetActive(false);
		Play.Frames(0.1f);
		Assert.Equal(20, line.GetPosition(1).x, 3);
	}

	[Fact]
	public void DontDestroyOnLoadKeepsOneLoadingObject()
	{
		Play.Level(1);
		MusicManager first = Play.Music;
		SceneManager.LoadScene("Level2");
		Play.Frames(0.1f);
		// The object found by the "loading" tag survives the load as the same instance and keeps
		// zombieIdle playing.
		Assert.Same(first, Play.Music);
		Assert.Equal("DontDestroyOnLoad", first.gameObject.scene.name);
		Assert.True(Play.Music.zombieIdle.isPlaying);
	}
}
