/*
 * Runs a revive popup. Each time it is enabled, it picks a random try message and, after delay
 * seconds, refreshes which revive buttons are active and plays the show state. StartRevivalTimer
 * drains the timer image and hides the popup when it empties. Watching an ad or paying
 * reviveGemCount stored gems stops the drain, refills the image and returns the animator to its
 * default state; a gem revive also raises the ReviveVehicle event.
 */
using System;
using UnityEngine;
using UnityEngine.UI;  
using DG.Tweening;  

public class RevivalController : MonoBehaviour {

	#region Inspector Attributes
	[SerializeField]
	private Image revivalTimer;
	[SerializeField]
	private Text reviveGem;
	[SerializeField]
	private Text message;
	[SerializeField]
	private Animator animatorRef;
	[SerializeField]
	private float delay;
	#endregion

	#region Inspector Attributes
	[SerializeField]
	private GameObject[] reviveBtn;
	[SerializeField]
	private string[] tryMessage;
	#endregion

	#region Serializeble Enums
	public enum ERevBtn
	{
		BTN_WATCHVIDEO = 0,
		BTN_5GEMS,
	};
	#endregion

	#region Private Attributes
	private EPopupState _popupState;
	[HideInInspector]
	public int reviveGemCount;
	#endregion

	#region Private Methods
	private void Start()
	{
		if (revivalTimer == null) {
			Debug.Log ("Timer is NULL");
		}
		if (reviveGem == null || message == null) {
			Debug.Log ("Obj is NULL");
		} else {
			SetReviveGemCount (reviveGemCount);
		}
		if (reviveBtn.Length <= 0) {
			Debug.Log ("Obj is NULL");
		} else {
			CheckForButtonValidity ();
		}
		if (tryMessage.Length <= 0) {
			Debug.Log ("Obj is NULL");
		}
		if (animatorRef == null) {
			Debug.Log ("Animator is NULL");
			return;
		}
	}
	void OnEnable()
	{
		// Integer Random.Range excludes its upper bound, so any index from 0 to Length-1 can be
		// picked.
		message.text = tryMessage [UnityEngine.Random.Range (0, tryMessage.Length)];
		Invoke ("ShowScreen", delay);
	}
	private void ShowScreen()
	{
		CheckForButtonValidity ();
		PopupState = EPopupState.POPUP_STATE_SHOW;
	}
	private void CheckForButtonValidity()
	{
		// Per ERevBtn, reviveBtn index 0 is the video button and index 1 the gem button; the video
		// button shows only while an ad is ready.
		if (UnityAdController.Instance.isAdReady()) {
			reviveBtn [(int)ERevBtn.BTN_WATCHVIDEO].SetActive (true);
		} else {
			reviveBtn [(int)ERevBtn.BTN_WATCHVIDEO].SetActive (false);
		}

		int count = PlayerPrefsPlus.Instance.GetInt (EKeys.KEY_TOTAL_GEMS.ToString ());
		// With a cost of 5, a stored total of 5 gems shows the gem button and 4 hides it.
		if (count >= reviveGemCount) {
			reviveBtn [(int)ERevBtn.BTN_5GEMS].SetActive (true);
		} else {
			reviveBtn [(int)ERevBtn.BTN_5GEMS].SetActive (false);
		}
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
	public void StartRevivalTimer()
	{
		// Tweens fillAmount to 0 over 5 seconds at a constant rate; the click handlers' DOKill
		// cancels the tween before its hide callback can run.
		revivalTimer.DOFillAmount (0, 5).SetEase (Ease.Linear).OnComplete (
			() => 
			{
				PopupState = EPopupState.POPUP_STATE_HIDE;
			});

	}
	public void WatchVideoClicked()
	{
		// Killing first stops the pending hide; resetting fill to 1 readies the timer for the next
		// StartRevivalTimer.
		revivalTimer.DOKill ();
		revivalTimer.fillAmount = 1;
		PopupState = EPopupState.POPUP_STATE_DEFAULT;

		UnityAdController.Instance.ShowRewardedAd ();
	}
	public void Spend5GemsClicked()
	{
		int count = PlayerPrefsPlus.Instance.GetInt (EKeys.KEY_TOTAL_GEMS.ToString ());

		// Gems are checked again at click time; for example, 12 stored gems with a cost of 5
		// leaves 7 saved.
		if (count >= reviveGemCount) {
			count -= reviveGemCount;
			if (count < 0) {
				count = 0;
			}
			PlayerPrefsPlus.Instance.SetInt (EKeys.KEY_TOTAL_GEMS.ToString (), count);
			revivalTimer.DOKill ();
			revivalTimer.fillAmount = 1;
			PopupState = EPopupState.POPUP_STATE_DEFAULT;
			EventManager.Instance.ExecuteEvent ("ReviveVehicle");
		}
	}
	public void SetReviveGemCount(int _count)
	{
		reviveGem.text = _count + " Gems" ;
	}
	#endregion
}
