using System;
using UnityEngine;

public class ShareDialogController
{
	private const string StoreUrl = "https://play.google.com/store/apps/details?id=com.example.carchase";

	/// <summary>
	/// Opens the web share dialog for the game's store page.
	/// </summary>
	public static void InviteFriendsClicked ()
	{
		Application.OpenURL ("https://www.facebook.com/sharer/sharer.php?u=" + Uri.EscapeDataString (StoreUrl));
	}
}
