/*
 * Runs the media gallery screen. A static instance lets MediaMenuItem restore taps through
 * EnableTaps after a video or comic ends. Start switches the music to the motion comics theme, and
 * Back restores the main theme.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class MediaMenu : BaseMenu
{
	private static MediaMenu instance;
	private bool isReady = false;

	protected override void OnAwake()
	{
		// CACHE MediaMenu.instance MAINLY SO THAT COMICS CAN RE-ENABLE TAPS
		instance = this;
	}

	public void Start()
	{
		isReady = true;

		CritterEscape.SetTheme(ResourceManager.GetAudioClip("ce_motion_comics_theme"));
	}

	public void DisableTaps()
	{
		isReady = false;
	}

	public static void EnableTaps()
	{
		// Does nothing if no MediaMenu has run OnAwake yet.
		if (instance == null)
		{
			return;
		}

		instance.isReady = true;
	}

	public void OnButtonTapped_Back()
	{
		if (!isReady)
			return;

		isReady = false;

		CritterEscape.SetThemeToMain();
		SceneManager.LoadScene("UI_Main");
	}
}
