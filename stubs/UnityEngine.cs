// Stand-in for the Unity engine (UnityEngine and its UI, SceneManagement, Analytics and
// Advertisements namespaces), which runs only inside the engine: the members the game's scripts
// call, plus what the example host needs to play Unity's part. Nothing is drawn or simulated.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	public class GameObject
	{
		/// <summary>The objects of the loaded scene in the order they were made; the host clears it on each load.</summary>
		public static readonly List<GameObject> scene = new List<GameObject>();
		public readonly List<Component> components = new List<Component>();
		public string name;
		public string tag = "Untagged";
		public bool activeSelf { get; private set; } = true;
		public Transform transform { get; }

		public GameObject(string name)
		{
			this.name = name;
			transform = AddComponent<Transform>();
			scene.Add(this);
		}

		public void SetActive(bool value) => activeSelf = value;

		public T AddComponent<T>() where T : Component, new()
		{
			T component = new T { gameObject = this };
			components.Add(component);
			return component;
		}

		public T GetComponent<T>() where T : Component => components.OfType<T>().FirstOrDefault();

		/// <summary>An active object of the loaded scene with that tag.</summary>
		public static GameObject FindGameObjectWithTag(string tag) => scene.Find(go => go.activeSelf && go.tag == tag);

		/// <summary>Calls the named method, private ones too, on each MonoBehaviour of this object.</summary>
		public void SendMessage(string methodName, object value = null)
		{
			foreach (MonoBehaviour behaviour in components.OfType<MonoBehaviour>().ToArray())
			{
				MethodInfo method = behaviour.GetType().GetMethod(methodName, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
				method?.Invoke(behaviour, method.GetParameters().Length == 0 ? null : new[] { value });
			}
		}
	}

	public class Component
	{
		public GameObject gameObject { get; internal set; }
		public Transform transform => gameObject.transform;
		public T GetComponent<T>() where T : Component => gameObject.GetComponent<T>();
	}

	public class Behaviour : Component
	{
		public bool enabled = true;
	}

	public class MonoBehaviour : Behaviour { }

	public class Collider : Component { }

	public class Transform : Component
	{
		public Vector3 position;
		public void Translate(Vector3 translation) => position = new Vector3(position.x + translation.x, position.y + translation.y, position.z + translation.z);
	}

	public record struct Vector3(float x, float y, float z)
	{
		public static Vector3 forward => new Vector3(0f, 0f, 1f);
		public static Vector3 up => new Vector3(0f, 1f, 0f);
		public static Vector3 operator *(Vector3 a, float d) => new Vector3(a.x * d, a.y * d, a.z * d);
	}

	public static class Time
	{
		/// <summary>The host's frame step in seconds.</summary>
		public static float frameStep;
		public static float timeScale = 1f;
		public static float deltaTime => frameStep * timeScale;
	}

	/// <summary>Kept in memory only.</summary>
	public static class PlayerPrefs
	{
		public static readonly SortedDictionary<string, int> saved = new SortedDictionary<string, int>(StringComparer.Ordinal);
		public static int GetInt(string key) => saved.TryGetValue(key, out int value) ? value : 0;
		public static void SetInt(string key, int value) => saved[key] = value;
		public static void DeleteAll() => saved.Clear();
	}

	public static class Application
	{
		public static int loadedLevel;
		/// <summary>The scene, by name or build index, that the game asked for; the host loads it after the current tap or frame.</summary>
		public static string requestedScene;
		public static void LoadLevel(int index) => requestedScene = index.ToString();
		public static void OpenURL(string url) => Console.WriteLine("open " + url);
	}

	public static class Debug
	{
		public static void Log(object message) => Console.WriteLine(message);
	}
}

namespace UnityEngine.SceneManagement
{
	public static class SceneManager
	{
		public static void LoadScene(string sceneName) => Application.requestedScene = sceneName;
		public static void LoadSceneAsync(string sceneName) => Application.requestedScene = sceneName;
	}
}

namespace UnityEngine.UI
{
	public class Text : Behaviour
	{
		public string text;
	}

	public class Image : Behaviour
	{
		float fill = 1f;
		/// <summary>Clamped to 0..1 as Unity does.</summary>
		public float fillAmount { get => fill; set => fill = Math.Clamp(value, 0f, 1f); }
	}

	public class Button : Behaviour { }
}

namespace UnityEngine.Analytics
{
	public static class Analytics
	{
		public static void CustomEvent(string customEventName, IDictionary<string, object> eventData) =>
			Console.WriteLine("analytics " + customEventName + " " + string.Join(", ", eventData.Select(pair => pair.Key + "=" + pair.Value)));
	}
}

namespace UnityEngine.Advertisements
{
	/// <summary>Empty: only so the scripts' using compiles.</summary>
	public static class Advertisement { }
}
