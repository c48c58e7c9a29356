/*
 * Counts any reachability but NotReachable, whether over a local network or a carrier, as online.
 */
using UnityEngine;

public class InternetReachability : Singleton<InternetReachability>
{
	public bool isInternetAvailable ()
	{
		return Application.internetReachability != NetworkReachability.NotReachable;
	}
}
