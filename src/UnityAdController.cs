using UnityEngine;
using UnityEngine.Advertisements;

/// <summary>
/// Rewarded ads; a finished ad revives the vehicle, as spending gems does.
/// </summary>
public class UnityAdController : Singleton<UnityAdController>
{
	private const string rewardedPlacement = "rewardedVideo";

	public bool isAdReady ()
	{
		return Advertisement.IsReady (rewardedPlacement);
	}

	public void ShowRewardedAd ()
	{
		Advertisement.Show (rewardedPlacement, new ShowOptions { resultCallback = HandleShowResult });
	}

	private void HandleShowResult (ShowResult _result)
	{
		if (_result == ShowResult.Finished) {
			EventManager.Instance.ExecuteEvent ("ReviveVehicle");
		} else {
			Debug.Log ("Ad " + _result);
		}
	}
}
