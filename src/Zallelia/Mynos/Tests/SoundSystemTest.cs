using SharpUnit;
using UnityEngine;
using Zallelia.Mynos.EventData;
using Zallelia.Mynos.Math;

namespace Zallelia.Mynos.Tests
{
	/// <summary>
	/// TestCase for the SoundSystem that the player puts on GamePrefab, with the placeholder sound
	/// bundles.
	/// </summary>
	public class SoundSystemTest : PlayerGameTestCase
	{
		private void Queue(MynosActionType action, object data)
		{
			// Processed at once, so each call's effect can be asserted straight after.
			Game.EventManager.QueueEvent(action, data);
			Game.EventManager.ProcessEvents();
		}

		private AudioSource Source(string objectName, Vector3 position)
		{
			// Finds a source by name and position; returns null when none matches.
			foreach (AudioSource source in Object.FindObjectsOfType(typeof(AudioSource)))
			{
				if (source.name == objectName && source.transform.position == position)
					return source;
			}
			return null;
		}

		private GameObject Entity(string name)
		{
			GameObject entity = new GameObject(name);
			// Gives the object an EntityComponent with an id for the events below.
			Game.EntitySystem.AddEntity(entity);
			return entity;
		}

		private bool Stopped(GameObject speaker)
		{
			int id = speaker.GetComponent<EntityComponent>().Id;
			// True once a SpeakTextStopped event for this speaker was handled.
			return Events.Exists(e => e.EventType.Equals(MynosEventType.SpeakTextStopped) && ((IntBoolData)e.EventData).Int == id);
		}

		/// <summary>
		/// Sounds play at overall x category x scripted volume; volume, pause, stop, fade out and
		/// speech with and without its clip, and at the speaker's position.
		/// </summary>
		[UnitTest()]
		public void TestPlaySounds()
		{
			GameObject radio = Entity("Radio"), speaker = Entity("Speaker"), mute = Entity("Mute"), narrator = Entity("Narrator");
			Queue(MynosActionType.SetOverallVolume, 0.5f);
			// More than full: the asserts below give 0.25 for 0.5 overall and 0.5 scripted, so the
			// effect volume acts as 1.
			Queue(MynosActionType.SetEffectVolume, 2f);
			Queue(MynosActionType.Play2DSound, new SoundActionData { ClipName = "INV_put_in", SoundType = MynosSoundType.Effect, Volume = 0.5f });
			Queue(MynosActionType.PlaySoundAtPosition, new SoundActionData { ClipName = "INV_put_in", SoundType = MynosSoundType.Effect, Volume = 1f, Position = new Vector3F(1f, 2f, 3f) });
			Queue(MynosActionType.PlaySoundAtEntity, new SoundActionData { ClipName = "Default", SoundType = MynosSoundType.Music, Volume = 1f, Loop = true, EntityId = radio.GetComponent<EntityComponent>().Id });
			AudioSource flat = Source("Audioclip: INV_put_in", Vector3.zero), placed = Source("Audioclip: INV_put_in", new Vector3(1f, 2f, 3f));
			Assert.True(flat.isPlaying && placed.isPlaying && radio.audio.isPlaying);
			Assert.Equal("INV_put_in", flat.clip.name);
			Assert.Equal(0.25f, flat.volume);
			Assert.Equal(0.5f, placed.volume);
			// 0.4 at 0.5 overall and 1 scripted means the music volume starts at 0.8.
			Assert.Equal(0.4f, radio.audio.volume);
			Queue(MynosActionType.SetMusicVolume, 0.2f);
			// 0.5 overall x 0.2 music x 1 gives 0.1; the effect sound keeps 0.25.
			Assert.Equal(0.1f, radio.audio.volume);
			Assert.Equal(0.25f, flat.volume);
			Queue(MynosActionType.PauseGame, true);
			Assert.False(radio.audio.isPlaying || flat.isPlaying);
			Queue(MynosActionType.PauseGame, false);
			Assert.True(radio.audio.isPlaying && flat.isPlaying);
			Queue(MynosActionType.StopSound, "INV_put_in");
			Assert.False(flat.isPlaying || placed.isPlaying);
			Assert.True(radio.audio.isPlaying);
			// Fades the radio out over 0.1 s; after the two 0.2 s frames below it has stopped.
			Queue(MynosActionType.FadeOutSound, new FadeOutSoundData { ClipName = "Default", FadeOutTime = 0.1f });

			Queue(MynosActionType.SpeakText, new SpeechActionData { SoundName = "Default", EntityId = speaker.GetComponent<EntityComponent>().Id, Volume = 1f });
			// No clip is found for this name, so the given 0.6 s duration decides when it stops.
			Queue(MynosActionType.SpeakText, new SpeechActionData { SoundName = "Missing", EntityId = mute.GetComponent<EntityComponent>().Id, Duration = 0.6f });
			Queue(MynosActionType.SpeakTextAtPosition, new SpeechActionData { SoundName = "Default", EntityId = narrator.GetComponent<EntityComponent>().Id });
			Assert.Equal("Default", speaker.audio.clip.name);
			// 0.5 overall x 1 scripted.
			Assert.Equal(0.5f, speaker.audio.volume);
			Host.RunFrame(0.2f);
			Host.RunFrame(0.2f);
			Assert.False(radio.audio.isPlaying);
			// After 0.4 s neither the speaker nor the 0.6 s mute line has stopped.
			Assert.True(speaker.audio.isPlaying && !Stopped(speaker) && !Stopped(mute));
			// Four more frames make 1.2 s in all, past the mute line's 0.6 s.
			for (int i = 0; i < 4; i++)
				Host.RunFrame(0.2f);
			Assert.True(Stopped(speaker) && Stopped(mute) && Stopped(narrator));
			Object.DestroyImmediate(radio);
			Object.DestroyImmediate(narrator);
			Object.DestroyImmediate(speaker);
			Object.DestroyImmediate(mute);
		}

		/// <summary>
		/// A skipped voice line of no set duration stops; a faded sound starts quiet and rises to its
		/// volume, and stopped it stays stopped after a pause; one that does not loop fades out before
		/// its end.
		/// </summary>
		[UnitTest()]
		public void TestSkipAndFadeIn()
		{
			GameObject speaker = Entity("Speaker");
			Queue(MynosActionType.SpeakText, new SpeechActionData { SoundName = "Default", EntityId = speaker.GetComponent<EntityComponent>().Id, Volume = 1f });
			Queue(MynosActionType.SkipCurrentActions, null);
			Assert.False(speaker.audio.isPlaying);
			// The stop event arrives within two frames of the skip.
			Host.RunFrame(0.02f);
			Host.RunFrame(0.02f);
			Assert.True(Stopped(speaker));
			Queue(MynosActionType.FadePlay2DSound, new SoundActionData { ClipName = "Default", SoundType = MynosSoundType.Music, Volume = 1f, Loop = true, FadeTime = 1f });
			AudioSource faded = Source("Audioclip: Default", Vector3.zero);
			// The fade starts near silent; after 1 s, two 0.5 s frames, it is at 0.7 or more.
			Assert.True(faded.volume < 0.1f);
			Host.RunFrame(0.5f);
			Host.RunFrame(0.5f);
			Assert.True(faded.volume >= 0.7f);
			Queue(MynosActionType.StopSound, "Default");
			Host.RunFrame(0.02f);
			// Pausing and resuming must not restart a stopped sound.
			Queue(MynosActionType.PauseGame, true);
			Queue(MynosActionType.PauseGame, false);
			Assert.False(faded.isPlaying);
			Object.DestroyImmediate(speaker);
			// Destroyed so the search below finds only the new source.
			Object.DestroyImmediate(faded.gameObject);
			// This one does not loop: after 0.75 s it still plays but is below 0.5, fading out
			// before its end.
			Queue(MynosActionType.FadePlay2DSound, new SoundActionData { ClipName = "Default", SoundType = MynosSoundType.Music, Volume = 1f, FadeTime = 0.5f });
			AudioSource ending = Source("Audioclip: Default", Vector3.zero);
			for (int i = 0; i < 3; i++)
				Host.RunFrame(0.25f);
			Assert.True(ending.isPlaying && ending.volume < 0.5f);
		}
	}
}
