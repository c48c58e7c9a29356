// Stand-in for the ad service (UnityEngine.Advertisements): there is no ad network here, so no ad is
// ready and Show reports Failed. Only a test's own call may make an ad ready (ready is internal);
// a ready ad, shown, reports Finished. Not the service's code.
using System;

namespace UnityEngine.Advertisements
{
	public enum ShowResult { Failed, Finished }

	public class ShowOptions
	{
		public Action<ShowResult> resultCallback;
	}

	public static class Advertisement
	{
		internal static bool ready;

		public static bool IsReady (string placementId) => ready;

		public static void Show (string placementId, ShowOptions options)
		{
			ShowResult result = ready ? ShowResult.Finished : ShowResult.Failed;
			ready = false;
			options.resultCallback (result);
		}
	}
}
