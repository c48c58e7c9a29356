// Stand-in for the analytics service's plug-in (GoogleAnalyticsV4): plain, it prints the screens
// that it is told of. Not the plug-in's code.
using System;
using UnityEngine;

public class GoogleAnalyticsV4 : MonoBehaviour
{
	public void LogScreen (string title) => Console.WriteLine ("Analytics screen: " + title);
}
