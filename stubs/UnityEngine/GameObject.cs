// Stand-in for the Unity engine: a game object, its components and its place in the scene.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	/// <summary>
	/// An object of the scene: a name, a tag, an active flag, a transform and components.
	/// </summary>
	public sealed class GameObject : Object
	{
		internal readonly List<Component> components = new List<Component>();

		internal bool keptOnLoad;

		private bool active = true;

		private readonly Transform ownTransform;

		public string tag = "Untagged";

		public int layer;

		public GameObject() : this("New Game Object")
		{
		}

		public GameObject(string name) : this(name, true)
		{
		}

		public GameObject(string name, params Type[] components) : this(name)
		{
			foreach (Type type in components)
			{
				AddComponent(type);
			}
		}

		private GameObject(string name, bool register)
		{
			this.name = name;
			ownTransform = new Transform();
			ownTransform.gameObject = this;
			components.Add(ownTransform);
			Host.Register(this);
		}

		public Transform transform
		{
			get { return ownTransform; }
		}

		public GameObject gameObject
		{
			get { return this; }
		}

		public bool activeSelf
		{
			get { return active; }
		}

		public bool activeInHierarchy
		{
			get { return active && !destroyed && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); }
		}

		/// <summary>
		/// Activates or deactivates the object; behaviours that were never awake wake up when their
		/// object becomes active.
		/// </summary>
		public void SetActive(bool value)
		{
			active = value;
			if (activeInHierarchy)
			{
				foreach (MonoBehaviour b in GetComponentsInChildren<MonoBehaviour>(false))
				{
					b.OnAdded();
				}
			}
		}

		public T AddComponent<T>() where T : Component
		{
			return (T)AddComponent(typeof(T));
		}

		/// <summary>
		/// Creates the component through its constructor, public or not, and wakes it up when the
		/// object is active.
		/// </summary>
		public Component AddComponent(Type type)
		{
			Component component = (Component)Activator.CreateInstance(type, true);
			component.gameObject = this;
			components.Add(component);
			if (component is MonoBehaviour)
			{
				((MonoBehaviour)component).OnAdded();
			}
			return component;
		}

		public T GetComponent<T>()
		{
			return (T)(object)GetComponent(typeof(T));
		}

		public Component GetComponent(Type type)
		{
			return components.FirstOrDefault(c => !c.destroyed && type.IsInstanceOfType(c));
		}

		public T[] GetComponents<T>()
		{
			return components.Where(c => !c.destroyed && c is T).Cast<T>().ToArray();
		}

		public T GetComponentInChildren<T>()
		{
			return GetComponentsInChildren<T>(false).FirstOrDefault();
		}

		public T[] GetComponentsInChildren<T>()
		{
			return GetComponentsInChildren<T>(false);
		}

		/// <summary>
		/// The components of this object and its children, depth first; inactive ones only when
		/// asked for.
		/// </summary>
		public T[] GetComponentsInChildren<T>(bool includeInactive)
		{
			List<T> found = new List<T>();
			CollectComponents(found, includeInactive);
			return found.ToArray();
		}

		private void CollectComponents<T>(List<T> found, bool includeInactive)
		{
			if (!includeInactive && !activeInHierarchy)
			{
				return;
			}
			found.AddRange(components.Where(c => !c.destroyed && c is T).Cast<T>());
			foreach (Transform child in transform)
			{
				child.gameObject.CollectComponents(found, includeInactive);
			}
		}

		/// <summary>
		/// Finds an active object by name, or by a path of names ("/Root/Child" from a root).
		/// </summary>
		public static GameObject Find(string name)
		{
			bool fromRoot = name.StartsWith("/");
			string[] parts = name.Trim('/').Split('/');
			foreach (GameObject go in Host.AllObjects())
			{
				if (go.name != parts[0] || !go.activeInHierarchy || (fromRoot && go.transform.parent != null))
				{
					continue;
				}
				Transform t = go.transform;
				for (int i = 1; i < parts.Length && t != null; i++)
				{
					t = t.FindChild(parts[i]);
				}
				if (t != null && t.gameObject.activeInHierarchy)
				{
					return t.gameObject;
				}
			}
			return null;
		}

		internal override void DestroyNow()
		{
			foreach (Transform child in transform.Cast<Transform>().ToList())
			{
				child.gameObject.DestroyNow();
			}
			foreach (Component c in components)
			{
				c.destroyed = true;
			}
			if (transform.parent != null)
			{
				transform.parent.children.Remove(transform);
			}
			base.DestroyNow();
			Host.Unregister(this);
		}

		internal GameObject CloneHierarchy(Transform parent, Dictionary<Object, Object> copies)
		{
			GameObject copy = new GameObject(name, true);
			copies[this] = copy;
			copies[transform] = copy.transform;
			copy.tag = tag;
			copy.layer = layer;
			copy.active = active;
			copy.transform.CopyLocal(transform);
			if (parent != null)
			{
				copy.transform.SetParentLocal(parent);
			}
			foreach (Component c in components.Where(c => !(c is Transform) && !c.destroyed))
			{
				Component cc = c.CloneFor(copy);
				copies[c] = cc;
				copy.components.Add(cc);
			}
			foreach (Transform child in transform)
			{
				child.gameObject.CloneHierarchy(copy.transform, copies);
			}
			return copy;
		}

		public GUIText guiText { get { return GetComponent<GUIText>(); } }

		public GUITexture guiTexture { get { return GetComponent<GUITexture>(); } }

		public AudioSource audio { get { return GetComponent<AudioSource>(); } }

		public Light light { get { return GetComponent<Light>(); } }

		public Renderer renderer { get { return GetComponent<Renderer>(); } }

		public Collider collider { get { return GetComponent<Collider>(); } }

		public Camera camera { get { return GetComponent<Camera>(); } }

		public Animation animation { get { return GetComponent<Animation>(); } }
	}
}
