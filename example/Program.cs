using System;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Object = UnityEngine.Object;

/// <summary>
/// Plays Unity's part: builds the scenes' objects, runs the frames and turns each line read into a
/// tap. The first argument, if any, is the folder for saves.
/// </summary>
public static class Program
{
	public const float SecondsATap = 5f;

	public static void Main(string[] args)
	{
		if (args.Length > 0)
		{
			Application.persistentDataPath = args[0];
		}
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
	}

	private static T New<T>(string name) where T : Component, new()
	{
		return new GameObject(name).AddComponent<T>();
	}

	/// <summary>
	/// Calls OnButtonTapped_ and the name on the newest live object that has it.
	/// </summary>
	public static void Tap(string name)
	{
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

	/// <summary>
	/// Runs a few seconds, then prints the scene and each active object's position and scale.
	/// </summary>
	public static void Show()
	{
		Engine.Run(SecondsATap);
		Console.WriteLine("== {0}", SceneManager.GetActiveScene().name);
		foreach (Transform transform in Object.FindObjectsOfType<Transform>())
		{
			Console.WriteLine("   {0} {1} {2}", transform.gameObject.name, transform.localPosition, transform.localScale);
		}
	}
}
