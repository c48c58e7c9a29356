/*
 * Receives popup animation callbacks; when the hide animation finishes it deactivates the popup
 * controller's GameObject.
 */
using UnityEngine;

public class PopupEventObserver : MonoBehaviour {

	#region Inspector Attributes
	[SerializeField]
	private PopupController popupControllerRef;
	#endregion

	#region Private Methods
	private void Start()
	{
		if (popupControllerRef == null) {
			Debug.Log ("popupControllerRef is NULL");
		}
	}

	#endregion

	#region Public Methods
	public void PopShowDone()
	{
		Debug.Log ("Pop Show");
	}
	public void PopHideDone()
	{
		// Relies on popupControllerRef being set, since Start only logs its absence.
		popupControllerRef.gameObject.SetActive (false);
	}
	#endregion
}
