// Stand-in for the Unity engine (UnityEngine): time, saved settings, levels, input, the immediate-mode
// button, the screen, randomness, logging and the script attributes, as the scripts call them. Written
// for this project; not Unity's code.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	/// <summary>A frame is 0.02 s of real time; scaled time advances by that times timeScale.</summary>
	public static class Time
	{
		public static float timeScale = 1;

		public static float deltaTime { get { return Engine.FrameSeconds * timeScale; } }

		public static float time { get { return (float)Engine.time; } }

		public static float realtimeSinceStartup { get { return (float)Engine.realtime; } }
	}

	/// <summary>Kept in memory for the life of the process.</summary>
	public static class PlayerPrefs
	{
		static readonly Dictionary<string, int> values = new Dictionary<string, int>();

		public static int GetInt(string key)
		{
			int value;
			return values.TryGetValue(key, out value) ? value : 0;
		}

		public static void SetInt(string key, int value)
		{
			values[key] = value;
		}

		public static void DeleteAll()
		{
			values.Clear();
		}
	}

	public static class Application
	{
		public static int loadedLevel { get { return Engine.loadedLevel; } }

		public static string loadedLevelName { get { return Engine.scenes[Engine.loadedLevel].Key; } }

		public static void LoadLevel(int index)
		{
			Engine.pendingLevel = index;
		}

		public static void LoadLevel(string name)
		{
			Engine.pendingLevel = Engine.scenes.FindIndex(scene => scene.Key == name);
		}

		public static AsyncOperation LoadLevelAsync(int index)
		{
			Engine.pendingAsync = new AsyncOperation(index);
			return Engine.pendingAsync;
		}

		public static void OpenURL(string url)
		{
			Console.WriteLine("Opening " + url);
		}

		public static void Quit()
		{
			Engine.quitRequested = true;
		}
	}

	/// <summary>Progress climbs each frame to 0.9, and then the level loads.</summary>
	public class AsyncOperation
	{
		internal readonly int level;

		internal AsyncOperation(int level)
		{
			this.level = level;
		}

		public float progress { get; internal set; }
	}

	public class Coroutine
	{
	}

	public class WaitForSeconds
	{
		internal readonly float seconds;

		public WaitForSeconds(float seconds)
		{
			this.seconds = seconds;
		}
	}

	public enum KeyCode { Escape }

	public static class Input
	{
		public static bool GetKey(KeyCode key)
		{
			return Engine.heldKeys.Contains(key);
		}
	}

	public static class GUI
	{
		/// <summary>True in the frame in which the host clicked the button with this text.</summary>
		public static bool Button(Rect position, string text)
		{
			return text == Engine.guiClick;
		}
	}

	public static class Screen
	{
		public static int width { get { return 800; } }

		public static int height { get { return 480; } }

		public static bool fullScreen;
	}

	public static class Random
	{
		static System.Random generator = new System.Random();

		public static int seed { set { generator = new System.Random(value); } }

		/// <summary>max is excluded; Range(0, 0) is 0.</summary>
		public static int Range(int min, int max)
		{
			return max > min ? generator.Next(min, max) : min;
		}

		public static float Range(float min, float max)
		{
			return min + (float)generator.NextDouble() * (max - min);
		}
	}

	public static class Debug
	{
		public static void Log(object message)
		{
			Console.WriteLine(message);
		}

		public static void LogWarning(object message)
		{
			Console.WriteLine("Warning: " + message);
		}

		public static void LogError(object message)
		{
			Console.WriteLine("Error: " + message);
		}
	}

	public sealed class AddComponentMenu : Attribute
	{
		public AddComponentMenu(string menuName)
		{
		}
	}

	public sealed class RequireComponent : Attribute
	{
		public readonly Type type;

		public RequireComponent(Type requiredComponent)
		{
			type = requiredComponent;
		}
	}

	public sealed class HideInInspector : Attribute
	{
	}
}
