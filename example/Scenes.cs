// The engine's host part: the game's scenes, built in code in their plainest form, with the
// objects, children (in the order the scripts read them by index), components and field values
// that the scripts look up. Buttons are not simulated: a click is a call of the button's method.
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public static class Scenes
{
	// What the builders made, for the session and the tests to reach.
	public static ManagerCanvasStart menu;
	public static ManagerMenuCanvas menuSwipe;
	public static SnapScrolling snapScrolling;
	public static SetScroll setScroll;
	public static ScrollTarget slideIn;
	public static FPS fps;
	public static GameObject enemy;
	public static RateGame rateGame;

	// A new run: the scenes registered in build order and "Menu" loading on the next frame.
	public static void Start()
	{
		EngineHost.Boot();
		EngineHost.RegisterScene("Menu", Menu);
		for (int n = 1; n <= 40; n++)
		{
			EngineHost.RegisterScene("Level" + n, Level);
		}
		EngineHost.RegisterScene("Congratulation", Congratulation);
		UnityEngine.SceneManagement.SceneManager.LoadScene(0);
	}

	static GameObject Obj(string name, Transform parent = null, bool active = true, float x = 0, float y = 0)
	{
		GameObject o = new GameObject(name);
		o.transform.SetParent(parent);
		o.transform.localPosition = new Vector3(x, y, 0);
		o.SetActive(active);
		return o;
	}

	static T Add<T>(string name, Transform parent = null, bool active = true, float x = 0, float y = 0) where T : Component, new() =>
		Obj(name, parent, active, x, y).AddComponent<T>();

	static Transform Group(string name, Transform parent, int count, bool active, System.Action<GameObject> each = null)
	{
		Transform group = Obj(name, parent).transform;
		for (int i = 0; i < count; i++)
		{
			GameObject member = Obj(name + i, group, active, i);
			each?.Invoke(member);
		}
		return group;
	}

	// Every scene has the main camera and a loading object; DontDestroyOnLoad keeps the first one
	// and removes later copies, so it is added last.
	static void Common()
	{
		GameObject camera = Obj("Main Camera");
		camera.tag = "MainCamera";
		camera.transform.position = new Vector3(0, 0, -10);
		camera.AddComponent<Camera>();
		GameObject loading = Obj("loading");
		loading.tag = "loading";
		MusicManager music = loading.AddComponent<MusicManager>();
		AudioSource Sound() => loading.AddComponent<AudioSource>();
		music.button = Sound();
		music.bulletWall = Sound();
		music.dieEmenemy = Sound();
		music.endGame = Sound();
		music.shotGun = Sound();
		music.shotGunReload = Sound();
		music.bulletFly = Sound();
		music.zombieIdle = Sound();
		music.star = Sound();
		music.fight = Sound();
		music.exPlayer = Sound();
		loading.AddComponent<DontDestroyOnLoad>();
	}

	static Animator Fade(out FadeOpendLevel fade)
	{
		GameObject o = Obj("fade");
		Animator animator = o.AddComponent<Animator>();
		fade = o.AddComponent<FadeOpendLevel>();
		EngineHost.AddAnimationEvent(animator, "fade", "OpendLevel", 0.5f);
		return animator;
	}

	public static void Menu()
	{
		Common();
		GameObject canvas = Obj("Canvas");
		Transform ui = canvas.transform;
		menu = canvas.AddComponent<ManagerCanvasStart>();
		menu.animFade = Fade(out FadeOpendLevel fade);
		fade.managerCanvasStart = menu;
		menu.ObjStartPanel = Obj("StartPanel", ui);
		menu.ObjMenuPanel = Obj("MenuPanel", ui, false);
		menu.ObjState1Panel = Obj("State1Panel", ui, false);
		menu.ObjState2Panel = Obj("State2Panel", ui, false);
		menu.state1 = menu.ObjState1Panel.transform;
		menu.state2 = menu.ObjState2Panel.transform;
		menu.transListState1_1 = Buttons("List1_1", menu.state1);
		menu.transListState1_2 = Buttons("List1_2", menu.state1);
		menu.transListState2_1 = Buttons("List2_1", menu.state2);
		menu.transListState2_2 = Buttons("List2_2", menu.state2);
		menu.StarMenuCountTextState1 = Add<Text>("StarCount1", menu.ObjMenuPanel.transform);
		menu.StarMenuCountTextState2 = Add<Text>("StarCount2", menu.ObjMenuPanel.transform);
		menu.LockState2 = Obj("LockState2", menu.ObjMenuPanel.transform);
		menu.UnLockState2 = Obj("UnLockState2", menu.ObjMenuPanel.transform, false);
		menu.BackgroundMusic = canvas.AddComponent<AudioSource>();
		menu.Bg1 = Obj("Bg1", ui);
		menu.Bg2 = Obj("Bg2", ui, false);
		menu.objOnSound = Obj("OnSound", ui);
		menu.objOffSound = Obj("OffSound", ui, false);

		// The menu panel slides in each time it opens.
		slideIn = menu.ObjMenuPanel.AddComponent<ScrollTarget>();
		slideIn.scrollObj = Obj("MenuBoard", menu.ObjMenuPanel.transform, true, -10).transform;
		slideIn.targetScroll = Obj("MenuBoardTarget", menu.ObjMenuPanel.transform).transform;
		slideIn.speed = 0.2f;

		menuSwipe = Add<ManagerMenuCanvas>("MenuScroll", ui);
		menuSwipe.myScrollRect = menuSwipe.gameObject.AddComponent<ScrollRect>();
		menuSwipe.BarBlurMenu = Obj("BarBlurMenu", menuSwipe.transform).transform;
		menuSwipe.BgYellow = Add<Image>("BgYellow", menuSwipe.transform);

		GameObject content = Obj("Content", ui);
		content.tag = "scrollmenu";
		content.AddComponent<RectTransform>();
		snapScrolling = content.AddComponent<SnapScrolling>();
		snapScrolling.panCount = 3;
		snapScrolling.panOffset = 100;
		snapScrolling.snapSpeed = 10;
		snapScrolling.scrollRect = Add<ScrollRect>("SnapScroll", ui);
		snapScrolling.panPrefab = EngineHost.MakePrefab(new GameObject("Pan"));
		snapScrolling.panPrefab.AddComponent<RectTransform>().sizeDelta = new Vector2(800, 600);
		for (int i = 0; i < 3; i++)
		{
			Obj("Pan" + i, content.transform);
			snapScrolling.IgHandle.Add(Obj("Handle" + i, ui, i == 0));
		}
		snapScrolling.sumPanPrefab = content.transform;
		snapScrolling.pointBegine = Obj("PointBegin", ui).transform;
		snapScrolling.pointEnd = Obj("PointEnd", ui).transform;

		ScrollSnapRect snapRect = Add<ScrollSnapRect>("LevelPages", ui);
		snapRect.scrollRect = snapRect.gameObject.AddComponent<ScrollRect>();
		snapRect.pageCount = 2;
		snapRect.speed = 2;
		setScroll = Add<SetScroll>("PageButtons", ui);
		setScroll.scrollSnapRect = snapRect;
	}

	// Ten level buttons; child 0 of each holds 0 the lock, 1 the number text, 2 the level text,
	// 6, 7 and 8 the 1, 2 and 3 star images, the rest plain.
	static Transform Buttons(string name, Transform parent)
	{
		Transform list = Obj(name, parent).transform;
		for (int i = 0; i < 10; i++)
		{
			Transform face = Obj("Face", Obj("Button" + i, list).transform).transform;
			Obj("Lock", face);
			Add<Text>("Number", face, false);
			Add<Text>("Level", face);
			for (int c = 3; c < 9; c++)
			{
				Obj("Part" + c, face, c < 6);
			}
		}
		return list;
	}

	public static void Level()
	{
		Common();
		GameObject canvas = Obj("Canvas");
		Transform ui = canvas.transform;
		canvas.AddComponent<Animator>();
		ManagerCanvas manager = canvas.AddComponent<ManagerCanvas>();
		manager.animFade = Fade(out FadeOpendLevel fade);
		fade.managerCanvas = manager;
		EngineHost.AddAnimationEvent(manager.animFade, "fadeO", "SetFightGame", 0.2f);
		EngineHost.AddAnimationEvent(manager.animFade, "fadeO", "SetClock", 0.5f);
		EngineHost.AddAnimationEvent(manager.animFade, "fadeO", "SetBegineGame", 0.5f);
		manager.GamePlayPanel = Obj("GamePlayPanel", ui);
		manager.tapToShot = Obj("TapToShot", manager.GamePlayPanel.transform);
		manager.textClockMinute = Add<Text>("ClockMinute", manager.GamePlayPanel.transform);
		manager.textClockSecond = Add<Text>("ClockSecond", manager.GamePlayPanel.transform);
		manager.PausePanel = Obj("PausePanel", ui, false);
		Obj("PauseTitle", manager.PausePanel.transform);
		Transform pauseBoard = Obj("PauseBoard", manager.PausePanel.transform).transform;
		for (int c = 0; c < 9; c++)
		{
			Obj("Part" + c, pauseBoard, c < 6);
		}
		manager.hightScorePausePanel = Add<Text>("HighScore", manager.PausePanel.transform);
		manager.EndGamePanel = Obj("EndGamePanel", ui, false);
		Transform endGame = manager.EndGamePanel.transform;
		manager.Start1 = Obj("Star1", endGame, false);
		manager.Start2 = Obj("Star2", endGame, false);
		manager.Start3 = Obj("Star3", endGame, false);
		manager.hightScoreEndGamePanel = Add<Text>("HighScore", endGame);
		manager.StarEndGame = Obj("StarEndGame", endGame, false);
		manager.StarNeedText = Add<Text>("StarNeed", manager.StarEndGame.transform);
		manager.BarYellow = Add<Image>("BarYellow", manager.StarEndGame.transform);
		manager.objPanelRateGame = Obj("RatePanel", ui, false);
		manager.objLikeThisGame = Obj("LikeThisGame", manager.objPanelRateGame.transform);
		manager.objRate = Obj("Rate", manager.objPanelRateGame.transform, false);
		manager.sumBullet = Obj("SumBullet").transform;

		BulletUI bulletUI = Add<BulletUI>("BulletUI", ui);
		bulletUI.trasBullet = Group("Rounds", bulletUI.transform, 7, false, round => round.AddComponent<Animator>());
		bulletUI.trasBulletMove = Group("Slots", bulletUI.transform, 7, true);
		bulletUI.trasGuned = Obj("Guned", bulletUI.transform).transform;
		bulletUI.target = Obj("RoundsTarget", bulletUI.transform).transform;
		bulletUI.arrowReload = Obj("ArrowReload", ui, false);
		bulletUI.speed = 5;

		ManagerScore score = Add<ManagerScore>("Score", ui);
		score.trasFly1000 = Group("Fly1000_", score.transform, 3, false);
		score.trasFly2000 = Group("Fly2000_", score.transform, 3, false);
		score.trasFly3000 = Group("Fly3000_", score.transform, 3, false);
		score.scoreText = Add<Text>("ScoreText", manager.GamePlayPanel.transform);
		score.timerdelay = 0.02f;

		Add<Blood>("Blood").objBlood01 = EngineHost.MakePrefab(new GameObject("Blood01"));
		ParticalBullet partical = Add<ParticalBullet>("Particals");
		partical.TransBulletPartical = Group("Partical", partical.transform, 4, false, effect => effect.AddComponent<SetDis>());
		fps = Add<FPS>("FPS", ui);
		fps.SHOW = Add<Text>("FpsText", fps.transform);

		Player();
		Enemy();
		Add<ManagerEmenmy>("ManagerEmenmy").EmnemyIdle.Add(enemy);
		foreach (Vector2 at in new[] { new Vector2(8, -1), new Vector2(0, -4.5f) })
		{
			GameObject wall = Obj("Wall", null, true, at.x, at.y);
			wall.tag = "colider";
			wall.AddComponent<CircleCollider2D>().radius = 1;
		}
	}

	static void Player()
	{
		Player player = Add<Player>("Player", null, true, -5, -2);
		Transform body = player.transform;
		player.Body = Obj("Body", body).transform;
		player.Head = Obj("Head", body, true, 0, 1).transform;
		player.Aim = Obj("Aim", body, true, 0, 0.5f).transform;
		player.pointShot = Obj("Muzzle", player.Aim, true, 0.8f).transform;
		player.animHead = player.Head.gameObject.AddComponent<Animator>();
		player.animAim = player.Aim.gameObject.AddComponent<Animator>();
		player.animLeg = Add<Animator>("Leg", body);
		player.pointShotIg = Add<SpriteRenderer>("PointShot").transform;
		player.Laser = Obj("Laser", player.Aim, false);
		player.TrasSumSmock = Group("Smoke", player.Aim, 3, false);
		player.targetPlayer1 = Obj("PlayerTarget1", null, true, -5.5f, -2).transform;
		player.targetPlayer2 = Obj("PlayerTarget2", null, true, -4.5f, -2).transform;
		player.speedMoverTargetPlayer = 0.5f;

		GameObject bullet = EngineHost.MakePrefab(new GameObject("Bullet"));
		bullet.tag = "bullet";
		bullet.AddComponent<Rigidbody2D>().gravityScale = 0;
		bullet.AddComponent<CircleCollider2D>().radius = 0.2f;
		bullet.AddComponent<Bullet>();
		Obj("Look", bullet.transform);
		Obj("Tail", bullet.transform);
		Obj("Tip", bullet.transform).transform.localPosition = Vector3.forward;
		player.bulletObj = bullet;
		player.PlayerDie = EngineHost.MakePrefab(new GameObject("PlayerDie"));
	}

	// The enemy root; child 0 holds the controller, the patrol and the body trigger, with
	// child 0/child 0/child 0 and the ragdoll limbs under it.
	static void Enemy()
	{
		enemy = Obj("Enemy", null, true, 3, -2);
		GameObject controllerObj = Obj("Controller", enemy.transform);
		Animator animator = controllerObj.AddComponent<Animator>();
		EmnemyControler controller = controllerObj.AddComponent<EmnemyControler>();
		controller.animEmnemy = animator;
		CircleCollider2D trigger = controllerObj.AddComponent<CircleCollider2D>();
		trigger.isTrigger = true;
		trigger.radius = 1.2f;
		EmnemyClimpMove patrol = controllerObj.AddComponent<EmnemyClimpMove>();
		patrol.enabled = false;
		patrol.animEmnemy = animator;
		patrol.speed = 0.3f;
		patrol.target1 = Obj("Waypoint1", null, true, 3, -2).transform;
		patrol.target2 = Obj("Waypoint2", null, true, 3.5f, -2).transform;
		patrol.target3 = Obj("Waypoint3", null, true, 3.5f, -1.5f).transform;
		patrol.target4 = Obj("Waypoint4", null, true, 4, -1.5f).transform;
		patrol.dir12 = patrol.dir23 = patrol.dir34 = 1;
		patrol.dir21 = patrol.dir32 = patrol.dir43 = -1;
		Obj("Deep", Obj("Skin", controllerObj.transform).transform);

		GameObject Limb(string tag, float x, float y)
		{
			GameObject limb = Obj(tag, controllerObj.transform, true, x, y);
			limb.tag = tag;
			limb.AddComponent<Rigidbody2D>();
			limb.AddComponent<CapsuleCollider2D>().radius = 0.25f;
			limb.AddComponent<HingeJoint2D>();
			limb.AddComponent<EmnemyBullet>();
			return limb;
		}
		controller.Head = Limb("head", 0, 1);
		controller.AimLeft = Limb("aimleft", -0.5f, 0.3f);
		controller.AimRight = Limb("aimright", 0.5f, 0.3f);
		controller.LegLeft = Limb("legleft", -0.25f, -0.8f);
		controller.LegRight = Limb("legright", 0.25f, -0.8f);
		controller.Stomach = Limb("stomach", 0, 0);
	}

	public static void Congratulation()
	{
		Common();
		rateGame = Add<RateGame>("RatePanel");
	}
}
