// Stand-in for the Unity engine: the host part that the engine itself would do. It registers scene
// builders, runs frames of a fixed step, sends OnApplicationPause, prints the screen (the renderer's
// stand-in) and ends everything.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Text;
using UnityEngine.UI;

namespace UnityEngine
{
	public static class Host
	{
		/// <summary>
		/// Seconds of game time in one frame at a time scale of 1.
		/// </summary>
		public const float step = 0.02f;

		internal static List<GameObject> roots = new List<GameObject>();

		internal static HashSet<GameObject> kept = new HashSet<GameObject>();

		internal static List<KeyValuePair<string, Action>> scenes = new List<KeyValuePair<string, Action>>();

		internal static AsyncOperation loading;

		internal static int loadingIndex;

		private static bool building;

		private static double time;

		private static List<MonoBehaviour> starting = new List<MonoBehaviour>();

		private class Routine
		{
			public MonoBehaviour owner;

			public IEnumerator body;

			public Func<bool> ready;
		}

		private static List<Routine> routines = new List<Routine>();

		/// <summary>
		/// Build order gives the scene's index.
		/// </summary>
		public static void AddScene(string name, Action build)
		{
			scenes.Add(new KeyValuePair<string, Action>(name, build));
		}

		/// <summary>
		/// Takes the object out of every scene, as a prefab: it gets no messages and is not shown.
		/// </summary>
		public static void MakePrefab(GameObject prefab)
		{
			roots.Remove(prefab);
		}

		public static void Frame()
		{
			time += step * Time.timeScale;
			if (loading != null)
			{
				Load();
			}
			foreach (MonoBehaviour behaviour in starting.ToArray())
			{
				if (behaviour == null)
				{
					starting.Remove(behaviour);
				}
				else if (behaviour.gameObject.activeInHierarchy)
				{
					starting.Remove(behaviour);
					object result;
					Call(behaviour, "Start", out result);
				}
			}
			foreach (Routine routine in routines.ToArray())
			{
				if (routine.owner == null)
				{
					routines.Remove(routine);
				}
				else if (routine.ready())
				{
					Resume(routine);
				}
			}
		}

		public static void Run(float seconds)
		{
			for (int i = 0; i < Math.Round(seconds / step); i++)
			{
				Frame();
			}
		}

		public static void Pause(bool paused)
		{
			foreach (MonoBehaviour behaviour in Shown().SelectMany(g => g.components.OfType<MonoBehaviour>()).ToArray())
			{
				object result;
				Call(behaviour, "OnApplicationPause", out result, paused);
			}
		}

		/// <summary>
		/// The active objects as an indented tree, with each Text's text and whether a Button takes clicks.
		/// </summary>
		public static string Render()
		{
			StringBuilder screen = new StringBuilder();
			foreach (GameObject gameObject in Shown())
			{
				for (Transform parent = gameObject.transform.parent; parent != null; parent = parent.parent)
				{
					screen.Append("  ");
				}
				screen.Append(gameObject.name);
				Text text = gameObject.GetComponent<Text>();
				if (text != null)
				{
					screen.Append(" \"" + text.text + "\"");
				}
				Button button = gameObject.GetComponent<Button>();
				if (button != null)
				{
					screen.Append(button.interactable ? " [button]" : " [button, not interactable]");
				}
				screen.AppendLine();
			}
			return screen.ToString();
		}

		/// <summary>
		/// Destroys every object and forgets the scenes, so a test starts anew.
		/// </summary>
		public static void Reset()
		{
			foreach (GameObject root in roots.ToArray())
			{
				Object.DestroyImmediate(root);
			}
			scenes.Clear();
			starting.Clear();
			routines.Clear();
			loading = null;
			Time.timeScale = 1f;
		}

		private static void Load()
		{
			AsyncOperation operation = loading;
			loading = null;
			foreach (GameObject root in roots.Where(r => !kept.Contains(r)).ToArray())
			{
				Object.DestroyImmediate(root);
			}
			building = true;
			scenes[loadingIndex].Value();
			building = false;
			foreach (GameObject root in roots.ToArray())
			{
				Wake(root);
			}
			operation.isDone = true;
		}

		internal static IEnumerable<GameObject> Shown()
		{
			return roots.ToArray().SelectMany(Shown);
		}

		private static IEnumerable<GameObject> Shown(GameObject gameObject)
		{
			if (!gameObject.activeSelf)
			{
				return Enumerable.Empty<GameObject>();
			}
			return new[] { gameObject }.Concat(gameObject.transform.children.ToArray().SelectMany(c => Shown(c.gameObject)));
		}

		/// <summary>
		/// Awake the first time and OnEnable, parents before children; nothing while a scene is built.
		/// </summary>
		internal static void Wake(GameObject gameObject)
		{
			if (building || !gameObject.activeInHierarchy)
			{
				return;
			}
			foreach (MonoBehaviour behaviour in gameObject.components.OfType<MonoBehaviour>().ToArray())
			{
				object result;
				if (!behaviour.woken)
				{
					behaviour.woken = true;
					starting.Add(behaviour);
					Call(behaviour, "Awake", out result);
				}
				if (!gameObject.activeInHierarchy)
				{
					return;
				}
				if (!behaviour.enabledNow)
				{
					behaviour.enabledNow = true;
					Call(behaviour, "OnEnable", out result);
				}
			}
			foreach (Transform child in gameObject.transform.children.ToArray())
			{
				Wake(child.gameObject);
			}
		}

		internal static void Sleep(GameObject gameObject)
		{
			foreach (MonoBehaviour behaviour in gameObject.components.OfType<MonoBehaviour>())
			{
				if (behaviour.enabledNow)
				{
					behaviour.enabledNow = false;
					object result;
					Call(behaviour, "OnDisable", out result);
				}
			}
			foreach (Transform child in gameObject.transform.children.ToArray())
			{
				Sleep(child.gameObject);
			}
		}

		internal static void StartCoroutine(MonoBehaviour owner, IEnumerator body)
		{
			Resume(new Routine { owner = owner, body = body });
		}

		/// <summary>
		/// Runs to the next yield, then waits on what it yields: scaled seconds, a load, or one frame.
		/// </summary>
		private static void Resume(Routine routine)
		{
			routines.Remove(routine);
			if (routine.owner == null || !routine.body.MoveNext())
			{
				return;
			}
			WaitForSeconds wait = routine.body.Current as WaitForSeconds;
			AsyncOperation operation = routine.body.Current as AsyncOperation;
			double due = time + (wait == null ? 0 : wait.seconds);
			routine.ready = () => (operation == null || operation.isDone) && time >= due - 1e-6;
			routines.Add(routine);
		}

		/// <summary>
		/// Calls the named method, of any visibility, when the target has one that takes the values.
		/// </summary>
		internal static bool Call(object target, string methodName, out object result, params object[] values)
		{
			MethodInfo method = target.GetType().GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic).FirstOrDefault(m => m.Name == methodName && m.GetParameters().Length == values.Length);
			result = method == null ? null : method.Invoke(target, BindingFlags.DoNotWrapExceptions, null, values, null);
			return method != null;
		}
	}
}
