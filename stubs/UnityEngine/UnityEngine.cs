// A plain stand-in for the Unity engine, which can't run here: only the members that the menu scripts
// call, and the few that the example and the tests need to play the engine's part. It is not Unity.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Reflection;

namespace UnityEngine
{
	public class Object { }

	public class Component : Object
	{
		public Transform transform = new Transform();
		List<Component> attached = new List<Component>();

		public T GetComponent<T>() where T : Component
		{
			return (T)attached.Find(component => component is T);
		}

		// The scene attaches a component to this one's game object, so that GetComponent finds it.
		public T AddComponent<T>() where T : Component, new()
		{
			T component = new T();
			attached.Add(component);
			return component;
		}

		// Calls the named method, public or not, as the engine calls Start, Update and the click handlers.
		public void SendMessage(string methodName)
		{
			GetType().GetMethod(methodName, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic).Invoke(this, null);
		}
	}

	public class MonoBehaviour : Component { }
	public class Canvas : Component { }

	public class CanvasGroup : Component
	{
		public float alpha = 1;
	}

	public class Transform
	{
		public Vector3 localScale = new Vector3(1, 1, 1);
	}

	public class RectTransform : Transform { }

	public struct Vector3
	{
		public float x, y, z;

		public Vector3(float x, float y, float z)
		{
			this.x = x;
			this.y = y;
			this.z = z;
		}
	}

	public class TextAsset : Object
	{
		public string text;
	}

	public enum SystemLanguage { English, Spanish, Unknown }

	public static class Application
	{
		// The scene that is open, or that LoadLevel last asked for.
		public static string loadedLevelName;
		public static bool hasQuit;

		// The engine reads the system's language; here that is the UI culture, set from LANG.
		public static SystemLanguage systemLanguage
		{
			get
			{
				switch (CultureInfo.CurrentUICulture.TwoLetterISOLanguageName)
				{
					case "es": return SystemLanguage.Spanish;
					case "en": return SystemLanguage.English;
					default: return SystemLanguage.Unknown;
				}
			}
		}

		public static void LoadLevel(string name)
		{
			loadedLevelName = name;
		}

		public static void Quit()
		{
			hasQuit = true;
		}
	}

	public static class Time
	{
		public static float time;
	}

	public struct Touch
	{
		public int tapCount;
	}

	public static class Input
	{
		public static Touch[] touches = new Touch[0];
		public static int touchCount { get { return touches.Length; } }
	}

	public static class PlayerPrefs
	{
		static Dictionary<string, float> floats = new Dictionary<string, float>();

		public static float GetFloat(string key, float defaultValue)
		{
			return floats.TryGetValue(key, out float value) ? value : defaultValue;
		}

		public static void SetFloat(string key, float value)
		{
			floats[key] = value;
		}

		public static void DeleteAll()
		{
			floats.Clear();
		}
	}

	public static class Resources
	{
		// The file Resources/<path>.* that the build copied beside the program, as a TextAsset; null when there is none.
		public static Object Load(string path)
		{
			string folder = Path.Combine(AppContext.BaseDirectory, "Resources");
			string[] found = Directory.Exists(folder) ? Directory.GetFiles(folder, path + ".*") : new string[0];
			return found.Length == 0 ? null : new TextAsset { text = File.ReadAllText(found[0]) };
		}
	}
}

namespace UnityEngine.UI
{
	public class Text : Component
	{
		public string text;
	}

	public class Image : Component
	{
		public Image()
		{
			transform = new RectTransform();
		}

		// The same object as transform, as in the engine.
		public RectTransform rectTransform { get { return (RectTransform)transform; } }
	}

	public class Button : Component
	{
		public bool interactable = true;
	}
}
