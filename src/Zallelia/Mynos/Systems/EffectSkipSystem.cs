namespace Zallelia.Mynos.Systems
{
	/// <summary>
	/// Tells whether what is playing may be skipped by a double click: while a cutscene runs, between
	/// BeginCutscene and EndCutscene.
	/// </summary>
	public class EffectSkipSystem : MynosSystem
	{
		private bool inCutscene;

		/// <summary>
		/// Listens for the start and end of cutscenes.
		/// </summary>
		public override void InitSystem(IGame game)
		{
			base.InitSystem(game);
			Game.EventManager.RegisterListener(MynosActionType.BeginCutscene, OnBeginCutscene);
			Game.EventManager.RegisterListener(MynosActionType.EndCutscene, OnEndCutscene);
		}

		/// <summary>
		/// Whether a cutscene runs, so that a double click may skip it.
		/// </summary>
		public bool CanSkipEffect()
		{
			return inCutscene;
		}

		private void OnBeginCutscene(MynosEvent e)
		{
			inCutscene = true;
		}

		private void OnEndCutscene(MynosEvent e)
		{
			inCutscene = false;
		}
	}
}
