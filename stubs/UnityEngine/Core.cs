// Stand-in for Unity (UnityEngine): objects, components and behaviours. Not Unity's code; only the
// members the game scripts and the player call, written from their use. The frame loop that drives
// them is in Engine.cs.
using System;
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
	public class Object
	{
		public string name { get; set; }

		public static Object Instantiate(Object original, Vector3 position, Quaternion rotation)
		{
			// Only a GameObject can be cloned here; Unity also accepts a component, clones its
			// object and returns the copied component.
			return Engine.Clone((GameObject)original, position, rotation);
		}
		public static void Destroy(Object obj) { Destroy(obj, 0); }
		/// <summary>
		/// A component passed here removes its whole object, unlike Unity, which removes only that
		/// component.
		/// </summary>
		public static void Destroy(Object obj, float t) { Engine.Destroy(obj as GameObject ?? ((Component)obj).gameObject, t); }
		public static void DontDestroyOnLoad(Object target) { (target as GameObject ?? ((Component)target).gameObject).keep = true; }
	}

	public sealed class GameObject : Object
	{
		internal readonly List<Component> components = new List<Component>();
		internal readonly List<GameObject> children = new List<GameObject>();
		internal bool active = true, inScene, keep, destroyed;
		internal GameObject up;
		public int layer;
		public Transform transform { get; private set; }

		/// <summary>A new object in the loaded scene.</summary>
		public GameObject(string name) : this(name, true) { }

		internal GameObject(string name, bool inScene)
		{
			this.name = name;
			transform = new Transform { gameObject = this };
			components.Add(transform);
			if (inScene) Engine.Add(this);
		}

		/// <summary>A template kept out of the scene, as a prefab: never found, never updated.</summary>
		public static GameObject Prefab(string name) { return new GameObject(name, false); }

		public bool activeSelf { get { return active; } }
		public bool activeInHierarchy { get { return active && inScene && !destroyed && (up == null || up.activeInHierarchy); } }

		public void SetActive(bool value)
		{
			if (value == active) return;
			// Turning an object or a behaviour off sends no OnDisable here, unlike Unity.
			active = value;
			if (value) Engine.Enabled(this);
			else Engine.StopRoutines(this);
		}

		public Component GetComponent(Type type) { return components.Find(type.IsInstanceOfType); }
		public T GetComponent<T>() where T : Component { return (T)GetComponent(typeof(T)); }
		public T AddComponent<T>() where T : Component, new() { return (T)AddComponent(typeof(T)); }
		public Component AddComponent(Type type)
		{
			Component c = (Component)Activator.CreateInstance(type);
			c.gameObject = this;
			components.Add(c);
			if (activeInHierarchy && c is Behaviour) Engine.Send(c, "OnEnable");
			return c;
		}

		T Shortcut<T>() where T : Component, new() { return GetComponent<T>() ?? AddComponent<T>(); }
		/// <summary>
		/// Unity's old shortcut properties give null when the component is missing; these add one
		/// instead.
		/// </summary>
		public AudioSource audio { get { return Shortcut<AudioSource>(); } }
		public GUITexture guiTexture { get { return Shortcut<GUITexture>(); } }
		public GUIText guiText { get { return Shortcut<GUIText>(); } }
		public Rigidbody rigidbody { get { return Shortcut<Rigidbody>(); } }
		public Renderer renderer { get { return Shortcut<Renderer>(); } }

		public static GameObject Find(string name) { return Engine.Find(name); }
	}

	public class Component : Object
	{
		public GameObject gameObject { get; internal set; }
		public Transform transform { get { return gameObject.transform; } }
		public AudioSource audio { get { return gameObject.audio; } }
		public GUITexture guiTexture { get { return gameObject.guiTexture; } }
		public GUIText guiText { get { return gameObject.guiText; } }
		public Rigidbody rigidbody { get { return gameObject.rigidbody; } }
		public Renderer renderer { get { return gameObject.renderer; } }
		public Component GetComponent(Type type) { return gameObject.GetComponent(type); }

		/// <summary>A copy of this component's fields for a clone of its object.</summary>
		internal virtual Component CloneFor(GameObject owner)
		{
			Component c = (Component)MemberwiseClone();
			c.gameObject = owner;
			return c;
		}
	}

	public class Transform : Component
	{
		public Vector3 position { get; set; }
		/// <summary>
		/// localPosition and lossyScale ignore the parent here; Unity measures them relative to it.
		/// </summary>
		public Vector3 localPosition { get { return position; } set { position = value; } }
		public Quaternion rotation { get; set; } = Quaternion.identity;
		public Vector3 localScale { get; set; } = Vector3.one;
		public Vector3 lossyScale { get { return localScale; } }
		/// <summary>A child is active only while its parent is; a prefab's children are cloned with it.</summary>
		public Transform parent { set { value.gameObject.children.Add(gameObject); gameObject.up = value.gameObject; } }
	}

	public class Behaviour : Component
	{
		bool isEnabled = true;
		public bool enabled
		{
			get { return isEnabled; }
			set
			{
				bool was = isEnabled;
				isEnabled = value;
				if (value && !was && gameObject.activeInHierarchy) Engine.Send(this, "OnEnable");
			}
		}
	}

	public class MonoBehaviour : Behaviour
	{
		internal bool started;

		public Coroutine StartCoroutine(IEnumerator routine) { return Engine.StartRoutine(this, routine); }
		public void Invoke(string methodName, float time) { Engine.AddInvoke(this, methodName, time, 0); }
		public void InvokeRepeating(string methodName, float time, float repeatRate) { Engine.AddInvoke(this, methodName, time, repeatRate); }
		public void CancelInvoke() { Engine.CancelInvoke(this, null); }
		public void CancelInvoke(string methodName) { Engine.CancelInvoke(this, methodName); }

		internal override Component CloneFor(GameObject owner)
		{
			MonoBehaviour b = (MonoBehaviour)base.CloneFor(owner);
			b.started = false;
			return b;
		}
	}

	public class YieldInstruction { }
	public sealed class Coroutine : YieldInstruction { }
	public sealed class WaitForEndOfFrame : YieldInstruction { }
	public sealed class WaitForSeconds : YieldInstruction
	{
		internal readonly float seconds;
		public WaitForSeconds(float seconds) { this.seconds = seconds; }
	}
}
