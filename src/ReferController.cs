/*
 * Handles only the back button, fading to the main menu scene.
 */
using UnityEngine;
using UnityEngine.UI;

public class ReferController : MonoBehaviour
{
	void Start ()
	{
		
	}

	public void BackClicked()
	{
		Fader.Instance.FadeAndLoad(Util.GetEnumDescription(EScenes.SCENE_MAINMENU), false);
	}
}
