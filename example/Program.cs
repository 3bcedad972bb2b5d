using System;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Object = UnityEngine.Object;

/// <summary>
/// Plays Unity's part: builds the scenes, runs the frames and turns each line read into a tap.
/// </summary>
public static class Program
{
	public static void Main()
	{
		RegisterScenes();
		SceneManager.LoadScene("Boot");
		Show();

		string line;
		while ((line = Console.ReadLine()) != null)
		{
			Tap(line.Trim());
			Show();
		}
	}

	public static void RegisterScenes()
	{
		Engine.SceneBuilders["Boot"] = () =>
		{
			LoadingScreen screen = New<LoadingScreen>("LoadingScreen");
			screen.Label_Static_Loading = New<Text>("Label_Static_Loading");
			screen.LoadingBar_Background = New<Image>("LoadingBar_Background");
			screen.LoadingBar_Fill = New<Image>("LoadingBar_Fill");
			screen.LoadingBar = New<Slider>("LoadingBar");
		};
		Engine.SceneBuilders["UI_Main"] = () =>
		{
			// Each of the menu's fields is the transform of a button or image named after it.
			MainMenu menu = New<MainMenu>("MainMenu");
			foreach (FieldInfo field in typeof(MainMenu).GetFields())
			{
				field.SetValue(menu, new GameObject(field.Name).transform);
			}
			MainIntroTransition intro = New<MainIntroTransition>("MainIntroTransition");
			intro.Critter1 = New<Animation>("Critter1").gameObject;
			intro.Critter2 = New<Animation>("Critter2").gameObject;
			intro.Guard = New<Animation>("Guard").gameObject;
		};
		Engine.SceneBuilders["UI_Media"] = () =>
		{
			New<MediaMenu>("MediaMenu");
			NewMediaItem("intro", true, 0);
			NewMediaItem("1", false, 24);
			NewMediaItem("2", false, 120);
		};
	}

	private static void NewMediaItem(string mediaId, bool isVideo, int levelRequirement)
	{
		MediaMenuItem item = New<MediaMenuItem>("MediaMenuItem_" + mediaId);
		item.MediaId = mediaId;
		item.IsVideo = isVideo;
		item.LevelRequirement = levelRequirement;
		item.LockedPanel = new GameObject("LockedPanel_" + mediaId);
		item.ReqText = new GameObject("ReqText_" + mediaId);
	}

	private static T New<T>(string name) where T : Component, new()
	{
		return new GameObject(name).AddComponent<T>();
	}

	/// <summary>
	/// Taps the media item of that id as its button does, else calls OnButtonTapped_ and the name
	/// on the newest object that has it.
	/// </summary>
	public static void Tap(string name)
	{
		MediaMenuItem item = Object.FindObjectsOfType<MediaMenuItem>().FirstOrDefault(i => i.MediaId == name);
		if (item != null)
		{
			Object.FindObjectsOfType<MediaMenu>()[0].DisableTaps();
			item.OnTapped();
			return;
		}
		foreach (MonoBehaviour behaviour in Object.FindObjectsOfType<MonoBehaviour>().Reverse())
		{
			MethodInfo method = behaviour.GetType().GetMethod("OnButtonTapped_" + name);
			if (method != null)
			{
				method.Invoke(behaviour, null);
				return;
			}
		}
		Console.WriteLine("Nothing to tap: " + name);
	}

	public static void Show()
	{
		Engine.Run(5f);
		Console.WriteLine("== {0}", Engine.ActiveScene);
		foreach (Transform transform in Object.FindObjectsOfType<Transform>())
		{
			Console.WriteLine("   {0} {1} {2}", transform.gameObject.name, transform.localPosition, transform.localScale);
		}
	}
}
