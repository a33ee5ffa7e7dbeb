/*
 * Draws a full-screen overlay and moves its alpha toward transparent or opaque when fade actions
 * arrive from the event manager. While a scene change is in progress, it also shows a loading
 * screen with a cycling icon. The event handlers set the fade's direction, duration and starting
 * alpha. UpdateSystem eases the alpha each frame and queues FadeInEnd or FadeOutEnd when the time
 * runs out, and OnGUI paints the resulting state. The loading screen is cleared either by
 * SceneChanged or by SavegameLoaded, depending on the PreventScreenFlicker variable.
 */
using UnityEngine;
using System.Collections.Generic;
using Zallelia.Mynos;
using Zallelia.Mynos.Triggers;


public class FadeSystem : MynosSystem {

	#region Attributes

	private const float changeInterval = 0.01f;
	private float timeLeft;
	private bool fadeIn;
	private bool fadeOut;
	private bool paintToScreen;
	/// <summary>
	/// Used in place of a fade event's duration whenever that duration is zero or negative;
	/// SetFadeTime events replace it.
	/// </summary>
	private float defaultTime = 3f;
	private float alphaFadeValue;
	private bool isChangingScene;
	private List<Texture> loadingScreenIcon = new List<Texture>();
	private int loadingIconIndex;
	private float passedTimeSinceChange;

	public float DefaultTime {
		get { return defaultTime; }
		set { defaultTime = value; }
	}

	#endregion


	#region Overridden Methods

	public void OnGUI() {
		if (paintToScreen) {
			Fading();
		}

		if (isChangingScene) {
			GUI.color = Color.white;
			// Rects start at -1 and grow by 2 so the texture overhangs every screen edge by one
			// pixel. The icon is a square 7.5% of screen width, placed 15% of screen width in from
			// the right and bottom: at 1000 wide it is 75 by 75 at x 850.
			GUI.DrawTexture(new Rect(-1, -1, Screen.width + 2, Screen.height + 2), Game.LoadingScreenTexture);
			float width = Screen.width * 0.075f;
			float padding = Screen.width * 0.15f;
			GUI.DrawTexture(new Rect(Screen.width - padding, Screen.height - padding, width, width), loadingScreenIcon[loadingIconIndex]);
		}
	}

	public override void InitSystem(IGame game) {
		base.InitSystem(game);

		Game.EventManager.RegisterListener(MynosActionType.FadeOut, OnFadeOut);
		Game.EventManager.RegisterListener(MynosActionType.FadeIn, OnFadeIn);
		Game.EventManager.RegisterListener(MynosActionType.SetFadeTime, OnSetFadeTime);
		Game.EventManager.RegisterListener(MynosActionType.ChangeScene, OnChangeScene);
		Game.EventManager.RegisterListener(MynosEventType.SceneChanged, OnSceneChanged);
		Game.EventManager.RegisterListener(MynosEventType.SavegameLoaded, OnSceneHistoryApplied);
		// Both fade actions share FinishTheFade as their skippable handler, which tells them apart
		// by the action type.
		Game.EventManager.RegisterSkippable(MynosActionType.FadeOut, FinishTheFade);
		Game.EventManager.RegisterSkippable(MynosActionType.FadeIn, FinishTheFade);

		// The six frames are shown in this order; the `as` cast yields null for an asset that is
		// not a Texture.
		IAssetSystem assetSystem = Game.SystemManager.GetSystemDerivedFrom<IAssetSystem>();
		loadingScreenIcon.Add(assetSystem.LoadAssetByName("LoadingIcon/loading_animation_1") as Texture);
		loadingScreenIcon.Add(assetSystem.LoadAssetByName("LoadingIcon/loading_animation_2") as Texture);
		loadingScreenIcon.Add(assetSystem.LoadAssetByName("LoadingIcon/loading_animation_3") as Texture);
		loadingScreenIcon.Add(assetSystem.LoadAssetByName("LoadingIcon/loading_animation_4") as Texture);
		loadingScreenIcon.Add(assetSystem.LoadAssetByName("LoadingIcon/loading_animation_5") as Texture);
		loadingScreenIcon.Add(assetSystem.LoadAssetByName("LoadingIcon/loading_animation_6") as Texture);
	}

	public override void UpdateSystem(float dt) {
		base.UpdateSystem(dt);

		// Pausing freezes the alpha, the timer and the icon animation, while OnGUI keeps painting
		// the frozen state.
		if (Game.Pause) {
			return;
		}

		if (fadeIn) {
			timeLeft -= dt;
			// Each tick removes the share of the remaining alpha that this frame takes of the
			// remaining time, so alpha reaches about zero as timeLeft runs out. With timeLeft 0.5
			// and a frame of 0.1, alpha drops by a fifth of its value.
			alphaFadeValue -= alphaFadeValue * Mathf.Clamp01(dt / timeLeft);
		}
		else if (fadeOut) {
			timeLeft -= dt;
			// Mirrors the fade in by closing the same share of the gap to 1: with alpha 0.5,
			// timeLeft 0.25 after subtraction and dt 0.05, alpha rises by a fifth of 0.5, to 0.6.
			alphaFadeValue += (1f - alphaFadeValue) * Mathf.Clamp01(dt / timeLeft);
		}

		// The end is detected only below zero. If a frame lands exactly on 0, dt / 0 is infinity
		// and clamps to 1, so the alpha finishes and the end event is queued one frame later.
		if (timeLeft < 0f) {
			timeLeft = 0f;
			if (fadeIn) {
				// FadeInEnd follows a fade in and FadeOutEnd follows a fade out. Only the fade in
				// stops painting, so after a fade out the overlay stays on screen at full alpha.
				Game.EventManager.QueueEvent(MynosEventType.FadeInEnd, null, "FadeSystem.UpdateSystem");
				paintToScreen = false;
			}
			else if (fadeOut) {
				Game.EventManager.QueueEvent(MynosEventType.FadeOutEnd, null, "FadeSystem.UpdateSystem");
			}
			fadeIn = false;
			fadeOut = false;
		}

		if (isChangingScene) {
			// Advances one frame per update rather than per elapsed time, so the icon speed
			// follows the frame rate.
			loadingIconIndex++;
			if (loadingIconIndex == loadingScreenIcon.Count) {
				loadingIconIndex = 0;
			}
		}
	}

	#endregion


	#region Private Methods

	private void OnFadeOut(MynosEvent e) {
		Zallelia.Mynos.EventData.FloatBoolData data = (Zallelia.Mynos.EventData.FloatBoolData)e.EventData;
		fadeIn = false;
		fadeOut = true;
		timeLeft = data.Float;
		if (timeLeft <= 0f) {
			timeLeft = defaultTime;
		}
		// A fade out always restarts from transparent, even when it interrupts a fade in.
		alphaFadeValue = 0f;
		paintToScreen = true;
	}

	private void OnFadeIn(MynosEvent e) {
		Zallelia.Mynos.EventData.FloatBoolData data = (Zallelia.Mynos.EventData.FloatBoolData)e.EventData;
		fadeIn = true;
		fadeOut = false;
		timeLeft = data.Float;
		if (timeLeft <= 0f) {
			timeLeft = defaultTime;
		}
		alphaFadeValue = 1f;
		paintToScreen = true;
	}

	private void OnSetFadeTime(MynosEvent e) {
		// EventData must be a boxed float, or the cast throws.
		defaultTime = (float)e.EventData;
	}

	private void OnChangeScene(MynosEvent e) {
		paintToScreen = true;
		// Full alpha keeps the fade overlay opaque, so the screen stays covered once the loading
		// screen clears, until a fade in stops painting.
		alphaFadeValue = 1f;
		isChangingScene = true;
		loadingIconIndex = 0;
		passedTimeSinceChange = 0f;
	}

	private void OnSceneChanged(MynosEvent e) {
		// This handler and OnSceneHistoryApplied check the same flag with opposite results, so
		// exactly one of the two events clears the loading screen.
		if (!Game.VariableSystem.GetBoolValue(ReservedVariable.PreventScreenFlicker.ToString())) {
			isChangingScene = false;
		}
	}

	private void OnSceneHistoryApplied(MynosEvent e) {
		if (Game.VariableSystem.GetBoolValue(ReservedVariable.PreventScreenFlicker.ToString())) {
			isChangingScene = false;
		}
	}

	private void FinishTheFade(MynosEvent e) {
		if (e.IsActionOfType(MynosActionType.FadeIn)) {
			alphaFadeValue = 0f;
			paintToScreen = false;
		}
		else {
			alphaFadeValue = 1f;
			paintToScreen = true;
		}

		// Setting timeLeft to -1 leaves the fade flags set, so the next unpaused update sees a
		// negative time, leaves alpha alone and queues the matching end event.
		timeLeft = -1f;
		Zallelia.Mynos.EventData.FloatBoolData data = (Zallelia.Mynos.EventData.FloatBoolData)e.EventData;
		// When Bool is set and the event is younger than its duration, the unused remainder goes
		// to ShortenDelays: with duration 3 and age 1, delays from that source are shortened by 2.
		if (data.Bool && e.EventAge < data.Float) {
			Game.EventManager.ShortenDelays(data.Float - e.EventAge, e.EventSource);
		}
	}

	private void Fading() {
		// GUI.color multiplies the texture: a FadingTexture keeps its colours and only gains
		// alpha, while the fallback tints LoadingScreenTexture black.
		if (Game.FadingTexture != null) {
			GUI.color = new Color(1f, 1f, 1f, alphaFadeValue);
			GUI.DrawTexture(new Rect(-1, -1, Screen.width + 2, Screen.height + 2), Game.FadingTexture);
		}
		else {
			GUI.color = new Color(0f, 0f, 0f, alphaFadeValue);
			GUI.DrawTexture(new Rect(-1, -1, Screen.width + 2, Screen.height + 2), Game.LoadingScreenTexture);
		}
	}

	#endregion
}
