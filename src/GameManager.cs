using UnityEngine;

/// <summary>
/// Kept across scenes: the game state, the login at start and the game music.
/// </summary>
public class GameManager : MonoBehaviour
{
	public static GameManager Instance { get; private set; }

	public EGameState GameState = EGameState.GAME_STATE_MENU;

	[HideInInspector]
	public bool bLogInSuccess;

	void Awake ()
	{
		Instance = this;
		DontDestroyOnLoad (gameObject);
	}

	void Start ()
	{
		bLogInSuccess = !string.IsNullOrEmpty (GameServer.LogIn (SystemInfo.deviceUniqueIdentifier));
	}

	public void StartGameMusic (EGameMusic _music)
	{
		if (PlayerPrefsPlus.Instance.GetBool (EKeys.KEY_MUSIC.ToString ())) {
			SoundManager.Instance.PlayBackgroundMusic (_music);
		}
	}
}
