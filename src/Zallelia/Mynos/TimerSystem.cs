using System.Collections.Generic;
using Zallelia.Mynos.EventData;

namespace Zallelia.Mynos
{
	/// <summary>
	/// Runs named timers and queues TimerElapsed with the timer's name each time one elapses.
	/// </summary>
	public class TimerSystem : MynosSystem
	{
		/// <summary>
		/// A running timer: its data, the time left until it elapses and how often it has elapsed.
		/// </summary>
		private class Timer
		{
			public TimerData Data;

			public float TimeLeft;

			public int ElapseCount;
		}

		private List<Timer> timers = new List<Timer>();

		private System.Random random = new System.Random();

		/// <summary>
		/// The number of running timers.
		/// </summary>
		public int TimersCount
		{
			get { return timers.Count; }
		}

		/// <summary>
		/// Listens for AddTimer and StopTimer.
		/// </summary>
		public override void InitSystem(IGame game)
		{
			base.InitSystem(game);

			game.EventManager.RegisterListener(MynosActionType.AddTimer, OnAddTimer);
			game.EventManager.RegisterListener(MynosActionType.StopTimer, OnStopTimer);
		}

		/// <summary>
		/// Counts the timers down; a timer elapses as often as dt covers its duration. A periodic
		/// timer runs until stopped, any other stops after ElapseCountTotal elapses.
		/// </summary>
		public override void UpdateSystem(float dt)
		{
			foreach (Timer timer in timers.ToArray())
			{
				timer.TimeLeft -= dt;
				while (timer.TimeLeft <= 0f && timers.Contains(timer))
				{
					timer.ElapseCount++;
					Game.EventManager.QueueEvent(MynosEventType.TimerElapsed, timer.Data.Name, "TimerSystem.UpdateSystem");
					if (!timer.Data.GetPeriodic() && timer.ElapseCount >= timer.Data.ElapseCountTotal)
					{
						timers.Remove(timer);
					}
					timer.TimeLeft += Duration(timer.Data);
				}
			}
		}

		/// <summary>
		/// The fixed duration, or a random one between MinTime and MaxTime.
		/// </summary>
		private float Duration(TimerData data)
		{
			if (data.GetUseRandomDuration())
			{
				return data.MinTime + (float)random.NextDouble() * (data.MaxTime - data.MinTime);
			}
			return data.DurationTime;
		}

		private void OnAddTimer(MynosEvent e)
		{
			TimerData data = (TimerData)e.EventData;
			timers.Add(new Timer { Data = data, TimeLeft = Duration(data) });
		}

		private void OnStopTimer(MynosEvent e)
		{
			string name = (string)e.EventData;
			timers.RemoveAll(timer => timer.Data.Name == name);
		}
	}
}
