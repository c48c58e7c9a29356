/*
 * Runs the main menu scene. On start it logs the screen to Google Analytics if an object with that
 * tag exists, starts the menu music, places the saved car and a police car as scenery, and
 * subscribes to referral failure events. Each button handler plays a click sound when the SFX
 * preference is on, then does one of three things: fades to another scene, toggles one of the two
 * side scroll panels, or switches which of five popup screens in screenRef is active. Codes typed
 * into referralCodeRef go to ReferralManager, and rejections come back through EventManager into
 * referralError until OnDestroy unsubscribes.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public class MainMenuController : MonoBehaviour
{
	/// <summary>
	/// Popup panels indexed by the integer value of EMenuPopScreen; SetScreen reads the first five
	/// entries, so the array needs at least five.
	/// </summary>
	[SerializeField]
	private GameObject[] screenRef;

	[SerializeField]
	private InputField referralCodeRef;

	[SerializeField]
	private Text referralError;

	[SerializeField]
	private Text inviteError;

	/// <summary>
	/// Spawn point for the police car; InitializeCars copies its position and rotation, as it does
	/// for the player car point below.
	/// </summary>
	[SerializeField]
	private Transform policeTransRef;

	[SerializeField]
	private Transform playerCarTransRef;

	[SerializeField]
	private GameObject policePrefab;

	[SerializeField]
	private MenuLeftScroll leftScrollRef;

	[SerializeField]
	private MenuRightScroll rightScrollRef;

	[SerializeField]
	private SwitchImage switchMusicRef;

	[SerializeField]
	private SwitchImage switchSfxRef;

	/// <summary>
	/// Car data for the index saved under KEY_SELECTED_CAR, looked up once in Start.
	/// </summary>
	private CarBase currCarInfo;

	private GoogleAnalyticsV4 googleAnalyticsRef;

	void Start()
	{
		// The null-conditional leaves googleAnalyticsRef null when no object carries the
		// GoogleAnalytics tag, so the screen log is skipped instead of throwing.
		googleAnalyticsRef = GameObject.FindGameObjectWithTag ("GoogleAnalytics")?.GetComponent<GoogleAnalyticsV4> ();
		if (googleAnalyticsRef == null) {
			Debug.Log ("GAv4 is NULL");
		} else {
			googleAnalyticsRef.LogScreen ("Inside Main Menu Scene");
		}

		GameManager.Instance.StartGameMusic (EGameMusic.MUSIC_MENU);

		if (policePrefab == null) {
			Debug.Log ("Obj is NULL");
		}
		if (policeTransRef == null || playerCarTransRef == null) {
			Debug.Log ("Obj is NULL");
		}
		if (leftScrollRef == null || rightScrollRef == null) {
			Debug.Log ("Scroll is NULL");
		}
		int index = PlayerPrefsPlus.Instance.GetInt (EKeys.KEY_SELECTED_CAR.ToString ());
		currCarInfo = LevelManager.Instance.GetCarInfo (index);
		// Cars are spawned only when LevelManager returns info for the saved index, because
		// InitializeCars dereferences currCarInfo.
		if (currCarInfo == null) {
			Debug.Log ("Current Car Info is NULL");
		} else {
			InitializeCars ();
		}
		if (screenRef == null) {
			Debug.Log ("Len is NULL");
		}
		if (referralCodeRef == null) {
			Debug.Log ("Text is NULL");
		}
		if (referralError == null || inviteError == null) {
			Debug.Log ("Text is NULL");
		} else {
			// Only the referral message starts hidden; the invite message is cleared each time
			// InviteFriendsClicked opens its popup.
			referralError.gameObject.SetActive (false);
		}
		if (switchMusicRef == null || switchSfxRef == null) {
			Debug.Log ("Obj is NULL");
		}

		// These handlers stay registered until OnDestroy removes them, so a rejection that arrives
		// while the menu is open updates referralError.
		EventManager.Instance.RegisterEvent ("AlreadyAppliedReferralCode", AlreadyAppliedReferralCode);
		EventManager.Instance.RegisterEvent ("InvalidReferralCode", InvalidReferralCode);
		// Invoke finds the method by its string name, so renaming CheckRefCodeCount silently stops
		// the call; the lookup runs 1.5 seconds after Start.
		Invoke ("CheckRefCodeCount", 1.5f);
	}

	/// <summary>
	/// Places the selected car's menu model and a police car at their spawn points, scaled to 0.5
	/// and 0.65; no reference to either instance is kept.
	/// </summary>
	void InitializeCars()
	{
		GameObject player = Instantiate (currCarInfo.menuCar, playerCarTransRef.position, playerCarTransRef.rotation);
		player.transform.localScale = new Vector3 (0.5f, 0.5f, 0.5f);

		GameObject police = Instantiate (policePrefab, policeTransRef.position, policeTransRef.rotation);
		police.transform.localScale = new Vector3 (0.65f, 0.65f, 0.65f);
	}

	void CheckRefCodeCount()
	{
		// Applicable referral codes are requested only after a successful login; otherwise nothing
		// is fetched on this visit to the menu.
		if (GameManager.Instance.bLogInSuccess) {
			ReferralManager.Instance.GetApplicableReferralCodes ();
		}
	}

	void SetScreen(EMenuPopScreen _val)
	{
		// Shows the one screen whose index equals the enum's integer value and hides the rest,
		// e.g. a value of 2 leaves only screenRef[2] active; a value outside 0 to 4 hides all
		// five.
		for (int i = 0; i < 5; i++) {
			if (i == (int)_val) {
				screenRef [i].SetActive (true);
			} else {
				screenRef [i].SetActive (false);
			}
		}
	}

	void SetReferralErrorMsg(string _msg, bool _val, Color _color)
	{
		// Text, colour and visibility are set together, so a hidden message keeps no stale text;
		// every caller passes red.
		referralError.text = _msg;
		referralError.color = _color;
		referralError.gameObject.SetActive (_val);
	}

	void SetInviteErrorMsg(string _msg, bool _val)
	{
		inviteError.text = _msg;
		inviteError.gameObject.SetActive (_val);
	}

	public void PlayClicked()
	{
		// The click sound plays only when the SFX preference is true; every handler below repeats
		// this check before acting.
		if (PlayerPrefsPlus.Instance.GetBool (EKeys.KEY_SFX.ToString ())) {
			SoundManager.Instance.PlaySfxOneShot (EAudioSource.AUDIO_SOURCE_MENU, EGameSfx.SFX_CLICK);
		}

		Fader.Instance.FadeAndLoad (Util.GetEnumDescription (EScenes.SCENE_WORLD_SELECTION), false);
	}

	public void SettingsClicked()
	{
		if (PlayerPrefsPlus.Instance.GetBool (EKeys.KEY_SFX.ToString ())) {
			SoundManager.Instance.PlaySfxOneShot (EAudioSource.AUDIO_SOURCE_MENU, EGameSfx.SFX_CLICK);
		}
		// Default moves to show, and any other state, show or hide, requests hide;
		// scrollLeftHideDone later puts the panel back to default so the next click shows it
		// again.
		if (leftScrollRef.ScrollState == EScroll.SCROLL_DEFAULT) {
			leftScrollRef.ScrollState = EScroll.SCROLL_SHOW;
		} else {
			leftScrollRef.ScrollState = EScroll.SCROLL_HIDE;
		}
	}

	public void ApplyReferralCodeClicked()
	{
		if (PlayerPrefsPlus.Instance.GetBool (EKeys.KEY_SFX.ToString ())) {
			SoundManager.Instance.PlaySfxOneShot (EAudioSource.AUDIO_SOURCE_MENU, EGameSfx.SFX_CLICK);
		}
		// Clears any earlier referral error before the apply popup opens.
		SetReferralErrorMsg (string.Empty, false, Color.red);
		SetScreen (EMenuPopScreen.SCREEN_APPLY);
	}

	public void InviteClicked()
	{
		if (PlayerPrefsPlus.Instance.GetBool (EKeys.KEY_SFX.ToString ())) {
			SoundManager.Instance.PlaySfxOneShot (EAudioSource.AUDIO_SOURCE_MENU, EGameSfx.SFX_CLICK);
		}
		// Without a connection the share dialog is not opened, and the invite popup shows an error
		// instead.
		if (InternetReachability.Instance.isInternetAvailable ()) {
			ShareDialogController.InviteFriendsClicked ();
		} else {
			SetInviteErrorMsg ("No Internet Connection", true);
		}
	}

	public void ApplyClicked()
	{
		if (PlayerPrefsPlus.Instance.GetBool (EKeys.KEY_SFX.ToString ())) {
			SoundManager.Instance.PlaySfxOneShot (EAudioSource.AUDIO_SOURCE_MENU, EGameSfx.SFX_CLICK);
		}

		// The connection is checked first, then the empty field. Only a non-empty code with a
		// connection reaches ReferralManager, and the message is cleared first so that a later
		// rejection event can fill it.
		if (InternetReachability.Instance.isInternetAvailable ()) {
			if (string.IsNullOrEmpty (referralCodeRef.text)) {
				SetReferralErrorMsg ("Enter Referral Code", true, Color.red);
			} else {
				SetReferralErrorMsg (string.Empty, false, Color.red);
				ReferralManager.Instance.ApplyReferralCode (referralCodeRef.text);
			}
		} else {
			SetReferralErrorMsg ("No Internet Connection", true, Color.red);
		}
	}

	public void ReferralCloseClicked()
	{
		if (PlayerPrefsPlus.Instance.GetBool (EKeys.KEY_SFX.ToString ())) {
			SoundManager.Instance.PlaySfxOneShot (EAudioSource.AUDIO_SOURCE_MENU, EGameSfx.SFX_CLICK);
		}
		// Returns from the apply popup to the SCREEN_WINDOW popup instead of closing every screen.
		SetScreen (EMenuPopScreen.SCREEN_WINDOW);
	}

	public void ClosePopClicked()
	{
		if (PlayerPrefsPlus.Instance.GetBool (EKeys.KEY_SFX.ToString ())) {
			SoundManager.Instance.PlaySfxOneShot (EAudioSource.AUDIO_SOURCE_MENU, EGameSfx.SFX_CLICK);
		}
		SetScreen (EMenuPopScreen.SCREEN_NONE);
	}

	/// <summary>
	/// Runs through EventManager for the event registered in Start; it only shows the message and
	/// leaves the popup open, as InvalidReferralCode does below.
	/// </summary>
	public void AlreadyAppliedReferralCode()
	{
		SetReferralErrorMsg ("Referral Code Already Applied", true, Color.red);
	}

	public void InvalidReferralCode()
	{
		SetReferralErrorMsg ("Invalid Referral Code", true, Color.red);
	}

	public void ShareClicked()
	{
		if (PlayerPrefsPlus.Instance.GetBool (EKeys.KEY_SFX.ToString ())) {
			SoundManager.Instance.PlaySfxOneShot (EAudioSource.AUDIO_SOURCE_MENU, EGameSfx.SFX_CLICK);
		}
		if (rightScrollRef.ScrollState == EScroll.SCROLL_DEFAULT) {
			rightScrollRef.ScrollState = EScroll.SCROLL_SHOW;
		} else {
			rightScrollRef.ScrollState = EScroll.SCROLL_HIDE;
		}
	}

	public void InviteFriendsClicked()
	{
		if (PlayerPrefsPlus.Instance.GetBool (EKeys.KEY_SFX.ToString ())) {
			SoundManager.Instance.PlaySfxOneShot (EAudioSource.AUDIO_SOURCE_MENU, EGameSfx.SFX_CLICK);
		}
		SetInviteErrorMsg (string.Empty, false);
		SetScreen (EMenuPopScreen.SCREEN_INVITE);
	}

	public void ToggleMusic()
	{
		if (PlayerPrefsPlus.Instance.GetBool (EKeys.KEY_SFX.ToString ())) {
			SoundManager.Instance.PlaySfxOneShot (EAudioSource.AUDIO_SOURCE_MENU, EGameSfx.SFX_CLICK);
		}
		// SetState on the switch flips the stored music preference and starts or stops the menu
		// music.
		switchMusicRef.SetState (ESprite.MUSIC);
	}

	public void ToggleSfx()
	{
		if (PlayerPrefsPlus.Instance.GetBool (EKeys.KEY_SFX.ToString ())) {
			SoundManager.Instance.PlaySfxOneShot (EAudioSource.AUDIO_SOURCE_MENU, EGameSfx.SFX_CLICK);
		}
		switchSfxRef.SetState (ESprite.SFX);
	}

	public void HelpClicked()
	{
		if (PlayerPrefsPlus.Instance.GetBool (EKeys.KEY_SFX.ToString ())) {
			SoundManager.Instance.PlaySfxOneShot (EAudioSource.AUDIO_SOURCE_MENU, EGameSfx.SFX_CLICK);
		}
		SetScreen (EMenuPopScreen.SCREEN_HELP);
	}

	public void CreditsClicked()
	{
		if (PlayerPrefsPlus.Instance.GetBool (EKeys.KEY_SFX.ToString ())) {
			SoundManager.Instance.PlaySfxOneShot (EAudioSource.AUDIO_SOURCE_MENU, EGameSfx.SFX_CLICK);
		}
		SetScreen (EMenuPopScreen.SCREEN_CREDITS);
	}

	public void MoreGamesClicked()
	{
		if (PlayerPrefsPlus.Instance.GetBool (EKeys.KEY_SFX.ToString ())) {
			SoundManager.Instance.PlaySfxOneShot (EAudioSource.AUDIO_SOURCE_MENU, EGameSfx.SFX_CLICK);
		}
		Application.OpenURL ("https://play.google.com/store/apps/dev?id=YOUR_DEVELOPER_ID");
	}

	public void CarSelectionClicked()
	{
		if (PlayerPrefsPlus.Instance.GetBool (EKeys.KEY_SFX.ToString ())) {
			SoundManager.Instance.PlaySfxOneShot (EAudioSource.AUDIO_SOURCE_MENU, EGameSfx.SFX_CLICK);
		}
		Fader.Instance.FadeAndLoad(Util.GetEnumDescription(EScenes.SCENE_CAR_SELECTION), false);
	}

	public void StoreClicked()
	{
		if (PlayerPrefsPlus.Instance.GetBool (EKeys.KEY_SFX.ToString ())) {
			SoundManager.Instance.PlaySfxOneShot (EAudioSource.AUDIO_SOURCE_MENU, EGameSfx.SFX_CLICK);
		}
		Fader.Instance.FadeAndLoad(Util.GetEnumDescription(EScenes.SCENE_INAPP), false);
	}

	public void RateusClicked()
	{
		Application.OpenURL ("market://details?id=com.example.carchase");
	}

	public void Update()
	{
		// On this screen Escape quits the application instead of navigating back.
		if (Input.GetKeyDown (KeyCode.Escape)) {
			Application.Quit ();
		}
	}

	void OnDestroy()
	{
		// Unregisters both handlers so EventManager no longer calls into this controller once it
		// is destroyed.
		EventManager.Instance.UnRegisterEvent ("AlreadyAppliedReferralCode", AlreadyAppliedReferralCode);
		EventManager.Instance.UnRegisterEvent ("InvalidReferralCode", InvalidReferralCode);
	}
}
