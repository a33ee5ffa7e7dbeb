using UnityEngine;
using Zallelia.Mynos.EventData;

namespace Zallelia.Mynos.Triggers
{
	/// <summary>
	/// Runs statements: their actions are sent in order under the block's source name, each after
	/// the waits of the actions before it.
	/// </summary>
	public static class StatementExecutor
	{
		private static IStatementFilter filter;
		
		/// <summary>
		/// Sets the filter that statements must pass; null lets all run.
		/// </summary>
		public static void SetFilter(IStatementFilter statementFilter)
		{
			filter = statementFilter;
		}
		
		/// <summary>
		/// Sends the block's actions after the delay (in seconds), unless the filter holds the
		/// statement of the trigger back. A Wait, or a line that waits before the next action,
		/// holds the later actions back by its length.
		/// </summary>
		public static void ExecuteStatement(IGame game, string trigger, float delay, StatementActionBlock block)
		{
			if (filter != null && !filter.Admits(trigger, block))
				return;
			
			foreach (MynosEvent action in block.ActionBlock.Actions)
			{
				action.EventSource = block.SourceName;
				game.EventManager.FireDelayed(delay, action);
				delay += WaitTime(game, action);
			}
		}
		
		/// <summary>
		/// The time the action holds the next back: a Wait's duration, or a waiting line's
		/// duration, or its clip's length when the duration is not known.
		/// </summary>
		private static float WaitTime(IGame game, MynosEvent action)
		{
			if (action.IsActionOfType(MynosActionType.Wait))
				return (float)action.EventData;
			
			var speech = action.EventData as SpeechActionData;
			if (speech == null || !speech.WaitBeforeNextAction)
				return 0f;
			
			if (speech.Duration > 0f)
				return speech.Duration;
			
			var clip = game.SystemManager.GetSystemDerivedFrom<IAssetSystem>().LoadAssetByName(speech.SoundName) as AudioClip;
			return clip == null ? 0f : clip.length;
		}
	}
}
