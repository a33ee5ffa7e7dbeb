// Stand-in for the Unity engine: scripts, their life cycle messages and coroutines.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
	/// <summary>
	/// A script: Awake when added to an active object, Start before its first Update, Update each
	/// frame while active and enabled, and coroutines.
	/// </summary>
	public class MonoBehaviour : Behaviour
	{
		private static readonly Dictionary<string, MethodInfo> messages = new Dictionary<string, MethodInfo>();

		internal bool awoken;

		internal bool started;

		internal List<Coroutine> coroutines = new List<Coroutine>();

		/// <summary>
		/// Finds a life cycle method by name whatever its access, in the class or a base class.
		/// </summary>
		internal static MethodInfo FindMessage(Type type, string name)
		{
			string key = type.FullName + ":" + name;
			MethodInfo method;
			if (!messages.TryGetValue(key, out method))
			{
				for (Type t = type; t != null && method == null && t != typeof(MonoBehaviour); t = t.BaseType)
				{
					foreach (MethodInfo m in t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
					{
						if (m.Name == name && m.GetParameters().Length <= 1)
						{
							method = m;
							break;
						}
					}
				}
				messages[key] = method;
			}
			return method;
		}

		/// <summary>
		/// Calls a life cycle method if the script has one; an exception is logged and play goes on.
		/// </summary>
		internal void SendMessageToScript(string name, params object[] args)
		{
			MethodInfo method = FindMessage(GetType(), name);
			if (method == null)
			{
				return;
			}
			try
			{
				object[] parameters = method.GetParameters().Length == 0 ? null : args;
				object result = method.Invoke(this, parameters);
				if (result is IEnumerator)
				{
					StartCoroutine((IEnumerator)result);
				}
			}
			catch (TargetInvocationException e)
			{
				Debug.LogException(e.InnerException ?? e);
			}
		}

		internal void OnAdded()
		{
			if (!awoken && gameObject.activeInHierarchy)
			{
				awoken = true;
				SendMessageToScript("Awake");
			}
		}

		internal override void Reset()
		{
			awoken = false;
			started = false;
			coroutines = new List<Coroutine>();
		}

		/// <summary>
		/// Starts a coroutine: it runs at once up to its first yield, then on later frames.
		/// </summary>
		public Coroutine StartCoroutine(IEnumerator routine)
		{
			if (!gameObject.activeInHierarchy)
			{
				Debug.LogError("Coroutine couldn't be started because the game object '" + name + "' is inactive!");
				return null;
			}
			Coroutine coroutine = new Coroutine(this, routine);
			coroutines.Add(coroutine);
			coroutine.Step();
			return coroutine;
		}

		/// <summary>
		/// Starts the coroutine method of this script with the given name and argument.
		/// </summary>
		public Coroutine StartCoroutine(string methodName, object value)
		{
			MethodInfo method = FindMessage(GetType(), methodName);
			object[] args = method.GetParameters().Length == 0 ? null : new object[] { value };
			return StartCoroutine((IEnumerator)method.Invoke(this, args));
		}

		public Coroutine StartCoroutine(string methodName)
		{
			return StartCoroutine(methodName, null);
		}

		public void StopAllCoroutines()
		{
			foreach (Coroutine c in coroutines)
			{
				c.done = true;
			}
			coroutines.Clear();
		}

		public static void print(object message)
		{
			Debug.Log(message);
		}
	}

	/// <summary>
	/// A running coroutine; yielding one waits until it is done.
	/// </summary>
	public sealed class Coroutine : YieldInstruction
	{
		private readonly MonoBehaviour owner;

		private readonly IEnumerator routine;

		private int lastFrame = -1;

		internal bool done;

		internal Coroutine(MonoBehaviour owner, IEnumerator routine)
		{
			this.owner = owner;
			this.routine = routine;
		}

		/// <summary>
		/// Runs the coroutine up to its next yield, unless what it waits for is not over.
		/// </summary>
		internal void Step()
		{
			if (done || lastFrame == Time.frameCount || !Ready(routine.Current))
			{
				return;
			}
			lastFrame = Time.frameCount;
			try
			{
				done = !routine.MoveNext();
			}
			catch (Exception e)
			{
				done = true;
				Debug.LogException(e);
			}
			if (done)
			{
				owner.coroutines.Remove(this);
			}
		}

		private static bool Ready(object current)
		{
			if (current is Coroutine)
			{
				return ((Coroutine)current).done;
			}
			if (current is AsyncOperation)
			{
				return ((AsyncOperation)current).isDone;
			}
			return true;
		}
	}

	/// <summary>
	/// Something a coroutine can wait for.
	/// </summary>
	public class YieldInstruction
	{
	}

	/// <summary>
	/// An operation that finishes on a later frame; a coroutine that yields it waits for it.
	/// </summary>
	public class AsyncOperation : YieldInstruction
	{
		public bool isDone { get; internal set; }
	}
}
