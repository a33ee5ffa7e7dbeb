namespace Zallelia.Mynos.EventData
{
	/// <summary>
	/// A timer: its name, its duration, fixed or random between MinTime and MaxTime, and how often
	/// it elapses.
	/// </summary>
	public class TimerData
	{
		private bool periodic;

		private bool useRandomDuration;

		/// <summary>
		/// The timer's name.
		/// </summary>
		public string Name { get; set; }

		/// <summary>
		/// The shortest random duration.
		/// </summary>
		public float MinTime { get; set; }

		/// <summary>
		/// The longest random duration.
		/// </summary>
		public float MaxTime { get; set; }

		/// <summary>
		/// The fixed duration.
		/// </summary>
		public float DurationTime { get; set; }

		/// <summary>
		/// How many times the timer elapses.
		/// </summary>
		public int ElapseCountTotal { get; set; }

		/// <summary>
		/// Whether the timer starts again after it elapses.
		/// </summary>
		public bool GetPeriodic()
		{
			return periodic;
		}

		/// <summary>
		/// Sets whether the timer starts again after it elapses.
		/// </summary>
		public void SetPeriodic(bool value)
		{
			periodic = value;
		}

		/// <summary>
		/// Whether the duration is random between MinTime and MaxTime.
		/// </summary>
		public bool GetUseRandomDuration()
		{
			return useRandomDuration;
		}

		/// <summary>
		/// Sets whether the duration is random between MinTime and MaxTime.
		/// </summary>
		public void SetUseRandomDuration(bool value)
		{
			useRandomDuration = value;
		}
	}
}
