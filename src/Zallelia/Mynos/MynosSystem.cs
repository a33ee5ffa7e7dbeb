using UnityEngine;

namespace Zallelia.Mynos
{
	/// <summary>
	/// The base of every system: a component on the game's object that the game sets up once and
	/// then updates each frame.
	/// </summary>
	public class MynosSystem : MonoBehaviour, ISystem
	{
		/// <summary>
		/// The game the system belongs to; set by InitSystem.
		/// </summary>
		public MynosGame Game { get; private set; }

		/// <summary>
		/// Sets the system up with its game.
		/// </summary>
		public virtual void InitSystem(IGame game)
		{
			Game = (MynosGame)game;
		}

		/// <summary>
		/// Steps the system; dt is the time since the previous update.
		/// </summary>
		public virtual void UpdateSystem(float dt)
		{
		}
	}
}
