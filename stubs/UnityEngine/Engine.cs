// Stand-in for the Unity engine (UnityEngine): the player loop and the scene registry, which Unity itself
// runs. The host registers the scene builders, loads a level and runs frames. Written for this project.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	public static class Engine
	{
		public const float FrameSeconds = 0.02f;

		internal static readonly List<GameObject> objects = new List<GameObject>();
		internal static readonly List<Object> destroyQueue = new List<Object>();
		internal static readonly List<KeyValuePair<Object, double>> delayedDestroys = new List<KeyValuePair<Object, double>>();
		internal static readonly List<KeyValuePair<string, Action>> scenes = new List<KeyValuePair<string, Action>>();
		static readonly List<Routine> routines = new List<Routine>();
		static readonly Dictionary<string, MethodInfo> methods = new Dictionary<string, MethodInfo>();
		internal static readonly HashSet<KeyCode> heldKeys = new HashSet<KeyCode>();
		internal static string guiClick;
		internal static int pendingLevel = -1;
		internal static AsyncOperation pendingAsync;
		internal static int loadedLevel;
		internal static double time;
		internal static double realtime;
		static int frameCount;

		/// <summary>Set by Application.Quit; the host ends when it sees it.</summary>
		public static bool quitRequested;

		/// <summary>The names of the clips played since the host last cleared the list.</summary>
		public static readonly List<string> sounds = new List<string>();

		class Routine
		{
			public MonoBehaviour owner;
			public IEnumerator body;
			public int resumeFrame;
			public double resumeTime;
		}

		/// <summary>The objects of the loaded scene, in the order they were made.</summary>
		public static IReadOnlyList<GameObject> Objects { get { return objects; } }

		/// <summary>Forgets the registered scenes and whatever the last run left, for a new start.</summary>
		public static void Reset()
		{
			scenes.Clear();
			heldKeys.Clear();
			sounds.Clear();
			guiClick = null;
			quitRequested = false;
			Time.timeScale = 1;
		}

		/// <summary>Registers a scene builder; the index is the build order.</summary>
		public static void AddScene(string name, Action build)
		{
			scenes.Add(new KeyValuePair<string, Action>(name, build));
		}

		/// <summary>Every object leaves, then the builder runs; the new objects wake at the next frame.</summary>
		public static void LoadLevel(int index)
		{
			foreach (GameObject go in objects)
			{
				go.destroyed = true;
			}
			objects.Clear();
			routines.Clear();
			destroyQueue.Clear();
			delayedDestroys.Clear();
			pendingLevel = -1;
			pendingAsync = null;
			loadedLevel = index;
			scenes[index].Value();
		}

		/// <summary>Takes an object and its children out of the scene: it runs nothing, only its copies do.</summary>
		public static void MakePrefab(GameObject go)
		{
			go.Remove();
			go.destroyed = false;
		}

		/// <summary>The OnGUI button with this text counts as clicked during the next frame.</summary>
		public static void ClickGui(string text)
		{
			guiClick = text;
		}

		/// <summary>The key counts as held during the next frame.</summary>
		public static void HoldKey(KeyCode key)
		{
			heldKeys.Add(key);
		}

		public static void Frame()
		{
			frameCount++;
			GameObject[] scene = objects.ToArray();
			foreach (MonoBehaviour behaviour in Behaviours(scene).Where(b => !b.awoken))
			{
				behaviour.awoken = true;
				Call(behaviour, "Awake");
			}
			foreach (MonoBehaviour behaviour in Behaviours(scene).Where(b => b.awoken && !b.started && b.enabled))
			{
				behaviour.started = true;
				Call(behaviour, "Start");
			}
			foreach (MonoBehaviour behaviour in Behaviours(scene).Where(b => b.started && b.enabled))
			{
				Call(behaviour, "Update");
			}
			foreach (Routine routine in routines.ToArray())
			{
				GameObject owner = routine.owner.gameObject;
				if (owner.destroyed || !owner.activeInHierarchy || !owner.components.Contains(routine.owner))
				{
					routines.Remove(routine);
				}
				else if (frameCount >= routine.resumeFrame && time >= routine.resumeTime - 1e-6 && !Step(routine))
				{
					routines.Remove(routine);
				}
			}
			foreach (MonoBehaviour behaviour in Behaviours(scene).Where(b => b.started && b.enabled))
			{
				Call(behaviour, "OnGUI");
			}
			guiClick = null;
			foreach (Animation animation in Object.FindObjectsOfType<Animation>())
			{
				animation.Advance(Time.deltaTime);
			}
			destroyQueue.AddRange(delayedDestroys.Where(due => time >= due.Value - 1e-6).Select(due => due.Key));
			delayedDestroys.RemoveAll(due => time >= due.Value - 1e-6);
			foreach (Object destroyed in destroyQueue.ToArray())
			{
				GameObject go = destroyed as GameObject;
				if (go != null)
				{
					go.Remove();
					if (go.transform.parent != null)
					{
						go.transform.parent.children.Remove(go.transform);
					}
				}
				else
				{
					((Component)destroyed).gameObject.components.Remove((Component)destroyed);
				}
			}
			destroyQueue.Clear();
			heldKeys.Clear();
			if (pendingLevel >= 0)
			{
				LoadLevel(pendingLevel);
			}
			else if (pendingAsync != null)
			{
				if (pendingAsync.progress < 0.9f)
				{
					pendingAsync.progress = Math.Min(0.9f, pendingAsync.progress + 0.3f);
				}
				else
				{
					LoadLevel(pendingAsync.level);
				}
			}
			realtime += FrameSeconds;
			time += Time.deltaTime;
		}

		/// <summary>Each behaviour of the given objects, checked as it comes, so changes made earlier in the pass count.</summary>
		static IEnumerable<MonoBehaviour> Behaviours(GameObject[] scene)
		{
			foreach (GameObject go in scene)
			{
				foreach (MonoBehaviour behaviour in go.components.OfType<MonoBehaviour>().ToArray())
				{
					if (!go.destroyed && go.activeInHierarchy && go.components.Contains(behaviour))
					{
						yield return behaviour;
					}
				}
			}
		}

		static void Call(MonoBehaviour behaviour, string name)
		{
			MethodInfo method = FindMethod(behaviour.GetType(), name, false);
			if (method != null)
			{
				method.Invoke(behaviour, BindingFlags.DoNotWrapExceptions, null, null, null);
			}
		}

		/// <summary>
		/// A method of that name, of any access, declared on the script's class or inherited from one of
		/// the game's classes, taking one parameter or none (the one that fits withValue first).
		/// </summary>
		internal static MethodInfo FindMethod(Type type, string name, bool withValue)
		{
			string key = type.FullName + "." + name + withValue;
			MethodInfo found;
			if (!methods.TryGetValue(key, out found))
			{
				List<MethodInfo> candidates = new List<MethodInfo>();
				for (Type t = type; t != typeof(MonoBehaviour); t = t.BaseType)
				{
					candidates.AddRange(t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
						.Where(m => m.Name == name && m.GetParameters().Length <= 1));
				}
				found = candidates.OrderBy(m => m.GetParameters().Length == (withValue ? 1 : 0) ? 0 : 1).FirstOrDefault();
				methods[key] = found;
			}
			return found;
		}

		/// <summary>Runs to the first yield at once; null waits a frame, WaitForSeconds scaled time.</summary>
		internal static Coroutine StartCoroutine(MonoBehaviour owner, IEnumerator body)
		{
			Routine routine = new Routine { owner = owner, body = body };
			if (Step(routine))
			{
				routines.Add(routine);
			}
			return new Coroutine();
		}

		static bool Step(Routine routine)
		{
			if (!routine.body.MoveNext())
			{
				return false;
			}
			WaitForSeconds wait = routine.body.Current as WaitForSeconds;
			routine.resumeFrame = frameCount + 1;
			routine.resumeTime = wait == null ? 0 : time + wait.seconds;
			return true;
		}
	}
}
