/*
 * Acts as an on/off button for either the music or the SFX preference, chosen by the serialized
 * State. Start shows the sprite that matches the stored preference. SetState flips that preference
 * in PlayerPrefsPlus, swaps the sprite, and starts or stops the matching audio through
 * SoundManager.
 */
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;

public class SwitchImage : MonoBehaviour
{
	[SerializeField]
	private ESprite State;

	[SerializeField]
	private Image currSprite;

	[SerializeField]
	private Sprite spriteOn;

	[SerializeField]
	private Sprite spriteOff;

	void Start ()
	{
		if (currSprite == null) {
			Debug.Log ("Sprite is NULL");
		}
		if (spriteOn == null) {
			Debug.Log ("Sprite is NULL");
		}
		if (spriteOff == null) {
			Debug.Log ("Sprite is NULL");
		}
		SetDefaultState (State);
	}

	/// <summary>
	/// Only reads the preference; an ESprite other than MUSIC or SFX leaves the image unchanged.
	/// </summary>
	void SetDefaultState(ESprite _state)
	{
		if (_state == ESprite.MUSIC) {
			bool bVal = PlayerPrefsPlus.Instance.GetBool(EKeys.KEY_MUSIC.ToString());
			if (bVal) {
				currSprite.sprite = spriteOn;
			} else {
				currSprite.sprite = spriteOff;
			}
		} else if (_state == ESprite.SFX) {
			bool bVal = PlayerPrefsPlus.Instance.GetBool(EKeys.KEY_SFX.ToString());
			if (bVal) {
				currSprite.sprite = spriteOn;
			} else {
				currSprite.sprite = spriteOff;
			}
		}
	}

	public void SetState(ESprite _state)
	{
		Debug.Log (_state);
		// The preference is read, negated and saved before the sprite changes, so the image
		// follows the stored value. Turning music on restarts the menu music, and turning SFX off
		// stops every playing effect.
		if (_state == ESprite.MUSIC) {
			bool bVal = PlayerPrefsPlus.Instance.GetBool(EKeys.KEY_MUSIC.ToString());
			bVal = !bVal;
			PlayerPrefsPlus.Instance.SetBool(EKeys.KEY_MUSIC.ToString(), bVal);
			if (bVal) {
				currSprite.sprite = spriteOn;
				SoundManager.Instance.PlayBackgroundMusic(EGameMusic.MUSIC_MENU);
			} else {
				currSprite.sprite = spriteOff;
				SoundManager.Instance.StopBackgroundMusic();
			}
			if (PlayerPrefsPlus.Instance.GetBool (EKeys.KEY_SFX.ToString ())) {
				SoundManager.Instance.PlaySfxOneShot (EAudioSource.AUDIO_SOURCE_MENU, EGameSfx.SFX_CLICK);
			}
		} else if (_state == ESprite.SFX) {
			bool bVal = PlayerPrefsPlus.Instance.GetBool(EKeys.KEY_SFX.ToString());
			bVal = !bVal;
			PlayerPrefsPlus.Instance.SetBool(EKeys.KEY_SFX.ToString(), bVal);
			if (bVal) {
				currSprite.sprite = spriteOn;
			} else {
				currSprite.sprite = spriteOff;
				SoundManager.Instance.StopAllSfx();
			}
			// This check runs after the flip, so switching SFX on plays the click and switching it
			// off does not.
			if (PlayerPrefsPlus.Instance.GetBool (EKeys.KEY_SFX.ToString ())) {
				SoundManager.Instance.PlaySfxOneShot (EAudioSource.AUDIO_SOURCE_MENU, EGameSfx.SFX_CLICK);
			}
		}
	}
}
