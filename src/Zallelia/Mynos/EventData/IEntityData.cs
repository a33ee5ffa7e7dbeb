namespace Zallelia.Mynos.EventData
{
	/// <summary>
	/// Event data that is about one entity.
	/// </summary>
	public interface IEntityData
	{
		/// <summary>
		/// The id of the entity the data is about.
		/// </summary>
		int EntityId { get; }
	}
}
