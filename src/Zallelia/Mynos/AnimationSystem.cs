using UnityEngine;
using Zallelia.Mynos.EventData;

namespace Zallelia.Mynos
{
	/// <summary>
	/// Plays and stops the clips of entities' Animation (on the entity or a child).
	/// </summary>
	public class AnimationSystem : MynosSystem
	{
		/// <summary>
		/// The name of the clip an entity plays when it does nothing else.
		/// </summary>
		public const string IdleAnimation = "idle";

		/// <summary>
		/// Listens for the animation actions.
		/// </summary>
		public override void InitSystem(IGame game)
		{
			base.InitSystem(game);

			game.EventManager.RegisterListener(MynosActionType.PlayAnimation, OnPlayAnimation);
			game.EventManager.RegisterListener(MynosActionType.PlayAnimationAndWait, OnPlayAnimation);
			game.EventManager.RegisterListener(MynosActionType.PlayAnimationIdle, OnPlayAnimationIdle);
			game.EventManager.RegisterListener(MynosActionType.StopAnimation, OnStopAnimation);
		}

		/// <summary>
		/// Plays the clip on the entity, looped or once; an entity without it keeps what it plays.
		/// </summary>
		private void Play(int entityId, string name, bool loop)
		{
			Animation animation = EntityAnimation(entityId);
			if (animation != null && animation[name] != null)
			{
				animation[name].wrapMode = loop ? WrapMode.Loop : WrapMode.Once;
				animation.Play(name);
			}
		}

		/// <summary>
		/// The entity's Animation, or null.
		/// </summary>
		private Animation EntityAnimation(int entityId)
		{
			GameObject entity = Game.EntitySystem.GetEntity(entityId);
			return entity == null ? null : entity.GetComponentInChildren<Animation>();
		}

		private void OnPlayAnimation(MynosEvent e)
		{
			AnimationData data = (AnimationData)e.EventData;
			Play(data.EntityId, data.AnimationName, data.Loop);
		}

		private void OnPlayAnimationIdle(MynosEvent e)
		{
			Play((int)e.EventData, IdleAnimation, true);
		}

		private void OnStopAnimation(MynosEvent e)
		{
			Animation animation = EntityAnimation((int)e.EventData);
			if (animation != null)
			{
				animation.Stop();
			}
		}
	}
}
