// The engine stand-in's own host part (not a Unity name): what Unity's player loop does for the
// scripts (scenes, frames, Invoke timing, input), driven by the example and the tests.
using System;
using System.Collections.Generic;
using System.Linq;
using DG.Tweening;
using UnityEngine.Advertisements;
using UnityEngine.EventSystems;

namespace UnityEngine
{
	public static class Host
	{
		internal class Invocation
		{
			public MonoBehaviour target;
			public string method;
			public double due;
			public float repeat;
		}

		// Scene builders by name, run by SceneManager.LoadScene.
		public static readonly Dictionary<string, Action> Scenes = new Dictionary<string, Action> ();
		// Input for the next frame.
		public static readonly List<Touch> touches = new List<Touch> ();
		public static readonly HashSet<KeyCode> keys = new HashSet<KeyCode> ();
		public static readonly HashSet<string> buttons = new HashSet<string> ();
		internal static readonly List<GameObject> objects = new List<GameObject> ();
		internal static readonly List<Invocation> invokes = new List<Invocation> ();
		internal static bool building;
		static double time;

		public static void Frame (float deltaTime)
		{
			Time.deltaTime = deltaTime;
			time += deltaTime;
			WakeAll ();
			foreach (Behaviour b in Live ().Where (b => !b.started)) {
				b.started = true;
				b.Send ("Start");
			}
			foreach (Behaviour b in Live ()) {
				b.Send ("Update");
			}
			foreach (Invocation i in invokes.Where (i => i.due <= time + 1e-4).ToArray ()) {
				if (invokes.Contains (i)) {
					if (i.repeat < 0) {
						invokes.Remove (i);
					}
					i.due += i.repeat;
					i.target.Send (i.method);
				}
			}
			DOTween.Step (deltaTime);
			touches.Clear ();
			keys.Clear ();
			buttons.Clear ();
		}

		// Frames of 0.05 seconds.
		public static void Run (float seconds)
		{
			for (int n = Math.Max (1, (int)Math.Round (seconds / 0.05f)); n > 0; n--) {
				Frame (0.05f);
			}
		}

		// A GameObject outside the scene: it neither wakes nor updates.
		public static GameObject Prefab (string name)
		{
			GameObject go = new GameObject (name) { asset = true };
			objects.Remove (go);
			return go;
		}

		// The components of type T on the active objects of the scene.
		public static T[] Find<T> () => objects.Where (o => o.activeInHierarchy).SelectMany (o => o.components).OfType<T> ().ToArray ();

		// Prints the screen: the active objects with what they show.
		public static void Show ()
		{
			foreach (GameObject o in objects.Where (o => o.transform.parent == null && o.activeSelf).ToArray ()) {
				Show (o, "");
			}
		}

		static void Show (GameObject o, string indent)
		{
			Transform t = o.transform;
			string line = indent + o.name + " " + t.position;
			if (t.eulerAngles != Vector3.zero) {
				line += " rotation " + t.eulerAngles;
			}
			if (t.localScale != Vector3.one) {
				line += " scale " + t.localScale;
			}
			foreach (string d in o.components.Select (c => c.Describe ()).Where (d => !string.IsNullOrEmpty (d))) {
				line += " | " + d;
			}
			Console.WriteLine (line);
			foreach (Transform child in t.children.Where (c => c.gameObject.activeSelf)) {
				Show (child.gameObject, indent + "  ");
			}
		}

		// For tests: every object destroyed, and the prefs, timers, tweens, input and services cleared.
		public static void Reset ()
		{
			foreach (GameObject o in objects.ToArray ()) {
				Destroy (o);
			}
			invokes.Clear ();
			DOTween.tweens.Clear ();
			touches.Clear ();
			keys.Clear ();
			buttons.Clear ();
			PlayerPrefs.ints.Clear ();
			GameServer.Clear ();
			Advertisement.ready = false;
			Application.internetReachability = NetworkReachability.ReachableViaLocalAreaNetwork;
			EventSystem.current = null;
			building = false;
			time = 0;
		}

		/// <summary>
		/// Tears down and builds the scene within this call, whereas Unity's LoadScene completes
		/// only in the next frame.
		/// </summary>
		internal static void Load (string scene)
		{
			Console.WriteLine ("Scene: " + scene);
			foreach (GameObject o in objects.Where (o => !Root (o).kept).ToArray ()) {
				Destroy (o);
			}
			if (Scenes.TryGetValue (scene, out Action build)) {
				building = true;
				build ();
				building = false;
				WakeAll ();
			}
		}

		internal static void Schedule (MonoBehaviour target, string method, float delay, float repeat)
		{
			invokes.Add (new Invocation { target = target, method = method, due = time + delay, repeat = repeat });
		}

		internal static void Wake (Component c)
		{
			if (!c.woken) {
				c.woken = true;
				c.Send ("Awake");
			}
			if (!(c is Behaviour b) || b.enabled) {
				c.Send ("OnEnable");
			}
		}

		internal static void Enable (GameObject go)
		{
			if (building || go.asset) {
				return;
			}
			foreach (Component c in go.components.ToArray ()) {
				Wake (c);
			}
			foreach (Transform child in go.transform.children.Where (c => c.gameObject.activeSelf).ToArray ()) {
				Enable (child.gameObject);
			}
		}

		static void WakeAll ()
		{
			foreach (Component c in objects.Where (o => o.activeInHierarchy).SelectMany (o => o.components).Where (c => !c.woken).ToArray ()) {
				Wake (c);
			}
		}

		static Behaviour[] Live () => objects.Where (o => o.activeInHierarchy).SelectMany (o => o.components).OfType<Behaviour> ().Where (b => b.enabled && b.woken).ToArray ();

		static GameObject Root (GameObject o)
		{
			Transform t = o.transform;
			while (t.parent != null) {
				t = t.parent;
			}
			return t.gameObject;
		}

		/// <summary>
		/// Removes the object at once, so Find stops seeing it in the same frame, whereas Unity
		/// defers destruction to the end of the frame. No OnDisable is sent before OnDestroy here,
		/// although Unity sends one.
		/// </summary>
		static void Destroy (GameObject o)
		{
			objects.Remove (o);
			foreach (Component c in o.components) {
				if (c.woken) {
					c.Send ("OnDestroy");
				}
				invokes.RemoveAll (i => i.target == c);
				DOTween.Kill (c);
			}
		}
	}
}
