// Stand-in for Unity's UI, event system and events (UnityEngine.UI, UnityEngine.EventSystems,
// UnityEngine.Events): plain components that keep what the scripts set. Not Unity's code.
using System.Collections.Generic;
using UnityEngine.Events;

namespace UnityEngine.Events
{
	public delegate void UnityAction ();

	public class UnityEvent
	{
		readonly List<UnityAction> listeners = new List<UnityAction> ();

		public void AddListener (UnityAction call) => listeners.Add (call);

		public void Invoke ()
		{
			foreach (UnityAction listener in listeners.ToArray ()) {
				listener ();
			}
		}
	}
}

namespace UnityEngine.UI
{
	public class Text : Behaviour
	{
		public string text = "";
		public Color color = Color.white;

		internal override string Describe () => $"\"{text}\"" + (color == Color.white ? "" : " " + color);
	}

	public class Image : Behaviour
	{
		public Sprite sprite;
		public float fillAmount = 1;

		internal override string Describe () => $"sprite {sprite?.name}" + (fillAmount == 1 ? "" : $" fill {fillAmount:0.##}");
	}

	public class InputField : Behaviour
	{
		public string text = "";

		internal override string Describe () => $"input \"{text}\"";
	}

	public class Button : Behaviour
	{
		public UnityEvent onClick = new UnityEvent ();
		public bool interactable = true;

		internal override Component Clone ()
		{
			Button copy = (Button)base.Clone ();
			copy.onClick = new UnityEvent ();
			return copy;
		}

		internal override string Describe () => interactable ? "button" : "button (not interactable)";
	}

	public class ScrollRect : Behaviour
	{
		public RectTransform content;
	}

	// The layout that a scroll view's content has in the scene: children side by side, spacing apart.
	public class HorizontalLayoutGroup : Behaviour
	{
		public float spacing;

		/// <summary>
		/// Places each child at its sibling index times spacing along x from this transform;
		/// Unity's layout group instead also spaces children by their sizes and padding.
		/// </summary>
		void Update ()
		{
			foreach (Transform child in transform.children) {
				child.position = transform.position + new Vector3 (child.GetSiblingIndex () * spacing, 0, 0);
			}
		}
	}
}

namespace UnityEngine.EventSystems
{
	public class EventSystem : Behaviour
	{
		public static EventSystem current { get; internal set; }
		public GameObject currentSelectedGameObject { get; private set; }

		void OnEnable ()
		{
			current = this;
		}

		public void SetSelectedGameObject (GameObject selected)
		{
			currentSelectedGameObject = selected;
		}
	}
}
