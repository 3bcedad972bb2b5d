/*
 * Runs the startup loading sequence as a coroutine and ends by loading the UI_Main scene. The bar
 * creeps toward 0.9 while ServerManager initializes. Once ready, the screen creates a persistent
 * CritterEscape object and starts an analytics session, but only once per run. It then deletes any
 * text files in persistent storage; if any were found, it unlocks every level, gadget and costume.
 * Finally it fills the bar to 1, fades and shrinks it, and switches scenes.
 */
using System.Collections;
using System.Collections.Generic;
using System.IO;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class LoadingScreen : BaseMenu
{
	public bool AllLevelsPlayable;
	public Text Label_Static_Loading;
	public Image LoadingBar_Background;
	public Image LoadingBar_Fill;
	public Slider LoadingBar;

	/// <summary>
	/// Starting at 0.1 means the bar shows some fill on the first frame; Awake copies it into the
	/// slider.
	/// </summary>
	private float progress = 0.1f;

	protected override void Awake()
	{
		Debug.Log("====>LoadingScreen.Awake====");
		Time.timeScale = 1f;
		// Applies the player's mute setting before any audio plays.
		AudioListener.volume = Player.Muted ? 0f : 1f;
		LoadingBar.value = progress;
	}

	private IEnumerator Start()
	{
		Time.timeScale = 1f;

		// SET THE THEME TO THE MAIN THEME...
		CritterEscape.SetThemeToMain();

		Debug.Log("====>LoadingScreen.Start111");


		if (ServerManager.Initialized == false)
		{
			ServerManager.Init();
		}
		Debug.Log("====>LoadingScreen.Start222");

		// WHILE THE SERVER IS NOT INITIALIZED, SLOWLY FILL THE BAR
		while (ServerManager.Initialized == false)
		{
			// The 0.9 cap holds back the last stretch until initialization finishes. At 0.1 per
			// second, a bar starting at 0.1 reaches 0.9 after about 8 seconds and then waits
			// there.
			if (LoadingBar.value < 0.9f)
			{
				LoadingBar.value += Time.deltaTime * 0.1f;
			}
			yield return null;
		}
		Debug.Log("====>LoadingScreen.Start333");


		// INITIALIZE CRITTER ESCAPE
		if (CritterEscape.Initialized == false)
		{
			// The object survives later scene loads, and the Initialized flag stops a second copy
			// if this scene is loaded again.
			GameObject critterEscapeObject = new GameObject("CritterEscape");
			DontDestroyOnLoad(critterEscapeObject);
			Analytics.StartSession();
			CritterEscape.Initialized = true;
		}
		Debug.Log("====>LoadingScreen.Start444");


		yield return null;

		// CHECK FOR OLD SAVE FILES, LEFT BY PLAYERS THAT UPGRADED FROM AN OLDER VERSION
		if (CheckForOldSaveFile())
		{
			// Any deleted text file counts as an old save, so the player is given full unlocks.
			OldSaveExisted();
		}
		Debug.Log("====>LoadingScreen.Start555");


		// At 0.25 per second, a bar at 0.9 needs about 0.4 seconds to reach 1.
		while (LoadingBar.value < 1f)
		{
			LoadingBar.value += Time.deltaTime * 0.25f;
			yield return null;
		}

		yield return new WaitForSeconds(0.1f);

		// The true argument makes the fade ignore Time.timeScale. The 0.25 second wait below
		// matches the fade and scale durations, so the scene changes only after they end.
		Label_Static_Loading.CrossFadeAlpha(0f, 0.25f, true);
		LoadingBar_Background.CrossFadeAlpha(0f, 0.25f, true);
		LoadingBar_Fill.CrossFadeAlpha(0f, 0.25f, true);
		LeanTween.scale(LoadingBar.gameObject, Vector2.zero, 0.25f).setEase(LeanTweenType.easeInBack).setUseEstimatedTime(true);

		yield return new WaitForSeconds(0.25f);

		SceneManager.LoadScene("UI_Main");
	}

	/// <summary>
	/// Deletes every .txt file directly inside persistentDataPath and returns true if at least one
	/// was deleted; an empty folder returns false.
	/// </summary>
	private bool CheckForOldSaveFile()
	{
		bool retval = false;

		// CHECK *ALL* TEXT FILES IN persistentDataPath - THIS WOULD ERROR ON FUTURE VERSIONS IF THERE ARE ANY NEW TEXT FILES!
		string[] potentialSaveFilePaths = Directory.GetFiles(Application.persistentDataPath, "*.txt");
		if (potentialSaveFilePaths != null && potentialSaveFilePaths.Length > 0)
		{
			foreach(string savePath in potentialSaveFilePaths)
			{
				Debug.LogFormat("Found txt file [{0}]", savePath);
				File.Delete(savePath);
				retval = true;
			}
		}

		return retval;
	}
	private bool TestLoadSave(string id)
	{
		string saveFilePath = string.Format("{0}/{1}", Application.persistentDataPath, id.Substring(0, 10) + ".txt");
		Debug.LogFormat("Checking for Old Save file at path [{0}]", saveFilePath);

		if (File.Exists(saveFilePath))
		{
			Debug.Log("*** FOUND **** Deleting Old Save file");
			// DELETE THE SAVE FILE
			File.Delete(saveFilePath);
			return true;
		}
		return false;
	}
	private void OldSaveExisted()
	{
		Debug.LogFormat("Unlocking content for old player that upgraded the game.");

		// ALL LEVELS
		foreach(LevelMetadata levelData in CritterEscape.Levels.Values)
		{
			// Progress 1 is set for every level listed in CritterEscape.Levels.
			Player.SetLevelProgress(levelData.LevelId, 1);
		}

		// ALL GADGETS
		Player.AddItem(PowerupType.EGGBOMB, false);
		Player.AddItem(PowerupType.LASER, false);
		Player.AddItem(PowerupType.RAY, false);

		// ALL COSTUMES
		foreach(CostumeMetadata costumeData in CritterEscape.Costumes.Values)
		{
			// Setting each costume's progress to its own UnlockRequirement satisfies that
			// requirement.
			Player.SetCostumeUnlockProgress(costumeData.Id, costumeData.UnlockRequirement);	
		}

		// Persists all the unlocks above in one save.
		Player.Save();
	}
}
