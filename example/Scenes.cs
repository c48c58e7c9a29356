/*
 * Builds each scene in code and registers the builders by name for Host.Load, which runs one when
 * SceneManager loads that name. Builders create GameObjects, add the game's components and fill
 * their serialized fields, private ones included, through Set. Host.Load wakes the new components
 * only after the builder returns, so every field set here is in place before any Awake or Start
 * reads it.
 */
using System;
using System.Linq;
using System.Reflection;
using PigeonCoopToolkit.Effects.Trails;
using SWS;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.EventSystems;
using UnityEngine.UI;

/// <summary>
/// The scenes, as the editor would hold them: only the objects that the scripts look up, with their
/// inspector fields set.
/// </summary>
public static class Scenes
{
	public static void Register ()
	{
		Host.Scenes ["Preload"] = Preload;
		Host.Scenes ["MainMenu"] = MainMenu;
		Host.Scenes ["WorldSelection"] = WorldSelection;
		Host.Scenes ["Refer"] = () => new GameObject ("Refer").AddComponent<ReferController> ();
		// Names without a builder, such as LevelSelection or CarSelection from EScenes, still
		// clear the scene in Host.Load but build nothing.
		Host.Scenes ["Gameplay"] = Gameplay;
	}

	// The managers, kept across scenes.
	static void Preload ()
	{
		new GameObject ("GameManager").AddComponent<GameManager> ();
		GameObject sound = new GameObject ("SoundManager");
		// SoundManager indexes these by enum cast. The sources follow EAudioSource order, menu 0
		// and game 1. The clips come from Enum.GetNames, which lists names by value, so clip i is
		// named for enum value i.
		sound.AddComponent<SoundManager> ()
			.Set ("sfxSources", new[] { New<AudioSource> ("AudioMenu", sound), New<AudioSource> ("AudioGame", sound) })
			.Set ("musicSource", New<AudioSource> ("AudioMusic", sound))
			.Set ("sfxClips", Enum.GetNames<EGameSfx> ().Select (n => new AudioClip { name = n }).ToArray ())
			.Set ("musicClips", Enum.GetNames<EGameMusic> ().Select (n => new AudioClip { name = n }).ToArray ());
		GameObject fader = new GameObject ("Fader");
		// With 0.5 s of fade, the load that FadeAndLoad schedules comes 10 frames of 0.05 s later.
		fader.AddComponent<Fader> ().Set ("animatorRef", fader.AddComponent<Animator> ()).Set ("fadeTime", 0.5f);
		new GameObject ("LevelManager").AddComponent<LevelManager> ()
			.Set ("cars", new[] { new CarBase { menuCar = Host.Prefab ("MenuCar") } })
			.Set ("worlds", new[] { World ("City", 0), World ("Desert", 10), World ("Snow", 20) })
			.Set ("levels", new[] { new LevelBase { TimeRequiredToComplete = 90, TimeTakenToComplete = 75, LevelCompleted = true } });
		// Tagged so scripts can look it up by tag; DontDestroyOnLoad keeps it through every later
		// scene load.
		GameObject analytics = new GameObject ("GoogleAnalytics") { tag = "GoogleAnalytics" };
		analytics.AddComponent<GoogleAnalyticsV4> ();
		UnityEngine.Object.DontDestroyOnLoad (analytics);
	}

	static void MainMenu ()
	{
		// The order follows EMenuPopScreen, so screenRef[1] is ScreenApply and [2] is
		// ScreenInvite. All start inactive, and Host.Find sees only active objects, so the objects
		// under them, such as the referral InputField, are out of reach until a screen is shown.
		GameObject[] screens = new[] { "ScreenWindow", "ScreenApply", "ScreenInvite", "ScreenHelp", "ScreenCredits" }.Select (n => new GameObject (n)).ToArray ();
		Array.ForEach (screens, s => s.SetActive (false));
		GameObject left = new GameObject ("SettingsPanel"), right = new GameObject ("SharePanel");
		new GameObject ("MainMenu").AddComponent<MainMenuController> ()
			.Set ("screenRef", screens)
			.Set ("referralCodeRef", New<InputField> ("InputReferralCode", screens [1]))
			.Set ("referralError", New<Text> ("TextReferralError", screens [1]))
			.Set ("inviteError", New<Text> ("TextInviteError", screens [2]))
			.Set ("playerCarTransRef", Spot ("PlayerCarSpot", -2, 0))
			.Set ("policeTransRef", Spot ("PoliceCarSpot", 2, 0))
			.Set ("policePrefab", Host.Prefab ("PoliceCar"))
			.Set ("leftScrollRef", left.AddComponent<MenuLeftScroll> ().Set ("animatorRef", left.AddComponent<Animator> ()))
			.Set ("rightScrollRef", right.AddComponent<MenuRightScroll> ().Set ("animatorRef", right.AddComponent<Animator> ()))
			.Set ("switchMusicRef", Switch ("SwitchMusic", ESprite.MUSIC))
			.Set ("switchSfxRef", Switch ("SwitchSfx", ESprite.SFX));
		GameObject backdrop = new GameObject ("Backdrop");
		backdrop.AddComponent<Renderer> ();
		backdrop.AddComponent<ParallaxScrolling> ().Set ("speed", 0.25f);
	}

	static void WorldSelection ()
	{
		EventSystem events = new GameObject ("EventSystem").AddComponent<EventSystem> ();
		// Laid out before the scroll view looks at it, as Unity's layout does each frame.
		HorizontalLayoutGroup content = New<HorizontalLayoutGroup> ("Content");
		content.spacing = 300;
		ScrollRect scroll = New<ScrollRect> ("ScrollView");
		scroll.content = (RectTransform)content.transform;
		content.transform.SetParent (scroll.transform);
		scroll.gameObject.AddComponent<WorldMenuScroll> ();
		// WorldController gets the same content object that the scroll view scrolls.
		new GameObject ("WorldSelection").AddComponent<WorldController> ().Set ("eventSystemRef", events).Set ("parentCanvasObject", content.gameObject);
	}

	// The gameplay parts; the level code that would run them is not part of this project.
	static void Gameplay ()
	{
		// Set during the build, so the game state is already gameplay before any gameplay script
		// wakes.
		GameManager.Instance.GameState = EGameState.GAME_STATE_GAMEPLAY;
		// MainCamera is the tag that Unity's Camera.main looks for.
		new GameObject ("Main Camera") { tag = "MainCamera" }.AddComponent<Camera> ();
		GameObject car = new GameObject ("PlayerCar"), smoke = new GameObject ("Smoke");
		smoke.transform.SetParent (car.transform);
		smoke.SetActive (false);
		splineMove spline = car.AddComponent<splineMove> ();
		spline.speed = 5;
		// The path runs 10 units along x between the two waypoints.
		spline.waypoints = new[] { Spot ("Waypoint1", 0, 10), Spot ("Waypoint2", 10, 10) };
		VehicleController vehicle = car.AddComponent<VehicleController> ()
			.Set ("vehicleAnimatorRef", car.AddComponent<VehicleAnimator> ().Set ("animatorRef", car.AddComponent<Animator> ()))
			.Set ("vehicleSplineMoveRef", spline)
			.Set ("smokeObj", smoke)
			.Set ("skidMarksRef", new[] { New<Trail> ("SkidMarkLeft", car), New<Trail> ("SkidMarkRight", car) });
		vehicle.speed = 20;
		// pathEnd calls VehicleSplineReached; no other listener is added here.
		spline.pathEnd.AddListener (vehicle.VehicleSplineReached);

		GameObject revive = new GameObject ("RevivePopup");
		RevivalController revival = revive.AddComponent<RevivalController> ();
		// Program's tap command finds this button by the label "Watch Video". The gem button's
		// label starts empty, so tap cannot reach it until something sets that label.
		Text video = Labelled ("ButtonWatchVideo", "Watch Video", revive, revival.WatchVideoClicked);
		Text gems = Labelled ("Button5Gems", "", revive, revival.Spend5GemsClicked);
		revival.Set ("revivalTimer", New<Image> ("ImageTimer", revive))
			.Set ("reviveGem", gems)
			.Set ("message", New<Text> ("TextMessage", revive))
			.Set ("animatorRef", revive.AddComponent<Animator> ())
			.Set ("delay", 1f)
			.Set ("reviveBtn", new[] { video.transform.parent.gameObject, gems.transform.parent.gameObject })
			.Set ("tryMessage", new[] { "So Close!", "Try Again!", "Almost Escaped!" });
		revival.reviveGemCount = 5;

		GameObject result = new GameObject ("ResultScreen");
		result.AddComponent<StatsController> ()
			.Set ("spriteTick", new Sprite { name = "Tick" })
			.Set ("spriteCross", new Sprite { name = "Cross" })
			.Set ("starActive", new Sprite { name = "StarActive" })
			.Set ("starUnActive", new Sprite { name = "StarInactive" })
			.Set ("imageStar", Enumerable.Range (1, 3).Select (i => New<Image> ("ImageStar" + i, result)).ToArray ())
			.Set ("resultData", new CResult { levelData = new[] { "Completed", "Time", "Star" }.Select (n => new CResult.CLevelData {
				tick = New<Image> ("Tick" + n, result), timeTaken = New<Text> ("TimeTaken" + n, result), timeRequired = New<Text> ("TimeRequired" + n, result)
			}).ToArray () });

		GameObject popup = new GameObject ("Popup");
		PopupController controller = popup.AddComponent<PopupController> ().Set ("animatorRef", popup.AddComponent<Animator> ()).Set ("delayTime", 1f);
		popup.AddComponent<PopupEventObserver> ().Set ("popupControllerRef", controller);
	}

	// Sets an inspector field, private ones too.
	static T Set<T> (this T component, string field, object value) where T : Component
	{
		// An unknown name gives null from GetField and so a NullReferenceException. A private
		// field declared on a base class is not found either, since GetField does not return a
		// base class's private fields. Returning the component lets the calls chain.
		component.GetType ().GetField (field, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic).SetValue (component, value);
		return component;
	}

	static T New<T> (string name, GameObject parent = null) where T : Component, new()
	{
		T component = new GameObject (name).AddComponent<T> ();
		// A null parent leaves the object at the scene root.
		component.transform.SetParent (parent?.transform);
		return component;
	}

	static Transform Spot (string name, float x, float z)
	{
		Transform spot = new GameObject (name).transform;
		spot.position = new Vector3 (x, 0, z);
		return spot;
	}

	static WorldBase World (string name, int stars)
	{
		// Every world starts available and locked; only starsToUnlock (0, 10 and 20 above) tells
		// them apart.
		return new WorldBase { worldName = name, imageWorld = new Sprite { name = name }, starsToUnlock = stars, IsAvailable = true, IsLocked = true };
	}

	static SwitchImage Switch (string name, ESprite state)
	{
		Image image = New<Image> (name);
		return image.gameObject.AddComponent<SwitchImage> ().Set ("State", state).Set ("currSprite", image)
			.Set ("spriteOn", new Sprite { name = name + "On" }).Set ("spriteOff", new Sprite { name = name + "Off" });
	}

	static Text Labelled (string name, string label, GameObject parent, UnityAction click)
	{
		Button button = New<Button> (name, parent);
		button.onClick.AddListener (click);
		// Named Text and placed under the button, as LabelledButton in Program expects, since it
		// takes the Text's parent as the button.
		Text text = New<Text> ("Text", button.gameObject);
		text.text = label;
		return text;
	}
}
