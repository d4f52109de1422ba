// Stand-in for Unity's runtime services that src/ calls: Time, Input (one mouse fed by the host, no
// touches), an orthographic Camera, Animator with host-attached animation events, AudioSource,
// renderers, in-memory PlayerPrefs and Application.OpenURL (no browser: it prints the address).
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
	public static class Time
	{
		public static float deltaTime { get; internal set; }
		public static float fixedDeltaTime => 0.02f;
		public static float timeScale = 1;
	}

	public struct Touch
	{
		public int fingerId;
	}

	public static class Input
	{
		static bool held, down, up;
		public static Vector3 mousePosition { get; private set; }
		public static int touchCount => 0;
		public static Touch GetTouch(int index) => new Touch { fingerId = index };
		public static bool GetMouseButtonDown(int button) => button == 0 && down;
		public static bool GetMouseButtonUp(int button) => button == 0 && up;
		public static bool GetMouseButton(int button) => button == 0 && held;

		internal static void Feed(Vector2 screenPosition, bool pressed)
		{
			mousePosition = screenPosition;
			down |= pressed && !held;
			up |= !pressed && held;
			held = pressed;
		}

		internal static void EndFrame() => down = up = false;
		internal static void Reset() => held = down = up = false;
	}

	// Orthographic, size 5, on a 1280 x 720 screen.
	public sealed class Camera : Behaviour
	{
		const float UnitsPerPixel = 10f / 720;
		public static Camera main => GameObject.FindGameObjectWithTag("MainCamera")?.GetComponent<Camera>();

		public Vector3 ScreenToWorldPoint(Vector3 position) => new Vector3(
			transform.position.x + (position.x - 640) * UnitsPerPixel,
			transform.position.y + (position.y - 360) * UnitsPerPixel,
			transform.position.z + position.z);

		// For the host: the screen pixel of a world point.
		public Vector3 WorldToScreenPoint(Vector3 position) => new Vector3(
			640 + (position.x - transform.position.x) / UnitsPerPixel,
			360 + (position.y - transform.position.y) / UnitsPerPixel,
			position.z - transform.position.z);
	}

	public struct AnimatorStateInfo
	{
		internal string state;
		public bool IsName(string name) => state == name;
	}

	// A trigger makes its name the current state; events the host attached to a state call their
	// function on this object that long (scaled time) after the state is entered.
	public sealed class Animator : Behaviour
	{
		internal List<(string state, string function, float time)> events = new List<(string, string, float)>();
		string state = "";
		double entered;
		int fired;

		public void SetTrigger(string name)
		{
			state = name;
			entered = Engine.time;
			fired = 0;
		}

		public AnimatorStateInfo GetCurrentAnimatorStateInfo(int layerIndex) => new AnimatorStateInfo { state = state };

		internal void FireEvents()
		{
			string current = state;
			var due = events.FindAll(e => e.state == current && Engine.time + 1e-6 >= entered + e.time).OrderBy(e => e.time).ToList();
			for (int i = fired; i < due.Count && state == current; i++)
			{
				fired++;
				gameObject.Send(due[i].function);
			}
		}
	}

	public sealed class AudioSource : Behaviour
	{
		public bool isPlaying { get; private set; }
		public void Play() => isPlaying = true;
		public void Stop() => isPlaying = false;
	}

	public sealed class SpriteRenderer : Behaviour
	{
		public Color color = new Color(1, 1, 1, 1);
	}

	public sealed class LineRenderer : Component
	{
		readonly Vector3[] positions = new Vector3[2];
		public void SetPosition(int index, Vector3 position) => positions[index] = position;
		public Vector3 GetPosition(int index) => positions[index];
	}

	public static class PlayerPrefs
	{
		internal static readonly Dictionary<string, int> values = new Dictionary<string, int>();
		public static int GetInt(string key) => values.TryGetValue(key, out int value) ? value : 0;
		public static void SetInt(string key, int value) => values[key] = value;
		public static bool HasKey(string key) => values.ContainsKey(key);
		public static void Save() { }
	}

	public static class Application
	{
		public static void OpenURL(string url) => Console.WriteLine("OpenURL " + url);
	}
}
