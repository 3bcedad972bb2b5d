// Stand-in for the Unity engine, which can't run here: only the members that this project calls,
// under Unity's names, and a frame loop in simulated time that the host (example/Program.cs) drives.
// What a player would see or hear prints one line.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	/// <summary>
	/// Not Unity's own: the host's handle on the frame loop. Each frame is 1/30 s of simulated time.
	/// </summary>
	public static class Engine
	{
		public const float FrameTime = 1f / 30f;
		public static readonly Dictionary<string, Action> SceneBuilders = new Dictionary<string, Action>();
		internal static readonly List<GameObject> objects = new List<GameObject>();
		internal static string activeScene;
		internal static string sceneToLoad;
		private static readonly List<Routine> routines = new List<Routine>();

		private class Routine
		{
			public GameObject owner;
			public IEnumerator body;
			public float wait;
		}

		public static void Run(float seconds)
		{
			for (int frame = (int)Math.Round(seconds / FrameTime); frame > 0; frame--)
			{
				Frame();
			}
		}

		private static void Frame()
		{
			Time.deltaTime = FrameTime * Time.timeScale;
			Time.unscaledDeltaTime = FrameTime;
			// Coroutines started in this frame first go on in the next one.
			Routine[] running = routines.ToArray();

			if (sceneToLoad != null)
			{
				objects.ForEach(o => o.destroyed |= !o.kept);
				activeScene = sceneToLoad;
				sceneToLoad = null;
				Debug.Log("Scene loaded: " + activeScene);
				Action build;
				if (SceneBuilders.TryGetValue(activeScene, out build))
				{
					build();
				}
			}

			MonoBehaviour[] behaviours = objects.SelectMany(o => o.components).OfType<MonoBehaviour>().ToArray();
			foreach (MonoBehaviour behaviour in behaviours.Where(b => !b.awoken))
			{
				behaviour.awoken = true;
				behaviour.Send("Awake");
			}
			foreach (MonoBehaviour behaviour in behaviours.Where(b => !b.started))
			{
				behaviour.started = true;
				IEnumerator start = behaviour.Send("Start") as IEnumerator;
				if (start != null)
				{
					behaviour.StartCoroutine(start);
				}
			}
			foreach (MonoBehaviour behaviour in behaviours)
			{
				behaviour.Send("Update");
			}

			foreach (Routine routine in running)
			{
				Step(routine);
			}
			objects.RemoveAll(o => o.destroyed);
		}

		internal static void StartCoroutine(GameObject owner, IEnumerator body)
		{
			Routine routine = new Routine { owner = owner, body = body };
			routines.Add(routine);
			Step(routine);
		}

		/// <summary>
		/// Runs a coroutine to its next yield, unless it still waits; it ends with its object.
		/// </summary>
		private static void Step(Routine routine)
		{
			if (routine.owner.destroyed)
			{
				routines.Remove(routine);
			}
			else if ((routine.wait -= Time.deltaTime) <= 0f)
			{
				if (!routine.body.MoveNext())
				{
					routines.Remove(routine);
					return;
				}
				WaitForSeconds wait = routine.body.Current as WaitForSeconds;
				routine.wait = wait == null ? 0f : wait.seconds;
			}
		}
	}

	public class Object
	{
		public string name { get; set; }
		internal bool destroyed;
		internal bool kept;

		public static void Destroy(Object obj)
		{
			obj.destroyed = true;
		}

		public static void DontDestroyOnLoad(Object target)
		{
			target.kept = true;
		}

		/// <summary>
		/// The components of type T on every active object, oldest first.
		/// </summary>
		public static T[] FindObjectsOfType<T>() where T : Object
		{
			return Engine.objects.Where(o => o.activeInHierarchy).SelectMany(o => o.components).OfType<T>().ToArray();
		}
	}

	public class GameObject : Object
	{
		internal readonly List<Component> components = new List<Component>();

		public GameObject(string name)
		{
			this.name = name;
			activeInHierarchy = true;
			transform = AddComponent<Transform>();
			Engine.objects.Add(this);
		}

		public Transform transform { get; private set; }

		public bool activeInHierarchy { get; private set; }

		public void SetActive(bool value)
		{
			activeInHierarchy = value;
		}

		public T AddComponent<T>() where T : Component, new()
		{
			T component = new T();
			component.gameObject = this;
			components.Add(component);
			return component;
		}

		public T GetComponent<T>()
		{
			return components.OfType<T>().FirstOrDefault();
		}
	}

	public class Component : Object
	{
		public GameObject gameObject { get; internal set; }
	}

	public class Transform : Component
	{
		public Vector3 localPosition { get; set; }
		public Vector3 localScale { get; set; } = Vector3.one;
	}

	public class MonoBehaviour : Component
	{
		internal bool awoken;
		internal bool started;

		public void StartCoroutine(IEnumerator routine)
		{
			Engine.StartCoroutine(gameObject, routine);
		}

		/// <summary>
		/// Calls the named message, such as Awake, where this script has it.
		/// </summary>
		internal object Send(string message)
		{
			MethodInfo method = GetType().GetMethod(message, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, Type.EmptyTypes);
			return method == null ? null : method.Invoke(this, null);
		}
	}

	public struct Vector3
	{
		public float x;
		public float y;
		public float z;

		public Vector3(float x, float y, float z)
		{
			this.x = x;
			this.y = y;
			this.z = z;
		}

		public static Vector3 zero { get { return new Vector3(0f, 0f, 0f); } }
		public static Vector3 one { get { return new Vector3(1f, 1f, 1f); } }

		public static Vector3 operator *(Vector3 a, float d)
		{
			return new Vector3(a.x * d, a.y * d, a.z * d);
		}

		public static Vector3 LerpUnclamped(Vector3 a, Vector3 b, float t)
		{
			return new Vector3(a.x + (b.x - a.x) * t, a.y + (b.y - a.y) * t, a.z + (b.z - a.z) * t);
		}

		public override string ToString()
		{
			return string.Format("({0:0.##}, {1:0.##}, {2:0.##})", x, y, z);
		}
	}

	public struct Vector2
	{
		public float x;
		public float y;

		public static Vector2 zero { get { return new Vector2(); } }

		public static implicit operator Vector3(Vector2 v)
		{
			return new Vector3(v.x, v.y, 0f);
		}
	}

	public static class Time
	{
		public static float timeScale { get; set; } = 1f;
		public static float deltaTime { get; internal set; }
		public static float unscaledDeltaTime { get; internal set; }
	}

	public class WaitForSeconds
	{
		internal readonly float seconds;

		public WaitForSeconds(float seconds)
		{
			this.seconds = seconds;
		}
	}

	public static class Random
	{
		private static readonly System.Random random = new System.Random();

		public static int Range(int minInclusive, int maxExclusive)
		{
			return random.Next(minInclusive, maxExclusive);
		}
	}

	public static class Debug
	{
		public static void Log(object message)
		{
			Console.WriteLine(message);
		}

		public static void LogFormat(string format, params object[] args)
		{
			Console.WriteLine(format, args);
		}
	}

	public static class Application
	{
		private static string dataPath = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData), "Game");

		/// <summary>
		/// The game's own folder for saves, as on a device; the host and tests may point it elsewhere.
		/// </summary>
		public static string persistentDataPath
		{
			get { return Directory.CreateDirectory(dataPath).FullName; }
			set { dataPath = value; }
		}

		public static string streamingAssetsPath { get { return Path.Combine(AppContext.BaseDirectory, "StreamingAssets"); } }
	}

	/// <summary>
	/// Kept as key=value lines in a file in persistentDataPath, read again when that folder changes.
	/// </summary>
	public static class PlayerPrefs
	{
		private static Dictionary<string, int> values;
		private static string loadedFrom;

		private static Dictionary<string, int> Values
		{
			get
			{
				string path = Path.Combine(Application.persistentDataPath, "PlayerPrefs.ini");
				if (loadedFrom != path)
				{
					loadedFrom = path;
					values = File.Exists(path) ? File.ReadLines(path).Select(l => l.Split('=')).ToDictionary(p => p[0], p => int.Parse(p[1])) : new Dictionary<string, int>();
				}
				return values;
			}
		}

		public static int GetInt(string key, int defaultValue)
		{
			int value;
			return Values.TryGetValue(key, out value) ? value : defaultValue;
		}

		public static void SetInt(string key, int value)
		{
			Values[key] = value;
		}

		public static void Save()
		{
			File.WriteAllLines(Path.Combine(Application.persistentDataPath, "PlayerPrefs.ini"), Values.Select(p => p.Key + "=" + p.Value));
		}
	}

	/// <summary>
	/// There is no art here: an asset is an object named after its path.
	/// </summary>
	public static class Resources
	{
		public static T Load<T>(string path) where T : Object, new()
		{
			return new T { name = path };
		}
	}

	public class AudioClip : Object
	{
	}

	public class AudioSource : Component
	{
		public AudioClip clip;
		public bool loop;

		public void Play()
		{
			Debug.Log("Playing " + clip.name);
		}

		public void Stop()
		{
			Debug.Log("Audio stopped");
		}
	}

	public static class AudioListener
	{
		private static float listenerVolume = 1f;

		public static float volume
		{
			get { return listenerVolume; }
			set { Debug.Log("Volume " + (listenerVolume = value)); }
		}
	}

	public class Animation : Component
	{
		public void Play()
		{
			Debug.Log("Animation played: " + gameObject.name);
		}
	}

	public static class Handheld
	{
		/// <summary>
		/// As on a device, returns once the movie has ended.
		/// </summary>
		public static void PlayFullScreenMovie(string path)
		{
			Debug.Log("Movie played: " + path);
		}
	}

	/// <summary>
	/// Stands for the Android activity and the ad SDKs behind it: each call prints a line and returns
	/// the default value.
	/// </summary>
	public class AndroidJavaObject
	{
		private readonly string className;

		public AndroidJavaObject(string className)
		{
			this.className = className;
		}

		public T GetStatic<T>(string fieldName)
		{
			Debug.LogFormat("Android: {0}.{1}", className, fieldName);
			return typeof(T) == typeof(AndroidJavaObject) ? (T)(object)new AndroidJavaObject(className + "." + fieldName) : default(T);
		}

		public T Call<T>(string methodName, params object[] args)
		{
			return CallStatic<T>(methodName, args);
		}

		public void CallStatic(string methodName, params object[] args)
		{
			CallStatic<object>(methodName, args);
		}

		public T CallStatic<T>(string methodName, params object[] args)
		{
			Debug.LogFormat("Android: {0}.{1}({2})", className, methodName, string.Join(", ", args));
			return default(T);
		}
	}

	public class AndroidJavaClass : AndroidJavaObject
	{
		public AndroidJavaClass(string className) : base(className)
		{
		}
	}
}

namespace UnityEngine.UI
{
	public class Graphic : Component
	{
		/// <summary>
		/// The fade is the renderer's work, and there is no renderer here.
		/// </summary>
		public void CrossFadeAlpha(float alpha, float duration, bool ignoreTimeScale)
		{
		}
	}

	public class Text : Graphic
	{
	}

	public class Image : Graphic
	{
	}

	public class Slider : Component
	{
		private float sliderValue;

		public float value
		{
			get { return sliderValue; }
			set { sliderValue = Math.Clamp(value, 0f, 1f); }
		}
	}
}

namespace UnityEngine.SceneManagement
{
	public struct Scene
	{
		public string name { get; set; }
	}

	public static class SceneManager
	{
		public static void LoadScene(string sceneName)
		{
			Engine.sceneToLoad = sceneName;
		}

		public static Scene GetActiveScene()
		{
			return new Scene { name = Engine.activeScene };
		}
	}
}
