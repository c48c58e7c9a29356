/*
 * Drives the whole program through its command interface and checks what it prints and what state
 * its scene objects end up in. Commands such as click, tap, wait, scene, type, swipe and key are
 * plain strings handed to Program.Execute. Start boots the program and Run sends more commands,
 * each returning the captured console text. Waits within one test add up, so the timing checks
 * count seconds from start-up. Several tests set PlayerPrefs before Start so the first scene loads
 * with those values.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using PigeonCoopToolkit.Effects.Trails;
using UnityEngine;
using UnityEngine.Advertisements;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using Xunit;

[assembly: CollectionBehavior (DisableTestParallelization = true)]

// Each job run as the program runs it: the example's scenes, the host's frames and typed commands.
public class JobTests
{
	/// <summary>
	/// Console.SetOut is process-wide, which is why the assembly turns off test parallelization:
	/// two tests at once would write into each other's writer.
	/// </summary>
	readonly StringWriter output = new StringWriter ();

	/// <summary>
	/// xUnit builds a new instance for every test, so Host.Reset and the console capture run before
	/// each one.
	/// </summary>
	public JobTests ()
	{
		Host.Reset ();
		Console.SetOut (output);
	}

	/// <summary>
	/// Returns everything written since the constructor, start-up logs included, because unlike Run
	/// it does not clear the writer first.
	/// </summary>
	string Start (params string[] commands)
	{
		Program.Start ();
		Array.ForEach (commands, c => Program.Execute (c));
		return output.ToString ();
	}

	/// <summary>
	/// Clears the captured text first, so the result holds only what these commands printed, and
	/// earlier output is gone from the writer for later calls too.
	/// </summary>
	string Run (params string[] commands)
	{
		output.GetStringBuilder ().Clear ();
		Array.ForEach (commands, c => Program.Execute (c));
		return output.ToString ();
	}

	/// <summary>
	/// First throws when no object has that name, so a misspelt name fails the test instead of
	/// giving null.
	/// </summary>
	static GameObject Obj (string name) => Host.objects.First (o => o.name == name);
	/// <summary>
	/// Gives null for a parameter the animator has never been given, which lets the popup tests
	/// tell not-yet-shown from a state of 0.
	/// </summary>
	static object Param (string name, string parameter) => Obj (name).GetComponent<Animator> ().parameters.GetValueOrDefault (parameter);
	/// <summary>
	/// Single needs exactly one parameter set to true; the panel's state is that parameter's name,
	/// and zero or two true ones throw.
	/// </summary>
	static string State (string panel) => Obj (panel).GetComponent<Animator> ().parameters.Single (p => p.Value is true).Key;
	static string Sprite (string name) => Obj (name).GetComponent<Image> ().sprite.name;
	static Text Text (string name) => Obj (name).GetComponent<Text> ();
	/// <summary>
	/// Null when the object is inactive, so a hidden error text never equals a message, even one
	/// still held in its text.
	/// </summary>
	static string Shown (string name) => Obj (name).activeSelf ? Text (name).text : null;

	[Fact]
	public void MainMenuOpens ()
	{
		// Music on, and a referral already applied for this device before start-up, so the menu
		// plays music and later reports one applied code.
		PlayerPrefs.SetInt ("KEY_MUSIC", 1);
		GameServer.ApplyReferralCode ("friend", GameServer.LogIn (SystemInfo.deviceUniqueIdentifier));
		string shown = Start ();
		Assert.Contains ("Audio AudioMusic: play MUSIC_MENU (loop)", shown);
		Assert.Contains ("Analytics screen: Inside Main Menu Scene", shown);
		Assert.Equal ("SwitchMusicOn", Sprite ("SwitchMusic"));
		Transform car = Obj ("MenuCar(Clone)").transform, police = Obj ("PoliceCar(Clone)").transform;
		Assert.Equal ((new Vector3 (-2, 0, 0), new Vector3 (0.5f, 0.5f, 0.5f)), (car.position, car.localScale));
		Assert.Equal ((new Vector3 (2, 0, 0), new Vector3 (0.65f, 0.65f, 0.65f)), (police.position, police.localScale));
		Assert.False (Obj ("TextReferralError").activeSelf);
		// The referral count is printed between 1.4 and 1.5 seconds after start: nothing by 1.4,
		// the line once 0.1 more has passed.
		Assert.DoesNotContain ("Applicable", Run ("wait 1.4"));
		Assert.Contains ("Applicable Referral Codes: 1", Run ("wait 0.1"));
	}

	[Fact]
	public void ScenesChangeThroughTheFader ()
	{
		Program.Start ();
		// The click only starts the fade; the scene changes 0.5 seconds later, once the Fader's
		// fade parameter has been set.
		Assert.DoesNotContain ("Scene:", Run ("click PlayClicked"));
		Assert.Equal (true, Param ("Fader", "fade"));
		Assert.Contains ("Scene: WorldSelection", Run ("wait 0.5"));
		// Each row loads a scene directly first, so every transition starts from a known scene.
		Assert.Contains ("Scene: CarSelection", Run ("scene MainMenu", "click CarSelectionClicked", "wait 0.5"));
		Assert.Contains ("Scene: InApp", Run ("scene MainMenu", "click StoreClicked", "wait 0.5"));
		Assert.Contains ("Scene: MainMenu", Run ("scene Refer", "click BackClicked", "wait 0.5"));
		Assert.Contains ("Scene: MainMenu", Run ("scene WorldSelection", "button Menu", "wait 0.5"));
		Assert.Contains ("Scene: InApp", Run ("scene WorldSelection", "click StoreClicked", "wait 0.5"));
		// Escape goes back once, however often the player presses back.
		Assert.Single (Run ("scene WorldSelection", "key Escape", "button Menu", "click BackClicked", "wait 0.5").Split ('\n'), l => l == "Scene: MainMenu");
	}

	[Fact]
	public void SidePanelsShowHideAndReturnToDefault ()
	{
		Program.Start ();
		// Both side panels start in the default state; one click shows a panel, a second hides it,
		// and the hide-done callback returns it to default.
		Assert.Equal (("default", "default"), (State ("SettingsPanel"), State ("SharePanel")));
		Run ("click SettingsClicked");
		Assert.Equal ("show", State ("SettingsPanel"));
		Run ("click SettingsClicked");
		Assert.Equal ("hide", State ("SettingsPanel"));
		Run ("click scrollLeftHideDone", "click ShareClicked");
		Assert.Equal (("default", "show"), (State ("SettingsPanel"), State ("SharePanel")));
		Run ("click ShareClicked", "click scrollRightHideDone");
		Assert.Equal ("default", State ("SharePanel"));
	}

	[Fact]
	public void OnePopupScreenAtATime ()
	{
		Program.Start ();
		// Rows run in order, each click leaving just the named screen active or, for the last,
		// none; SingleOrDefault throws if two screens are active at once.
		foreach ((string click, string screen) in new[] { ("ApplyReferralCodeClicked", "ScreenApply"), ("InviteFriendsClicked", "ScreenInvite"),
			("HelpClicked", "ScreenHelp"), ("CreditsClicked", "ScreenCredits"), ("ReferralCloseClicked", "ScreenWindow"), ("ClosePopClicked", null) }) {
			Run ("click " + click);
			Assert.Equal (screen, Host.objects.Where (o => o.name.StartsWith ("Screen") && o.activeSelf).SingleOrDefault ()?.name);
		}
	}

	[Fact]
	public void ApplyReferralCode ()
	{
		// Logging in as another account before start yields a valid code that belongs to someone
		// else.
		string friendCode = GameServer.LogIn ("friend");
		Start ("click ApplyReferralCodeClicked", "click ApplyClicked");
		Assert.Equal ("Enter Referral Code", Shown ("TextReferralError"));
		Assert.Equal (Color.red, Text ("TextReferralError").color);
		// The errors come in order: empty input, then no connection with text typed, then an
		// unknown code; each check needs the earlier condition cleared.
		Run ("type XYZ", "offline", "click ApplyClicked");
		Assert.Equal ("No Internet Connection", Shown ("TextReferralError"));
		Run ("online", "click ApplyClicked");
		Assert.Equal ("Invalid Referral Code", Shown ("TextReferralError"));
		Assert.Contains ("Referral Code Applied", Run ("type " + friendCode, "click ApplyClicked"));
		Assert.Null (Shown ("TextReferralError"));
		Run ("click ApplyClicked");
		Assert.Equal ("Referral Code Already Applied", Shown ("TextReferralError"));
	}

	[Fact]
	public void InviteFriends ()
	{
		// The share link carries the store address percent-encoded as its u query value.
		Assert.Contains ("Open URL: https://www.facebook.com/sharer/sharer.php?u=https%3A%2F%2Fplay.google.com", Start ("click InviteClicked"));
		// Offline, no link is opened and the invite error text shows instead.
		Assert.DoesNotContain ("Open URL", Run ("offline", "click InviteClicked"));
		Assert.Equal ("No Internet Connection", Shown ("TextInviteError"));
	}

	[Fact]
	public void MusicAndSoundSwitches ()
	{
		// With KEY_MUSIC unset the menu starts silent; the first toggle turns music on and stores
		// 1.
		Assert.DoesNotContain ("MUSIC_MENU", Start ());
		Assert.Contains ("AudioMusic: play MUSIC_MENU (loop)", Run ("click ToggleMusic"));
		Assert.Equal ((1, "SwitchMusicOn"), (PlayerPrefs.GetInt ("KEY_MUSIC"), Sprite ("SwitchMusic")));
		Assert.Contains ("AudioMusic: stop MUSIC_MENU", Run ("click ToggleMusic"));
		Assert.Equal ((0, "SwitchMusicOff"), (PlayerPrefs.GetInt ("KEY_MUSIC"), Sprite ("SwitchMusic")));
		Assert.Contains ("AudioMenu: one shot SFX_CLICK", Run ("click ToggleSfx"));
		Assert.Equal ((1, "SwitchSfxOn"), (PlayerPrefs.GetInt ("KEY_SFX"), Sprite ("SwitchSfx")));
		string off = Run ("click ToggleSfx");
		Assert.Contains ("AudioGame: stop", off);
		// Only the text after the stop is searched, so a click sound played before muting passes
		// but one after it fails.
		Assert.DoesNotContain ("SFX_CLICK", off.Substring (off.IndexOf (": stop")));
		Assert.Equal ("SwitchSfxOff", Sprite ("SwitchSfx"));
	}

	[Fact]
	public void LinksAndQuit ()
	{
		// Escape on the main menu quits the application.
		string shown = Start ("click MoreGamesClicked", "click RateusClicked", "key Escape");
		Assert.Contains ("Open URL: https://play.google.com/store/apps/dev?id=", shown);
		Assert.Contains ("Open URL: market://details?id=com.example.carchase", shown);
		Assert.Contains ("Application quit", shown);
	}

	[Fact]
	public void WorldSelectionUnlocksByStarsAndSelectsTheLastWorld ()
	{
		// Ten stars unlock City and Desert but not Snow, and world 1, Desert, starts selected.
		PlayerPrefs.SetInt ("KEY_TOTAL_STARS", 10);
		PlayerPrefs.SetInt ("KEY_SELECTED_WORLD", 1);
		Start ("scene WorldSelection");
		Button[] buttons = Host.Find<Button> ();
		Assert.Equal (new[] { "City", "Desert", "Snow" }, buttons.Select (b => b.transform.FindChild ("TextWorldName").GetComponent<Text> ().text));
		Assert.Equal (new[] { "City", "Desert", "Snow" }, buttons.Select (b => b.GetComponent<Image> ().sprite.name));
		Assert.Equal (new[] { true, true, false }, buttons.Select (b => b.interactable));
		Assert.Equal (new[] { false, false, true }, buttons.Select (b => b.transform.FindChild ("ImageOverlay").gameObject.activeSelf));
		Assert.Same (buttons [1].gameObject, EventSystem.current.currentSelectedGameObject);
		// The content moves, not the view, so the selected world comes to stand where the view is.
		ScrollRect scroll = Host.Find<ScrollRect> () [0];
		// One world step is 300 units of content offset here: world 1 puts the content at -300,
		// world 0 at 0.
		Assert.Equal (new Vector2 (-300, 0), scroll.content.anchoredPosition);
		Run ("select City", "wait 0.5");
		Assert.Equal (new Vector2 (0, 0), scroll.content.anchoredPosition);
		// After 0.5 seconds of sliding, City's button sits exactly on the view's position.
		Assert.Equal (scroll.transform.position, buttons [0].transform.position);
		// A locked world's button is not interactable, so tapping it prints No button Snow and
		// changes nothing.
		Assert.Contains ("No button Snow", Run ("tap Snow"));
		Assert.Contains ("Scene: LevelSelection", Run ("tap City", "wait 0.5"));
		Assert.Equal (0, PlayerPrefs.GetInt ("KEY_SELECTED_WORLD"));
	}

	[Fact]
	public void SwipesTurnTheCarWhichDrivesForward ()
	{
		// KEY_SFX on, so the skid sound is heard.
		PlayerPrefs.SetInt ("KEY_SFX", 1);
		Start ("scene Gameplay");
		Transform car = Obj ("PlayerCar").transform;
		// The first swipe goes left, from x 100 to 10, and starts the skid trail.
		Assert.Contains ("AudioGame: play GAME_SFX_CARSKIDS_", Run ("swipe 100 100 10 100"));
		Assert.True (Obj ("SkidMarkLeft").GetComponent<Trail> ().Emit);
		// Rows run in sequence on the same car, so each expected yaw and vehiclestate follow from
		// the swipes before; the first row, whose command is empty, checks what the left swipe
		// did. Once vehiclestate is 4, further swipes, down to a zero-length one, leave yaw 0 and
		// state 4.
		foreach ((string swipe, float yaw, int state) in new[] { ("", 270f, 1), ("swipe 10 100 100 100", 0, 2), ("swipe 100 100 100 10", 180, 3),
			("swipe 100 100 100 10", 0, 4), ("swipe 100 10 100 100", 0, 4), ("swipe 5 5 5 5", 0, 4) }) {
			Run (swipe);
			// Rounding before the modulo folds a yaw of 359.6 to 360 and then 0, so straight ahead
			// compares as 0.
			Assert.Equal ((yaw, state), (MathF.Round (car.eulerAngles.y) % 360, (int)Param ("PlayerCar", "vehiclestate")));
		}
		Vector3 before = car.position;
		Run ("wait 1");
		// The car drives 20 units along z in one second, checked to two decimals.
		Assert.Equal (before.z + 20, car.position.z, 2);
		// Outside the play state the car holds still.
		GameManager.Instance.GameState = EGameState.GAME_STATE_MENU;
		before = car.position;
		Run ("wait 1");
		Assert.Equal (before, car.position);
	}

	[Fact]
	public void CarFollowsThePathThenHandsOverToSwipes ()
	{
		Start ("scene Gameplay");
		VehicleController car = Host.Find<VehicleController> () [0];
		// With the swipe controller off, only the path mover moves the car until the path hands
		// control back.
		car.enabled = false;
		int reached = 0;
		EventManager.Instance.RegisterEvent ("VehicleSplineReached", () => reached++);
		Run ("click FollowSpline", "wait 0.5", "click PauseSpline");
		Assert.True (Obj ("Smoke").activeSelf);
		Vector3 paused = car.transform.position;
		Run ("wait 1");
		Assert.Equal (paused, car.transform.position);
		// The car has left the origin during its first 0.5 seconds on the path.
		Assert.NotEqual (Vector3.zero, paused);
		Run ("click ResumeSpline", "wait 3");
		// Within 3 seconds of resuming the path ends: the reached event fires once, the swipe
		// controller is back on and the path mover is off.
		Assert.Equal ((1, true, false), (reached, car.enabled, Obj ("PlayerCar").GetComponent<SWS.splineMove> ().enabled));
		Run ("click SlowSpeedDown", "wait 2");
		// SlowSpeedDown brings the speed to 10 within 2 seconds.
		Assert.Equal (10, car.speed);
	}

	[Fact]
	public void ReviveOffer ()
	{
		// Seven gems pay for one five-gem revival, leaving two, too few for a second.
		PlayerPrefs.SetInt ("KEY_TOTAL_GEMS", 7);
		Start ("scene Gameplay");
		int revived = 0;
		EventManager.Instance.RegisterEvent ("ReviveVehicle", () => revived++);
		Assert.Contains (Text ("TextMessage").text, new[] { "So Close!", "Try Again!", "Almost Escaped!" });
		// The popup has no popstate yet; after 1 second it gets state 1.
		Assert.Null (Param ("RevivePopup", "popstate"));
		Run ("wait 1");
		Assert.Equal ((1, false, true), (Param ("RevivePopup", "popstate"), Obj ("ButtonWatchVideo").activeSelf, Obj ("Button5Gems").activeSelf));
		Assert.Contains (Host.Find<Text> (), t => t.text == "5 Gems");
		Run ("click StartRevivalTimer", "wait 5");
		// The timer drains over five seconds to a fill of 0, moving the popup to state 2.
		Assert.Equal ((0f, 2), (Obj ("ImageTimer").GetComponent<Image> ().fillAmount, Param ("RevivePopup", "popstate")));
		Run ("tap 5 Gems");
		// Tapping pays 7 - 5 = 2 gems, revives once, returns popstate to 0 and refills the timer.
		Assert.Equal ((2, 1, 0, 1f), (PlayerPrefs.GetInt ("KEY_TOTAL_GEMS"), revived, Param ("RevivePopup", "popstate"), Obj ("ImageTimer").GetComponent<Image> ().fillAmount));
		// Too few gems left, and no ad to watch: neither revives.
		Assert.Contains ("Ad Failed", Run ("click Spend5GemsClicked", "click WatchVideoClicked"));
		Assert.Equal ((2, 1), (PlayerPrefs.GetInt ("KEY_TOTAL_GEMS"), revived));
		Advertisement.ready = true;
		// Switching the popup off and on with an ad ready, then waiting a second, lets Watch Video
		// be tapped, which revives a second time.
		Obj ("RevivePopup").SetActive (false);
		Obj ("RevivePopup").SetActive (true);
		Run ("wait 1", "tap Watch Video");
		Assert.Equal (2, revived);
	}

	[Fact]
	public void ResultScreenShowsStarsTicksAndTimes ()
	{
		Start ("scene Gameplay", "click SetResultStats");
		// The level's stats as first set give two of three stars: completed, no star taken.
		Assert.Equal (new[] { "StarActive", "StarActive", "StarInactive" }, new[] { 1, 2, 3 }.Select (i => Sprite ("ImageStar" + i)));
		Assert.Equal (("Tick", "Cross"), (Sprite ("TickCompleted"), Sprite ("TickStar")));
		// 75 seconds shows as 01:15 in green against the 90 required, 01:30.
		Assert.Equal (("01:15", Color.green, "01:30"), (Text ("TimeTakenTime").text, Text ("TimeTakenTime").color, Text ("TimeRequiredTime").text));
		LevelBase level = LevelManager.Instance.GetCurrentLevelInfo ();
		// 95 seconds, past the 90 required, shows as 01:35 in red, and taking the star turns its
		// cross into a tick.
		level.TimeTakenToComplete = 95;
		level.StarTaken = true;
		Run ("click SetResultStats");
		Assert.Equal (("Tick", "01:35", Color.red), (Sprite ("TickStar"), Text ("TimeTakenTime").text, Text ("TimeTakenTime").color));
	}

	[Fact]
	public void PopupShowsAfterItsDelayAndHides ()
	{
		// The popup first gets a popstate between 0.9 and 1.0 seconds after start.
		Start ("scene Gameplay", "wait 0.9");
		Assert.Null (Param ("Popup", "popstate"));
		Run ("wait 0.1");
		Assert.Equal (1, Param ("Popup", "popstate"));
		// The hide-done callback deactivates the popup's object.
		Run ("click PopHideDone");
		Assert.False (Obj ("Popup").activeSelf);
	}

	[Fact]
	public void BackdropScrollsAndWraps ()
	{
		Program.Start ();
		Material material = Host.Find<Renderer> () [0].material;
		float start = material.mainTextureOffset.x;
		Run ("wait 1");
		// The offset grows 0.25 a second; after 4 seconds in all it has moved 1.0 and is back at
		// its start.
		Assert.Equal (start + 0.25f, material.mainTextureOffset.x, 2);
		Run ("wait 3");
		Assert.Equal (start, material.mainTextureOffset.x, 2);
	}

	[Fact]
	public void MainMenuWithoutAnalyticsStillSpawnsTheCars ()
	{
		Program.Start ();
		// Deactivating the analytics object before reloading the menu makes it log that GAv4 is
		// missing, yet exactly one menu car still spawns.
		Obj ("GoogleAnalytics").SetActive (false);
		string shown = Run ("scene MainMenu");
		Assert.Contains ("GAv4 is NULL", shown);
		Assert.Single (Host.Find<Transform> (), t => t.gameObject.name == "MenuCar(Clone)");
	}

	[Fact]
	public void UnknownSelectedCarSpawnsNoCars ()
	{
		// Car 1 has no car info, so no clones of any kind are spawned.
		PlayerPrefs.SetInt ("KEY_SELECTED_CAR", 1);
		Assert.Contains ("Current Car Info is NULL", Start ());
		Assert.DoesNotContain (Host.Find<Transform> (), t => t.gameObject.name.EndsWith ("(Clone)"));
	}
}
