/*
 * Holds the game's shared static state: level and costume tables read from CSV files under
 * StreamingAssets, the one looping theme source, and level loading. Both tables are filled the
 * first time the class is touched, so the CSV files must exist by then or the type initializer
 * throws.
 */
using System.Collections.Generic;
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;

public static class CritterEscape
{
	public static bool Initialized;
	public static int CurrentPrologueLevel;

	public static readonly Dictionary<int, LevelMetadata> Levels = new Dictionary<int, LevelMetadata>();
	public static readonly Dictionary<int, CostumeMetadata> Costumes = ReadTable("costumes.csv").ToDictionary(row => row[0], row => new CostumeMetadata { Id = row[0], UnlockRequirement = row[1] });

	private static AudioSource theme;

	/// <summary>
	/// Levels are numbered on from chapter to chapter.
	/// </summary>
	static CritterEscape()
	{
		foreach (int[] chapter in ReadTable("chapters.csv"))
		{
			// Each chapters.csv row is chapter,count, and ids go on from Levels.Count: rows 1,3
			// and 2,2 give levels 0–2 in chapter 1 and levels 3–4 in chapter 2.
			for (int level = 0; level < chapter[1]; level++)
			{
				Levels.Add(Levels.Count, new LevelMetadata { LevelId = Levels.Count, Chapter = chapter[0] });
			}
		}
	}

	private static IEnumerable<int[]> ReadTable(string file)
	{
		// Skip(1) drops a header row; any cell that is not an integer makes int.Parse throw.
		return File.ReadLines(Path.Combine(Application.streamingAssetsPath, file)).Skip(1).Select(line => line.Split(',').Select(int.Parse).ToArray());
	}

	/// <summary>
	/// Plays the clip looped as the theme; null stops it.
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
