/*
 * Polls Unity mouse, keyboard and scroll-wheel input every frame and turns it into Mynos events
 * and actions. UpdateSystem casts a ray from the camera through the cursor and picks a target hit.
 * It tracks which hotspot or local item is hovered, queuing cursor-text and hover events only when
 * that changes. It then maps button presses onto click events, using the selected-item and
 * local-item variables. The listeners registered in InitSystem switch the flags that decide which
 * path UpdateSystem takes, so InitSystem must run before the first update.
 */
using System.Collections.Generic;
using Zallelia.Mynos;
using Zallelia.Mynos.EventData;
using Zallelia.Mynos.Extensions;
using Zallelia.Mynos.Math;
using Zallelia.Mynos.Systems;
using Zallelia.Mynos.Systems.Defaults;
using Zallelia.Mynos.Systems.Input;
using Zallelia.Mynos.Triggers;
using Zallelia.Mynos.Util;
using UnityEngine;

/// <summary>
/// Handles all the mouse inputs from the user and writes them into the mynos event queue.
/// Use this module if you want to inform the engine about player clicks on game objects.
/// You might have to change the RayCastCamera (default: Camera.main).
/// </summary>
public class InputSystem : MynosSystem
{
	/// <summary>
	/// Compared against the tag of each hit collider's game object; matching hits are dropped
	/// before a target is chosen.
	/// </summary>
	public const string raycastIgnoreTag = "IgnoreRaycast";
	
	private bool hotspotActive = true;
	private bool localItemActive = true;
	/// <summary>
	/// Filled once in InitSystem with every key whose settings value is true; only these keys are
	/// polled.
	/// </summary>
	private List<KeyCode> keyCodes = new List<KeyCode>();
	private float timeSinceLastLeftClick;
	/// <summary>
	/// Two primary clicks count as a double click when they are at most 0.5 seconds apart and at
	/// exactly the same mouse position.
	/// </summary>
	private const float DoubleClickTime = 0.5f;
	/// <summary>
	/// Set only after a single primary click, and reset to the zero vector after a double click so
	/// that a third click starts a new pair.
	/// </summary>
	private Vector3 positionLastLeftClick = new Vector3();
	/// <summary>
	/// When false, UpdateSystem still reports clicks but skips raycasting, hover tracking and item
	/// handling.
	/// </summary>
	private bool userInteractionEnabled = true;
	private bool debug = false;
	private float debugObjectLifetime = 3f;
	private HotspotComponent hoveredHotspot;
	private LocalItemComponent hoveredLocalItem;
	private VariableSystem variableSystem;
	private List<GuiButton> registeredButtons = new List<GuiButton>();
	/// <summary>
	/// When true, UpdateSystem queues no events at all; only the double-click timer keeps counting.
	/// </summary>
	private bool ignoreInputCompletely = false;
	/// <summary>
	/// True from a ChangeScene action until the SceneChanged event, and input is ignored for that
	/// span.
	/// </summary>
	private bool isChangingScene = false;
	private bool keyPressedEventEnabled = false;

	/// <summary>
	/// If this is null, UpdateSystem assigns Camera.main on the next frame.
	/// </summary>
	public Camera HotSpotRayCastCamera { get; set; }

	public bool Debug
	{
		get { return debug; }
		set { debug = value; }
	}

	public float DebugObjectLifetime
	{
		get { return debugObjectLifetime; }
		set { debugObjectLifetime = value; }
	}

	public int KeyCount
	{
		get { return keyCodes.Count; }
	}

	/// <summary>
	/// Swaps the roles of mouse buttons 0 and 1. It is set from the user settings in InitSystem and
	/// later by the ReverseMouseButtons action.
	/// </summary>
	public bool ReverseMouseButtons { get; set; }

	public HotspotComponent HoveredHotspot
	{
		get { return hoveredHotspot; }
	}

	public LocalItemComponent HoveredLocalItem
	{
		get { return hoveredLocalItem; }
	}

	public override void InitSystem(IGame game)
	{
		base.InitSystem(game);
		var settings = XmlPersistence.ReadXmlFromFile<InputSettings>(InputSettings.PathToInputSettings, true);
		foreach (var keyCodePair in settings.KeyCodes)
		{
			if (keyCodePair.Value)
			{
				keyCodes.Add(keyCodePair.Key);
			}
		}
		variableSystem = Game.GetComponent<VariableSystem>();
		Game.EventManager.RegisterListener(MynosActionType.ChangeScene, OnChangeScene);
		Game.EventManager.RegisterListener(MynosEventType.SceneChanged, OnSceneChanged);
		Game.EventManager.RegisterListener(MynosActionType.ReverseMouseButtons, OnReverseMouseButtons);
		Game.EventManager.RegisterListener(MynosActionType.SetHotspotActive, SetHotspotActive);
		Game.EventManager.RegisterListener(MynosActionType.SetHotspotReachable, SetHotspotReachable);
		Game.EventManager.RegisterListener(MynosActionType.DisableUserInteraction, OnDisableUserInteraction);
		Game.EventManager.RegisterListener(MynosActionType.EnableUserInteraction, OnEnableUserInteraction);
		Game.EventManager.RegisterListener(MynosActionType.SetUserInteraction, OnSetUserInteraction);
		Game.EventManager.RegisterListener(MynosActionType.IgnoreAllInput, OnIgnoreAllInput);
		Game.EventManager.RegisterListener(MynosActionType.ShowMenu, OnShowMenu);
		Game.EventManager.RegisterListener(MynosActionType.MenuInGameShow, OnShowMenu);
		Game.EventManager.RegisterListener(MynosActionType.EnableKeyPressedEvent, OnKeyPressedEvent);
		var settingsSystem = Game.SystemManager.GetSystemDerivedFrom<ISettingsSystem>();
		if (settingsSystem != null)
		{
			// Falls back to the default settings when no "User" settings exist.
			var userSettings = settingsSystem.GetUserSettings<MynosGameSettings>("User");
			if (userSettings == null)
			{
				userSettings = settingsSystem.GetDefaultSettings();
			}
			ReverseMouseButtons = userSettings.GetInvertMouseButtons();
		}
	}
	
	public override void UpdateSystem(float deltaTime)
	{
		if (HotSpotRayCastCamera == null) {
			HotSpotRayCastCamera = Camera.main;
		}
		// This runs before any early return, so time keeps accumulating even while input is
		// ignored or a button is hovered.
		timeSinceLastLeftClick += deltaTime;
		
		if (!ignoreInputCompletely && !isChangingScene) {

			// While any registered GUI button is hovered, the method returns here, so that frame
			// queues no mouse, key or wheel events. Null entries are skipped.
			foreach (var button in registeredButtons)
			{
				if (button != null && button.IsHovered()) {
					return;
				}
			}
			
			// Pausing or disabling interaction sends control to the else branch, where clicks
			// carry only a screen position.
			if (userInteractionEnabled && !Game.Pause) {
				var data = new MouseClickData();
				data.ScreenPosition = new Vector2F(Input.mousePosition.x, Input.mousePosition.y);
				var ray = HotSpotRayCastCamera.ScreenPointToRay(Input.mousePosition);
				if (Debug)
				{
					// The ray is drawn as far as the camera's far clip distance and stays visible
					// for DebugObjectLifetime seconds.
					UnityEngine.Debug.DrawLine(ray.origin, ray.GetPoint(HotSpotRayCastCamera.far), Color.blue, DebugObjectLifetime);
				}
				// RaycastAll returns hits in no particular order, which is why the nearest hit is
				// searched for below.
				RaycastHit[] hits = Physics.RaycastAll(ray, HotSpotRayCastCamera.far);
				List<RaycastHit> nonIgnoringHits = new List<RaycastHit>();
				// This keeps the unfiltered hits, including disabled colliders and tagged objects;
				// only the local array is filtered.
				data.RayCastHits = hits;
				foreach (var hit in hits) {
					if (hit.collider.enabled) {
						if (!hit.collider.gameObject.tag.Equals(raycastIgnoreTag)) {
							nonIgnoringHits.Add(hit);
						}
					}
				}
				hits = nonIgnoringHits.ToArray();
				if (hits != null && hits.Length >= 1) {
					// Picks the smallest distance. For example, hits at 4 and 2.5 select the one
					// at 2.5.
					var firstHit = hits[0];
					foreach (var hit in hits) {
						if (hit.distance < firstHit.distance) {
							firstHit = hit;
						}
					}
					// The nearest reachable hotspot wins over any nearer hit that is not one, so a
					// hotspot behind an object is still the target.
					if (Game.CheckHotspotsBehindObjects) {
						bool hotspotHit = false;
						foreach (var hit in hits) {
							var hotspotComponent = hit.collider.gameObject.GetComponentAtParents<HotspotComponent>();
							if (hotspotComponent != null) {
								// The first reachable hotspot always replaces the plain nearest
								// hit, and later ones replace it only if they are nearer. For
								// example, a wall at 2 with hotspots at 7 and 5 selects the
								// hotspot at 5.
								if (hotspotComponent.ReachAbleHotspot && (!hotspotHit || hit.distance < firstHit.distance)) {
									firstHit = hit;
									hotspotHit = true;
								}
							}
						}
					}

					data.WorldPosition = firstHit.point.ToMynosVector();

					data.ClickedObject = firstHit.collider.gameObject;
					if (hotspotActive) {
						var hotspotComponent = firstHit.collider.gameObject.GetComponentAtParents<HotspotComponent>();
						// Events are queued only when the hovered hotspot changes, so hovering the
						// same hotspot across frames sends nothing further.
						if (hotspotComponent != hoveredHotspot) {
							if (hotspotComponent != null) {
								if (hotspotComponent.ReachAbleHotspot) {
									var textComponent = hotspotComponent.gameObject.GetComponent<TextComponent>();
									hoveredHotspot = hotspotComponent;
									// When EqualLanguage is true the component's text is shown
									// directly; otherwise the text is looked up by its Id through
									// LanguageMessage.
									if (Game.EqualLanguage())
									{
										Game.EventManager.QueueEvent(MynosActionType.ShowCursorText, textComponent.Text);
									}
									else {
										Game.EventManager.QueueEvent(MynosActionType.ShowCursorText, Game.LanguageMessage(textComponent.Id));
									}
									Game.EventManager.QueueEvent(MynosEventType.HotspotHovered, hotspotComponent.EntityId);
								}
							} else if(variableSystem.GetIntValue(ReservedVariable.cursor_use_on.ToString()) != (int)CursorState.NoCursor) {
								hoveredHotspot = null;
								Game.EventManager.QueueEvent(MynosActionType.RemoveCursorText);
								Game.EventManager.QueueEvent(MynosEventType.HotspotHovered, -1);
							}
						}
					}
					// Local items are handled like hotspots. Leaving one removes the cursor text
					// but queues no LocalItemHovered event.
					if (localItemActive) {
						var localItemComponent = firstHit.collider.gameObject.GetComponentAtParents<LocalItemComponent>();
						if (localItemComponent != hoveredLocalItem) {
							if (localItemComponent != null) {
								if (localItemComponent.ReachAbleLocalItem) {
									var textComponent = localItemComponent.gameObject.GetComponent<TextComponent>();
									hoveredLocalItem = localItemComponent;
									if (Game.EqualLanguage())
									{
										Game.EventManager.QueueEvent(MynosActionType.ShowCursorText, textComponent.Text);
									}
									else {
										Game.EventManager.QueueEvent(MynosActionType.ShowCursorText, Game.LanguageMessage(textComponent.Id));
									}
									Game.EventManager.QueueEvent(MynosEventType.LocalItemHovered, localItemComponent.EntityId);
								}
							} else {
								hoveredLocalItem = null;
								Game.EventManager.QueueEvent(MynosActionType.RemoveCursorText);
							}
						}
					}
				}
				else {
					// When nothing is hit, only one hover is cleared per frame. If both are set,
					// the local item is cleared on a later frame with no hits.
					if (hoveredHotspot != null) {
						Game.EventManager.QueueEvent(MynosActionType.RemoveCursorText);
						hoveredHotspot = null;
					} else if (hoveredLocalItem != null) {
						Game.EventManager.QueueEvent(MynosActionType.RemoveCursorText);
						hoveredLocalItem = null;
					}
					// Without a hit, the world position falls back to the raw screen mouse
					// position.
					data.WorldPosition = Input.mousePosition.ToMynosVector();
				}

				// "None" means no inventory item is selected. LocalItemEntityId equal to
				// variableEmptyValue means no local item is being operated on.
				string selectedItem = variableSystem.GetStringValue (ReservedVariable.ItemSelected.ToString());
				int localItemOperatedUponId = variableSystem.GetIntValue (ReservedVariable.LocalItemEntityId.ToString());

				// The primary button is left, or right when the buttons are reversed. Without the
				// two-click cursor, the other button also counts, so such a press also runs the
				// secondary block below.
				if ((Input.GetMouseButtonDown(0) && !ReverseMouseButtons) ||
				    (Input.GetMouseButtonDown(1) && ReverseMouseButtons) || 
				    (Input.GetMouseButtonDown(1) && !ReverseMouseButtons && !Game.UseTwoClickCursor) ||
				    (Input.GetMouseButtonDown(0) && ReverseMouseButtons && !Game.UseTwoClickCursor))
				{
					//Check for double click
					var doubleClick = timeSinceLastLeftClick <= DoubleClickTime && Input.mousePosition.Equals(positionLastLeftClick);
					if (doubleClick)
					{
						//Check for previously performed double click
						// The data object is captured in the lambda, so the skip flag is written
						// into the event that is queued next.
						Game.SystemManager.IterateSystems<EffectSkipSystem>((system) => data.DoubleClicked = system.CanSkipEffect());
						// A double click queues only this event, in place of any hotspot or item
						// click.
						Game.EventManager.QueueEvent(MynosEventType.DoubleLeftMouseClick, data);
						//Reset for tripple clicks :)
						positionLastLeftClick = new Vector3();
					}
					else
					{
						// With nothing held, the click goes to the hovered hotspot, then the
						// hovered local item, then empty space. If an item is held but no hotspot
						// or local item is hovered, nothing is queued.
						if (selectedItem.Equals("None") && localItemOperatedUponId.Equals(LocalItemInteractionSystem.variableEmptyValue))
						{
							if (hoveredHotspot != null) {
								Game.EventManager.QueueEvent(MynosEventType.HotspotClicked, hoveredHotspot.EntityId);
							} else if (hoveredLocalItem != null) {
								// The variables are written before the event is queued, so its
								// listeners read the new local item.
								variableSystem.SetIntValue (ReservedVariable.LocalItemActionCurrent.ToString(), LocalItemInteractionSystem.variableEmptyValue);
								variableSystem.SetIntValue (ReservedVariable.LocalItemEntityId.ToString(), hoveredLocalItem.EntityId);
								Game.EventManager.QueueEvent(MynosEventType.LocalItemClicked, hoveredLocalItem.EntityId);
							} else {
								Game.EventManager.QueueEvent(MynosEventType.LeftMouseClick, data);
							}
						}
						else if (hoveredHotspot != null && !selectedItem.Equals("None"))
						{
							Game.EventManager.QueueEvent(MynosEventType.HotspotClickedWithItem, hoveredHotspot.EntityId);
						}
						else if (hoveredHotspot != null && !localItemOperatedUponId.Equals(LocalItemInteractionSystem.variableEmptyValue))
						{
							// This is the same variable as localItemOperatedUponId, so the event
							// carries the held local item's id, not the hotspot's.
							var localItemId = variableSystem.GetIntValue(ReservedVariable.LocalItemEntityId.ToString());
							Game.EventManager.QueueEvent(MynosEventType.HotspotClickedWithLocalItem, localItemId);
						}
						else if (hoveredLocalItem != null)
						{
							variableSystem.SetIntValue (ReservedVariable.LocalItemActionCurrent.ToString(), LocalItemInteractionSystem.variableEmptyValue);
							variableSystem.SetIntValue (ReservedVariable.LocalItemEntityId.ToString(), hoveredLocalItem.EntityId);
							Game.EventManager.QueueEvent(MynosEventType.LocalItemClicked, hoveredLocalItem.EntityId);
						}
						else if (hoveredLocalItem == null && !localItemOperatedUponId.Equals(LocalItemInteractionSystem.variableEmptyValue))
						{
							// Clicking empty space while holding a local item releases it, then
							// reports a plain left click.
							variableSystem.SetIntValue (ReservedVariable.LocalItemEntityId.ToString(), LocalItemInteractionSystem.variableEmptyValue);
							variableSystem.SetIntValue (ReservedVariable.LocalItemActionCurrent.ToString(), LocalItemInteractionSystem.variableEmptyValue);
							Game.EventManager.QueueEvent(MynosEventType.LeftMouseClick, data);
						}
						positionLastLeftClick = Input.mousePosition;
					}
					// The timer restarts after single and double clicks alike.
					timeSinceLastLeftClick = 0;
				}
				// With an item selected, the secondary button queues SetNextCursor followed by a
				// right click. With nothing selected and the two-click cursor on, a hovered
				// hotspot gets HotspotClickedSecondary instead.
				if ((Input.GetMouseButtonDown(1) && !ReverseMouseButtons) ||
				    (Input.GetMouseButtonDown(0) && ReverseMouseButtons))
				{
					if (selectedItem.Equals("None"))
					{
						if (hoveredHotspot != null && Game.UseTwoClickCursor) {
							Game.EventManager.QueueEvent(MynosEventType.HotspotClickedSecondary, hoveredHotspot.EntityId);
						} else {
							Game.EventManager.QueueEvent(MynosEventType.RightMouseClick, data);
						}
					}
					else
					{
						Game.EventManager.QueueEvent(MynosActionType.SetNextCursor, null);
						Game.EventManager.QueueEvent(MynosEventType.RightMouseClick, data);
					}
				}
			
				if (Input.GetMouseButtonDown (2)) {
					Game.EventManager.QueueEvent (MynosEventType.MiddleMouseClick, data);
				}
			} else {
				// There is no raycast on this path, so WorldPosition and ClickedObject stay unset
				// and hover state is untouched. Here the timer restarts only after a single click.
				var data = new MouseClickData ();
				data.ScreenPosition = new Vector2F (Input.mousePosition.x, Input.mousePosition.y);
				if ((Input.GetMouseButtonDown(0) && !ReverseMouseButtons) ||
				    (Input.GetMouseButtonDown(1) && ReverseMouseButtons) || 
				    (Input.GetMouseButtonDown(1) && !ReverseMouseButtons && !Game.UseTwoClickCursor) ||
				    (Input.GetMouseButtonDown(0) && ReverseMouseButtons && !Game.UseTwoClickCursor))
				{
					//Check for double click
					var doubleClick = timeSinceLastLeftClick <= DoubleClickTime && Input.mousePosition.Equals(positionLastLeftClick);
					if (doubleClick)
					{
						//Check for previously performed double click
						Game.SystemManager.IterateSystems<EffectSkipSystem>((system) => data.DoubleClicked = system.CanSkipEffect());
						Game.EventManager.QueueEvent(MynosEventType.DoubleLeftMouseClick, data);
						//Reset for tripple clicks :)
						positionLastLeftClick = new Vector3();
					}
					else {
						Game.EventManager.QueueEvent(MynosEventType.LeftMouseClick, data);
						positionLastLeftClick = Input.mousePosition;
						timeSinceLastLeftClick = 0;
					}
				}
				if ((Input.GetMouseButtonDown(1) && !ReverseMouseButtons) ||
				    (Input.GetMouseButtonDown(0) && ReverseMouseButtons))
				{
					Game.EventManager.QueueEvent(MynosEventType.RightMouseClick, data);
				}
				if (Input.GetMouseButtonDown (2)) {
					Game.EventManager.QueueEvent (MynosEventType.MiddleMouseClick, data);
				}
			}
			// Only keys enabled in the input settings are polled. A key that is held down sends a
			// KeyPressed event every frame while that mode is enabled. While it is enabled, KeyUp
			// is never sent for a key that was held earlier on the same frame.
			foreach (var key in keyCodes)
			{
				if (Input.GetKeyDown(key))
				{
					Game.EventManager.QueueEvent(MynosEventType.KeyDown, key);
				}
				else if (Input.GetKey (key) && this.keyPressedEventEnabled)
				{
					Game.EventManager.QueueEvent(MynosEventType.KeyPressed, key);
				}
				else if (Input.GetKeyUp(key))
				{
					Game.EventManager.QueueEvent(MynosEventType.KeyUp, key);
				}
			}
			// The axis is scaled by 10 and truncated to an int. For example, 0.25 gives 2.5 and
			// queues MouseWheelUp with 2, while 0.05 gives 0.5 and queues it with 0.
			float scrollVal = Input.GetAxis("Mouse ScrollWheel") * 10;
			if (scrollVal < 0)
			{
				Game.EventManager.QueueEvent(MynosEventType.MouseWheelDown, (int)Mathf.Abs(scrollVal));
			}
			else if (scrollVal > 0)
			{
				Game.EventManager.QueueEvent(MynosEventType.MouseWheelUp, (int)scrollVal);
			}
		}
	}

	/// <summary>
	/// Buttons registered here block all input while hovered. The list is cleared on every
	/// ChangeScene, so buttons must register again after each scene change.
	/// </summary>
	public void RegisterButton(GuiButton button)
	{
		registeredButtons.Add(button);
	}

	private void OnChangeScene(MynosEvent e)
	{
		registeredButtons.Clear();
		isChangingScene = true;
	}

	private void OnSceneChanged(MynosEvent e)
	{
		isChangingScene = false;
	}

	/// <summary>
	/// EventData must be a boxed bool, or the cast throws.
	/// </summary>
	private void OnReverseMouseButtons(MynosEvent e)
	{
		ReverseMouseButtons = (bool) e.EventData;
	}

	/// <summary>
	/// Disabling removes the cursor text and the hotspot hover. After re-enabling, the next raycast
	/// over a hotspot announces it again.
	/// </summary>
	private void SetHotspotActive(MynosEvent e)
	{
		this.hotspotActive = (bool) e.EventData;
		if (!this.hotspotActive) {
			Game.EventManager.QueueEvent (MynosActionType.RemoveCursorText);
			this.hoveredHotspot = null;
		}
	}

	/// <summary>
	/// The event data is ignored. Clearing the hover makes the next frame re-check reachability for
	/// whatever is under the cursor, but no cursor text is removed here.
	/// </summary>
	private void SetHotspotReachable(MynosEvent e)
	{
		hoveredHotspot = null;
	}

	/// <summary>
	/// Only the hotspot hover is cleared; a hovered local item stays set.
	/// </summary>
	private void OnDisableUserInteraction(MynosEvent e)
	{
		//Specifically set to null in case the develop decides to call the event without hiding the cursor first
		hoveredHotspot = null;
		this.userInteractionEnabled = false;
	}

	private void OnEnableUserInteraction(MynosEvent e)
	{
		this.userInteractionEnabled = true;
	}

	/// <summary>
	/// Routes a bool payload to the enable or disable handler, so both paths share their side
	/// effects.
	/// </summary>
	private void OnSetUserInteraction(MynosEvent e)
	{
		if ((bool)e.EventData)
		{
			OnEnableUserInteraction(e);
		}
		else
		{
			OnDisableUserInteraction(e);
		}
	}

	private void OnIgnoreAllInput(MynosEvent e)
	{
		this.ignoreInputCompletely = (bool)e.EventData;
	}

	/// <summary>
	/// Both ShowMenu and MenuInGameShow land here. This clears the hotspot hover without queuing
	/// RemoveCursorText.
	/// </summary>
	private void OnShowMenu(MynosEvent e)
	{
		hoveredHotspot = null;
	}

	/// <summary>
	/// While enabled, held keys send KeyPressed every frame.
	/// </summary>
	private void OnKeyPressedEvent(MynosEvent e)
	{
		this.keyPressedEventEnabled = (bool)e.EventData;
	}
}
