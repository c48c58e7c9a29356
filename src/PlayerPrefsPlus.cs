/*
 * Passes keys straight to Unity's PlayerPrefs. GetBool is true only for a stored 1, and a missing
 * key reads as 0, so it gives false.
 */
using UnityEngine;

/// <summary>
/// PlayerPrefs with bools, stored as 1 or 0.
/// </summary>
public class PlayerPrefsPlus : Singleton<PlayerPrefsPlus>
{
	public int GetInt (string _key)
	{
		return PlayerPrefs.GetInt (_key);
	}

	public void SetInt (string _key, int _value)
	{
		PlayerPrefs.SetInt (_key, _value);
	}

	public bool GetBool (string _key)
	{
		return PlayerPrefs.GetInt (_key) == 1;
	}

	public void SetBool (string _key, bool _value)
	{
		PlayerPrefs.SetInt (_key, _value ? 1 : 0);
	}
}
