using UnityEngine;

/// <summary>
/// Referral codes through the game's server, for this device. Refused codes are reported through
/// the "AlreadyAppliedReferralCode" and "InvalidReferralCode" events.
/// </summary>
public class ReferralManager : Singleton<ReferralManager>
{
	public int ApplicableReferralCodes;

	public void ApplyReferralCode (string _code)
	{
		EReferralResult result = GameServer.ApplyReferralCode (SystemInfo.deviceUniqueIdentifier, _code);
		if (result == EReferralResult.APPLIED) {
			Debug.Log ("Referral Code Applied");
		} else if (result == EReferralResult.ALREADY_APPLIED) {
			EventManager.Instance.ExecuteEvent ("AlreadyAppliedReferralCode");
		} else {
			EventManager.Instance.ExecuteEvent ("InvalidReferralCode");
		}
	}

	/// <summary>
	/// How many devices applied this device's code.
	/// </summary>
	public void GetApplicableReferralCodes ()
	{
		ApplicableReferralCodes = GameServer.ReferralCount (SystemInfo.deviceUniqueIdentifier);
		Debug.Log ("Applicable Referral Codes: " + ApplicableReferralCodes);
	}
}
