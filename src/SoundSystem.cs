/*
 * Plays and tracks game audio in response to event-bus actions: one-shot and looping effects,
 * music, video sound and localized speech, placed on an existing entity, at a world position, or
 * at the origin. Each play handler funnels into the eight-argument PlaySound, which caches clips
 * by name, keeps one SoundSourceData per entity ID in playingSoundsData and computes the heard
 * volume from the scripted volume times the global category volumes. UpdateSystem polls those
 * entries each frame, reports speech endings and drops finished sources, while coroutines drive
 * fades. Scene changes, pausing, skipping and asset unloading all work on the same dictionaries,
 * so entries must leave through DestroySound or the scene handlers to stay in step with live
 * AudioSources.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using Zallelia.Mynos;
using UnityEngine;
using Zallelia.Mynos.EventData;
using Zallelia.Mynos.Extensions;
using Zallelia.Mynos.Triggers;
using Zallelia.Mynos.Util;

//Plays sounds at given entities or positions
public class SoundSystem : MynosSystem {

	/// <summary>
	/// Resolved in InitSystem; LoadSound and UnloadSoundAssets call into it, so no sound can load
	/// before InitSystem has run.
	/// </summary>
	private IAssetSystem assetSystem;

	/// <summary>
	/// Clip cache keyed by the full load name, which for speech includes the voice-language folder;
	/// emptied on scene change and by UnloadSoundAssets.
	/// </summary>
	private Dictionary<string, AudioClip> audioClips = new Dictionary<string, AudioClip>();
	/// <summary>
	/// One entry per entity ID, so a second sound played on the same entity reuses and overwrites
	/// the first entry and its AudioSource.
	/// </summary>
	private Dictionary<int, SoundSourceData> playingSoundsData = new Dictionary<int, SoundSourceData>();
	/// <summary>
	/// Countdowns that stand in for speech lines whose clip could not be loaded, so
	/// SpeakTextStopped still fires after the line's duration.
	/// </summary>
	private List<DeadSpeaktextHolder> deadSpeakTexts = new List<DeadSpeaktextHolder>();

	/// <summary>
	/// Prefix for the names of game objects created only to carry a positional or origin sound.
	/// </summary>
	private string audioSourceNamePrefix = "Audioclip: ";
	/// <summary>
	/// Holds the EventSource of the last plain speak-text event and is reset to empty when a speech
	/// sound ends in UpdateSystem.
	/// </summary>
	private string speakTextActive = string.Empty;
	public string SpeakTextActive {
		get {
			return speakTextActive;
		}
		set {
			speakTextActive = value;
		}
	}

	//global sound settings
	public float EffectVolume { private set; get; }
	/// <summary>
	/// Each category volume is clamped to 0–1 by OnSetVolume and, being a float auto-property, is 0
	/// until its Set...Volume event has been handled.
	/// </summary>
	public float MusicVolume { private set; get; }
	public float OverallVolume { private set; get; }
	public float SpeechVolume { private set; get; }
	public float VideoVolume { private set; get; }

	#region Set up and Update
	/// <summary>
	/// OnSpeakText serves three speak actions and OnSetVolume all five volume actions;
	/// OnSkipSpeakText is registered as the skip handler for all five speak actions.
	/// </summary>
	public override void InitSystem(IGame game) {
		base.InitSystem(game);

		assetSystem = Game.SystemManager.GetSystemDerivedFrom<IAssetSystem>();

		Game.EventManager.RegisterListener(MynosActionType.PlaySoundAtEntity, OnPlaySoundAtEntity);
		Game.EventManager.RegisterListener(MynosActionType.PlaySoundAtPosition, OnPlaySoundAtPosition);
		Game.EventManager.RegisterListener(MynosActionType.Play2DSound, OnPlay2DSound);

		Game.EventManager.RegisterListener(MynosActionType.FadePlaySoundAtEntity, OnFadePlaySoundAtEntity);
		Game.EventManager.RegisterListener(MynosActionType.FadePlaySoundAtPosition, OnFadePlaySoundAtPosition);
		Game.EventManager.RegisterListener(MynosActionType.FadePlay2DSound, OnFadePlay2DSound);
		Game.EventManager.RegisterListener(MynosActionType.FadeOutSound, OnFadeOutSound);
		Game.EventManager.RegisterListener(MynosActionType.StopSound, OnStopSound);
		Game.EventManager.RegisterListener(MynosActionType.UnloadSoundAssets, OnUnloadSoundAssets);

		Game.EventManager.RegisterListener(MynosActionType.StartShaking, OnShake);

		Game.EventManager.RegisterListener(MynosActionType.SpeakText, OnSpeakText);
		Game.EventManager.RegisterListener(MynosActionType.SpeakTextSilently, OnSpeakText);
		Game.EventManager.RegisterListener(MynosActionType.SpeakTextEx, OnSpeakText);
		Game.EventManager.RegisterListener(MynosActionType.SpeakTextAtPosition, OnSpeakTextAtPosition);
		Game.EventManager.RegisterListener(MynosActionType.SpeakTextExAtPosition, OnSpeakTextAtPosition);

		Game.EventManager.RegisterListener(MynosActionType.SetOverallVolume, OnSetVolume);
		Game.EventManager.RegisterListener(MynosActionType.SetMusicVolume, OnSetVolume);
		Game.EventManager.RegisterListener(MynosActionType.SetEffectVolume, OnSetVolume);
		Game.EventManager.RegisterListener(MynosActionType.SetSpeechVolume, OnSetVolume);
		Game.EventManager.RegisterListener(MynosActionType.SetVideoVolume, OnSetVolume);

		Game.EventManager.RegisterListener(MynosActionType.SkipCutscene, OnSkipCutscene);

		Game.EventManager.RegisterListener(MynosActionType.ChangeScene, OnChangeScene);
		Game.EventManager.RegisterListener(MynosEventType.SceneChanged, OnSceneChanged);
		Game.EventManager.RegisterListener(MynosActionType.PauseGame, OnPauseGame);

		Game.EventManager.RegisterSkippable(MynosActionType.SpeakText, OnSkipSpeakText);
		Game.EventManager.RegisterSkippable(MynosActionType.SpeakTextSilently, OnSkipSpeakText);
		Game.EventManager.RegisterSkippable(MynosActionType.SpeakTextAtPosition, OnSkipSpeakText);
		Game.EventManager.RegisterSkippable(MynosActionType.SpeakTextEx, OnSkipSpeakText);
		Game.EventManager.RegisterSkippable(MynosActionType.SpeakTextExAtPosition, OnSkipSpeakText);

		//On start up, apply the default audio settings. Otherwise it will initially play at full volume.
		ISettingsSystem settingsSystem = Game.SystemManager.GetSystemDerivedFrom<ISettingsSystem>();
		if (settingsSystem != null) {
			// Falls back to the default settings when no "User" settings exist. The volumes are
			// queued rather than assigned here, so they take effect when the event manager
			// dispatches them to OnSetVolume.
			MynosGameSettings userSettings = settingsSystem.GetUserSettings<MynosGameSettings>("User");

			if (userSettings == null)
				userSettings = settingsSystem.GetDefaultSettings();

			Game.EventManager.QueueEvent(MynosActionType.SetOverallVolume, userSettings.VolumeOverall);
			Game.EventManager.QueueEvent(MynosActionType.SetEffectVolume, userSettings.VolumeEffect);
			Game.EventManager.QueueEvent(MynosActionType.SetSpeechVolume, userSettings.VolumeVoice);
			Game.EventManager.QueueEvent(MynosActionType.SetMusicVolume, userSettings.VolumeMusic);
			Game.EventManager.QueueEvent(MynosActionType.SetVideoVolume, userSettings.VolumeVideo);
		}
	}

	public override void UpdateSystem(float dt) {
		base.UpdateSystem(dt);

		//SoundSource early destroyer, to reuse them
		List<int> finishedIds = new List<int>();

		//Stop already finished audio sources and remove them from the whole memory, except its ID should live longer(sound and volume)
		foreach (KeyValuePair<int, SoundSourceData> pair in playingSoundsData) {
			// A non-looping source counts as finished once it stops playing; a stopped looping
			// source is kept unless its volume is at or below 0.000001, which is what StopSound
			// and a completed fade-out leave behind.
			if (pair.Value.AudioSource != null && !pair.Value.AudioSource.isPlaying) {
				if (!pair.Value.AudioSource.loop || pair.Value.CurrentVolume <= 0.000001f) {
					finishedIds.Add(pair.Key);
				}
			}
		}
		// IDs are gathered first because DestroySound removes entries, which must not happen while
		// the dictionary is being enumerated.
		foreach (int id in finishedIds) {
			SoundSourceData dataOfSound = playingSoundsData[id];
			// Ending a voice line clears the speaking character and reports SpeakTextStopped with
			// the line's IdleAfterSpeech flag, keyed by the speaking entity's ID.
			if (dataOfSound.SoundType == MynosSoundType.Speech) {
				IntBoolData finishedSpeakingData = new IntBoolData();
				finishedSpeakingData.Int = id;
				finishedSpeakingData.Bool = dataOfSound.IdleAfterSpeech;

				Game.EventManager.QueueEvent(MynosActionType.SetSpeakCharacter, new SetIntActionData(ReservedVariable.DeactivatedVariable.ToString(), id), "SoundSystem.UpdateSystem");
				Game.EventManager.QueueEvent(MynosEventType.SpeakTextStopped, finishedSpeakingData, "SoundSystem.UpdateSystem");
				speakTextActive = string.Empty;
			}
			DestroySound(id);
		}

		//Fire events when speech delaying is done
		List<DeadSpeaktextHolder> expiredHolders = new List<DeadSpeaktextHolder>();
		// Each frame subtracts dt; a 2.5 s holder with dt 0.02 fires after 125 frames, queuing the
		// same two events a finished speech sound would.
		foreach (DeadSpeaktextHolder holder in deadSpeakTexts) {
			holder.TimeRemaining -= dt;
			if (holder.TimeRemaining <= 0) {
				Game.EventManager.QueueEvent(MynosActionType.SetSpeakCharacter, new SetIntActionData(ReservedVariable.DeactivatedVariable.ToString(), holder.CharacterID), "SoundSystem.UpdateSystem");
				Game.EventManager.QueueEvent(MynosEventType.SpeakTextStopped, new IntBoolData(holder.CharacterID, holder.IdleAfterSpeech), "SoundSystem.UpdateSystem");

				expiredHolders.Add(holder);
			}
		}
		//Remove expiredHolders from deadSpeakTexts
		foreach (DeadSpeaktextHolder drop in expiredHolders) {
			deadSpeakTexts.Remove(drop);
		}
	}
	/// <summary>
	/// Every music entry whose object lacks DontDestroyComponent is handed to DontDestroyOnLoad and
	/// flagged to survive; objects that already carry the component were flagged when PlaySound ran
	/// with alive set. Every music entry then starts a three-second fade-out.
	/// </summary>
	private void OnChangeScene(MynosEvent e) {
		foreach (SoundSourceData data in playingSoundsData.Values) {
			// Keep music alive over the scene change
			if (data.SoundType == MynosSoundType.Music) {
				// Add the don't destroy on load component if it's not there yet
				if (data.AudioSource.gameObject.GetComponent<DontDestroyComponent>() == null) {
					UnityEngine.Object.DontDestroyOnLoad(data.AudioSource.gameObject);
					data.DontStopOnSceneChange = true;
				}
				// When the fade ends FadeSound stops the source, and UpdateSystem then drops the
				// entry because it does not loop or its volume reached zero.
				StartCoroutine(FadeSound(data, 3, true));
			}
		}
	}
	private void OnSceneChanged(MynosEvent e) {
		//Forget all sounds that are not kept alive over the scene change
		List<int> forgottenIds = new List<int>();
		foreach (KeyValuePair<int, SoundSourceData> pair in playingSoundsData) {
			if (!pair.Value.DontStopOnSceneChange) {
				forgottenIds.Add(pair.Key);
			}
		}
		foreach (int id in forgottenIds) {
			playingSoundsData.Remove(id);
		}
		audioClips.Clear();
		deadSpeakTexts.Clear();
	}
	/// <summary>
	/// EventData must be a bool: true pauses each tracked source, false calls Play on those not
	/// currently playing.
	/// </summary>
	private void OnPauseGame(MynosEvent e) {
		bool pause = (bool)e.EventData;
		foreach (SoundSourceData data in playingSoundsData.Values) {
			if (pause) {
				data.AudioSource.Pause();
			} else {
				if (!data.AudioSource.isPlaying) {
					data.AudioSource.Play();
				}
			}
		}
	}
	#endregion

	#region Laod / Destroy sounds
	/// <summary>
	/// Returns the cached clip or loads it through the asset system and caches it. A missing asset
	/// logs a warning and returns null without caching, so a later call tries again; an asset that
	/// is not an AudioClip makes the cast throw.
	/// </summary>
	public AudioClip LoadSound(string clipName) {
		AudioClip clip;
		if(!audioClips.TryGetValue(clipName,out clip)) {
			UnityEngine.Object asset = assetSystem.LoadAssetByName(clipName);
			if(asset == null) {
				Game.LogSystem.Warn(string.Format("Resource \"{0}\" cannot be found.", clipName));
				return null;
			}

			clip = (AudioClip)asset;
			audioClips.Add(clipName, clip);
		}
		return clip;
	}
	#endregion

	#region EventHandling Methods

	/// <summary>
	/// Play handlers ignore events flagged as skipped. This variant attaches the sound to the
	/// existing entity, which is not destroyed when the sound ends.
	/// </summary>
	private void OnPlaySoundAtEntity(MynosEvent e) {
		if (!e.GetSkipped()) {
			SoundActionData data = (SoundActionData)e.EventData;
			PlaySound(data.ClipName, data.SoundType, data.Volume, data.Loop, data.EntityId, data.Alive, 0, false);
		}
	}
	/// <summary>
	/// Goes through the overload that creates a dedicated object, so that object is destroyed once
	/// the sound finishes.
	/// </summary>
	private void OnPlaySoundAtPosition(MynosEvent e) {
		if (!e.GetSkipped()) {
			SoundActionData data = (SoundActionData)e.EventData;
			PlaySound(data.ClipName, data.SoundType, data.Volume, data.Loop, data.Position.ToUnityVector(), data.Alive, 0);
		}
	}
	/// <summary>
	/// Events with a null or empty clip name are ignored; a FadeOutTime of zero or less stops the
	/// sound at once.
	/// </summary>
	private void OnFadeOutSound(MynosEvent e) {
		FadeOutSoundData data = (FadeOutSoundData)e.EventData;

		if (!string.IsNullOrEmpty(data.ClipName)) {
			StopSound(data.ClipName, data.FadeOutTime);
		}
	}
	/// <summary>
	/// Shake events play their optional sound once as an effect on the shaken entity, not kept over
	/// scene changes.
	/// </summary>
	private void OnShake(MynosEvent e) {
		ShakeData data = (ShakeData)e.EventData;
		if (!string.IsNullOrEmpty(data.SoundFileName)) {
			PlaySound(data.SoundFileName, MynosSoundType.Effect, data.SoundVolume, false, data.EntityId, false, 0, false);
		}
	}
	/// <summary>
	/// Handles the three plain speak actions. Volume and IdleAfterSpeech come from the event, and
	/// the speaking entity's ID becomes the key of the speech entry, which UpdateSystem later
	/// reports as the stopped speaker.
	/// </summary>
	private void OnSpeakText(MynosEvent e) {
		speakTextActive = e.EventSource;

		SpeechActionData data = (SpeechActionData)e.EventData;

		// The speaker is set and SpeakTextStarted is fired immediately rather than queued, so
		// listeners see the start before the sound is created.
		Game.EventManager.FireImmediately(MynosActionType.SetSpeakCharacter, new SetIntActionData(ReservedVariable.DeactivatedVariable.ToString(), data.EntityId), "SoundSystem.OnSpeakText");
		Game.EventManager.FireImmediately(MynosEventType.SpeakTextStarted, null, "SoundSystem.OnSpeakText");

		PlaySound(data.SoundName, MynosSoundType.Speech, data.Volume, false, data.EntityId, false, 0, false);
		// The entry is missing when PlaySound could not find the clip and destroyed it. The holder
		// then stands in for the sound, so listeners still get SpeakTextStopped after the line's
		// Duration.
		if (playingSoundsData.ContainsKey(data.EntityId)) {
			// Simple case, just set the flag
			playingSoundsData[data.EntityId].IdleAfterSpeech = data.IdleAfterSpeech;
		} else {
			// The current SoundSource will be destroy in the next update, therefore no sound will actually be played.
			// We will instead, fire the SpeakTextStopped event after the sound would have ended.
			DeadSpeaktextHolder holder = new DeadSpeaktextHolder();
			holder.CharacterID = data.EntityId;
			holder.IdleAfterSpeech = data.IdleAfterSpeech;
			// A line with Duration 3 and no clip thus sends SpeakTextStopped about 3 seconds later
			// from UpdateSystem.
			holder.TimeRemaining = data.Duration;
			deadSpeakTexts.Add(holder);
		}
	}
	private void OnSpeakTextAtPosition(MynosEvent e) {
		SpeechActionData data = (SpeechActionData)e.EventData;
		PlaySound(data.SoundName, MynosSoundType.Speech, 1, false, data.EntityId, false, 0, false);
		if (playingSoundsData.ContainsKey(data.EntityId)) {
			playingSoundsData[data.EntityId].IdleAfterSpeech = true;
		}
	}
	/// <summary>
	/// The origin variants create a new sound object at position (0,0,0).
	/// </summary>
	private void OnPlay2DSound(MynosEvent e) {
		if (!e.GetSkipped()) {
			SoundActionData data = (SoundActionData)e.EventData;
			PlaySound(data.ClipName, data.SoundType, data.Volume, data.Loop, data.Alive, 0);
		}
	}
	/// <summary>
	/// A FadeTime above zero fades in and, for non-looping clips, also schedules the fade-out
	/// before the clip ends.
	/// </summary>
	private void OnFadePlay2DSound(MynosEvent e) {
		if (!e.GetSkipped()) {
			SoundActionData data = (SoundActionData)e.EventData;
			PlaySound(data.ClipName, data.SoundType, data.Volume, data.Loop, data.Alive, data.FadeTime);
		}
	}
	private void OnFadePlaySoundAtEntity(MynosEvent e) {
		if (!e.GetSkipped()) {
			SoundActionData data = (SoundActionData)e.EventData;
			PlaySound(data.ClipName, data.SoundType, data.Volume, data.Loop, data.EntityId, data.Alive, data.FadeTime, false);
		}
	}
	private void OnFadePlaySoundAtPosition(MynosEvent e) {
		if (!e.GetSkipped()) {
			SoundActionData data = (SoundActionData)e.EventData;
			PlaySound(data.ClipName, data.SoundType, data.Volume, data.Loop, data.Position.ToUnityVector(), data.Alive, data.FadeTime);
		}
	}

	/// <summary>
	/// EventData is the clip name string; StopSound throws on null.
	/// </summary>
	private void OnStopSound(MynosEvent e) {
		StopSound((string)e.EventData);
	}

	private void OnUnloadSoundAssets(MynosEvent e) {
		UnloadSoundAssets();
	}

	/// <summary>
	/// Skip by stopping playing audio sources.
	/// </summary>
	/// <param name="e"></param>
	private void OnSkipCutscene(MynosEvent e) {
		// Stops all AudioSource objects Unity finds, tracked or not; tracked non-looping ones are
		// then removed by UpdateSystem on its next run.
		AudioSource[] allAudioSources = UnityEngine.Object.FindObjectsOfType(typeof(AudioSource)) as AudioSource[];
		foreach (AudioSource audioSource in allAudioSources) {
			audioSource.Stop();
		}
	}
	#endregion

	#region Play / Stop sounds
	private void PlaySound(string clipName, MynosSoundType soundType, float volume, bool loop, bool alive, float fadeTime) {
		// Same as the position overload with the world origin as position.
		PlaySound(clipName, soundType, volume, loop, new Vector3(0, 0, 0), alive, fadeTime);
	}
	/// <summary>
	/// Creates an object carrying an AudioSource, registers it with the entity system and reads the
	/// ID from the object's EntityComponent; destroyWhenFinished is passed as true so DestroySound
	/// removes the object later.
	/// </summary>
	private void PlaySound(string clipName, MynosSoundType soundType, float volume, bool loop, Vector3 position, bool alive, float fadeTime) {
		GameObject soundObject = new GameObject();
		soundObject.name = audioSourceNamePrefix + clipName;
		soundObject.transform.position = position;
		soundObject.AddComponent<AudioSource>();
		Game.EntitySystem.AddEntity(soundObject);
		PlaySound(clipName, soundType, volume, loop, soundObject.GetComponent<EntityComponent>().Id, alive, fadeTime, true);
	}
	/// <summary>
	/// Core play path shared by the play handlers. Speech names get the voice-language folder, so
	/// "intro" with VoiceLanguage "de" becomes "de/intro", which is also its key in the clip cache.
	/// </summary>
	private void PlaySound(string clipName, MynosSoundType soundType, float volume, bool loop, int entityId, bool alive, float fadeTime, bool destroyWhenFinished) {
		if (soundType == MynosSoundType.Speech) {
			clipName = Game.VoiceLanguage + "/" + clipName;
		}
		if (clipName == null) {
			throw new System.ArgumentNullException("clipName");
		}

		AudioClip clip = null;
		if (!audioClips.TryGetValue(clipName, out clip)) {
			clip = LoadSound(clipName);
		}

		SoundSourceData soundSourceData = null;
		// A new entry takes the entity's AudioSource, adding one when missing; for an unknown
		// entity ID the entry is left without an AudioSource.
		if (!playingSoundsData.ContainsKey(entityId)) {
			soundSourceData = new SoundSourceData();
			playingSoundsData.Add(entityId, soundSourceData);

			GameObject entity = Game.EntitySystem.GetEntity(entityId);
			if (entity != null) {
				if (entity.audio == null) {
					entity.AddComponent<AudioSource>();
				}
				soundSourceData.AudioSource = entity.audio;
			}
		} else {
			soundSourceData = playingSoundsData[entityId];
		}
		// These are written before the clip check so that DestroySound, on a missing clip, knows
		// whether the object was created for the sound.
		soundSourceData.ScriptedVolume = volume;
		soundSourceData.ClipName = clipName;
		soundSourceData.SoundType = soundType;
		soundSourceData.DestroySourceWhenFinished = destroyWhenFinished;

		//Abort if clip not found
		if (clip == null) {
			DestroySound(entityId);
			return;
		}

		soundSourceData.AudioSource.clip = clip;
		soundSourceData.AudioSource.loop = loop;
		// The full computed volume is set first; a fade-in reads it as its target before dropping
		// to zero.
		soundSourceData.AudioSource.volume = calculateVolume(soundSourceData.SoundType, soundSourceData.ScriptedVolume);
		soundSourceData.DontStopOnSceneChange = alive;
		// Alive sounds are flagged to outlive scene changes and get the marker component that
		// OnChangeScene checks.
		if (alive) {
			soundSourceData.AudioSource.gameObject.AddComponent<DontDestroyComponent>();
		}

		// A 10 s non-looping clip with fadeTime 2 fades in over up to 2 s, waits 8 s of unpaused
		// time, then fades out over 2 s. Unity runs a coroutine up to its first yield inside
		// StartCoroutine, so the volume is already near zero when Play is called.
		if (fadeTime > 0) {
			StartCoroutine(FadeSound(soundSourceData, fadeTime, false));
			if (!loop) {
				StartCoroutine(FadeSoundDelayed(soundSourceData, clip.length, fadeTime));
			}
		}

		soundSourceData.AudioSource.Play();
	}
	/// <summary>
	/// Stops a playing sound, deletes its AudioSource if neccessary
	/// </summary>
	/// <param name="clipName">To stop</param>
	private void StopSound(string clipName) {
		StopSound(clipName, 0.0f);
	}
	/// <summary>
	/// Stops a playing sound, deletes its AudioSource if neccessary
	/// </summary>
	/// <param name="clipName">To stop</param>
	/// <param name="fadeTime">To fade out</param>
	private void StopSound(string clipName, float fadeTime) {
		bool soundWasStopped = false;
		if (clipName == null) {
			throw new System.ArgumentNullException("clipName");
		}
		// Each entry with a matching clip name is stopped, not just the first. Zeroing the volume
		// on an immediate stop lets UpdateSystem collect looping sources too.
		foreach (SoundSourceData data in playingSoundsData.Values) {
			if (data.ClipName.Equals(clipName)) {
				if (fadeTime > 0) {
					StartCoroutine(FadeSound(data, fadeTime, true));
				} else {
					data.AudioSource.Stop();
					data.CurrentVolume = 0f;
				}
				soundWasStopped = true;
			}
		}
		//When not played when "name" is given, try "language/name"
		if (!soundWasStopped && !clipName.StartsWith(Game.VoiceLanguage)) {
			// Speech is stored under "language/name", so a plain name is retried once with the
			// prefix; the retried name starts with the language, so the recursion ends there and
			// logs the error if still not found.
			StopSound(Game.VoiceLanguage + "/" + clipName, fadeTime);
		} else if (!soundWasStopped) {
			Debug.LogError(string.Format("{0} is no played sound.", clipName));
		}
	}
	/// <summary>
	/// Waits until fadeTime seconds before the clip ends, counting only unpaused frames, then
	/// starts the fade-out; if fadeTime is at least the clip length the fade-out starts at once.
	/// </summary>
	private IEnumerator FadeSoundDelayed(SoundSourceData sourceData, float sourceLength, float fadeTime) {
		float waitTime = sourceLength - fadeTime;
		while (waitTime > 0) {
			if (!Game.Pause) {
				waitTime -= Time.deltaTime;
			}
			yield return 0;
		}

		StartCoroutine(FadeSound(sourceData, fadeTime, true));
	}
	private IEnumerator FadeSound(SoundSourceData sourceData, float fadeTime, bool fadingOut) {
		// The step is the starting volume per second, so a fade-out takes about fadeTime unpaused
		// seconds, e.g. 0.6 over 3 s drops 0.2 per second. For a fade-in the starting volume is
		// the target PlaySound has just set.
		float fadeSteps = sourceData.CurrentVolume / fadeTime;
		//FadeOut
		if (fadingOut) {
			// Both loops end early when the AudioSource has been cleared, since CurrentVolume
			// reads and writes that source.
			while (sourceData.AudioSource != null && sourceData.CurrentVolume > 0f) {
				if (!Game.Pause) {
					sourceData.CurrentVolume -= fadeSteps * Time.deltaTime;
				}
				yield return null;
			}
			if (sourceData.AudioSource != null)
				sourceData.AudioSource.Stop();
		}
		//FadeIn
		else {
			sourceData.CurrentVolume = 0;
			// Rises from zero toward the same target but stops once within 0.1 of the freshly
			// computed volume; a target of 0.8 over 2 s rises 0.4 per second and ends at 0.7 or
			// above.
			while (sourceData.AudioSource != null && sourceData.CurrentVolume < fadeSteps * fadeTime) {
				if (!Game.Pause) {
					sourceData.CurrentVolume += fadeSteps * Time.deltaTime;
				}
				if (sourceData.CurrentVolume >= (calculateVolume(sourceData.SoundType, sourceData.ScriptedVolume) - 0.1f)) {
					break;
				}
				yield return null;
			}
		}
	}
	/// <summary>
	/// Stops each tracked source, removes all entries (destroying objects made only for a sound),
	/// frees each cached clip through the asset system and empties both dictionaries.
	/// </summary>
	private void UnloadSoundAssets() {
		// Stop and destroy "Audioclips" that are attached to game objects besides being played.
		foreach (SoundSourceData data in playingSoundsData.Values) {
			if (data.AudioSource != null)
				data.AudioSource.Stop();
		}
		// Keys are copied because DestroySound removes entries during the loop.
		foreach (int id in new List<int>(playingSoundsData.Keys)) {
			DestroySound(id);
		}

		foreach (var clip in audioClips.Values) {
			assetSystem.FreeAsset(clip);
		}
		playingSoundsData.Clear();
		audioClips.Clear();
	}
	/// <summary>
	/// Forgets a played sound and destroys its game object, when that object was created for the sound only
	/// </summary>
	/// <param name="soundObjectID">ID of the object with the sound, the assigned Loop and SourceName as stored in Dictionaries</param>
	private void DestroySound(int soundObjectID) {
		// Unknown IDs are ignored. Only objects created by the position overload are destroyed; a
		// sound on an existing entity leaves the entity and its AudioSource in place and only the
		// entry is removed.
		if (playingSoundsData.ContainsKey(soundObjectID)) {
			SoundSourceData soundData = playingSoundsData[soundObjectID];
			if (soundData.DestroySourceWhenFinished) {
				UnityEngine.Object.Destroy(soundData.AudioSource.gameObject);
				soundData.AudioSource = null;
			}
			playingSoundsData.Remove(soundObjectID);
		}
	}
	#endregion

	#region Sound Related Stuff
	/// <summary>
	/// Heard volume is the scripted volume times the overall and category volumes, e.g. 0.5 × 0.8 ×
	/// 0.5 = 0.2 for an effect. Speech also multiplies a per-language level from the default
	/// settings, looked up with the lower-cased voice language; any other type yields 1.
	/// </summary>
	private float calculateVolume(MynosSoundType soundType, float volume) {
		float result = 1;
		switch (soundType) {
			case MynosSoundType.Effect:
				result = volume * OverallVolume * EffectVolume;
				break;
			case MynosSoundType.Music:
				result = volume * OverallVolume * MusicVolume;
				break;
			case MynosSoundType.Overall:
				result = volume * OverallVolume;
				break;
			case MynosSoundType.Speech:
				float voiceLanguageVolume = Game.SystemManager.GetSystemDerivedFrom<ISettingsSystem>().GetDefaultSettings().MasterVoiceAudioLevel.GetValue(Game.VoiceLanguage.ToLower());
				result = volume * OverallVolume * SpeechVolume * voiceLanguageVolume;
				break;
			case MynosSoundType.Video:
				result = volume * OverallVolume * VideoVolume;
				break;
			default:
				break;
		}
		return result;
	}
	private void OnSetVolume(MynosEvent e) {
		// EventData must be a float; it is clamped to 0–1, so 1.4 becomes 1 and -0.2 becomes 0,
		// and applied to playing sources at once. An overall change recomputes every entry with
		// its own type, the others only entries of their category.
		float volume = (float)e.EventData;
		if (volume < 0) {
			volume = 0;
		} else if (volume > 1) {
			volume = 1;
		}
		switch ((MynosActionType)e.EventType) {
			case MynosActionType.SetEffectVolume:
				EffectVolume = volume;
				foreach (SoundSourceData data in playingSoundsData.Values) {
					if (data.SoundType == MynosSoundType.Effect) {
						SetVolumeHelper(data, MynosSoundType.Effect);
					}
				}
				break;

			case MynosActionType.SetMusicVolume:
				MusicVolume = volume;
				foreach (SoundSourceData data in playingSoundsData.Values) {
					if (data.SoundType == MynosSoundType.Music) {
						SetVolumeHelper(data, MynosSoundType.Music);
					}
				}
				break;

			case MynosActionType.SetOverallVolume:
				OverallVolume = volume;
				foreach (SoundSourceData data in playingSoundsData.Values) {
					SetVolumeHelper(data, data.SoundType);
				}
				break;

			case MynosActionType.SetSpeechVolume:
				SpeechVolume = volume;
				foreach (SoundSourceData data in playingSoundsData.Values) {
					if (data.SoundType == MynosSoundType.Speech) {
						SetVolumeHelper(data, MynosSoundType.Speech);
					}
				}
				break;

			case MynosActionType.SetVideoVolume:
				VideoVolume = volume;
				foreach (SoundSourceData data in playingSoundsData.Values) {
					if (data.SoundType == MynosSoundType.Video) {
						SetVolumeHelper(data, MynosSoundType.Video);
					}
				}
				break;
		}
	}
	/// <summary>
	/// Writes the new volume straight to the AudioSource; an entry whose source is gone only logs a
	/// warning with its ToString dump.
	/// </summary>
	private void SetVolumeHelper(SoundSourceData sourceData, MynosSoundType soundType) {
		if (sourceData.AudioSource != null) {
			sourceData.CurrentVolume = calculateVolume(soundType, sourceData.ScriptedVolume);
		} else {
			Debug.LogWarning("Trying to change volume of deleted audio source: \n" + sourceData.ToString());
		}
	}
	/// <summary>
	/// Stops the skipped sound by clip name unless it loops.
	/// </summary>
	private void OnSkipSound(MynosEvent e) {
		SoundActionData data = (SoundActionData)e.EventData;
		if (!data.Loop) {
			StopSound(data.ClipName);
		}
		//The skipped Event will not be skipped further
		e.EventAge = 0;
	}
	/// <summary>
	/// The remaining time is Duration minus EventAge, e.g. 5 − 2 = 3 seconds; only when positive is
	/// the line stopped and, if the event waits before the next action, later delays shortened by
	/// those 3 seconds.
	/// </summary>
	private void OnSkipSpeakText(MynosEvent e) {
		SpeechActionData data = (SpeechActionData)e.EventData;
		// Just some extra caution: If we don't know of the clip, its duration obviously will be zero.
		string speechClipName = Game.VoiceLanguage + "/" + data.SoundName;
		if (data.Duration <= 0 && audioClips.ContainsKey(speechClipName)) {
			AudioClip clip = audioClips[speechClipName];
			data.Duration = clip.length;
		}
		float delayingTimeLeft = data.Duration - e.EventAge;

		if (delayingTimeLeft > 0) {
			// StopSound gets the plain name and relies on its language-prefix retry.
			StopSound(data.SoundName);

			if (data.WaitBeforeNextAction)
				RecalculateDelaysAfterSkip(delayingTimeLeft, data.SoundName, e.EventSource);
		}
		for (int i = 0; i < deadSpeakTexts.Count; i++) {
			DeadSpeaktextHolder holder = deadSpeakTexts[i];
			if (holder.CharacterID == data.EntityId) {
				deadSpeakTexts.RemoveAt(i);
				i--;
				Game.EventManager.FireImmediately(
					MynosActionType.SetSpeakCharacter,
					new SetIntActionData(ReservedVariable.DeactivatedVariable.ToString(), holder.CharacterID),
					"SoundSystem.OnSkipSpeakText"
					);
				Game.EventManager.FireImmediately(
					MynosEventType.SpeakTextStopped,
					new IntBoolData(holder.CharacterID, holder.IdleAfterSpeech),
					"SoundSystem.OnSkipSpeakText"
					);
			}
		}

		e.EventAge = 0;
	}
	/// <summary>
	/// Shortens delay of (dialog or subtitle) event queues by given time
	/// </summary>
	/// <param name="delayingTimeLeft">time to shorten by</param>
	/// <param name="clipName">text triggered by, needed to check if event is text (usually voice audio clips)</param>
	/// <param name="triggerName">needed to check if event is text</param>
	private void RecalculateDelaysAfterSkip(float delayingTimeLeft, string clipName, string triggerName) {
		//Shorten delay of events of trigger...
		float delayShortened = Game.EventManager.ShortenDelays(delayingTimeLeft, triggerName);

		//...and if skipped event is text, shorten debounce time of dialogue sytem by the shortened delay time
		var playingDialogueSystem = ((Component)Game).GetComponent<DialogueSystem>();
		// The event manager returns how much delay it actually removed, and only that amount comes
		// off the dialogue system's Delay, only when the current dialogue's name equals the
		// trigger that spoke. Game must be a Component for the cast to succeed.
		if (playingDialogueSystem != null && playingDialogueSystem.CurrentDialogue != null && playingDialogueSystem.CurrentDialogue.Name == triggerName) {
			playingDialogueSystem.Delay -= delayShortened;
		}
	}
	#endregion

	#region Data Holders
	/// <summary>
	/// Per-entity playback record. CurrentVolume reads and writes the AudioSource volume directly,
	/// so it needs a live AudioSource; ScriptedVolume keeps the requested level so setting changes
	/// can be recomputed from it.
	/// </summary>
	private class SoundSourceData {
		public SoundSourceData() {
		}

		public AudioSource AudioSource { get; set; }

		public string ClipName { get; set; }
		public MynosSoundType SoundType { get; set; }
		public float CurrentVolume {
			get {
				return AudioSource.volume;
			}
			set {
				AudioSource.volume = value;
			}
		}
		public float ScriptedVolume { get; set; }
		public bool IdleAfterSpeech { get; set; }
		public bool DestroySourceWhenFinished { get; set; }
		public bool DontStopOnSceneChange { get; set; }

		public override string ToString() {
			return "Clip name: " + ClipName
				+ "\nSound type. " + SoundType
				+ "\nScripted Volume. " + ScriptedVolume
				+ "\nIdle after speech: " + IdleAfterSpeech
				+ "\nDestroy when finished: " + DestroySourceWhenFinished
				+ "\nDo not destroy on scene change: " + DontStopOnSceneChange;
		}
	}

	/// <summary>
	/// Countdown used in place of a speech sound whose clip was missing; UpdateSystem or
	/// OnSkipSpeakText removes it and reports the character as done speaking.
	/// </summary>
	private class DeadSpeaktextHolder {
		public DeadSpeaktextHolder() {
		}

		public float TimeRemaining { get; set; }
		public int CharacterID { get; set; }
		public bool IdleAfterSpeech { get; set; }
	}
	#endregion
}
