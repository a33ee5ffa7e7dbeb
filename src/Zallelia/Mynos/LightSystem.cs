using UnityEngine;
using Zallelia.Mynos.EventData;

namespace Zallelia.Mynos
{
	/// <summary>
	/// Sets the colour and intensity of entities' lights.
	/// </summary>
	public class LightSystem : MynosSystem
	{
		/// <summary>
		/// Listens for SetLight.
		/// </summary>
		public override void InitSystem(IGame game)
		{
			base.InitSystem(game);

			game.EventManager.RegisterListener(MynosActionType.SetLight, OnSetLight);
		}

		/// <summary>
		/// Copies the colour, unclamped, and the intensity to the entity's light.
		/// </summary>
		private void OnSetLight(MynosEvent e)
		{
			LightData data = (LightData)e.EventData;
			Light light = Game.EntitySystem.GetMynosComponent<Light>(data.EntityId);
			light.color = new Color(data.ColorR, data.ColorG, data.ColorB, data.ColorA);
			light.intensity = data.Intensity;
		}
	}
}
