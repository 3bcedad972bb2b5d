/*
 * Keeps the player's progress as PlayerPrefs integers: mute flag, chapter and level, stars per
 * level, item counts and costume progress. Setters change prefs only; Save writes them out.
 */
using System.Linq;
using UnityEngine;

public static class Player
{
	public static bool Muted
	{
		get { return PlayerPrefs.GetInt("muted", 0) == 1; }
		set { PlayerPrefs.SetInt("muted", value ? 1 : 0); }
	}

	public static int CurrentChapter
	{
		get { return PlayerPrefs.GetInt("chapter", 0); }
		set { PlayerPrefs.SetInt("chapter", value); }
	}

	public static int CurrentLevel
	{
		get { return PlayerPrefs.GetInt("level", 0); }
		set { PlayerPrefs.SetInt("level", value); }
	}

	public static void SetLevelProgress(int levelId, int stars)
	{
		PlayerPrefs.SetInt("stars_" + levelId, stars);
	}

	public static bool LevelCompleted(int levelId)
	{
		// A level counts as completed with at least one star; a missing key reads as zero.
		return PlayerPrefs.GetInt("stars_" + levelId, 0) >= 1;
	}

	public static void AddItem(PowerupType type, bool save)
	{
		PlayerPrefs.SetInt("item_" + type, PlayerPrefs.GetInt("item_" + type, 0) + 1);
		if (save)
		{
			Save();
		}
	}

	public static void SetCostumeUnlockProgress(int id, int progress)
	{
		PlayerPrefs.SetInt("costume_" + id, progress);
	}

	public static int StarsCollectedForChapter(int chapter)
	{
		// Sums saved stars over the chapter's levels in CritterEscape.Levels, so the first call
		// also builds that table.
		return CritterEscape.Levels.Values.Where(level => level.Chapter == chapter).Sum(level => PlayerPrefs.GetInt("stars_" + level.LevelId, 0));
	}

	public static int StarsAvailableForChapter(int chapter)
	{
		// At three stars a level, a chapter of 24 levels offers 72.
		return CritterEscape.Levels.Values.Count(level => level.Chapter == chapter) * 3;
	}

	public static void Save()
	{
		PlayerPrefs.Save();
	}
}
