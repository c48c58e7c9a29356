// Stand-in for the Unity engine (UnityEngine): a plain version of the members that the game's scripts
// call, driven by Host (Host.cs) in place of the engine's player loop. Not Unity's code.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text.Json;

namespace UnityEngine
{
	public class Object
	{
		public string name;

		public static Object Instantiate (Object original)
		{
			// Only GameObjects can be copied here: any other Object fails the cast. Unity also
			// accepts a Component, copies that Component's whole GameObject and returns the copied
			// Component.
			return ((GameObject)original).Copy (null);
		}

		public static T Instantiate<T> (T original, Vector3 position, Quaternion rotation) where T : Object
		{
			// A non-GameObject original becomes null through the as-cast and then throws a
			// NullReferenceException. Unity instead copies a Component's GameObject.
			GameObject copy = (original as GameObject).Copy (null);
			copy.transform.position = position;
			copy.transform.rotation = rotation;
			return copy as T;
		}

		/// <summary>
		/// A Component passed here fails the cast, while Unity accepts it and keeps that
		/// Component's GameObject across scene loads.
		/// </summary>
		public static void DontDestroyOnLoad (Object target)
		{
			((GameObject)target).kept = true;
		}
	}

	public class GameObject : Object
	{
		internal readonly List<Component> components = new List<Component> ();
		internal bool kept, asset;
		public string tag = "Untagged";
		public bool activeSelf { get; private set; } = true;
		public Transform transform { get; private set; }

		public GameObject (string name)
		{
			this.name = name;
			components.Add (transform = new Transform { gameObject = this });
			Host.objects.Add (this);
		}

		internal bool activeInHierarchy => activeSelf && (transform.parent == null || transform.parent.gameObject.activeInHierarchy);

		public static GameObject FindGameObjectWithTag (string tag)
		{
			// A tag that is not defined gives null in this stub, unlike Unity, which throws a
			// UnityException.
			return Host.objects.FirstOrDefault (o => o.tag == tag && o.activeInHierarchy);
		}

		public void SetActive (bool value)
		{
			bool was = activeInHierarchy;
			activeSelf = value;
			if (!was && activeInHierarchy) {
				Host.Enable (this);
			}
		}

		public T GetComponent<T> ()
		{
			return components.OfType<T> ().FirstOrDefault ();
		}

		public T AddComponent<T> () where T : Component, new()
		{
			return (T)Add (new T ());
		}

		// UI components turn the object's Transform into a RectTransform, as in the editor.
		internal Component Add (Component c)
		{
			c.gameObject = this;
			if ((c is RectTransform || c.GetType ().Namespace == "UnityEngine.UI") && !(transform is RectTransform)) {
				RectTransform rect = c as RectTransform ?? new RectTransform { gameObject = this };
				components [0] = transform = rect;
				if (c == rect) {
					return c;
				}
			}
			components.Add (c);
			if (!asset && !Host.building && activeInHierarchy) {
				Host.Wake (c);
			}
			return c;
		}

		internal GameObject Copy (Transform parent)
		{
			GameObject copy = new GameObject (parent == null ? name + "(Clone)" : name) { tag = tag, activeSelf = activeSelf };
			if (transform is RectTransform) {
				copy.AddComponent<RectTransform> ();
			}
			copy.transform.position = transform.position;
			copy.transform.rotation = transform.rotation;
			copy.transform.localScale = transform.localScale;
			copy.transform.SetParent (parent);
			foreach (Component c in components.Skip (1)) {
				copy.Add (c.Clone ());
			}
			foreach (Transform child in transform.children.ToArray ()) {
				child.gameObject.Copy (copy.transform);
			}
			return copy;
		}
	}

	public class Component : Object
	{
		internal bool woken, started;
		public GameObject gameObject { get; internal set; }
		public Transform transform => gameObject.transform;

		public T GetComponent<T> ()
		{
			return gameObject.GetComponent<T> ();
		}

		// Calls a message such as Awake, Start or Update, or an Invoke target, public or private.
		internal void Send (string method)
		{
			GetType ().GetMethod (method, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, Type.EmptyTypes)
				?.Invoke (this, BindingFlags.DoNotWrapExceptions, null, null, null);
		}

		internal virtual Component Clone ()
		{
			Component c = (Component)MemberwiseClone ();
			c.woken = c.started = false;
			return c;
		}

		internal virtual string Describe () => null;
	}

	public class Behaviour : Component
	{
		public bool enabled { get; set; } = true;
	}

	public class MonoBehaviour : Behaviour
	{
		public void Invoke (string methodName, float time)
		{
			Host.Schedule (this, methodName, time, -1);
		}

		public void InvokeRepeating (string methodName, float time, float repeatRate)
		{
			Host.Schedule (this, methodName, time, repeatRate);
		}

		public void CancelInvoke (string methodName)
		{
			Host.invokes.RemoveAll (i => i.target == this && i.method == methodName);
		}
	}

	public class Transform : Component
	{
		internal readonly List<Transform> children = new List<Transform> ();
		public Vector3 position;
		public Quaternion rotation = new Quaternion (0, 0, 0, 1);
		public Vector3 localScale = Vector3.one;
		public Transform parent { get; private set; }

		public Vector3 eulerAngles => rotation.eulerAngles;

		public void SetParent (Transform p)
		{
			parent?.children.Remove (this);
			parent = p;
			p?.children.Add (this);
		}

		public Transform FindChild (string n) => children.FirstOrDefault (c => c.gameObject.name == n);

		/// <summary>
		/// A root object always reports 0 here, whereas Unity gives its position among the scene's
		/// root objects.
		/// </summary>
		public int GetSiblingIndex () => parent == null ? 0 : parent.children.IndexOf (this);

		public void Translate (Vector3 translation)
		{
			position += rotation * translation;
		}

		/// <summary>
		/// Only subtracts the position, so rotation and scale are ignored. Unity converts the point
		/// into the transform's full local space.
		/// </summary>
		public Vector3 InverseTransformPoint (Vector3 point) => point - position;
	}

	public class RectTransform : Transform
	{
		public Vector2 anchoredPosition {
			get { return position; }
			set { position = new Vector3 (value.x, value.y, position.z); }
		}
	}

	public record struct Vector2 (float x, float y)
	{
		public void Normalize ()
		{
			float m = MathF.Sqrt (x * x + y * y);
			(x, y) = m > 1e-5f ? (x / m, y / m) : (0, 0);
		}

		public static Vector2 operator - (Vector2 a, Vector2 b) => new Vector2 (a.x - b.x, a.y - b.y);
		public static implicit operator Vector2 (Vector3 v) => new Vector2 (v.x, v.y);
		public static implicit operator Vector3 (Vector2 v) => new Vector3 (v.x, v.y, 0);
		public override string ToString () => $"({x:0.##}, {y:0.##})";
	}

	public record struct Vector3 (float x, float y, float z)
	{
		public Vector3 (float x, float y) : this (x, y, 0)
		{
		}

		public static Vector3 zero => new Vector3 (0, 0, 0);
		public static Vector3 one => new Vector3 (1, 1, 1);
		public static Vector3 forward => new Vector3 (0, 0, 1);
		public static Vector3 operator + (Vector3 a, Vector3 b) => new Vector3 (a.x + b.x, a.y + b.y, a.z + b.z);
		public static Vector3 operator - (Vector3 a, Vector3 b) => new Vector3 (a.x - b.x, a.y - b.y, a.z - b.z);
		public static Vector3 operator * (Vector3 a, float d) => new Vector3 (a.x * d, a.y * d, a.z * d);
		public override string ToString () => $"({x:0.##}, {y:0.##}, {z:0.##})";
	}

	public struct Quaternion
	{
		public float x, y, z, w;

		public Quaternion (float x, float y, float z, float w)
		{
			(this.x, this.y, this.z, this.w) = (x, y, z, w);
		}

		// Unity's order: z, then x, then y, in degrees.
		public static Quaternion Euler (Vector3 e) => Axis (e.y, 0, 1, 0) * Axis (e.x, 1, 0, 0) * Axis (e.z, 0, 0, 1);

		static Quaternion Axis (float degrees, float ax, float ay, float az)
		{
			float h = degrees * MathF.PI / 360, s = MathF.Sin (h);
			return new Quaternion (ax * s, ay * s, az * s, MathF.Cos (h));
		}

		public static Quaternion operator * (Quaternion a, Quaternion b) => new Quaternion (
			a.w * b.x + a.x * b.w + a.y * b.z - a.z * b.y,
			a.w * b.y - a.x * b.z + a.y * b.w + a.z * b.x,
			a.w * b.z + a.x * b.y - a.y * b.x + a.z * b.w,
			a.w * b.w - a.x * b.x - a.y * b.y - a.z * b.z);

		public static Vector3 operator * (Quaternion q, Vector3 v)
		{
			Vector3 u = new Vector3 (q.x, q.y, q.z), t = Cross (u, v) * 2;
			return v + t * q.w + Cross (u, t);
		}

		static Vector3 Cross (Vector3 a, Vector3 b) => new Vector3 (a.y * b.z - a.z * b.y, a.z * b.x - a.x * b.z, a.x * b.y - a.y * b.x);

		public static Quaternion Lerp (Quaternion a, Quaternion b, float t)
		{
			t = Math.Clamp (t, 0, 1);
			float s = a.x * b.x + a.y * b.y + a.z * b.z + a.w * b.w < 0 ? -t : t;
			Quaternion r = new Quaternion (a.x * (1 - t) + b.x * s, a.y * (1 - t) + b.y * s, a.z * (1 - t) + b.z * s, a.w * (1 - t) + b.w * s);
			float m = MathF.Sqrt (r.x * r.x + r.y * r.y + r.z * r.z + r.w * r.w);
			return new Quaternion (r.x / m, r.y / m, r.z / m, r.w / m);
		}

		public Vector3 eulerAngles => new Vector3 (
			Degrees (MathF.Asin (Math.Clamp (2 * (w * x - y * z), -1, 1))),
			Degrees (MathF.Atan2 (2 * (x * z + w * y), 1 - 2 * (x * x + y * y))),
			Degrees (MathF.Atan2 (2 * (x * y + w * z), 1 - 2 * (x * x + z * z))));

		static float Degrees (float radians)
		{
			// Rounding to three decimals happens only in this stub; Unity returns the angles
			// unrounded.
			float d = MathF.Round (radians * 180 / MathF.PI, 3);
			return (d % 360 + 360) % 360;
		}
	}

	public static class Mathf
	{
		public static float Abs (float f) => Math.Abs (f);

		public static float DeltaAngle (float current, float target)
		{
			float d = ((target - current) % 360 + 360) % 360;
			return d > 180 ? d - 360 : d;
		}
	}

	public static class Random
	{
		static readonly System.Random random = new System.Random ();

		public static int Range (int min, int max) => random.Next (min, max);
	}

	public record struct Color (float r, float g, float b, float a)
	{
		public static Color red => new Color (1, 0, 0, 1);
		public static Color green => new Color (0, 1, 0, 1);
		public static Color white => new Color (1, 1, 1, 1);
		public override string ToString () => $"RGBA({r}, {g}, {b}, {a})";
	}

	public static class Time
	{
		public static float deltaTime { get; internal set; }
	}

	public enum TouchPhase { Began, Ended }

	public enum KeyCode { Escape }

	public struct Touch
	{
		public Vector2 position;
		public TouchPhase phase;
	}

	public static class Input
	{
		public static Touch[] touches => Host.touches.ToArray ();
		public static Touch GetTouch (int index) => Host.touches [index];
		public static bool GetKeyDown (KeyCode key) => Host.keys.Contains (key);
		public static bool GetButtonDown (string buttonName) => Host.buttons.Contains (buttonName);
	}

	public enum NetworkReachability { NotReachable, ReachableViaLocalAreaNetwork }

	public static class Application
	{
		// Settable by the host: the phone's connection.
		public static NetworkReachability internetReachability { get; set; } = NetworkReachability.ReachableViaLocalAreaNetwork;

		public static void OpenURL (string url) => Console.WriteLine ("Open URL: " + url);

		/// <summary>
		/// Only prints a line, so the process keeps running, unlike Unity in a built player, which
		/// shuts the application down.
		/// </summary>
		public static void Quit () => Console.WriteLine ("Application quit");
	}

	public static class SystemInfo
	{
		public static string deviceUniqueIdentifier => Environment.MachineName;
	}

	public static class Debug
	{
		public static void Log (object message) => Console.WriteLine (message);
	}

	public static class PlayerPrefs
	{
		internal static readonly Dictionary<string, int> ints = new Dictionary<string, int> ();

		public static int GetInt (string key) => ints.TryGetValue (key, out int value) ? value : 0;

		public static void SetInt (string key, int value) => ints [key] = value;
	}

	public class Animator : Behaviour
	{
		internal readonly Dictionary<string, object> parameters = new Dictionary<string, object> ();

		public void SetBool (string name, bool value) => parameters [name] = value;

		public void SetInteger (string name, int value) => parameters [name] = value;

		internal override string Describe () => string.Join (" ", parameters.Select (p => p.Key + "=" + p.Value));
	}

	public class Material
	{
		public Vector2 mainTextureOffset;
	}

	public class Renderer : Component
	{
		public Material material = new Material ();

		internal override string Describe () => "texture offset " + material.mainTextureOffset;
	}

	public class Camera : Behaviour
	{
		public static Camera main => GameObject.FindGameObjectWithTag ("MainCamera")?.GetComponent<Camera> ();
	}

	public class Sprite : Object
	{
	}

	public class AudioClip : Object
	{
	}

	public class AudioSource : Behaviour
	{
		public AudioClip clip;
		public bool loop;

		public void Play () => Console.WriteLine ($"Audio {gameObject.name}: play {clip?.name}{(loop ? " (loop)" : "")}");

		public void PlayOneShot (AudioClip clip) => Console.WriteLine ($"Audio {gameObject.name}: one shot {clip?.name}");

		public void Stop () => Console.WriteLine ($"Audio {gameObject.name}: stop {clip?.name}");
	}

	public class Canvas : Behaviour
	{
		/// <summary>
		/// The body is empty, so no canvas layout is recomputed, unlike Unity.
		/// </summary>
		public static void ForceUpdateCanvases ()
		{
		}
	}

	public class SerializeField : Attribute
	{
	}

	public class HideInInspector : Attribute
	{
	}

	// Reads Resources/<path>.json beside the program: an object's name, component types and children.
	public static class Resources
	{
		public static Object Load (string path)
		{
			string file = Path.Combine (AppContext.BaseDirectory, "Resources", path + ".json");
			return File.Exists (file) ? Build (JsonDocument.Parse (File.ReadAllText (file)).RootElement, null) : null;
		}

		static GameObject Build (JsonElement e, Transform parent)
		{
			GameObject go = Host.Prefab (e.GetProperty ("name").GetString ());
			foreach (JsonElement c in e.GetProperty ("components").EnumerateArray ()) {
				go.Add ((Component)Activator.CreateInstance (typeof (Object).Assembly.GetType (c.GetString (), true)));
			}
			go.transform.SetParent (parent);
			if (e.TryGetProperty ("children", out JsonElement children)) {
				foreach (JsonElement child in children.EnumerateArray ()) {
					Build (child, go.transform);
				}
			}
			return go;
		}
	}
}

namespace UnityEngine.SceneManagement
{
	public static class SceneManager
	{
		public static void LoadScene (string sceneName) => Host.Load (sceneName);
	}
}
