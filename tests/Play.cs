using UnityEngine;
using UnityEngine.SceneManagement;

// Runs the example's scenes as a player would: frames, scene loads and mouse clicks.
static class Play
{
	public static void Frames(float seconds)
	{
		for (float t = 0; t < seconds - 0.001f; t += 0.02f)
		{
			EngineHost.Frame(0.02f);
		}
	}

	// A new run; set changes PlayerPrefs before the scene's Start runs.
	public static void Scene(string name, System.Action set = null)
	{
		Scenes.Start();
		set?.Invoke();
		SceneManager.LoadScene(name);
		Frames(0.1f);
	}

	public static ManagerCanvas Level(int n, System.Action set = null)
	{
		Scene("Level" + n, set);
		Frames(0.5f);
		return ManagerCanvas.Instance;
	}

	public static MusicManager Music => GameObject.FindGameObjectWithTag("loading").GetComponent<MusicManager>();

	public static EmnemyControler Enemy => Scenes.enemy.transform.GetChild(0).GetComponent<EmnemyControler>();

	public static void Press(Vector3 world, bool held)
	{
		EngineHost.Mouse(Camera.main.WorldToScreenPoint(world), held);
		EngineHost.Frame(0.02f);
	}

	public static void Shoot(Vector3 world)
	{
		Press(world, true);
		Press(world, false);
	}
}
