/*
 * Drives a popup's Animator: Start schedules the show state after delayTime seconds, and every
 * PopupState assignment sends the enum value to the animator's popstate integer.
 */
using UnityEngine;

public class PopupController : MonoBehaviour
{
	#region Inspector Attributes
	[SerializeField]
	private Animator animatorRef;
	[SerializeField]
	private float delayTime;
	#endregion

	#region Private Attributes
	private EPopupState _popupState;
	#endregion

	#region Private Methods
	private void Start()
	{
		// Without an animator Start returns before scheduling, so the popup never shows.
		if (animatorRef == null) {
			Debug.Log ("Animator is NULL");
			return;
		}

		Invoke ("ShowPopup", delayTime);
	}
	private void ShowPopup()
	{
		PopupState = EPopupState.POPUP_STATE_SHOW;
	}

	#endregion

	#region Public Methods
	public EPopupState PopupState
	{
		get{ return _popupState; } 
		set
		{
			this._popupState = value; 
			animatorRef.SetInteger ("popstate", (int)_popupState);
		}
	}
	#endregion
}
