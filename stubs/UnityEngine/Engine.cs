// Stand-in for Unity (UnityEngine): the frame loop, scenes, coroutines, invokes and physics that
// Unity's player runs. Not Unity's code; the host program (stubs/Player) registers the scenes,
// builds their objects and calls Frame once a frame. GameObject.Find makes a blank placeholder
// for an object the loaded scene lacks, since the scenes themselves are not shipped.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	public static class Engine
	{
		public static TextWriter Out = Console.Out;
		/// <summary>The scene names, in build order; BuildScene composes a scene's objects.</summary>
		public static readonly List<string> Scenes = new List<string>();
		public static Action<string> BuildScene;
		public static DeviceType Device = DeviceType.Desktop;
		public static bool QuitRequested;
		public static List<GuiItem> LastGui = new List<GuiItem>();

		internal static readonly List<GameObject> scene = new List<GameObject>();
		internal static string pendingLoad;
		internal static int loadedLevel;
		internal static float realTime;
		/// <summary>Scaled time, kept in double so that waits end on the frame they should.</summary>
		internal static double now, physicsTime;
		const double Slack = 1e-5;
		internal static int frameCount, cells;
		internal static bool pointerDown;
		internal static Vector3 pointer;
		internal static Touch[] touches = new Touch[0];
		internal static readonly HashSet<string> keys = new HashSet<string>();
		internal static List<GuiItem> gui = new List<GuiItem>();

		class Routine { public MonoBehaviour owner; public IEnumerator body; public double until; public bool endOfFrame, done; public int frame; }
		class Repeat { public MonoBehaviour owner; public string method; public double next, rate; public bool cancelled; }
		static readonly List<Routine> routines = new List<Routine>();
		static readonly List<Repeat> invokes = new List<Repeat>();
		static readonly List<KeyValuePair<GameObject, double>> destroys = new List<KeyValuePair<GameObject, double>>();
		static readonly Dictionary<string, MethodInfo> methods = new Dictionary<string, MethodInfo>();

		public static IEnumerable<GameObject> SceneObjects { get { return scene.ToArray(); } }
		public static string LoadedScene { get { return Scenes[loadedLevel]; } }
		/// <summary>
		/// Without captureFramerate, Unity's frame length follows the real clock; here each frame
		/// is a fixed 1/60 s.
		/// </summary>
		public static float FrameTime { get { return Time.captureFramerate > 0 ? 1f / Time.captureFramerate : 1f / 60; } }

		/// <summary>Starts the engine afresh: an empty scene, time at zero, the stored PlayerPrefs.</summary>
		public static void Reset()
		{
			foreach (GameObject go in scene.ToArray()) Remove(go);
			Scenes.Clear(); routines.Clear(); invokes.Clear(); destroys.Clear(); keys.Clear();
			pendingLoad = null; QuitRequested = false; LastGui = new List<GuiItem>();
			loadedLevel = frameCount = cells = 0; realTime = 0; now = physicsTime = 0;
			Time.time = Time.deltaTime = 0; Time.timeScale = 1; Time.fixedDeltaTime = 0.02f; Time.captureFramerate = 0;
			Physics.gravity = new Vector3(0, -9.81f, 0);
			Screen.width = 1280; Screen.height = 720;
			AudioListener.volume = 1;
			GUI.skin = new GUISkin(); GUI.color = Color.white;
			PlayerPrefs.Load();
		}

		public static void Print(string line) { Out.WriteLine(line); }

		/// <summary>Loads a scene at once (the player's first scene).</summary>
		public static void Load(string name)
		{
			foreach (GameObject go in scene.ToArray()) if (!go.keep) Remove(go);
			loadedLevel = Scenes.IndexOf(name);
			cells = 0;
			Print("scene " + name);
			BuildScene(name);
		}

		/// <summary>One frame, in Unity's order.</summary>
		public static void Frame()
		{
			float frame = FrameTime;
			frameCount++;
			realTime += frame;
			Time.deltaTime = frame * Time.timeScale;
			now += Time.deltaTime;
			Time.time = (float)now;
			StartAll();
			if (Time.fixedDeltaTime > 0)
				for (int n = 0; physicsTime + Time.fixedDeltaTime <= now + Slack && n < 10000; n++)
				{
					physicsTime += Time.fixedDeltaTime;
					PhysicsStep(Time.fixedDeltaTime);
				}
			else physicsTime = now;
			// This loop sends no Awake, FixedUpdate or LateUpdate, unlike Unity.
			foreach (MonoBehaviour b in Behaviours()) if (b.started) Send(b, "Update");
			RunRoutines(false);
			RunInvokes();
			foreach (var d in destroys.ToArray()) if (now + Slack >= d.Value) { destroys.Remove(d); Remove(d.Key); }
			Camera cam = Camera.main;
			if (cam != null) foreach (MonoBehaviour b in Behaviours()) if (b.gameObject == cam.gameObject) Send(b, "OnPostRender");
			gui = new List<GuiItem>();
			GUI.color = Color.white;
			// OnGUI runs once a frame here, while Unity calls it for layout, for repaint and for
			// each input event.
			foreach (MonoBehaviour b in Behaviours()) if (b.started) Send(b, "OnGUI");
			LastGui = gui;
			RunRoutines(true);
			Screen.EndFrame();
			pointerDown = false; touches = new Touch[0]; keys.Clear();
			if (pendingLoad != null)
			{
				string name = pendingLoad;
				pendingLoad = null;
				if (Scenes.Contains(name)) Load(name);
				else Print("error no scene " + name);
			}
		}

		/// <summary>A press of the mouse (a touch on a handheld) at a screen point, for the next frame.</summary>
		public static void Press(Vector3 point)
		{
			pointerDown = true;
			pointer = point;
			if (Device == DeviceType.Handheld) touches = new[] { new Touch { phase = TouchPhase.Began, position = point } };
		}

		public static void Key(string name) { keys.Add(name); }

		static IEnumerable<MonoBehaviour> Behaviours()
		{
			foreach (GameObject go in scene.ToArray())
				foreach (Component c in go.components.ToArray())
				{
					MonoBehaviour b = c as MonoBehaviour;
					if (b != null && b.enabled && go.activeInHierarchy) yield return b;
				}
		}

		static void StartAll()
		{
			for (int n = 0; n < 100; n++)
			{
				List<MonoBehaviour> todo = Behaviours().Where(b => !b.started).ToList();
				if (todo.Count == 0) return;
				foreach (MonoBehaviour b in todo)
				{
					if (b.started) continue;
					b.started = true;
					Send(b, "Start");
				}
			}
		}

		/// <summary>Calls a script's message by name, as Unity does; an IEnumerator result runs as a coroutine.</summary>
		internal static void Send(Component c, string message, params object[] args)
		{
			Type type = c.GetType();
			string key = type.FullName + "." + message;
			MethodInfo m;
			if (!methods.TryGetValue(key, out m))
			{
				m = type.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic)
					.FirstOrDefault(x => x.Name == message && x.GetParameters().Length == args.Length);
				methods[key] = m;
			}
			if (m == null) return;
			try
			{
				IEnumerator routine = m.Invoke(c, args) as IEnumerator;
				if (routine != null) StartRoutine((MonoBehaviour)c, routine);
			}
			catch (TargetInvocationException e)
			{
				Print("error " + type.Name + "." + message + ": " + e.InnerException);
			}
		}

		internal static Coroutine StartRoutine(MonoBehaviour owner, IEnumerator body)
		{
			Routine r = new Routine { owner = owner, body = body };
			routines.Add(r);
			Step(r);
			return new Coroutine();
		}

		static void Step(Routine r)
		{
			r.frame = frameCount;
			r.endOfFrame = false;
			r.until = 0;
			bool more;
			try { more = r.body.MoveNext(); }
			catch (Exception e)
			{
				Print("error " + r.owner.GetType().Name + " coroutine: " + e);
				more = false;
			}
			if (!more) { r.done = true; routines.Remove(r); return; }
			object wait = r.body.Current;
			// A yielded Coroutine is not waited on here, so the outer routine resumes next frame;
			// Unity waits until the nested one finishes.
			if (wait is WaitForSeconds) r.until = now + ((WaitForSeconds)wait).seconds;
			else if (wait is WaitForEndOfFrame) r.endOfFrame = true;
		}

		static void RunRoutines(bool endOfFrame)
		{
			foreach (Routine r in routines.ToArray())
			{
				if (r.done || r.endOfFrame != endOfFrame) continue;
				if (!r.owner.gameObject.activeInHierarchy) { routines.Remove(r); continue; }
				if (!endOfFrame && (r.frame == frameCount || now + Slack < r.until)) continue;
				Step(r);
			}
		}

		internal static void StopRoutines(GameObject go)
		{
			routines.RemoveAll(r => r.owner.gameObject == go);
		}

		internal static void AddInvoke(MonoBehaviour owner, string method, float delay, float rate)
		{
			invokes.Add(new Repeat { owner = owner, method = method, next = now + delay, rate = rate });
		}

		internal static void CancelInvoke(MonoBehaviour owner, string method)
		{
			foreach (Repeat i in invokes.Where(i => i.owner == owner && (method == null || i.method == method)).ToList())
			{
				i.cancelled = true;
				invokes.Remove(i);
			}
		}

		static void RunInvokes()
		{
			foreach (Repeat i in invokes.ToArray())
			{
				while (!i.cancelled && i.owner.gameObject.inScene && now + Slack >= i.next)
				{
					if (i.rate > 0) i.next += i.rate;
					else { i.cancelled = true; invokes.Remove(i); }
					Send(i.owner, i.method);
				}
			}
		}

		internal static void Add(GameObject go)
		{
			go.inScene = true;
			scene.Add(go);
		}

		internal static void Enabled(GameObject go)
		{
			if (go.activeInHierarchy)
				foreach (Component c in go.components.ToArray())
					if (c is Behaviour && ((Behaviour)c).enabled) Send(c, "OnEnable");
		}

		static void Remove(GameObject go)
		{
			go.destroyed = true;
			go.inScene = false;
			scene.Remove(go);
			StopRoutines(go);
			invokes.RemoveAll(i => i.owner.gameObject == go);
		}

		internal static void Destroy(GameObject go, float t)
		{
			// A zero delay removes the object at once and sends no OnDestroy; Unity defers
			// destruction until after the current Update loop.
			if (t <= 0) Remove(go);
			else destroys.Add(new KeyValuePair<GameObject, double>(go, now + t));
		}

		/// <summary>A copy of a prefab (and of its children) in the scene, its scripts not yet started.</summary>
		internal static GameObject Clone(GameObject original, Vector3 position, Quaternion rotation)
		{
			GameObject go = CloneTree(original, original.name + "(Clone)");
			go.transform.position = position;
			go.transform.rotation = rotation;
			return go;
		}

		static GameObject CloneTree(GameObject original, string name)
		{
			GameObject go = new GameObject(name, false) { layer = original.layer, active = original.active };
			go.transform.position = original.transform.position;
			go.transform.rotation = original.transform.rotation;
			go.transform.localScale = original.transform.localScale;
			foreach (Component c in original.components)
				if (!(c is Transform)) go.components.Add(c.CloneFor(go));
			Add(go);
			foreach (GameObject child in original.children) CloneTree(child, child.name);
			Enabled(go);
			return go;
		}

		internal static GameObject Find(string name)
		{
			GameObject found = scene.FirstOrDefault(g => g.name == name && g.activeInHierarchy);
			// Unity returns null whenever no active object has the name; here null comes back only
			// when an inactive object of that name is in the scene.
			if (found != null || scene.Any(g => g.name == name)) return found;
			// The scene lacks it: a blank placeholder in the next free cell of a 12 x 8 grid,
			// filled from the bottom row up.
			GameObject go = new GameObject(name);
			int cell = cells++ % 96;
			go.transform.position = new Vector3((cell % 12 + 0.5f) / 12, (cell / 12 + 0.5f) / 8, 0);
			go.AddComponent<GUITexture>().pixelInset = new Rect(-32, -32, 64, 64);
			go.AddComponent<GUIText>().text = name;
			return go;
		}

		internal static void Sound(AudioSource source, AudioClip clip)
		{
			if (clip != null && source.volume * (source.ignoreListenerVolume ? 1 : AudioListener.volume) > 0)
				Print("sound " + clip.name);
		}

		internal static void Draw(string kind, Rect rect, string text)
		{
			gui.Add(new GuiItem { kind = kind, rect = rect, text = text, color = GUI.color });
		}

		// Physics: boxes from each object's position and scale; a body moves by its velocity and
		// gets OnCollisionEnter when its box begins to overlap a still collider's box. Unity's
		// solver keeps bodies out of what they touch: here a body still moving into a box it
		// overlaps loses that part of its velocity and is set back to touching.
		static void PhysicsStep(float dt)
		{
			List<GameObject> stills = scene.Where(g => g.activeInHierarchy && g.GetComponent<Collider>() != null && g.GetComponent<Rigidbody>() == null).ToList();
			foreach (GameObject body in scene.ToArray())
			{
				Rigidbody rb = body.GetComponent<Rigidbody>();
				if (rb == null || !body.activeInHierarchy) continue;
				if (rb.useGravity) rb.velocity += Physics.gravity * dt;
				body.transform.position += rb.velocity * dt;
				if (body.GetComponent<Collider>() == null) continue;
				foreach (GameObject still in stills)
				{
					if (!Overlap(body, still)) { rb.contacts.Remove(still); continue; }
					// Only the moving body's scripts get OnCollisionEnter; Unity also sends it to
					// the other object, and it sends OnCollisionExit, which this loop does not.
					if (rb.contacts.Add(still))
						foreach (Component c in body.components.ToArray())
							if (c is MonoBehaviour) Send(c, "OnCollisionEnter", new Collision(still));
					KeepOut(body, rb, still);
				}
			}
		}

		static float[] Axes(Vector3 v) { return new[] { v.x, v.y, v.z }; }

		static bool Overlap(GameObject a, GameObject b)
		{
			// Rotation is ignored and both boxes stay axis-aligned, unlike Unity's colliders,
			// which turn with their objects.
			float[] ca = Axes(a.transform.position), cb = Axes(b.transform.position), sa = Axes(a.transform.localScale), sb = Axes(b.transform.localScale);
			for (int i = 0; i < 3; i++)
				if (Math.Abs(ca[i] - cb[i]) > (Math.Abs(sa[i]) + Math.Abs(sb[i])) / 2 + 1e-4f) return false;
			return true;
		}

		static void KeepOut(GameObject body, Rigidbody rb, GameObject still)
		{
			float[] ca = Axes(body.transform.position), cb = Axes(still.transform.position), sa = Axes(body.transform.localScale), sb = Axes(still.transform.localScale), v = Axes(rb.velocity);
			int axis = 0;
			float least = float.MaxValue;
			for (int i = 0; i < 3; i++)
			{
				float depth = (Math.Abs(sa[i]) + Math.Abs(sb[i])) / 2 - Math.Abs(ca[i] - cb[i]);
				if (depth < least) { least = depth; axis = i; }
			}
			float side = ca[axis] >= cb[axis] ? 1 : -1;
			if (v[axis] * side >= 0) return;
			v[axis] = 0;
			ca[axis] = cb[axis] + side * (Math.Abs(sa[axis]) + Math.Abs(sb[axis])) / 2;
			rb.velocity = new Vector3(v[0], v[1], v[2]);
			body.transform.position = new Vector3(ca[0], ca[1], ca[2]);
		}

		/// <summary>The nearest collider box on the mask that the ray, widened by radius, meets within distance.</summary>
		internal static bool Cast(Vector3 origin, float radius, Vector3 direction, out RaycastHit hit, float distance, int layerMask)
		{
			hit = new RaycastHit();
			float[] o = Axes(origin), d = Axes(direction.normalized);
			float best = float.MaxValue;
			foreach (GameObject go in scene)
			{
				Collider col = go.GetComponent<Collider>();
				if (col == null || !go.activeInHierarchy || (layerMask & (1 << go.layer)) == 0) continue;
				float[] c = Axes(go.transform.position), s = Axes(go.transform.localScale);
				// near starts at 0, so a box that holds the origin is hit at distance 0; Unity's
				// raycast does not detect colliders its origin starts inside.
				float near = 0, far = distance;
				for (int i = 0; i < 3 && near <= far; i++)
				{
					// SphereCast widens each box by the radius on every axis, giving square
					// corners rather than the rounded sweep Unity uses.
					float h = Math.Abs(s[i]) / 2 + radius;
					if (Math.Abs(d[i]) < 1e-9f) { if (Math.Abs(o[i] - c[i]) > h) near = far + 1; continue; }
					float t1 = (c[i] - h - o[i]) / d[i], t2 = (c[i] + h - o[i]) / d[i];
					near = Math.Max(near, Math.Min(t1, t2));
					far = Math.Min(far, Math.Max(t1, t2));
				}
				if (near > far || near >= best) continue;
				best = near;
				float[] p = new float[3];
				for (int i = 0; i < 3; i++)
					p[i] = Math.Max(c[i] - Math.Abs(s[i]) / 2, Math.Min(c[i] + Math.Abs(s[i]) / 2, o[i] + d[i] * near));
				hit = new RaycastHit { point = new Vector3(p[0], p[1], p[2]), collider = col, distance = near };
			}
			return best < float.MaxValue;
		}
	}

	/// <summary>One immediate-GUI element drawn in a frame, kept for the player to show.</summary>
	public class GuiItem
	{
		public string kind, text;
		public Rect rect;
		public Color color;
	}
}
