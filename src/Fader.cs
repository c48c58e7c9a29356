using UnityEngine;
using UnityEngine.SceneManagement;

/// <summary>
/// Kept across scenes: starts the fade animation and loads the scene once the fade time has passed.
/// </summary>
public class Fader : MonoBehaviour
{
	public static Fader Instance { get; private set; }

	[SerializeField]
	private Animator animatorRef;

	[SerializeField]
	private float fadeTime;

	private string sceneName;

	void Awake ()
	{
		Instance = this;
		DontDestroyOnLoad (gameObject);
	}

	public void FadeAndLoad (string _sceneName, bool _bShowLoading)
	{
		sceneName = _sceneName;
		animatorRef.SetBool ("fade", true);
		Invoke ("LoadScene", fadeTime);
	}

	void LoadScene ()
	{
		animatorRef.SetBool ("fade", false);
		SceneManager.LoadScene (sceneName);
	}
}
