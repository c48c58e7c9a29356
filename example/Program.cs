/*
 * Starts the game, then feeds each stdin line to Execute until end of input or quit. A command
 * that throws is printed as its exception's type and message, and the loop goes on, so a bad line
 * never ends the run.
 */
using System;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

/// <summary>
/// The host's part: loads the first scenes as Unity would, then turns commands on stdin, one a line,
/// into the player's taps and time passing. Each command runs at least one frame.
/// </summary>
public static class Program
{
	public static void Main ()
	{
		Start ();
		for (string line; (line = Console.ReadLine ()) != null;) {
			try {
				if (!Execute (line)) {
					break;
				}
			} catch (Exception e) {
				Console.WriteLine (e.GetType ().Name + ": " + e.Message);
			}
		}
	}

	public static void Start ()
	{
		Scenes.Register ();
		// Preload's managers keep themselves across scenes as they wake at the end of its load, so
		// they outlive MainMenu's load, which destroys the rest.
		SceneManager.LoadScene ("Preload");
		SceneManager.LoadScene ("MainMenu");
		Host.Frame (0.05f);
	}

	public static bool Execute (string line)
	{
		// Splits off only the verb: "swipe 1 2 3 4" gives swipe and "1 2 3 4". An empty line gives
		// the verb "" and falls to default.
		string[] words = line.Trim ().Split (' ', 2);
		string arg = words.Length > 1 ? words [1] : "";
		switch (words [0]) {
		case "quit":
			return false;
		case "click":
			Click (arg.Split (' '));
			break;
		case "tap":
			LabelledButton (arg)?.onClick.Invoke ();
			break;
		case "select":
			EventSystem.current.SetSelectedGameObject (LabelledButton (arg)?.gameObject);
			break;
		case "type":
			// First throws when no InputField is active, for instance while its screen is hidden;
			// Main prints the error.
			Host.Find<InputField> ().First ().text = arg;
			break;
		case "key":
			Host.keys.Add (Enum.Parse<KeyCode> (arg));
			break;
		case "button":
			Host.buttons.Add (arg);
			break;
		case "swipe":
			// The Began touch is read in this frame and the Ended one in the frame that closes
			// Execute, since every frame clears touches.
			float[] p = arg.Split (' ').Select (float.Parse).ToArray ();
			Host.touches.Add (new Touch { phase = TouchPhase.Began, position = new Vector2 (p [0], p [1]) });
			Host.Frame (0.05f);
			Host.touches.Add (new Touch { phase = TouchPhase.Ended, position = new Vector2 (p [2], p [3]) });
			break;
		case "wait":
			// Returns early because Run has already run its frames; "wait 1" runs 20 of them.
			Host.Run (float.Parse (arg));
			return true;
		case "scene":
			SceneManager.LoadScene (arg);
			break;
		case "online":
		case "offline":
			Application.internetReachability = words [0] == "online" ? NetworkReachability.ReachableViaLocalAreaNetwork : NetworkReachability.NotReachable;
			break;
		case "show":
			Host.Show ();
			break;
		default:
			Console.WriteLine ("Unknown command: " + line);
			break;
		}
		Host.Frame (0.05f);
		return true;
	}

	// A public method of a game script in the scene, as a button or an animation event calls it.
	static void Click (string[] words)
	{
		foreach (MonoBehaviour script in Host.Find<MonoBehaviour> ().Where (s => s.GetType ().Assembly == typeof (GameManager).Assembly)) {
			MethodInfo method = script.GetType ().GetMethod (words [0], BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly);
			if (method != null) {
				Type type = method.GetParameters ().FirstOrDefault ()?.ParameterType;
				// Only the first parameter is filled, from words[1] as an int or as the enum
				// member with that number.
				object[] args = type == null ? null : new[] { type.IsEnum ? Enum.ToObject (type, int.Parse (words [1])) : (object)int.Parse (words [1]) };
				// The method's own exception reaches Main unwrapped.
				method.Invoke (script, BindingFlags.DoNotWrapExceptions, null, args, null);
				return;
			}
		}
		Console.WriteLine ("No method " + words [0]);
	}

	static Button LabelledButton (string label)
	{
		// The label must equal the Text exactly, and the button is that Text's parent; a disabled
		// button is passed over.
		Button button = Host.Find<Text> ().Where (t => t.text == label).Select (t => t.transform.parent?.GetComponent<Button> ()).FirstOrDefault (b => b != null && b.interactable);
		if (button == null) {
			Console.WriteLine ("No button " + label);
		}
		return button;
	}
}
