// Stand-in for the Unity engine: a part of a game object, and Behaviour, a part that can be off.
using System;

namespace UnityEngine
{
	/// <summary>
	/// A part of a game object.
	/// </summary>
	public class Component : Object
	{
		internal GameObject owner;

		public GameObject gameObject
		{
			get { return owner; }
			internal set { owner = value; }
		}

		public Transform transform
		{
			get { return owner.transform; }
		}

		public override string name
		{
			get { return owner != null ? owner.name : base.name; }
			set { if (owner != null) owner.name = value; else base.name = value; }
		}

		public string tag
		{
			get { return owner.tag; }
			set { owner.tag = value; }
		}

		public T GetComponent<T>()
		{
			return owner.GetComponent<T>();
		}

		public Component GetComponent(Type type)
		{
			return owner.GetComponent(type);
		}

		public T[] GetComponents<T>()
		{
			return owner.GetComponents<T>();
		}

		public T GetComponentInChildren<T>()
		{
			return owner.GetComponentInChildren<T>();
		}

		public T[] GetComponentsInChildren<T>()
		{
			return owner.GetComponentsInChildren<T>();
		}

		public T[] GetComponentsInChildren<T>(bool includeInactive)
		{
			return owner.GetComponentsInChildren<T>(includeInactive);
		}

		internal override void DestroyNow()
		{
			base.DestroyNow();
			owner.components.Remove(this);
		}

		internal virtual Component CloneFor(GameObject copy)
		{
			Component c = (Component)MemberwiseClone();
			c.owner = copy;
			c.TakeNewInstanceId();
			c.Reset();
			return c;
		}

		internal virtual void Reset()
		{
		}

		public GUIText guiText { get { return owner.guiText; } }

		public GUITexture guiTexture { get { return owner.guiTexture; } }

		public AudioSource audio { get { return owner.audio; } }

		public Light light { get { return owner.light; } }

		public Renderer renderer { get { return owner.renderer; } }

		public Collider collider { get { return owner.collider; } }

		public Camera camera { get { return owner.camera; } }

		public Animation animation { get { return owner.animation; } }
	}

	/// <summary>
	/// A component that can be enabled and disabled.
	/// </summary>
	public class Behaviour : Component
	{
		private bool isEnabled = true;

		public virtual bool enabled
		{
			get { return isEnabled; }
			// Setting this only stores the flag in this stub, unlike Unity, where enabling or
			// disabling a MonoBehaviour on an active object also calls its OnEnable or OnDisable.
			set { isEnabled = value; }
		}
	}
}
