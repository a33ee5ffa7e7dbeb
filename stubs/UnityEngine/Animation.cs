// Stand-in for the Unity engine: an object's animations.
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
	/// <summary>
	/// Plays the animation clips of an object, one at a time; enumerating it gives the states of
	/// its clips.
	/// </summary>
	public class Animation : Behaviour, IEnumerable
	{
		private readonly List<AnimationState> states = new List<AnimationState>();

		/// <summary>
		/// The state of the clip with the name, or null.
		/// </summary>
		public AnimationState this[string name]
		{
			get { return states.Find(s => s.name == name); }
		}

		/// <summary>
		/// Whether any clip is playing.
		/// </summary>
		public bool isPlaying
		{
			get { return states.Exists(s => s.IsPlaying()); }
		}

		public void AddClip(AnimationClip clip, string newName)
		{
			states.Add(new AnimationState(clip, newName));
		}

		public int GetClipCount()
		{
			return states.Count;
		}

		/// <summary>
		/// Stops the other clips and plays the named one from its start; false when there is none.
		/// </summary>
		public bool Play(string animation)
		{
			AnimationState state = this[animation];
			if (state == null)
			{
				return false;
			}
			Stop();
			state.enabled = true;
			state.startTime = Time.time;
			return true;
		}

		public void Stop()
		{
			foreach (AnimationState state in states)
			{
				state.enabled = false;
			}
		}

		public bool IsPlaying(string name)
		{
			AnimationState state = this[name];
			return state != null && state.IsPlaying();
		}

		public IEnumerator GetEnumerator()
		{
			return new List<AnimationState>(states).GetEnumerator();
		}
	}
}
