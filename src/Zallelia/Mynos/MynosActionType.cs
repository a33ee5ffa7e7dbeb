/*
 * Enumerates named action kinds; the enum is serializable, and many members carry a ValueType
 * attribute naming one type while the rest carry none. No member has an explicit value, so each
 * value is its position in the list counting from zero. Members up to Wait are roughly
 * alphabetical, and those after it are unsorted and carry no attribute.
 */
using System;
using Zallelia.Mynos.Attributes;

namespace Zallelia.Mynos
{
	/// <summary>
	/// Because values are positional, inserting, removing or reordering a member shifts the value
	/// of each member after it, so any stored number would then name a different action; appending
	/// at the end keeps existing values.
	/// </summary>
	[Serializable]
	public enum MynosActionType
	{
		/// <summary>
		/// First member, so its value is 0 and it is also default(MynosActionType); it carries no
		/// ValueType attribute.
		/// </summary>
		ActivateComponent,
		/// <summary>
		/// An attribute applies only to the member directly after it, so this one tags
		/// ActivateDialogueOption with int, and ActivateEntity, value 2, gets its own int tag on
		/// the next attribute line.
		/// </summary>
		[ValueType (typeof (int))]
		ActivateDialogueOption,
		[ValueType (typeof (int))]
		ActivateEntity,
		[ValueType (typeof (bool))]
		ActivateSnoopKeys,
		/// <summary>
		/// Worked value: AddItem is 4; inserting one member above it would make AddItem 5 and move
		/// each later member up by one as well.
		/// </summary>
		[ValueType (typeof (string))]
		AddItem,
		[ValueType (typeof (string))]
		AddObjective,
		/// <summary>
		/// AddTimer and AttachItemToEntity are untagged; members without an attribute are spread
		/// through the list rather than grouped.
		/// </summary>
		AddTimer,
		AttachItemToEntity,
		/// <summary>
		/// The attribute arguments across the enum are int, bool, string, float and object;
		/// typeof(object) names no narrower type.
		/// </summary>
		[ValueType (typeof (object))]
		BeginCutscene,
		[ValueType (typeof (int))]
		ChangeDialogueLayer,
		[ValueType (typeof (string))]
		ChangeScene,
		[ValueType (typeof (int))]
		ClearIdleAnimation,
		[ValueType (typeof (int))]
		ClearInventory,
		[ValueType (typeof (int))]
		ClearTalkAnimation,
		[ValueType (typeof (int))]
		ClearWalkAnimation,
		[ValueType (typeof (int))]
		ClearWalkSound,
		CopyInventory,
		CrossFadeAnimation,
		DeactivateComponent,
		[ValueType (typeof (int))]
		DeactivateEntity,
		[ValueType (typeof (string))]
		DecrementInt,
		[ValueType (typeof (string))]
		DeleteSavegame,
		[ValueType (typeof (string))]
		DeleteScreenshot,
		[ValueType (typeof (int))]
		DestroyEntity,
		DisableDialogueOption,
		[ValueType (typeof (object))]
		DisableUserInteraction,
		[ValueType (typeof (bool))]
		DisplaySubtitles,
		[ValueType (typeof (bool))]
		EnableCharacterSwitch,
		EnableDialogueOption,
		[ValueType (typeof (bool))]
		EnableKeyPressedEvent,
		[ValueType (typeof (bool))]
		EnableRunningMovement,
		[ValueType (typeof (object))]
		EnableUserInteraction,
		[ValueType (typeof (object))]
		EndCurrentDialogue,
		[ValueType (typeof (object))]
		EndCutscene,
		/// <summary>
		/// FadeIn through FadePlaySoundAtPosition form a run of six untagged members, while
		/// FireTrigger after them is tagged string.
		/// </summary>
		FadeIn,
		FadeOut,
		FadeOutSound,
		FadePlay2DSound,
		FadePlaySoundAtEntity,
		FadePlaySoundAtPosition,
		[ValueType (typeof (string))]
		FireTrigger,
		Follow,
		ForceCursorTexture,
		[ValueType (typeof (object))]
		HideSnoopKeys,
		[ValueType (typeof (bool))]
		IgnoreAllInput,
		[ValueType (typeof (string))]
		IncrementInt,
		[ValueType (typeof (string))]
		LoadGame,
		[ValueType (typeof (bool))]
		LockInventory,
		[ValueType (typeof (string))]
		LogMessage,
		LookAt,
		MakeDecision,
		MoveTo,
		MoveTowardsEntity,
		MoveTowardsEntityWithoutNav,
		MoveToWithoutNav,
		PauseAnimatedSprite,
		[ValueType (typeof (bool))]
		PauseEventQueuesAndTimers,
		[ValueType (typeof (bool))]
		PauseGame,
		[ValueType (typeof (object))]
		PauseMovie,
		PauseMovieAtEntity,
		PauseTimer,
		[ValueType (typeof (int))]
		PickUpLocalItem,
		Play2DSound,
		PlayAnimation,
		[ValueType (typeof (int))]
		PlayAnimationIdle,
		PlayCameraAnimation,
		[ValueType (typeof (string))]
		PlayMovie,
		PlayMovieAtEntity,
		PlaySoundAtEntity,
		PlaySoundAtPosition,
		[ValueType (typeof (object))]
		QuickLoad,
		[ValueType (typeof (object))]
		QuickSave,
		[ValueType (typeof (object))]
		QuitGame,
		[ValueType (typeof (object))]
		ReleaseCursorTexture,
		[ValueType (typeof (int))]
		ReleaseSmartCamera,
		[ValueType (typeof (int))]
		RemoveAttachedItems,
		[ValueType (typeof (object))]
		RemoveCursorText,
		[ValueType (typeof (string))]
		RemoveItem,
		[ValueType (typeof (int))]
		RemoveObjective,
		[ValueType (typeof (object))]
		RemoveUsedDialogueOption,
		[ValueType (typeof (object))]
		ResetActiveItem,
		[ValueType (typeof (string))]
		ResetScene,
		[ValueType (typeof (bool))]
		ReverseMouseButtons,
		[ValueType (typeof (object))]
		RootCharacterInPlace,
		RotateTheSameAsId,
		RotateTo,
		RotateToId,
		[ValueType (typeof (string))]
		SaveGame,
		SetAnimationFrameReachedListener,
		[ValueType (typeof (int))]
		SetAnisotropicFiltering,
		[ValueType (typeof (int))]
		SetAntiAliasing,
		[ValueType (typeof (int))]
		SetBlendWeights,
		/// <summary>
		/// SetBool and SetBoolByVariable, like the SetInt and SetString pairs, are untagged,
		/// whereas ToggleBool, IncrementInt and DecrementInt are tagged string.
		/// </summary>
		SetBool,
		SetBoolByVariable,
		/// <summary>
		/// SetCharacterRunDistance and the two character speed members are tagged float, while
		/// SetMaximumDistance and SetMinimumDistance further down are tagged int.
		/// </summary>
		[ValueType (typeof (float))]
		SetCharacterRunDistance,
		[ValueType (typeof (float))]
		SetCharacterRunSpeed,
		[ValueType (typeof (float))]
		SetCharacterWalkSpeed,
		[ValueType (typeof (string))]
		SetDefaultIdleAnimation,
		SetDialogueVariable,
		[ValueType (typeof (float))]
		SetEffectVolume,
		SetEmotion,
		[ValueType (typeof (float))]
		SetFadeTime,
		[ValueType (typeof (bool))]
		SetFullScreenMode,
		SetHotspotActive,
		SetHotspotReachable,
		SetLocalItemReachable,
		SetIdleAnimation,
		SetInt,
		SetIntByVariable,
		SetLanguage,
		SetLight,
		[ValueType (typeof (float))]
		SetLodBias,
		[ValueType (typeof (int))]
		SetLocalItemHotSpotInteraction,
		[ValueType (typeof (int))]
		SetMainCharacter,
		[ValueType (typeof (int))]
		SetMaximumDistance,
		[ValueType (typeof (int))]
		SetMaximumLodLevel,
		[ValueType (typeof (int))]
		SetMinimumDistance,
		/// <summary>
		/// Each of the five MynosSoundType names has a matching Set...Volume member in this region,
		/// and all five are tagged float.
		/// </summary>
		[ValueType (typeof (float))]
		SetMusicVolume,
		SetObjectiveDone,
		[ValueType (typeof (float))]
		SetOverallVolume,
		[ValueType (typeof (int))]
		SetPixelLightCount,
		SetPosition,
		SetPositionByEntity,
		SetQualityLevel,
		SetRandomInt,
		SetResolution,
		SetRotation,
		SetScale,
		[ValueType (typeof (int))]
		SetShadowCascades,
		[ValueType (typeof (float))]
		SetShadowDistance,
		[ValueType (typeof (int))]
		SetShadowProjection,
		[ValueType (typeof (float))]
		SetSpeechVolume,
		SetString,
		SetStringByVariable,
		SetTalkAnimation,
		SetTriggerActive,
		[ValueType (typeof (float))]
		SetVideoVolume,
		SetVoiceLanguage,
		[ValueType (typeof (int))]
		SetVsyncCount,
		SetWalkAnimation,
		SetWalkSound,
		SetWalkToPoint,
		/// <summary>
		/// SetShakeTimer sits after SetWalkToPoint rather than in alphabetical place, as do
		/// SetLocalItemReachable and ShowGameVersion; position, not name order, fixes each value.
		/// </summary>
		SetShakeTimer,
		ShowBuildVersion,
		[ValueType (typeof (object))]
		ShowCredits,
		[ValueType (typeof (string))]
		ShowCursorText,
		ShowGesture,
		[ValueType (typeof (bool))]
		ShowInventory,
		ShowGameVersion,
		[ValueType (typeof (bool))]
		ShowMenu,
		[ValueType (typeof (object))]
		ShowMenuLoadSave,
		[ValueType (typeof (object))]
		ShowMenuOptions,
		[ValueType (typeof (bool))]
		ShowObjectives,
		[ValueType (typeof (bool))]
		ShowOptionLeaveDialogue,
		[ValueType (typeof (object))]
		ShowSnoopKeys,
		ShowText,
		ShowTextById,
		ShowAnimatedSprite,
		[ValueType (typeof (object))]
		SkipCurrentActions,
		[ValueType (typeof (object))]
		SkipCurrentDialogue,
		[ValueType (typeof (object))]
		SkipCutscene,
		SnapSmartCamera,
		SpeakText,
		SpeakTextLipSynced,
		SpeakTextAtPosition,
		SpeakTextById,
		SpeakTextByIdAtPosition,
		[ValueType (typeof (string))]
		StartDialogue,
		[ValueType (typeof (object))]
		StartNewGame,
		StartShaking,
		[ValueType (typeof (int))]
		Stay,
		[ValueType (typeof (object))]
		StopCredits,
		[ValueType (typeof (object))]
		StopCurrentEvents,
		[ValueType (typeof (string))]
		StopSound,
		[ValueType (typeof (int))]
		StopEntityMovement,
		[ValueType (typeof (object))]
		StopMovie,
		[ValueType (typeof (int))]
		StopMovieAtEntity,
		[ValueType (typeof (string))]
		StopTimer,
		StopLookAt,
		[ValueType (typeof (object))]
		SwitchCharacter,
		[ValueType (typeof (string))]
		TakeScreenshot,
		[ValueType (typeof (object))]
		TakeScreenshotByDate,
		[ValueType (typeof (string))]
		ToggleBool,
		ToggleDialogueVariable,
		[ValueType (typeof (object))]
		ToggleMouseCursor,
		Translate,
		[ValueType (typeof (object))]
		UnloadSoundAssets,
		[ValueType (typeof (object))]
		UnrootCharacter,
		/// <summary>
		/// Wait, tagged float, is the last member of the roughly alphabetical part.
		/// </summary>
		[ValueType (typeof (float))]
		Wait,
		/// <summary>
		/// From here to the end no member carries an attribute and names are unsorted; members
		/// appended after SetNextCursor leave all earlier values unchanged.
		/// </summary>
		ActivateCamera,
		AttachCamera,
		FinishedMovingOnPath,
		ItemShowPrimaryAction,
		MarkCurrentDialogueOptionAsUsed,
		PlayAnimationAndWait,
		Reposition,
		ResetCursor,
		ResetIsInLoadingProcess,
		StopAnimation,
		SetBoolAnimation,
		SetCursorText,
		SetHotspot,
		SetSpeakCharacter,
		SetSpeechLock,
		SetUserInteraction,
		ShowItemOnCharacter,
		SpeakTextAtTrigger,
		SpeakTextEx,
		SpeakTextExAtPosition,
		SpeakTextRelative,
		SpeakTextSilently,
		UnpauseGame,
		UnselectItem,
		UntargetMask,
		PauseGameStart,
		WalkNonBlocking,
		MenuInGameShow,
		/// <summary>
		/// Last member, so it holds the highest value in the enum.
		/// </summary>
		SetNextCursor
	}
}
