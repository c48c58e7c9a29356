/*
 * Enumerations shared across the game. Several serve as array indexes or, through ToString, as
 * stored key names, so their order and spelling carry meaning.
 */
using System.ComponentModel;

public enum EKeys
{
	/// <summary>
	/// Values are stored under these names through ToString, so renaming a member loses the value
	/// saved for it.
	/// </summary>
	KEY_SELECTED_CAR,
	KEY_SELECTED_WORLD,
	KEY_TOTAL_STARS,
	KEY_TOTAL_GEMS,
	KEY_MUSIC,
	KEY_SFX,
}

public enum EGameMusic
{
	/// <summary>
	/// SoundManager takes musicClips by this value, as it takes sfxClips by EGameSfx.
	/// </summary>
	MUSIC_MENU,
}

public enum EGameSfx
{
	SFX_CLICK,
	GAME_SFX_CARSKIDS_0,
	GAME_SFX_CARSKIDS_1,
}

public enum EAudioSource
{
	AUDIO_SOURCE_MENU,
	AUDIO_SOURCE_GAME,
}

public enum EScenes
{
	[Description ("MainMenu")]
	SCENE_MAINMENU,
	[Description ("WorldSelection")]
	SCENE_WORLD_SELECTION,
	[Description ("LevelSelection")]
	SCENE_LEVEL_SELECTION,
	[Description ("CarSelection")]
	SCENE_CAR_SELECTION,
	[Description ("InApp")]
	SCENE_INAPP,
}

/// <summary>
/// Indexes MainMenuController's screenRef; SCREEN_NONE lies outside it.
/// </summary>
public enum EMenuPopScreen
{
	SCREEN_NONE = -1,
	SCREEN_WINDOW,
	SCREEN_APPLY,
	SCREEN_INVITE,
	SCREEN_HELP,
	SCREEN_CREDITS,
}

public enum EScroll
{
	SCROLL_DEFAULT,
	SCROLL_SHOW,
	SCROLL_HIDE,
}

public enum ESprite
{
	MUSIC,
	SFX,
}

public enum EPopupState
{
	POPUP_STATE_DEFAULT,
	POPUP_STATE_SHOW,
	POPUP_STATE_HIDE,
}

public enum EVehicleState
{
	VEHICLE_STATE_DEFAULT,
	VEHICLE_STATE_TURN_LEFT_START,
	VEHICLE_STATE_TURN_RIGHT_START,
	VEHICLE_STATE_UTURN_LEFT_START,
	VEHICLE_STATE_UTURN_RIGHT_START,
}

public enum EGameState
{
	GAME_STATE_MENU,
	GAME_STATE_GAMEPLAY,
	GAME_STATE_HIDEOUT_ENTER,
}
