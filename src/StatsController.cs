/*
 * Fills a level result screen from the current level's info, fetched once in Awake from
 * LevelManager. SetResultStats lights as many star images as stars were achieved. It then writes
 * the resultData.levelData rows: row 0 shows a tick or cross for completion, row 2 shows one for
 * the star taken, and row 1 shows the taken and required times, with the taken time green if the
 * level finished in time and red otherwise.
 */
using UnityEngine;
using UnityEngine.UI;

public class StatsController : MonoBehaviour {

	#region Inspector Attributes
	[SerializeField]
	private Sprite spriteTick;
	[SerializeField]
	private Sprite spriteCross;
	[SerializeField]
	private Sprite starActive;
	[SerializeField]
	private Sprite starUnActive;

	[SerializeField]
	private Image[] imageStar;
	#endregion
	[SerializeField]
	private CResult resultData;
	#region Private Attributes
	private LevelBase currLevelInfo;
	#endregion

	#region Private Methods
	private void Awake()
	{
		// Because this is fetched in Awake, SetResultStats must run after this object has awoken;
		// a null result is only logged.
		currLevelInfo = LevelManager.Instance.GetCurrentLevelInfo ();
		if (currLevelInfo == null) {
			Debug.Log ("Current Level Info is NULL");
		}
		if (spriteTick == null || spriteCross == null ) {
			Debug.Log ("Sprite is NULL");
		}
		if (starActive == null || starUnActive == null) {
			Debug.Log ("Sprite is NULL");
		}
	}
	#endregion

	#region Public Methods
	public void SetResultStats()
	{
		for (int i = 0; i < imageStar.Length; i++) {
			// With three images and StarAchievedCount 2, indices 0 and 1 get starActive and index
			// 2 gets starUnActive.
			if (i < currLevelInfo.StarAchievedCount) {
				imageStar [i].sprite = starActive;
			} else {
				imageStar [i].sprite = starUnActive;
			}
		}

		if (currLevelInfo.LevelCompleted == true) {
			resultData.levelData[0].tick.sprite = spriteTick;
		} else {
			resultData.levelData[0].tick.sprite = spriteCross;
		}

		if (currLevelInfo.StarTaken == true) {
			resultData.levelData[2].tick.sprite = spriteTick;
		} else {
			resultData.levelData[2].tick.sprite = spriteCross;
		}

		if (currLevelInfo.IsLevelCompletedInTime) {
			resultData.levelData [1].timeTaken.color = Color.green;
			resultData.levelData [1].timeTaken.text = GameUtils.getFormattedTimeFromSecond (currLevelInfo.TimeTakenToComplete);
			resultData.levelData[1].timeRequired.text = GameUtils.getFormattedTimeFromSecond (currLevelInfo.TimeRequiredToComplete);
		} else {
			resultData.levelData [1].timeTaken.color = Color.red;
			resultData.levelData[1].timeTaken.text = GameUtils.getFormattedTimeFromSecond (currLevelInfo.TimeTakenToComplete);
			resultData.levelData[1].timeRequired.text = GameUtils.getFormattedTimeFromSecond (currLevelInfo.TimeRequiredToComplete);
		}
	}
	#endregion
}
