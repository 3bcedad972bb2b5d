// Stand-in for the Unity engine, run in simulated time. What a player would see or hear prints a line.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	/// <summary>
	/// Not Unity's: the host's hold on the frames, of 1/30 s each.
	/// </summary>
	public static class Engine
	{
		private const float FrameTime = 1f / 30f;
		public static readonly Dictionary<string, Action> SceneBuilders = new Dictionary<string, Action>();
		internal static readonly List<GameObject> objects = new List<GameObject>();
		public static string ActiveScene { get; private set; }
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
				ActiveScene = sceneToLoad;
				sceneToLoad = null;
				Debug.Log("Scene loaded: " + ActiveScene);
				Action build;
				// An unknown name still clears the old scene and becomes active, empty; Unity logs
				// an error and loads nothing.
				if (SceneBuilders.TryGetValue(ActiveScene, out build))
				{
					build();
				}
			}

			MonoBehaviour[] created = objects.SelectMany(o => o.components).OfType<MonoBehaviour>().Where(b => !b.started).ToArray();
			foreach (MonoBehaviour behaviour in created)
			{
				behaviour.Send("Awake");
			}
			foreach (MonoBehaviour behaviour in created)
			{
				behaviour.started = true;
				behaviour.Send("Start");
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

		private static void Step(Routine routine)
		{
			// Only destruction ends a coroutine here; Unity also stops it when the object is
			// deactivated.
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

	/// <summary>
	/// Lacks Unity's == overload, so a destroyed object still compares unequal to null.
	/// </summary>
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
		/// Results come in creation order, newest last; Unity promises no order.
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

		/// <summary>
		/// Awake and Start wait for the next frame here; Unity calls Awake inside AddComponent on
		/// an active object.
		/// </summary>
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
		internal bool started;

		public void StartCoroutine(IEnumerator routine)
		{
			Engine.StartCoroutine(gameObject, routine);
		}

		/// <summary>
		/// Calls Awake or Start where this script has it; a Start that yields runs as a coroutine.
		/// </summary>
		internal void Send(string message)
		{
			MethodInfo method = GetType().GetMethod(message, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
			IEnumerator routine = method == null ? null : method.Invoke(this, null) as IEnumerator;
			if (routine != null)
			{
				StartCoroutine(routine);
			}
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

		public static Vector3 zero { get { return new Vector3(); } }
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
		/// The game's own folder, as on a device; tests may move it.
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

		private static string FilePath { get { return Path.Combine(Application.persistentDataPath, "PlayerPrefs.ini"); } }

		private static Dictionary<string, int> Values
		{
			get
			{
				string path = FilePath;
				if (loadedFrom != path)
				{
					loadedFrom = path;
					values = File.Exists(loadedFrom) ? File.ReadLines(loadedFrom).Select(l => l.Split('=')).ToDictionary(p => p[0], p => int.Parse(p[1])) : new Dictionary<string, int>();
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

		/// <summary>
		/// Only Save writes the file; Unity also writes prefs when the application quits.
		/// </summary>
		public static void Save()
		{
			File.WriteAllLines(FilePath, Values.Select(p => p.Key + "=" + p.Value));
		}
	}

	/// <summary>
	/// There is no art here: an asset is an object named after its path.
	/// </summary>
	public static class Resources
	{
		/// <summary>
		/// Every path yields a new object named after it; Unity returns null when nothing is at the
		/// path.
		/// </summary>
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
		public static float volume = 1f;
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
		public static void PlayFullScreenMovie(string path)
		{
			Debug.Log("Movie played: " + path);
		}
	}

	/// <summary>
	/// The Android activity and ad SDKs: each call prints a line.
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
			return (T)(object)new AndroidJavaObject(className + "." + fieldName);
		}

		public T Call<T>(string methodName, params object[] args)
		{
			return CallStatic<T>(methodName, args);
		}

		public void CallStatic(string methodName, params object[] args)
		{
			CallStatic<object>(methodName, args);
		}

		/// <summary>
		/// Only logs and returns default(T); Unity calls into Java and returns its result.
		/// </summary>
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
		/// Fading is the renderer's work.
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

		/// <summary>
		/// Always clamped to 0–1; Unity clamps to minValue..maxValue, which default to that range.
		/// </summary>
		public float value { get { return sliderValue; } set { sliderValue = Math.Clamp(value, 0f, 1f); } }
	}
}

namespace UnityEngine.SceneManagement
{
	public static class SceneManager
	{
		public static void LoadScene(string sceneName)
		{
			Engine.sceneToLoad = sceneName;
		}
	}
}
