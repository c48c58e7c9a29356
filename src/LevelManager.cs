using UnityEngine;

/// <summary>
/// Kept across scenes: the cars, worlds and levels set in the scene, and the selection.
/// </summary>
public class LevelManager : MonoBehaviour
{
	public static LevelManager Instance { get; private set; }

	[SerializeField]
	private CarBase[] cars;

	[SerializeField]
	private WorldBase[] worlds;

	[SerializeField]
	private LevelBase[] levels;

	[HideInInspector]
	public int SelectedLevelId;

	void Awake ()
	{
		Instance = this;
		DontDestroyOnLoad (gameObject);
	}

	public CarBase GetCarInfo (int _index)
	{
		return _index >= 0 && _index < cars.Length ? cars [_index] : null;
	}

	public WorldBase[] GetAllWorldInfo ()
	{
		return worlds;
	}

	/// <summary>
	/// Kept as KEY_SELECTED_WORLD, which the world selection reads.
	/// </summary>
	public int SelectedWorldId {
		get { return PlayerPrefsPlus.Instance.GetInt (EKeys.KEY_SELECTED_WORLD.ToString ()); }
		set { PlayerPrefsPlus.Instance.SetInt (EKeys.KEY_SELECTED_WORLD.ToString (), value); }
	}

	public LevelBase GetCurrentLevelInfo ()
	{
		return SelectedLevelId >= 0 && SelectedLevelId < levels.Length ? levels [SelectedLevelId] : null;
	}
}
