// A short session through the game's own code: menu, level 1, one shot at the enemy, the end of
// the level and back to the menu. Everything printed is read from the game's texts and PlayerPrefs.
using System;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

public static class Program
{
	static void Frames(float seconds)
	{
		for (float t = 0; t < seconds; t += 1 / 60f)
		{
			EngineHost.Frame(1 / 60f);
		}
	}

	static int OpenLevels() => Scenes.menu.ListState1.Count(b => !b.transform.GetChild(0).GetChild(0).gameObject.activeSelf);

	static void PrintMenu()
	{
		Console.WriteLine($"Menu: stage 1 stars {Scenes.menu.StarMenuCountTextState1.text}, stage 2 stars {Scenes.menu.StarMenuCountTextState2.text}, open levels of stage 1: {OpenLevels()}");
	}

	public static void Main()
	{
		Scenes.Start();
		Frames(0.1f);
		PrintMenu();
		Scenes.menu.PlayMenu();
		Scenes.menu.PlayState1();
		Scenes.menu.LoadLevel(Scenes.menu.ListState1[0].transform.GetChild(0).GetChild(2).GetComponent<Text>());
		Frames(1.5f);
		ManagerCanvas level = ManagerCanvas.Instance;
		int ammo = BulletUI.Instance.Bullet.Count(b => b.activeSelf);
		Console.WriteLine($"{level.gameObject.scene.name}: ammo {ammo}, enemies {level.sumEmnemyScence}, clock {level.textClockMinute.text}{level.textClockSecond.text}, may shoot: {Player.Instance.isBegineGame}");

		Vector3 head = Scenes.enemy.transform.GetChild(0).GetComponent<EmnemyControler>().Head.transform.position;
		Vector3 screen = Camera.main.WorldToScreenPoint(head);
		EngineHost.Mouse(screen, true);
		Frames(0.1f);
		EngineHost.Mouse(screen, false);
		Frames(6);
		Console.WriteLine($"After the shot: enemies {level.sumEmnemyScence}, score {ManagerScore.Instance.scoreText.text}, stars {PlayerPrefs.GetInt("starlevel1")}, {level.hightScoreEndGamePanel.text}, \"{level.StarNeedText.text}\"");

		level.MenuScence();
		Frames(1);
		PrintMenu();
	}
}
