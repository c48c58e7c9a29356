/*
 * Builds the world selection screen. It loads the world list from LevelManager, unlocks the worlds
 * whose star requirement the saved total meets, then creates a button for each of the first three
 * under parentCanvasObject. Clicking an unlocked button stores its world id in LevelManager and
 * fades to level selection. Escape or the Menu button fade back to the main menu, and bGoBack lets
 * that return start only once.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public class WorldController : MonoBehaviour
{
	[SerializeField]
	private EventSystem eventSystemRef;

	[SerializeField]
	private GameObject parentCanvasObject;

	/// <summary>
	/// Set when the return to the main menu begins; later Escape or Menu presses are then ignored.
	/// </summary>
	private bool bGoBack;
	private WorldBase[] worldBaseList;
	private GoogleAnalyticsV4 googleAnalyticsRef;

	void Start ()
	{
		googleAnalyticsRef = GameObject.FindGameObjectWithTag ("GoogleAnalytics")?.GetComponent<GoogleAnalyticsV4> ();
		if (googleAnalyticsRef == null) {
			Debug.Log ("GAv4 is NULL");
		} else {
			googleAnalyticsRef.LogScreen ("Inside World Selection Scene");
		}
		worldBaseList = LevelManager.Instance.GetAllWorldInfo ();
		if (worldBaseList == null) {
			Debug.Log ("List is NULL");
		} else {
			// Unlocking runs before the buttons are created so each button shows the updated lock
			// state.
			CheckWorldUnlocked ();
		}
		if (parentCanvasObject == null) {
			Debug.Log ("Parent is NULL");
		} else {
			CreateNewWorlds ();
		}
		if (eventSystemRef == null) {
			Debug.Log ("EventSystem is NULL");
		}
	}

	void CreateNewWorlds()
	{
		// The count is fixed at three whatever worldBaseList's length, so the list must hold at
		// least three entries.
		for (int i = 0; i < 3; i++) {
			CreateButton (i);
		}
	}

	void CreateButton(int _worldId)
	{
		GameObject objWorld = Instantiate (Resources.Load ("ButtonWorld")) as GameObject;
		objWorld.transform.SetParent (parentCanvasObject.transform);
		// SetParent keeps world scale by default, so the scale is reset to one under the canvas.
		objWorld.transform.localScale = Vector3.one;
		Button btnWorld = objWorld.transform.GetComponent<Button> ();
		btnWorld.transform.FindChild("TextWorldName").GetComponent<Text> ().text = worldBaseList [_worldId].worldName;
		AddListener (btnWorld, _worldId);
		SetSelectedObject (_worldId, objWorld);
		// Locked worlds still show their image but get the overlay and a non-interactable button;
		// unlocked worlds hide the overlay.
		if (worldBaseList [_worldId].IsLocked) {
			objWorld.transform.GetComponent<Image> ().sprite = worldBaseList [_worldId].imageWorld;
			btnWorld.transform.FindChild ("ImageOverlay").gameObject.SetActive (true);
			btnWorld.interactable = false;
		} else {
			objWorld.transform.GetComponent<Image> ().sprite = worldBaseList [_worldId].imageWorld;
			btnWorld.transform.FindChild ("ImageOverlay").gameObject.SetActive (false);
			btnWorld.interactable = true;
		}
	}

	void AddListener(Button _btn, int _val)
	{
		// The lambda captures the parameter _val, not a loop variable, so each button keeps its
		// own world id.
		_btn.onClick.AddListener (() => PlayWorldClicked (_val));
	}

	void CheckWorldUnlocked()
	{
		int totalStars = PlayerPrefsPlus.Instance.GetInt (EKeys.KEY_TOTAL_STARS.ToString ());
		for (int i = 0; i < worldBaseList.Length; i++) {
			if (worldBaseList [i].IsAvailable && worldBaseList [i].IsLocked) {
				// Example: with 12 saved stars, a world needing 10 unlocks and one needing 15
				// stays locked; a world that is not available is never unlocked here.
				if (worldBaseList [i].starsToUnlock <= totalStars) {
					worldBaseList [i].IsLocked = false;
				}
			}
		}
	}

	public void PlayWorldClicked(int _worldId)
	{
		if (PlayerPrefsPlus.Instance.GetBool (EKeys.KEY_SFX.ToString ())) {
			SoundManager.Instance.PlaySfxOneShot (EAudioSource.AUDIO_SOURCE_MENU, EGameSfx.SFX_CLICK);
		}
		// The world id is stored before the fade starts the scene load.
		LevelManager.Instance.SelectedWorldId = _worldId;
		Fader.Instance.FadeAndLoad (Util.GetEnumDescription (EScenes.SCENE_LEVEL_SELECTION), false);
	}

	public void StoreClicked()
	{
		if (PlayerPrefsPlus.Instance.GetBool (EKeys.KEY_SFX.ToString ())) {
			SoundManager.Instance.PlaySfxOneShot (EAudioSource.AUDIO_SOURCE_MENU, EGameSfx.SFX_CLICK);
		}
		Fader.Instance.FadeAndLoad(Util.GetEnumDescription(EScenes.SCENE_INAPP), false);
	}

	void SetSelectedObject(int _index, GameObject _obj)
	{
		// Selects the button whose index matches the saved world, so EventSystem navigation starts
		// on it.
		if (PlayerPrefsPlus.Instance.GetInt (EKeys.KEY_SELECTED_WORLD.ToString()).Equals (_index)) {
			eventSystemRef.SetSelectedGameObject (_obj);
		}
	}

	void Update()
	{
		// Escape goes through BackClicked, and the Menu button runs the same guarded return
		// inline.
		if (Input.GetKeyDown (KeyCode.Escape)) {
			BackClicked ();
		}else if (!bGoBack && Input.GetButtonDown ("Menu")) {
			if (PlayerPrefsPlus.Instance.GetBool (EKeys.KEY_SFX.ToString ())) {
				SoundManager.Instance.PlaySfxOneShot (EAudioSource.AUDIO_SOURCE_MENU, EGameSfx.SFX_CLICK);
			}
			bGoBack = true;
			Fader.Instance.FadeAndLoad(Util.GetEnumDescription(EScenes.SCENE_MAINMENU), false);
		}
	}

	public void BackClicked()
	{
		if (!bGoBack) {
			if (PlayerPrefsPlus.Instance.GetBool (EKeys.KEY_SFX.ToString ())) {
				SoundManager.Instance.PlaySfxOneShot (EAudioSource.AUDIO_SOURCE_MENU, EGameSfx.SFX_CLICK);
			}
			bGoBack = true;
			Fader.Instance.FadeAndLoad(Util.GetEnumDescription(EScenes.SCENE_MAINMENU), false);
		}
	}
}
