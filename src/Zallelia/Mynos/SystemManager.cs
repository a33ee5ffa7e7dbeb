using System;
using System.Collections.Generic;

namespace Zallelia.Mynos
{
	/// <summary>
	/// Holds the game's systems in the order they were added and finds them by type.
	/// </summary>
	public class SystemManager
	{
		private List<ISystem> systems = new List<ISystem>();

		/// <summary>
		/// Adds a system.
		/// </summary>
		public void AddSystem(ISystem system)
		{
			if (system == null)
			{
				throw new ArgumentNullException("system");
			}
			systems.Add(system);
		}

		/// <summary>
		/// The system of exactly the given type, or null.
		/// </summary>
		public ISystem GetSystem(Type type)
		{
			if (type == null)
			{
				throw new ArgumentNullException("type");
			}
			return systems.Find(s => s.GetType() == type);
		}

		/// <summary>
		/// The system of exactly the type T, or null.
		/// </summary>
		public T GetSystem<T>() where T : class, ISystem
		{
			return GetSystem(typeof(T)) as T;
		}

		/// <summary>
		/// The first system that is a T (a subclass or an interface it implements), or null.
		/// </summary>
		public T GetSystemDerivedFrom<T>() where T : class
		{
			foreach (ISystem system in systems)
			{
				if (system is T)
				{
					return system as T;
				}
			}
			return null;
		}

		/// <summary>
		/// Calls the action on every system that is a T, in the order they were added.
		/// </summary>
		public void IterateSystems<T>(Action<T> action) where T : class
		{
			foreach (ISystem system in systems.ToArray())
			{
				if (system is T)
				{
					action(system as T);
				}
			}
		}
	}
}
