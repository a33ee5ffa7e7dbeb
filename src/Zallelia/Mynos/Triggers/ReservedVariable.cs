namespace Zallelia.Mynos.Triggers
{
	/// <summary>
	/// Variables the framework itself keeps; each is stored under its member name (ToString()).
	/// </summary>
	public enum ReservedVariable
	{
		CurrentScene,
		DeactivatedVariable,
		Inventory,
		ItemSelected,
		LocalItemActionCurrent,
		LocalItemDetectedVerb,
		LocalItemEntityId,
		LocalItemTargetHotSpot,
		LocalItemVerbInteraction,
		MenuOpen,
		PlayerId,
		PreventScreenFlicker,
		ScriptOnLoadDone,
		TargetItemSelected,
		cursor_use_on
	}
}
