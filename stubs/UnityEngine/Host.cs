// Stand-in for the Unity engine: the host's part that Unity's player does, running frames.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
	/// <summary>
	/// Keeps the scene's objects and runs frames: pending level loads, Start, Update, coroutines,
	/// OnGUI and the destroys of the frame.
	/// </summary>
	public static class Host
	{
		private static readonly List<GameObject> objects = new List<GameObject>();

		private static readonly List<Object> toDestroy = new List<Object>();

		/// <summary>
		/// The scenes in the build, by name; only these can be loaded.
		/// </summary>
		public static readonly List<string> ScenesInBuild = new List<string>();

		internal static void Register(GameObject go)
		{
			objects.Add(go);
		}

		internal static void Unregister(GameObject go)
		{
			objects.Remove(go);
		}

		internal static List<GameObject> AllObjects()
		{
			return objects.Where(go => !go.destroyed).ToList();
		}

		internal static void DestroyAtEndOfFrame(Object obj)
		{
			toDestroy.Add(obj);
		}

		private static List<MonoBehaviour> RunningBehaviours()
		{
			List<MonoBehaviour> behaviours = new List<MonoBehaviour>();
			foreach (GameObject go in AllObjects())
			{
				if (go.activeInHierarchy)
				{
					behaviours.AddRange(go.components.OfType<MonoBehaviour>().Where(b => b.enabled && !b.destroyed));
				}
			}
			return behaviours;
		}

		/// <summary>
		/// Runs one frame of the given length.
		/// </summary>
		public static void RunFrame(float deltaTime)
		{
			Time.deltaTime = deltaTime;
			Time.time += deltaTime;
			Time.frameCount++;
			Application.CompletePendingLoad();
			foreach (AudioSource source in Object.FindObjectsOfType(typeof(AudioSource)))
			{
				source.Advance(deltaTime);
			}
			List<MonoBehaviour> behaviours = RunningBehaviours();
			foreach (MonoBehaviour b in behaviours.Where(b => !b.started))
			{
				b.started = true;
				b.SendMessageToScript("Start");
			}
			foreach (MonoBehaviour b in behaviours.Where(b => b.started && !b.destroyed && b.enabled && b.gameObject.activeInHierarchy))
			{
				b.SendMessageToScript("Update");
			}
			foreach (MonoBehaviour b in RunningBehaviours())
			{
				foreach (Coroutine c in b.coroutines.ToList())
				{
					c.Step();
				}
			}
			foreach (MonoBehaviour b in RunningBehaviours().Where(b => b.started))
			{
				b.SendMessageToScript("OnGUI");
			}
			Input.EndFrame();
			foreach (Object obj in toDestroy.ToList())
			{
				Object.DestroyImmediate(obj);
			}
			toDestroy.Clear();
		}

		/// <summary>
		/// A level load: destroys every root not kept by DontDestroyOnLoad, puts in the loaded scene's
		/// main camera (every scene holds its own) and tells the objects.
		/// </summary>
		internal static void LoadLevel(int index)
		{
			foreach (GameObject go in AllObjects().Where(go => go.transform.parent == null && !go.keptOnLoad))
			{
				Object.DestroyImmediate(go);
			}
			new GameObject("Main Camera", typeof(Camera)).tag = "MainCamera";
			foreach (GameObject go in AllObjects())
			{
				foreach (MonoBehaviour b in go.components.OfType<MonoBehaviour>().ToList())
				{
					b.SendMessageToScript("OnLevelWasLoaded", index);
				}
			}
		}
	}
}
