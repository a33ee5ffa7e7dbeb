namespace Zallelia.Mynos
{
	/// <summary>
	/// Marks a game that has objectives: the objective view draws the objectives only when the
	/// game's object carries this system. The objectives themselves are ObjectiveComponents in the
	/// scene.
	/// </summary>
	public class ObjectiveSystem : MynosSystem
	{
	}
}
