// Stand-in for Unity's object model (Object, GameObject, Component, Behaviour, MonoBehaviour):
// scripts get their messages by name through reflection, as the engine sends them. No editor, no
// serialization; Instantiate copies fields as they are.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
	/// <summary>
	/// Imitates Unity's Object, GameObject and component classes over an Engine class that keeps
	/// the object list, the destroy queue and message calls. Instantiate, Destroy and
	/// DestroyImmediate accept only a GameObject, while Unity also takes a component: Instantiate's
	/// null from the `as` cast throws, and the other two throw on their cast. Header and Range keep
	/// nothing of their arguments, while Unity stores them.
	/// </summary>
	public class Object
	{
		public virtual string name { get; set; }
		internal bool destroyed;
		// A component goes with its object.
		internal bool gone => destroyed || this is Component c && c.gameObject.destroyed;

		// A destroyed object compares equal to null, as in Unity.
		public static bool operator ==(Object a, Object b)
		{
			bool aNull = a is null || a.gone, bNull = b is null || b.gone;
			return aNull || bNull ? aNull && bNull : ReferenceEquals(a, b);
		}
		public static bool operator !=(Object a, Object b) => !(a == b);
		public static implicit operator bool(Object o) => o != null;
		public override bool Equals(object other) => other is Object o ? this == o : other == null && gone;
		public override int GetHashCode() => base.GetHashCode();

		public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation) where T : Object
		{
			GameObject copy = Engine.Copy((original as GameObject).transform, null).gameObject;
			copy.transform.position = position;
			copy.transform.rotation = rotation;
			Engine.Wake(copy);
			return copy as T;
		}

		public static void Destroy(Object obj) => Engine.destroyQueue.Add((GameObject)obj);

		public static void DestroyImmediate(Object obj) => Engine.DestroyNow((GameObject)obj);

		public static void DontDestroyOnLoad(Object target) => Engine.SetScene(((GameObject)target).transform.root, Engine.keptScene);
	}

	public sealed class GameObject : Object
	{
		internal readonly List<Component> components = new List<Component>();
		internal SceneManagement.Scene sceneOf;
		internal bool isPrefabRoot;
		bool active = true;
		public string tag = "Untagged";
		public int layer;

		public GameObject(string name = "GameObject")
		{
			this.name = name;
			sceneOf = Engine.activeScene;
			transform = Attach(new Transform());
			Engine.objects.Add(this);
		}

		public Transform transform { get; }
		public GameObject gameObject => this;
		public SceneManagement.Scene scene => sceneOf;
		public bool activeSelf => active;
		public bool activeInHierarchy => !destroyed && active && (transform.parent == null || transform.parent.gameObject.activeInHierarchy);
		internal bool isPrefab => transform.root.gameObject.isPrefabRoot;

		public void SetActive(bool value)
		{
			if (active == value)
			{
				return;
			}
			bool was = activeInHierarchy;
			active = value;
			if (was != activeInHierarchy && !isPrefab)
			{
				Engine.ActiveChanged(this, value);
			}
		}

		public T GetComponent<T>() => components.OfType<T>().FirstOrDefault();

		public T AddComponent<T>() where T : Component, new()
		{
			T component = Attach(new T());
			if (component is MonoBehaviour mb && activeInHierarchy && !isPrefab)
			{
				Engine.Awaken(mb);
			}
			return component;
		}

		T Attach<T>(T component) where T : Component
		{
			component.gameObject = this;
			components.Add(component);
			return component;
		}

		public static GameObject FindGameObjectWithTag(string tag) =>
			Engine.objects.FirstOrDefault(o => o.tag == tag && o.activeInHierarchy && !o.isPrefab);

		// Calls the named message on every script of this object, as the engine does.
		internal void Send(string message, params object[] args)
		{
			foreach (MonoBehaviour mb in components.OfType<MonoBehaviour>().ToList())
			{
				if (!destroyed)
				{
					Engine.Call(mb, message, args);
				}
			}
		}
	}

	public class Component : Object
	{
		public GameObject gameObject { get; internal set; }
		public override string name { get => gameObject.name; set => gameObject.name = value; }
		public Transform transform => gameObject.transform;
		public string tag => gameObject.tag;
		public T GetComponent<T>() => gameObject.GetComponent<T>();
		internal Component Clone() => (Component)MemberwiseClone();
	}

	public class Behaviour : Component
	{
		bool isEnabled = true;
		public bool enabled
		{
			get => isEnabled;
			set
			{
				if (isEnabled == value)
				{
					return;
				}
				isEnabled = value;
				if (this is MonoBehaviour mb && mb.awake && gameObject.activeInHierarchy)
				{
					Engine.Call(mb, value ? "OnEnable" : "OnDisable");
				}
			}
		}
	}

	public class MonoBehaviour : Behaviour
	{
		internal bool awake, started;

		public void Invoke(string methodName, float time) => Engine.invokes.Add((this, methodName, Engine.time + time));

		public Coroutine StartCoroutine(IEnumerator routine) => Engine.StartRoutine(this, routine);
	}

	public sealed class Coroutine
	{
		internal MonoBehaviour owner;
		internal IEnumerator routine;
		internal double due;
		internal long frame;
		internal bool done;
	}

	public sealed class WaitForSeconds
	{
		internal readonly float seconds;
		public WaitForSeconds(float seconds) => this.seconds = seconds;
	}

	[AttributeUsage(AttributeTargets.Field)]
	public sealed class HeaderAttribute : Attribute
	{
		public HeaderAttribute(string header) { }
	}

	[AttributeUsage(AttributeTargets.Field)]
	public sealed class RangeAttribute : Attribute
	{
		public RangeAttribute(float min, float max) { }
	}
}
