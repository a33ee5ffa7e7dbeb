/*
 * Systems receive the game through InitSystem and a float time step through UpdateSystem.
 */
using Zallelia.Mynos.Collections;

namespace Zallelia.Mynos
{
	public interface ISystem
	{
		void InitSystem(IGame game);
		void UpdateSystem(float dt);
	}
}
