// Stand-in for the game's server (sign-in and referral codes): plain and in memory. Each device that
// logs in gets its own referral code; another device may apply it once.
using System.Collections.Generic;
using System.Linq;

public enum EReferralResult { APPLIED, ALREADY_APPLIED, INVALID }

public static class GameServer
{
	static readonly Dictionary<string, string> codes = new Dictionary<string, string> ();
	static readonly Dictionary<string, string> applied = new Dictionary<string, string> ();

	// Returns the device's own referral code, the same every time.
	public static string LogIn (string deviceId)
	{
		if (!codes.TryGetValue (deviceId, out string code)) {
			codes [deviceId] = code = "REF" + (1001 + codes.Count);
		}
		return code;
	}

	public static EReferralResult ApplyReferralCode (string deviceId, string code)
	{
		if (applied.ContainsKey (deviceId)) {
			return EReferralResult.ALREADY_APPLIED;
		}
		if (!codes.ContainsValue (code) || codes.GetValueOrDefault (deviceId) == code) {
			return EReferralResult.INVALID;
		}
		applied [deviceId] = code;
		return EReferralResult.APPLIED;
	}

	// How many devices applied this device's code.
	public static int ReferralCount (string deviceId) => codes.TryGetValue (deviceId, out string code) ? applied.Values.Count (c => c == code) : 0;

	internal static void Clear ()
	{
		codes.Clear ();
		applied.Clear ();
	}
}
