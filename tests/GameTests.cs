/*
 * xUnit tests drive the game through Program's host. Each test gets a fresh temporary
 * persistentDataPath, so PlayerPrefs reloads empty; console output is captured so the tests can
 * assert on printed lines, and the scene builders are registered again. Open and Tap each run one
 * simulated second after acting, while Program.Tap alone lets no frame pass, which lets two taps
 * land in the same frame. Restart moves to a new folder holding only the saved prefs file.
 */
using System;
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;
using Object = UnityEngine.Object;

public class GameTests
{
	private readonly StringWriter output = new StringWriter();

	public GameTests()
	{
		Application.persistentDataPath = Directory.CreateTempSubdirectory().FullName;
		Console.SetOut(output);
		Program.RegisterScenes();
	}

	private static void Open(string scene)
	{
		SceneManager.LoadScene(scene);
		// One second is 30 frames; the scene request is handled in the first, so the built objects
		// get Awake and Start there.
		Engine.Run(1f);
	}

	private static void Tap(string name)
	{
		Program.Tap(name);
		Engine.Run(1f);
	}

	private static Transform Find(string name)
	{
		// SingleOrDefault throws if two active objects share the name and gives null if none is
		// active.
		return Object.FindObjectsOfType<Transform>().SingleOrDefault(t => t.gameObject.name == name);
	}

	/// <summary>
	/// A new start reads what was saved on disk: here, a copy of it.
	/// </summary>
	private static void Restart()
	{
		string saves = Path.Combine(Application.persistentDataPath, "PlayerPrefs.ini");
		Application.persistentDataPath = Directory.CreateTempSubdirectory().FullName;
		// File.Copy throws if nothing was saved, and values only set in memory are lost because
		// the new path makes PlayerPrefs reload from the copy.
		File.Copy(saves, Path.Combine(Application.persistentDataPath, "PlayerPrefs.ini"));
	}

	[Fact]
	public void BootFillsTheBarAndUnlocksAllOnlyForAnOldSave()
	{
		Open("Boot");
		Assert.InRange(Object.FindObjectsOfType<Slider>()[0].value, 0.2f, 0.5f);
		Engine.Run(4f);
		Assert.Equal("UI_Main", Engine.ActiveScene);
		Assert.False(Player.LevelCompleted(0));

		File.WriteAllText(Path.Combine(Application.persistentDataPath, "old.txt"), "");
		Open("Boot");
		Engine.Run(4f);
		// Restarting before the checks shows these values were saved, not just set in memory.
		Restart();
		Assert.Empty(Directory.GetFiles(Application.persistentDataPath, "*.txt"));
		Assert.True(Player.LevelCompleted(120));
		Assert.Equal(1, PlayerPrefs.GetInt("item_LASER", 0));
		Assert.Equal(180, PlayerPrefs.GetInt("costume_3", 0));
	}

	[Fact]
	public void GearOpensAndClosesAndHidesTheExclamationMarkForGood()
	{
		Open("UI_Main");
		Tap("Background");
		// No frame passes between this tap and the next, and the positions asserted expect the
		// menu to end open.
		Program.Tap("Gear");
		Tap("Gear");
		Assert.Equal(-270f, Find("Button_Info").localPosition.x);
		Assert.Equal(270f, Find("Button_Media").localPosition.x);
		Assert.Equal(-270f, Find("Button_Settings").localPosition.y);
		Assert.Equal(Vector3.one, Find("Button_Settings").localScale);
		Tap("Background");
		Assert.Equal(0f, Find("Button_Info").localPosition.x);

		Restart();
		Open("UI_Main");
		// Find skips inactive objects, so null here holds whether the image is hidden or never
		// built.
		Assert.Null(Find("Image_Exclamation"));
	}

	[Fact]
	public void PlayShowsANewPlayerTheIntroThenLevelZero()
	{
		Open("UI_Main");
		Tap("Play");
		Assert.Contains("Movie played: intro.mp4", output.ToString());
		Assert.Equal("Level_0", Engine.ActiveScene);

		// Only set in memory, which is enough for the next Open since no Restart follows.
		Player.SetLevelProgress(0, 1);
		Open("UI_Main");
		Tap("Play");
		Assert.Equal("UI_ChapterSelect", Engine.ActiveScene);
	}

	[Theory]
	[InlineData("Info", "UI_About")]
	[InlineData("Media", "UI_Media")]
	[InlineData("Costumes", "UI_Costumes")]
	public void MenuButtonOpensItsSceneAndIgnoresAnotherTap(string button, string scene)
	{
		Open("UI_Main");
		// LoadScene keeps only the last name asked for, so a Play tap that loaded would overwrite
		// this request; the assert expects it ignored.
		Program.Tap(button);
		Tap("Play");
		Assert.Equal(scene, Engine.ActiveScene);
	}

	[Fact]
	public void SettingsMutesForGoodAndCloseBringsTapsBack()
	{
		Open("UI_Main");
		Tap("Settings");
		Tap("Sound");
		Assert.Equal(0f, AudioListener.volume);
		Restart();
		Assert.True(Player.Muted);

		// With the settings dialog still open, Info is expected to do nothing until Close.
		Tap("Info");
		Assert.Equal("UI_Main", Engine.ActiveScene);
		Tap("Close");
		Tap("Info");
		Assert.Equal("UI_About", Engine.ActiveScene);
	}

	[Fact]
	public void KizCallsForMoreGames()
	{
		Open("UI_Main");
		Tap("Kiz");
		// The Android stub logs each call as class.method(args), so the call is found by its
		// printed text.
		Assert.Contains("AddMoreGame.JumpLeisureSubject()", output.ToString());
	}

	[Fact]
	public void IntroAnimatesACritterThenTheGuardAndAgain()
	{
		Open("UI_Main");
		Assert.DoesNotContain("Guard", output.ToString());
		Engine.Run(3f);
		Assert.Contains("Animation played: Guard", output.ToString());
		Engine.Run(5f);
		// Splitting gives one more part than there are matches, so a length of 3 means two critter
		// animations in eight seconds.
		Assert.Equal(3, output.ToString().Split("Animation played: Critter").Length);
	}

	private static bool[] Locked()
	{
		// One flag per item, in creation order: intro, 1, 2.
		return Object.FindObjectsOfType<MediaMenuItem>().Select(item => item.LockedPanel.activeInHierarchy).ToArray();
	}

	[Fact]
	public void MediaPlaysItsThemeAndLocksItemsUntilMet()
	{
		Player.SetLevelProgress(0, 1);
		Player.SetLevelProgress(120, 1);
		Open("UI_Media");
		Assert.Contains("Playing ce_motion_comics_theme", output.ToString());
		Assert.Equal(new[] { false, true, true }, Locked());
		// Levels 97 through 120 are 24 levels at three stars each: 72 stars.
		for (int level = 97; level <= 120; level++)
		{
			Player.SetLevelProgress(level, 3);
		}
		Open("UI_Media");
		Assert.Equal(new[] { false, true, false }, Locked());
	}

	[Fact]
	public void LockedItemPulsesThenTapsComeBack()
	{
		Open("UI_Media");
		Program.Tap("intro");
		// 0.2 s rounds to 6 frames; the scale is checked while it still differs from one.
		Engine.Run(0.2f);
		Assert.NotEqual(Vector3.one, Find("ReqText_intro").localScale);
		Engine.Run(1f);
		Tap("Back");
		Assert.DoesNotContain("Movie", output.ToString());
		Assert.Equal("UI_Main", Engine.ActiveScene);
	}

	[Fact]
	public void VideoPlaysWithoutMusicThenTapsComeBack()
	{
		Player.SetLevelProgress(0, 1);
		Open("UI_Media");
		Tap("intro");
		// The order expects the theme stopped before the movie and the comics theme played after
		// it.
		Assert.EndsWith("Audio stopped\nMovie played: intro.mp4\nPlaying ce_motion_comics_theme\n", output.ToString());
		Tap("Back");
		Assert.Equal("UI_Main", Engine.ActiveScene);
	}

	[Fact]
	public void ComicHoldsBackUntilClosedThenBackPlaysTheMainTheme()
	{
		Player.SetLevelProgress(24, 1);
		Open("UI_Media");
		Tap("1");
		Tap("Back");
		// A scene load would have destroyed Comic_1, so finding it shows Back did not leave the
		// menu.
		Assert.NotNull(Find("Comic_1"));
		Tap("Close");
		Assert.EndsWith("Playing ce_motion_comics_theme\n", output.ToString());
		Tap("Back");
		// The theme plays during the tap, while the scene load only prints in the next frame.
		Assert.Contains("Playing ce_main_theme\nScene loaded: UI_Main", output.ToString());
	}
}
