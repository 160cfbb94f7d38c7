// Stand-in for Unity (UnityEngine): audio, art, GUI elements, immediate GUI, camera and physics
// components. Not Unity's code; only the members the game scripts call. Art is blank: textures,
// clips, materials and fonts carry only a name (and a clip its length).
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	public class Texture : Object { }
	public class Texture2D : Texture { }
	public class Material : Object { }
	public class Font : Object { }
	public class AudioClip : Object { public float length = 0.5f; }

	public static class AudioListener { public static float volume = 1; }

	public class AudioSource : Behaviour
	{
		public float volume = 1;
		public AudioClip clip;
		public bool ignoreListenerVolume;
		float playingUntil = -1;

		public void Play() { Play(0); }
		/// <summary>delay is in samples at 44100 Hz.</summary>
		public void Play(ulong delay)
		{
			if (clip == null) return;
			playingUntil = Engine.realTime + delay / 44100f + clip.length;
			Engine.Sound(this, clip);
		}
		public void PlayOneShot(AudioClip clip) { Engine.Sound(this, clip); }
		public bool isPlaying { get { return clip != null && Engine.realTime < playingUntil; } }
	}

	public class Renderer : Component { public Material material; }

	public class GUIElement : Behaviour
	{
		public virtual Rect screenRect { get { return new Rect(); } }
		public bool HitTest(Vector3 screenPosition) { return screenRect.Contains(screenPosition); }
	}

	public class GUITexture : GUIElement
	{
		public Texture texture;
		public Color color = new Color(0.5f, 0.5f, 0.5f, 0.5f);
		public Rect pixelInset;
		public override Rect screenRect
		{
			get
			{
				Vector3 p = transform.position;
				return new Rect(p.x * Screen.width + pixelInset.x, p.y * Screen.height + pixelInset.y, pixelInset.width, pixelInset.height);
			}
		}
	}

	public class GUIText : GUIElement
	{
		public string text = "";
		public int fontSize;
		public override Rect screenRect
		{
			get
			{
				Vector3 p = transform.position;
				int size = fontSize == 0 ? 16 : fontSize;
				// Width is guessed at half the font size per character, where Unity measures the
				// rendered text.
				return new Rect(p.x * Screen.width, p.y * Screen.height, (text ?? "").Length * size / 2f, string.IsNullOrEmpty(text) ? 0 : size);
			}
		}
	}

	public enum TextAnchor { UpperLeft, UpperCenter, UpperRight, MiddleLeft, MiddleCenter, MiddleRight, LowerLeft, LowerCenter, LowerRight }

	public class GUIStyleState { public Color textColor; }

	public class GUIStyle
	{
		public GUIStyleState normal = new GUIStyleState();
		public TextAnchor alignment;
		public Font font;
		public int fontSize;
		public GUIStyle() { }
		public GUIStyle(GUIStyle other)
		{
			normal = new GUIStyleState { textColor = other.normal.textColor };
			alignment = other.alignment;
			font = other.font;
			fontSize = other.fontSize;
		}
	}

	public class GUISkin
	{
		public GUIStyle box = new GUIStyle(), button = new GUIStyle(), label = new GUIStyle();
	}

	/// <summary>Immediate GUI: rects from the top-left; what is drawn is recorded, not rendered.</summary>
	public static class GUI
	{
		public static GUISkin skin = new GUISkin();
		public static Color color = Color.white;
		public delegate void WindowFunction(int id);
		static Vector2 origin;

		static Rect Place(Rect r) { return new Rect(r.x + origin.x, r.y + origin.y, r.width, r.height); }

		public static void Box(Rect position, string text) { Engine.Draw("box", Place(position), text); }
		/// <summary>
		/// The style argument is ignored here, while Unity draws the label with it.
		/// </summary>
		public static void Label(Rect position, string text, GUIStyle style) { Engine.Draw("label", Place(position), text); }

		/// <summary>True in the frame of a press inside it.</summary>
		public static bool Button(Rect position, string text)
		{
			Rect r = Place(position);
			Engine.Draw("button", r, text);
			// Unity's GUI.Button returns true when the mouse is released over the button; here a
			// press inside it counts in the same frame, with the pointer's y flipped because GUI
			// rects count from the top.
			return Engine.pointerDown && r.Contains(new Vector2(Engine.pointer.x, Screen.height - Engine.pointer.y));
		}

		public static Rect Window(int id, Rect clientRect, WindowFunction func, string text)
		{
			Engine.Draw("window", clientRect, text);
			Vector2 old = origin;
			origin = new Vector2(clientRect.x, clientRect.y);
			try { func(id); } finally { origin = old; }
			// The rect comes back unchanged because DragWindow does nothing here; in Unity a
			// dragged window returns its moved rect.
			return clientRect;
		}

		public static void DragWindow(Rect position) { }
	}

	public class Camera : Behaviour
	{
		public float fieldOfView = 60, nearClipPlane = 0.3f;
		public int cullingMask = -1;
		float? fixedAspect;

		public static Camera main
		{
			get
			{
				// Unity's Camera.main is the first enabled camera tagged MainCamera; this stub has
				// no tags and takes the first enabled camera on an active object, in scene order.
				foreach (GameObject go in Engine.scene)
				{
					Camera c = go.GetComponent<Camera>();
					if (c != null && c.enabled && go.activeInHierarchy) return c;
				}
				return null;
			}
		}

		public float pixelWidth { get { return Screen.width; } }
		public float pixelHeight { get { return Screen.height; } }
		public float aspect { get { return fixedAspect ?? pixelWidth / pixelHeight; } set { fixedAspect = value; } }
		float TanHalf { get { return (float)Math.Tan(fieldOfView * Math.PI / 360); } }

		public Ray ScreenPointToRay(Vector3 position)
		{
			float x = (position.x / pixelWidth * 2 - 1) * TanHalf * aspect, y = (position.y / pixelHeight * 2 - 1) * TanHalf;
			Vector3 local = new Vector3(x, y, 1);
			Vector3 origin = transform.position + transform.rotation * (local * nearClipPlane);
			return new Ray(origin, transform.rotation * local);
		}

		public Vector3 WorldToScreenPoint(Vector3 position)
		{
			Vector3 local = Quaternion.Inverse(transform.rotation) * (position - transform.position);
			float x = local.x / (local.z * TanHalf * aspect), y = local.y / (local.z * TanHalf);
			return new Vector3((x + 1) / 2 * pixelWidth, (y + 1) / 2 * pixelHeight, local.z);
		}
	}

	public struct Ray
	{
		public Vector3 origin, direction;
		public Ray(Vector3 origin, Vector3 direction) { this.origin = origin; this.direction = direction.normalized; }
	}

	public struct RaycastHit
	{
		public Vector3 point;
		public Collider collider;
		public float distance;
		public Transform transform { get { return collider == null ? null : collider.transform; } }
	}

	/// <summary>A box: its object's position and localScale.</summary>
	public class Collider : Component { }

	public class Collision
	{
		public readonly GameObject gameObject;
		public Collision(GameObject other) { gameObject = other; }
		public Collider collider { get { return gameObject.GetComponent<Collider>(); } }
		public Transform transform { get { return gameObject.transform; } }
	}

	public class Rigidbody : Component
	{
		public Vector3 velocity, angularVelocity;
		public bool useGravity = true;
		internal HashSet<GameObject> contacts = new HashSet<GameObject>();
		/// <summary>Only recorded: nothing here turns.</summary>
		public void AddTorque(Vector3 torque) { angularVelocity += torque; }

		internal override Component CloneFor(GameObject owner)
		{
			Rigidbody rb = (Rigidbody)base.CloneFor(owner);
			rb.contacts = new HashSet<GameObject>();
			return rb;
		}
	}

	public static class Physics
	{
		public static Vector3 gravity = new Vector3(0, -9.81f, 0);
		public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hitInfo, float distance, int layerMask)
		{
			return Engine.Cast(origin, 0, direction, out hitInfo, distance, layerMask);
		}
		public static bool SphereCast(Vector3 origin, float radius, Vector3 direction, out RaycastHit hitInfo, float distance, int layerMask)
		{
			return Engine.Cast(origin, radius, direction, out hitInfo, distance, layerMask);
		}
	}
}
