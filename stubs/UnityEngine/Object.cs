// Stand-in for the Unity engine: the base of every engine object, with destruction and lookup.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	/// <summary>
	/// Base class of everything the engine keeps; a destroyed object compares equal to null.
	/// </summary>
	public class Object
	{
		private static int nextInstanceId = 1;

		private int instanceId = nextInstanceId++;

		private string objectName = "";

		internal bool destroyed;

		public virtual string name
		{
			get { return objectName; }
			set { objectName = value; }
		}

		public int GetInstanceID()
		{
			return instanceId;
		}

		/// <summary>
		/// Destroys the object at the end of the frame.
		/// </summary>
		public static void Destroy(Object obj)
		{
			if (obj != null)
			{
				Host.DestroyAtEndOfFrame(obj);
			}
		}

		/// <summary>
		/// Destroys the object at once.
		/// </summary>
		public static void DestroyImmediate(Object obj)
		{
			if (obj != null)
			{
				obj.DestroyNow();
			}
		}

		internal void TakeNewInstanceId()
		{
			instanceId = nextInstanceId++;
		}

		internal virtual void DestroyNow()
		{
			destroyed = true;
		}

		/// <summary>
		/// Keeps the object's root through level loads.
		/// </summary>
		public static void DontDestroyOnLoad(Object target)
		{
			GameObject go = target as GameObject ?? (target is Component ? ((Component)target).gameObject : null);
			if (go != null)
			{
				go.transform.root.gameObject.keptOnLoad = true;
			}
		}

		/// <summary>
		/// Every live, active object of the type; the array has that element type, as Unity's does.
		/// </summary>
		public static Object[] FindObjectsOfType(Type type)
		{
			List<Object> found = new List<Object>();
			foreach (GameObject go in Host.AllObjects())
			{
				if (!go.activeInHierarchy)
				{
					continue;
				}
				if (type.IsInstanceOfType(go))
				{
					found.Add(go);
				}
				foreach (Component c in go.components)
				{
					if (type.IsInstanceOfType(c))
					{
						found.Add(c);
					}
				}
			}
			Array result = Array.CreateInstance(type, found.Count);
			for (int i = 0; i < found.Count; i++)
			{
				result.SetValue(found[i], i);
			}
			return (Object[])result;
		}

		public static Object FindObjectOfType(Type type)
		{
			return FindObjectsOfType(type).FirstOrDefault();
		}

		/// <summary>
		/// Copies a game object with its children and components; references inside the copied
		/// hierarchy point at the copies.
		/// </summary>
		public static Object Instantiate(Object original)
		{
			GameObject go = original as GameObject;
			Component component = original as Component;
			if (component != null)
			{
				go = component.gameObject;
			}
			if (go == null)
			{
				return original;
			}
			Dictionary<Object, Object> copies = new Dictionary<Object, Object>();
			GameObject copy = go.CloneHierarchy(null, copies);
			copy.name = go.name + "(Clone)";
			foreach (Object o in copies.Values)
			{
				if (o is Component && !(o is Transform))
				{
					RemapFields(o, copies);
				}
			}
			foreach (Object o in copies.Values)
			{
				if (o is MonoBehaviour)
				{
					((MonoBehaviour)o).OnAdded();
				}
			}
			return component != null ? copies[component] : copy;
		}

		public static Object Instantiate(Object original, Vector3 position, Quaternion rotation)
		{
			Object copy = Instantiate(original);
			Transform t = copy is GameObject ? ((GameObject)copy).transform : ((Component)copy).transform;
			t.position = position;
			t.rotation = rotation;
			return copy;
		}

		private static void RemapFields(Object target, Dictionary<Object, Object> copies)
		{
			for (Type t = target.GetType(); t != null && t != typeof(Component); t = t.BaseType)
			{
				foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
				{
					Object value = f.GetValue(target) as Object;
					Object mapped;
					if (value != null && copies.TryGetValue(value, out mapped))
					{
						f.SetValue(target, mapped);
					}
				}
			}
		}

		public static bool operator ==(Object a, Object b)
		{
			bool aNull = ReferenceEquals(a, null) || a.destroyed;
			bool bNull = ReferenceEquals(b, null) || b.destroyed;
			if (aNull || bNull)
			{
				return aNull && bNull;
			}
			return ReferenceEquals(a, b);
		}

		public static bool operator !=(Object a, Object b)
		{
			return !(a == b);
		}

		public static implicit operator bool(Object o)
		{
			return o != null;
		}

		public override bool Equals(object other)
		{
			Object o = other as Object;
			if (other != null && o == null && !(other is Object))
			{
				return false;
			}
			return this == o;
		}

		public override int GetHashCode()
		{
			return instanceId;
		}

		public override string ToString()
		{
			return name + " (" + GetType().FullName + ")";
		}
	}
}
