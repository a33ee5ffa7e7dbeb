/// <summary>
/// Something that a MonoObservable tells of its changes.
/// </summary>
public interface MonoObserver
{
	/// <summary>
	/// Called by the observable with what changed.
	/// </summary>
	void ObserverUpdate(MonoObservable sender, object data);
}
