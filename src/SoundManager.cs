using UnityEngine;

/// <summary>
/// Kept across scenes: the effect sources by EAudioSource, the music source, and the clips by
/// EGameSfx and EGameMusic, all set in the scene.
/// </summary>
public class SoundManager : MonoBehaviour
{
	public static SoundManager Instance { get; private set; }

	[SerializeField]
	private AudioSource[] sfxSources;

	[SerializeField]
	private AudioSource musicSource;

	[SerializeField]
	private AudioClip[] sfxClips;

	[SerializeField]
	private AudioClip[] musicClips;

	void Awake ()
	{
		Instance = this;
		DontDestroyOnLoad (gameObject);
	}

	public void PlaySfxOneShot (EAudioSource _source, EGameSfx _sfx)
	{
		sfxSources [(int)_source].PlayOneShot (sfxClips [(int)_sfx]);
	}

	public void PlaySfxSound (EAudioSource _source, EGameSfx _sfx)
	{
		sfxSources [(int)_source].clip = sfxClips [(int)_sfx];
		sfxSources [(int)_source].Play ();
	}

	public void PlayBackgroundMusic (EGameMusic _music)
	{
		musicSource.clip = musicClips [(int)_music];
		musicSource.loop = true;
		musicSource.Play ();
	}

	public void StopBackgroundMusic ()
	{
		musicSource.Stop ();
	}

	public void StopAllSfx ()
	{
		foreach (AudioSource source in sfxSources) {
			source.Stop ();
		}
	}
}
