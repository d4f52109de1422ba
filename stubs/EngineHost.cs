// Stand-in for the engine's host side, which Unity's player does itself: the only calls the
// example and the tests make that a Unity script never would.
using System;

namespace UnityEngine
{
	public static class EngineHost
	{
		// A new run: every object, scene, pending call, PlayerPrefs value and the mouse are cleared.
		public static void Boot() => Engine.Reset();

		// Scenes are registered in build order; build creates the scene's objects when it loads.
		public static void RegisterScene(string name, Action build) => Engine.scenes.Add((name, build));

		// Runs one frame of the given real seconds.
		public static void Frame(float seconds) => Engine.Frame(seconds);

		// Makes an object a prefab: it leaves its scene and gets no messages; children and
		// components added to it later are part of it.
		public static GameObject MakePrefab(GameObject gameObject)
		{
			gameObject.isPrefabRoot = true;
			return gameObject;
		}

		// The mouse: its screen position in pixels and whether the left button is held.
		public static void Mouse(Vector2 screenPosition, bool held) => Input.Feed(screenPosition, held);

		// Calls function on the animator's object when the state has run for time seconds.
		public static void AddAnimationEvent(Animator animator, string state, string function, float time) =>
			animator.events.Add((state, function, time));
	}
}
