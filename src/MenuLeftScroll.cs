/*
 * Drives the left menu panel's animator through three exclusive bools named in strState: the one
 * matching the current EScroll value is set and the others are cleared.
 */
using UnityEngine;

public class MenuLeftScroll : MonoBehaviour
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
	/// Resets the panel to default so that the next toggle shows it again.
	/// </summary>
	public void scrollLeftHideDone()
	{
		ScrollState = EScroll.SCROLL_DEFAULT;
	}
}
