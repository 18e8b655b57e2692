// Stands in for Unity's UnityEngine, which no registry serves and which is not rebuilt here: only the members
// that src/ calls, plus the little that example/ (the Unity player's part) needs to drive them.
using System.Globalization;

namespace UnityEngine
{
	public class Object
	{
		public string name;

		/// <summary>
		/// Tests only for null; Unity's operator also gives false for a destroyed object.
		/// </summary>
		public static implicit operator bool (Object obj) => obj != null;

		public override string ToString () => name;
	}

	public class Component : Object
	{
		public GameObject gameObject;

		public Transform transform => gameObject.transform;

		public T GetComponent<T> () where T : Component => gameObject.GetComponent<T> ();
	}

	public class Behaviour : Component
	{
		public bool enabled = true;
	}

	public class MonoBehaviour : Behaviour
	{
	}

	public class GameObject : Object
	{
		// The objects of the level in play, in the order they were made; the start clears it to load a level.
		public static readonly List<GameObject> all = new List<GameObject> ();

		public readonly List<Component> components = new List<Component> ();
		public Transform transform;
		public bool activeSelf = true;

		public GameObject (string name)
		{
			this.name = name;
			AddComponent<Transform> ();
			all.Add (this);
		}

		public bool activeInHierarchy => activeSelf && (transform.parent == null || transform.parent.gameObject.activeInHierarchy);

		/// <summary>
		/// Only sets the flag: unlike Unity, no OnEnable or OnDisable reaches the object's scripts.
		/// </summary>
		public void SetActive (bool value) => activeSelf = value;

		public T AddComponent<T> () where T : Component, new ()
		{
			var component = new T { gameObject = this };
			// A second Transform replaces the first one here, whereas Unity refuses to add another
			// Transform.
			if (component is Transform t) {
				components.Remove (transform);
				transform = t;
			}
			components.Add (component);
			return component;
		}

		public T GetComponent<T> () where T : Component => components.OfType<T> ().FirstOrDefault ();
	}

	// Positions and rotations are not nested: a parent only carries its children's activity.
	public class Transform : Component
	{
		public Transform parent;
		public Vector3 localPosition;
		public Quaternion localRotation = Quaternion.identity;
		public Vector3 localScale = new Vector3 (1, 1, 1);

		public Vector3 position { get => localPosition; set => localPosition = value; }

		public Quaternion rotation { get => localRotation; set => localRotation = value; }

		public Vector3 localEulerAngles {
			get => localRotation.eulerAngles;
			set => localRotation = Quaternion.Euler (value.x, value.y, value.z);
		}

		public Vector3 eulerAngles => localEulerAngles;
	}

	public class RectTransform : Transform
	{
		public Vector2 anchoredPosition;
	}

	public struct Vector2
	{
		public float x, y;

		public Vector2 (float x, float y)
		{
			this.x = x;
			this.y = y;
		}

		public static Vector2 zero => new Vector2 (0, 0);

		public static implicit operator Vector2 (Vector3 v) => new Vector2 (v.x, v.y);

		public static implicit operator Vector3 (Vector2 v) => new Vector3 (v.x, v.y, 0);
	}

	public struct Vector3
	{
		public float x, y, z;

		public Vector3 (float x, float y, float z)
		{
			this.x = x;
			this.y = y;
			this.z = z;
		}

		public static Vector3 zero => new Vector3 (0, 0, 0);

		internal float magnitude => MathF.Sqrt (x * x + y * y + z * z);

		public static Vector3 operator + (Vector3 a, Vector3 b) => new Vector3 (a.x + b.x, a.y + b.y, a.z + b.z);

		public static Vector3 operator - (Vector3 a, Vector3 b) => new Vector3 (a.x - b.x, a.y - b.y, a.z - b.z);

		public static Vector3 operator * (Vector3 a, float d) => new Vector3 (a.x * d, a.y * d, a.z * d);

		public override string ToString () => string.Format (CultureInfo.InvariantCulture, "({0:0.##}, {1:0.##}, {2:0.##})", Round (x), Round (y), Round (z));

		static float Round (float f) => MathF.Round (f, 2) + 0f;
	}

	// Unity's order of rotations: z, then x, then y. A quaternion whose members a script sets by hand is kept as set.
	public struct Quaternion
	{
		public float x, y, z, w;

		public Quaternion (float x, float y, float z, float w)
		{
			this.x = x;
			this.y = y;
			this.z = z;
			this.w = w;
		}

		public static Quaternion identity => new Quaternion (0, 0, 0, 1);

		public static Quaternion Euler (float x, float y, float z) =>
			Multiply (Multiply (Axis (0, 1, 0, y), Axis (1, 0, 0, x)), Axis (0, 0, 1, z));

		public Vector3 eulerAngles {
			get {
				var q = Normalized ();
				double ex = Math.Asin (Math.Clamp (2.0 * (q.w * q.x - q.y * q.z), -1, 1));
				double ey = Math.Atan2 (2.0 * (q.x * q.z + q.w * q.y), 1 - 2.0 * (q.x * q.x + q.y * q.y));
				double ez = Math.Atan2 (2.0 * (q.x * q.y + q.w * q.z), 1 - 2.0 * (q.x * q.x + q.z * q.z));
				return new Vector3 (Degrees (ex), Degrees (ey), Degrees (ez));
			}
		}

		public static Quaternion LookRotation (Vector3 forward) =>
			Euler (-Mathf.Rad2Deg * MathF.Asin (forward.y / forward.magnitude), Mathf.Rad2Deg * MathF.Atan2 (forward.x, forward.z), 0);

		public static Quaternion Slerp (Quaternion a, Quaternion b, float t)
		{
			t = Math.Clamp (t, 0, 1);
			a = a.Normalized ();
			b = b.Normalized ();
			double dot = a.x * b.x + a.y * b.y + a.z * b.z + a.w * b.w;
			if (dot < 0) {
				dot = -dot;
				b = new Quaternion (-b.x, -b.y, -b.z, -b.w);
			}
			double wa = 1 - t, wb = t;
			if (dot < 0.9995) {
				double angle = Math.Acos (dot);
				wa = Math.Sin ((1 - t) * angle) / Math.Sin (angle);
				wb = Math.Sin (t * angle) / Math.Sin (angle);
			}
			return new Quaternion ((float)(wa * a.x + wb * b.x), (float)(wa * a.y + wb * b.y), (float)(wa * a.z + wb * b.z), (float)(wa * a.w + wb * b.w)).Normalized ();
		}

		internal Vector3 Rotate (Vector3 v)
		{
			var q = Normalized ();
			var r = Multiply (Multiply (q, new Quaternion (v.x, v.y, v.z, 0)), q.Conjugate ());
			return new Vector3 (r.x, r.y, r.z);
		}

		internal Quaternion Conjugate () => new Quaternion (-x, -y, -z, w);

		Quaternion Normalized ()
		{
			float n = MathF.Sqrt (x * x + y * y + z * z + w * w);
			return new Quaternion (x / n, y / n, z / n, w / n);
		}

		static Quaternion Axis (float ax, float ay, float az, float degrees)
		{
			float s = MathF.Sin (degrees * Mathf.Deg2Rad / 2);
			return new Quaternion (ax * s, ay * s, az * s, MathF.Cos (degrees * Mathf.Deg2Rad / 2));
		}

		static Quaternion Multiply (Quaternion a, Quaternion b) => new Quaternion (
			a.w * b.x + a.x * b.w + a.y * b.z - a.z * b.y,
			a.w * b.y - a.x * b.z + a.y * b.w + a.z * b.x,
			a.w * b.z + a.x * b.y - a.y * b.x + a.z * b.w,
			a.w * b.w - a.x * b.x - a.y * b.y - a.z * b.z);

		// In [0, 360), rounded to a thousandth so that an angle set whole reads back whole.
		static float Degrees (double radians)
		{
			double d = Math.Round (radians * 180 / Math.PI, 3);
			return (float)(d < 0 ? d + 360 : d >= 360 ? d - 360 : d);
		}
	}

	public static class Mathf
	{
		public const float PI = MathF.PI;
		public const float Deg2Rad = PI / 180;
		public const float Rad2Deg = 180 / PI;

		public static float Abs (float f) => Math.Abs (f);

		public static float Atan2 (float y, float x) => MathF.Atan2 (y, x);

		public static float Clamp (float value, float min, float max) => value < min ? min : value > max ? max : value;

		// A critically damped spring that reaches the target in about smoothTime.
		public static float SmoothDamp (float current, float target, ref float currentVelocity, float smoothTime)
		{
			// Unlike Unity's SmoothDamp, there is no maximum speed and no guard against
			// overshooting the target.
			float omega = 2 / Math.Max (0.0001f, smoothTime);
			float change = current - target;
			float temp = (currentVelocity + omega * change) * Time.deltaTime;
			float decay = MathF.Exp (-omega * Time.deltaTime);
			currentVelocity = (currentVelocity - omega * temp) * decay;
			return target + (change + temp) * decay;
		}
	}

	public static class Time
	{
		public static float deltaTime;
	}

	public static class Random
	{
		static readonly System.Random random = new System.Random ();

		public static int Range (int min, int max) => random.Next (min, max);

		public static float Range (float min, float max) => min + (float)random.NextDouble () * (max - min);

		public static Vector3 insideUnitSphere {
			get {
				Vector3 v;
				do
					v = new Vector3 (Range (-1f, 1f), Range (-1f, 1f), Range (-1f, 1f));
				while (v.magnitude > 1);
				return v;
			}
		}
	}

	public enum KeyCode
	{
		Escape,
		N,
		Y
	}

	public static class Input
	{
		public static Vector3 mousePosition;
		static Vector3 lastMousePosition;
		static readonly bool[] held = new bool[3], pressed = new bool[3], released = new bool[3];
		static readonly HashSet<KeyCode> keysDown = new HashSet<KeyCode> ();

		public static bool GetMouseButton (int button) => held [button];

		public static bool GetMouseButtonDown (int button) => pressed [button];

		public static bool GetMouseButtonUp (int button) => released [button];

		public static bool GetKeyDown (KeyCode key) => keysDown.Contains (key);

		// The mouse's move in this frame, in pixels.
		public static float GetAxis (string axisName) =>
			axisName == "Mouse X" ? mousePosition.x - lastMousePosition.x : mousePosition.y - lastMousePosition.y;

		// The start's side: the player's input in this frame, then the frame's end.
		public static void SetMouseButton (int button, bool down)
		{
			held [button] = down;
			(down ? pressed : released) [button] = true;
		}

		public static void PressKey (KeyCode key) => keysDown.Add (key);

		public static void EndFrame ()
		{
			Array.Clear (pressed);
			Array.Clear (released);
			keysDown.Clear ();
			lastMousePosition = mousePosition;
		}
	}

	public static class Screen
	{
		/// <summary>
		/// Fixed at 800 by 600, while Unity's Screen reports the size of the real window.
		/// </summary>
		public static int width = 800;
		public static int height = 600;
	}

	public struct Ray
	{
		public Vector3 origin, direction;
	}

	public struct RaycastHit
	{
	}

	public struct LayerMask
	{
	}

	public static class Physics
	{
		// What the pointer is over, as the start tells it.
		public static GameObject pointed;

		/// <summary>
		/// Ignores the ray, the distance and the mask, and leaves hitInfo empty: it reports a hit
		/// whenever Physics.pointed is set, where Unity casts against colliders.
		/// </summary>
		public static bool Raycast (Ray ray, out RaycastHit hitInfo, float maxDistance, LayerMask layerMask)
		{
			hitInfo = new RaycastHit ();
			return pointed;
		}
	}

	public class Camera : Behaviour
	{
		public float fieldOfView = 60;

		/// <summary>
		/// Takes the Camera of the first active object and ignores the MainCamera tag and the
		/// camera's enabled flag, which Unity's Camera.main goes by.
		/// </summary>
		public static Camera main => GameObject.all.Where (g => g.activeInHierarchy).Select (g => g.GetComponent<Camera> ()).FirstOrDefault (c => c);

		float focal => Screen.height * 0.5f / MathF.Tan (fieldOfView * 0.5f * Mathf.Deg2Rad);

		public Vector3 WorldToScreenPoint (Vector3 position)
		{
			var v = transform.rotation.Conjugate ().Rotate (position - transform.position);
			return new Vector3 (Screen.width * 0.5f + v.x / v.z * focal, Screen.height * 0.5f + v.y / v.z * focal, v.z);
		}

		public Ray ScreenPointToRay (Vector3 position) => new Ray {
			origin = transform.position,
			direction = transform.rotation.Rotate (new Vector3 ((position.x - Screen.width * 0.5f) / focal, (position.y - Screen.height * 0.5f) / focal, 1))
		};
	}

	public struct Color
	{
		public float r, g, b, a;

		public Color (float r, float g, float b)
		{
			this.r = r;
			this.g = g;
			this.b = b;
			a = 1;
		}

		public override string ToString () => string.Format (CultureInfo.InvariantCulture, "RGB({0:0.##}, {1:0.##}, {2:0.##})", r, g, b);
	}

	public class Light : Behaviour
	{
		public float intensity = 1;
		public Color color = new Color (1, 1, 1);
	}

	public class AudioClip : Object
	{
	}

	public class AudioSource : Behaviour
	{
		public AudioClip clip;
		public bool isPlaying;

		/// <summary>
		/// isPlaying stays true until Stop, whereas in Unity it turns false once a clip that does
		/// not loop ends.
		/// </summary>
		public void Play () => isPlaying = true;

		public void Stop () => isPlaying = false;

		// No sound device here: a clip played at a point is let go.
		public static void PlayClipAtPoint (AudioClip clip, Vector3 position)
		{
		}
	}

	public static class Application
	{
		// The start loads this level at the end of the frame, and ends when quit is set.
		public static int levelToLoad = -1;
		public static bool quit;

		public static void LoadLevel (int index) => levelToLoad = index;

		public static void Quit () => quit = true;
	}

	public enum CursorLockMode
	{
		None,
		Locked
	}

	public enum CursorMode
	{
		Auto
	}

	public static class Cursor
	{
		public static CursorLockMode lockState;
		public static bool visible = true;
	}

	public class Material : Object
	{
	}

	public class Sprite : Object
	{
	}

	public class MeshRenderer : Behaviour
	{
		public Material[] materials = new Material[1];

		/// <summary>
		/// Returns the array entry itself, while Unity's getter gives the renderer its own copy of
		/// the material.
		/// </summary>
		public Material material { get => materials [0]; set => materials [0] = value; }
	}

	public class ParticleSystem : Component
	{
		public float emissionRate;
	}

	public class TextMesh : Component
	{
		public string text;
		public Color color = new Color (1, 1, 1);
	}

	public class HeaderAttribute : Attribute
	{
		public HeaderAttribute (string header)
		{
		}
	}
}

namespace UnityEngine.UI
{
	public class Image : Behaviour
	{
		public Sprite sprite;
		public Color color = new Color (1, 1, 1);
	}

	public class Text : Behaviour
	{
		public string text;
		public int fontSize = 14;
	}
}

namespace UnityScript.Lang
{
	public static class UnityBuiltins
	{
		public static int parseInt (float value) => (int)value;
	}
}
