/*
 * Mirrors the left panel for the right-hand menu panel: setting ScrollState turns on the animator
 * bool at the enum's integer index in strState and clears the other two.
 */
using UnityEngine;

public class MenuRightScroll : MonoBehaviour
{
	[SerializeField]
	private Animator animatorRef;

	internal string[] strState = { "default", "show", "hide" };
	private EScroll _state;

	void Start ()
	{
		if (animatorRef == null) {
			Debug.Log ("Animator is NULL");
		} else {
			ScrollState = EScroll.SCROLL_DEFAULT;
		}
	}

	public EScroll ScrollState
	{
		get{ return _state; }
		set { _state = value;
			for(int i=0; i<strState.Length; i++)
			{
				if(i == (int)_state)
				{
					animatorRef.SetBool(strState[i], true);
				}
				else
				{
					animatorRef.SetBool(strState[i], false);
				}
			}
		}
	}

	/// <summary>
	/// Puts the panel back to default, after which ShareClicked shows it again.
	/// </summary>
	public void scrollRightHideDone()
	{
		ScrollState = EScroll.SCROLL_DEFAULT;
	}
}
