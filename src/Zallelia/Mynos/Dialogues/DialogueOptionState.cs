namespace Zallelia.Mynos.Dialogues
{
	/// <summary>
	/// What has happened to a dialogue option: whether it was chosen.
	/// </summary>
	public class DialogueOptionState
	{
		private bool used;

		/// <summary>
		/// Whether the option was chosen.
		/// </summary>
		public bool GetUsed()
		{
			return used;
		}

		/// <summary>
		/// Sets whether the option was chosen.
		/// </summary>
		public void SetUsed(bool value)
		{
			used = value;
		}
	}
}
