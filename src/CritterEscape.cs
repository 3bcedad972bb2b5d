using System.Collections.Generic;
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;

/// <summary>
/// The game's shared state: its levels and costumes, read from StreamingAssets, and the one theme
/// that plays on across scenes.
/// </summary>
public static class CritterEscape
{
	public static bool Initialized;
	public static int CurrentPrologueLevel;

	public static readonly Dictionary<int, LevelMetadata> Levels = ReadTable("levels.csv").ToDictionary(row => row[0], row => new LevelMetadata { LevelId = row[0], Chapter = row[1] });
	public static readonly Dictionary<int, CostumeMetadata> Costumes = ReadTable("costumes.csv").ToDictionary(row => row[0], row => new CostumeMetadata { Id = row[0], UnlockRequirement = row[1] });

	private static AudioSource theme;

	/// <summary>
	/// The rows of a data file below its header, as numbers.
	/// </summary>
	private static IEnumerable<int[]> ReadTable(string file)
	{
		return File.ReadLines(Path.Combine(Application.streamingAssetsPath, file)).Skip(1).Select(line => line.Split(',').Select(int.Parse).ToArray());
	}

	/// <summary>
	/// Plays the clip looped in place of the theme before it; null stops the theme.
	/// </summary>
	public static void SetTheme(AudioClip clip)
	{
		if (theme == null)
		{
			GameObject themeObject = new GameObject("Theme");
			Object.DontDestroyOnLoad(themeObject);
			theme = themeObject.AddComponent<AudioSource>();
		}

		theme.clip = clip;
		theme.loop = true;
		if (clip == null)
		{
			theme.Stop();
		}
		else
		{
			theme.Play();
		}
	}

	public static void SetThemeToMain()
	{
		SetTheme(ResourceManager.GetAudioClip("ce_main_theme"));
	}

	public static void LoadLevel(int levelId)
	{
		Player.CurrentLevel = levelId;
		SceneManager.LoadScene("Level_" + levelId);
	}
}
