using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// A script that tells its observers of its changes.
/// </summary>
public class MonoObservable : MonoBehaviour
{
	private List<MonoObserver> observers;

	/// <summary>
	/// The instance the list was made for: a copy made by Instantiate starts without observers.
	/// </summary>
	private int observersOf;

	private List<MonoObserver> Observers
	{
		get
		{
			if (observers == null || observersOf != GetInstanceID())
			{
				observers = new List<MonoObserver>();
				observersOf = GetInstanceID();
			}
			return observers;
		}
	}

	/// <summary>
	/// Adds an observer; one added twice is told once.
	/// </summary>
	public void AddObserver(MonoObserver observer)
	{
		if (!Observers.Contains(observer))
		{
			Observers.Add(observer);
		}
	}

	/// <summary>
	/// Tells every observer, in the order they were added.
	/// </summary>
	public void NotifyObservers(object data)
	{
		foreach (MonoObserver observer in Observers.ToArray())
		{
			observer.ObserverUpdate(this, data);
		}
	}
}
