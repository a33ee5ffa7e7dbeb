using UnityEngine;
using Zallelia.Mynos.EventData;
using Zallelia.Mynos.Extensions;
using Zallelia.Mynos.Math;

namespace Zallelia.Mynos
{
	/// <summary>
	/// Places, moves and turns entities at once.
	/// </summary>
	public class PositionSystem : MynosSystem
	{
		/// <summary>
		/// Listens for the position and rotation actions.
		/// </summary>
		public override void InitSystem(IGame game)
		{
			base.InitSystem(game);

			game.EventManager.RegisterListener(MynosActionType.SetPosition, OnSetPosition);
			game.EventManager.RegisterListener(MynosActionType.SetPositionByEntity, OnSetPositionByEntity);
			game.EventManager.RegisterListener(MynosActionType.Translate, OnTranslate);
			game.EventManager.RegisterListener(MynosActionType.SetRotation, OnSetRotation);
			game.EventManager.RegisterListener(MynosActionType.LookAt, OnLookAt);
		}

		/// <summary>
		/// The Euler angles of the rotation with which the entity fromId faces the entity toId.
		/// </summary>
		public static Vector3F Looking(MynosGame game, int fromId, int toId)
		{
			Vector3 direction = game.EntitySystem.GetEntity(toId).transform.position - game.EntitySystem.GetEntity(fromId).transform.position;
			return Quaternion.LookRotation(direction).eulerAngles.ToMynosVector();
		}

		private void OnSetPosition(MynosEvent e)
		{
			IntVector3FData data = (IntVector3FData)e.EventData;
			Game.EntitySystem.GetEntity(data.Int).transform.position = data.Vector3F.ToUnityVector();
		}

		/// <summary>
		/// Puts the first entity where the second is.
		/// </summary>
		private void OnSetPositionByEntity(MynosEvent e)
		{
			IntIntData data = (IntIntData)e.EventData;
			Game.EntitySystem.GetEntity(data.FirstInt).transform.position = Game.EntitySystem.GetEntity(data.SecondInt).transform.position;
		}

		private void OnTranslate(MynosEvent e)
		{
			IntVector3FData data = (IntVector3FData)e.EventData;
			Game.EntitySystem.GetEntity(data.Int).transform.position += data.Vector3F.ToUnityVector();
		}

		private void OnSetRotation(MynosEvent e)
		{
			IntVector3FData data = (IntVector3FData)e.EventData;
			Game.EntitySystem.GetEntity(data.Int).transform.eulerAngles = data.Vector3F.ToUnityVector();
		}

		/// <summary>
		/// Turns the first entity to face the second.
		/// </summary>
		private void OnLookAt(MynosEvent e)
		{
			IntIntData data = (IntIntData)e.EventData;
			Game.EntitySystem.GetEntity(data.FirstInt).transform.LookAt(Game.EntitySystem.GetEntity(data.SecondInt).transform);
		}
	}
}
