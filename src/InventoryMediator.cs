/*
 * Drives an inventory folder UI that fades in and out, shows the items of one of two watched
 * inventories as generated buttons, and turns clicks on those buttons into game variable changes
 * and queued events. Initialize must run first: it stores the static instance, finds the child
 * objects and buttons, wires their click handlers and registers the int variables to watch by
 * prefix. OnUpdate, once called each frame, rebuilds the layout when the shown inventory's item
 * count changes, closes the folder after the pointer has been on its back texture and then left
 * it, and handles the secondary mouse button. BuildInventory sets the character button art and the
 * item area position, then ReArrangeItems destroys and recreates the item buttons, using a texture
 * cache keyed by name.
 */
using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;
using Zallelia.Mynos.Util;
using Zallelia.Mynos;
using Zallelia.Mynos.Collections;
using Zallelia.Mynos.Triggers;
using Zallelia.Mynos.EventData;

/// <summary>
/// Kept as a single instance: the constructor is private and getInstance returns whatever
/// Initialize last stored, which is null until Initialize has run.
/// </summary>
public class InventoryMediator : InventoryComponent
{
    /// <summary>
    /// Appended to an item name to look up its hover texture, so item "X" is highlighted with
    /// "X_Hover" when that asset exists.
    /// </summary>
    private const string hoverSuffix = "_Hover";

    /// <summary>
    /// Base local x of the item area; BuildInventory adds numberOfColumns * columnWidth *
    /// proportionMultiplier to it.
    /// </summary>
    public float columnStartX = 0f;
    public float itemStartX;
    public float itemStartY;
    /// <summary>
    /// Divisor for column and row placement in BuildInventory and ReArrangeItems, so it must be at
    /// least 1 whenever any item is shown.
    /// </summary>
    public int itemsPerColumn = 1;
    public float columnWidth = 1f;
    public float itemHeight = 1f;
    /// <summary>
    /// Spacing between item buttons: one slot width per column and one slot height per row.
    /// </summary>
    public float itemSlotWidth = 1f;
    public float itemSlotHeight = 1f;
    /// <summary>
    /// Used both as a character id, compared with the main character id, and as an inventory id;
    /// its items are watched through variables prefixed "ITM_AL_".
    /// </summary>
    public int joeId;
    public int christineId;

    // sounds
    public AudioClip FadeInSound;
    public AudioClip FadeOutSound;
    public AudioClip ItemClickedSound;
    /// <summary>
    /// Sent as the volume of every sound event PlaySound queues.
    /// </summary>
    public float inventoryVolume = 1f;
    private static InventoryMediator instance;
    private MynosGame game;
    private InventorySystem inventorySystem;
    /// <summary>
    /// Moves the "Folder" child in and out; while IsMoving is true, OnUpdate will not close the
    /// inventory.
    /// </summary>
    private MoveInOutHelper folderFader;
    /// <summary>
    /// Parent of the generated item buttons; BuildInventory shifts its x to fit the column count.
    /// </summary>
    private GameObject itemArea;
    /// <summary>
    /// Its hover state decides when OnUpdate closes the inventory.
    /// </summary>
    private GuiTextureHelper folderTexture;

    private GuiButton joeCharacterButton;
    private GuiButton christineCharacterButton;
    private GUITexture joeCharacterTexture;
    private GUITexture christineCharacterTexture;
    private GuiButton joeInvButton;
    private GuiButton christineInvButton;
    private GuiTextureHelper christineInvButtonTexture;
    private GuiTextureHelper joeInvButtonTexture;

    /// <summary>
    /// Read from the two tab textures in Initialize; the tab handlers and BuildInventory swap these
    /// two values so the shown inventory's tab is drawn in front.
    /// </summary>
    private float depthBackInvButton;
    private float depthFrontInvButton;

    /// <summary>
    /// Inventory currently displayed. It can differ from the main character; then item buttons get
    /// no click or right-click actions and no hover highlight.
    /// </summary>
    private int currentActiveInvID;
    /// <summary>
    /// Last item count seen for the displayed inventory; OnUpdate compares it with the live count
    /// to decide on a rebuild.
    /// </summary>
    private int itemCount;

    /// <summary>
    /// Texture cache filled by GetItemTexture. A missing asset is stored as null and is not loaded
    /// again.
    /// </summary>
    private Dictionary<string, Texture> itemTextures;
    /* flag to avoid closing the folder instantly the mouse is on the border*/
    private bool hoveredOnce;

    /// <summary>
    /// Sent as VariableName and VariableValue of the SetCursorText event whenever the cursor
    /// returns to its unselected item text.
    /// </summary>
    private string defaultItemHoverCursorPrimary = "Use";
    private string defaultItemHoverCursorSecondary = "View";

    private InventoryMediator()
    {
    }

    public static InventoryMediator getInstance()
    {
        return instance;
    }

    /// <summary>
    /// Acts only while the Inventory variable is false. It resets the view to the main character's
    /// inventory, and stopping this component's coroutines cancels a running ExitInventory so a
    /// fade-out begun earlier cannot queue its destroy after this fade-in.
    /// </summary>
    public override void Open()
    {
        if (!game.VariableSystem.GetBoolValue(ReservedVariable.Inventory.ToString()))
        {
            currentActiveInvID = game.GetComponent<CharacterSystem>().MainCharacterId;
            BuildInventory();
            this.StopAllCoroutines();
            folderFader.FadeIn();
            // Cleared so the folder is not closed until the pointer has been over it again.
            hoveredOnce = false;
            PlaySound(FadeInSound);
        }
    }

    public override void Close()
    {
        // The null check lets Close be called before Initialize has set game.
        if (game != null && game.VariableSystem.GetBoolValue(ReservedVariable.Inventory.ToString()))
        {
            PlaySound(FadeOutSound);
            // Unity cannot start a coroutine on an inactive object; in that case the sound is
            // still queued but no destroy follows.
            if (this.gameObject.activeInHierarchy)
            {
                this.StartCoroutine(ExitInventory());
            }
        }
    }

    /// <summary>
    /// Locks or unlocks every child GuiButton. On unlock, the two character buttons stay locked
    /// unless the inventory system allows character switching.
    /// </summary>
    public override void Lock(bool doLock)
    {
        IList<GuiButton> guiButtonComponents = GetComponentsInChildren<GuiButton>();
        foreach (GuiButton guiButton in guiButtonComponents)
        {
            guiButton.IsLocked = doLock;
            if (!doLock)
            {
                if (guiButton == joeCharacterButton || guiButton == christineCharacterButton)
                {
                    guiButton.IsLocked = !inventorySystem.CharacterSwitchEnabled;
                }
            }
        }
    }

    /// <summary>
    /// The two character buttons and the two inventory tabs keep their own mouse setting; every
    /// other child button follows the new value.
    /// </summary>
    public override void InvertMouseInput(bool inverted)
    {
        IList<GuiButton> guiButtonComponents = GetComponentsInChildren<GuiButton>();
        foreach (GuiButton guiButton in guiButtonComponents)
        {
            if (guiButton != joeCharacterButton && guiButton != joeInvButton && guiButton != christineCharacterButton && guiButton != christineInvButton)
            {
                guiButton.mouseInverted = inverted;
            }
        }
    }

    /// <summary>
    /// Has to run before Open, Close, Lock and OnUpdate, since all of them use the references set
    /// here. Each lookup expects its named child to exist.
    /// </summary>
    public void Initialize()
    {
        instance = this;
        game = GameObject.Find("GamePrefab").GetComponent<MynosGame>();
        inventorySystem = game.GetComponent<InventorySystem>();
        itemTextures = new Dictionary<string, Texture>();
        // Loads the fallback textures into the cache up front, so ReArrangeItems can substitute
        // them for items without art.
        GetItemTexture("Default");
        GetItemTexture("Default_Hover");

        // Only int variables that exist at this point are registered for watching.
        this.AddItemsToWatch(joeId, "ITM_AL_");
        this.AddItemsToWatch(christineId, "ITM_SF_");

        currentActiveInvID = game.GetComponent<CharacterSystem>().MainCharacterId;
        itemCount = inventorySystem.GetCurrentItemCount(currentActiveInvID);

        folderFader = transform.FindChild("Folder").GetComponent<MoveInOutHelper>();

        itemArea = folderFader.gameObject.transform.FindChild("ItemArea").gameObject;
        folderTexture = itemArea.transform.FindChild("FolderBack").GetComponent<GuiTextureHelper>();
        
        christineCharacterTexture = folderFader.gameObject.transform.FindChild("ChristineCharacterButton").gameObject.guiTexture;
        christineCharacterButton = folderFader.gameObject.transform.FindChild("ChristineCharacterButton").gameObject.GetComponent<GuiButton>();

        joeCharacterTexture = folderFader.gameObject.transform.FindChild("JoeCharacterButton").gameObject.guiTexture;
        joeCharacterButton = folderFader.gameObject.transform.FindChild("JoeCharacterButton").gameObject.GetComponent<GuiButton>();

        joeInvButton = folderTexture.gameObject.transform.FindChild("JoeInvButton").gameObject.GetComponent<GuiButton>();
        joeInvButtonTexture = joeInvButton.gameObject.transform.FindChild("ButtonTexture").GetComponent<GuiTextureHelper>();
        christineInvButton = folderTexture.gameObject.transform.FindChild("ChristineInvButton").gameObject.GetComponent<GuiButton>();
        christineInvButtonTexture = christineInvButton.gameObject.transform.FindChild("ButtonTexture").GetComponent<GuiTextureHelper>();

        // Whatever depths the scene gives the tabs now become the fixed back and front values used
        // from here on.
        depthBackInvButton = joeInvButtonTexture.depth;
        depthFrontInvButton = christineInvButtonTexture.depth;

        christineCharacterButton.SetOnClickAction(new GuiButton.clickAction(OnClickCharacterChangeChristine));
        joeCharacterButton.SetOnClickAction(new GuiButton.clickAction(OnClickCharacterChangeJoe));
        christineInvButton.SetOnClickAction(new GuiButton.clickAction(OnClickInvChangeChristine));
        joeInvButton.SetOnClickAction(new GuiButton.clickAction(OnClickInvChangeJoe));

        //help button
        GuiButton helpButton = folderFader.gameObject.transform.FindChild("HelpButton").gameObject.GetComponent<GuiButton>();
        helpButton.SetOnClickAction(new GuiButton.clickAction(OnClickHelp));

        //menu button
        GuiButton menuButton = folderFader.gameObject.transform.FindChild("OpenMenuButton").gameObject.GetComponent<GuiButton>();
        menuButton.SetOnClickAction(new GuiButton.clickAction(OnClickOpenMenu));

        //open options button
        GuiButton menuOptionsButton = folderFader.gameObject.transform.FindChild("OpenMenuOptions").gameObject.GetComponent<GuiButton>();
        menuOptionsButton.SetOnClickAction(new GuiButton.clickAction(OnClickOpenMenuOptions));

        //loa/save button
        GuiButton menuLoadSaveButton = folderFader.gameObject.transform.FindChild("OpenMenuLoadSave").gameObject.GetComponent<GuiButton>();
        menuLoadSaveButton.SetOnClickAction(new GuiButton.clickAction(OnClickOpenMenuLoadSave));
    }

    /// <summary>
    /// Queues a character switch only when this character is not already the main one and the game
    /// is not paused.
    /// </summary>
    private void OnClickCharacterChangeJoe()
    {
        if (game.GetComponent<CharacterSystem>().MainCharacterId != joeId && !game.Pause)
        {
            game.EventManager.QueueEvent(MynosActionType.SwitchCharacter);
        }
    }

    private void OnClickCharacterChangeChristine()
    {
        if (game.GetComponent<CharacterSystem>().MainCharacterId != christineId && !game.Pause)
        {
            game.EventManager.QueueEvent(MynosActionType.SwitchCharacter);
        }
    }

    /// <summary>
    /// Brings this tab to the front and shows that inventory without recomputing the column count.
    /// itemCount is left as it was, so if the other inventory holds a different number of items,
    /// the next OnUpdate sees the mismatch and runs BuildInventory.
    /// </summary>
    private void OnClickInvChangeJoe()
    {
        if (currentActiveInvID != joeId)
        {
            joeInvButtonTexture.depth = depthFrontInvButton;
            christineInvButtonTexture.depth = depthBackInvButton;
            currentActiveInvID = joeId;
            ReArrangeItems();
        }
    }

    private void OnClickInvChangeChristine()
    {
        if (currentActiveInvID != christineId)
        {
            joeInvButtonTexture.depth = depthBackInvButton;
            christineInvButtonTexture.depth = depthFrontInvButton;
            currentActiveInvID = christineId;
            ReArrangeItems();
        }
    }

    /// <summary>
    /// Shows the objectives unless the game is paused.
    /// </summary>
    private void OnClickHelp()
    {
        if (!game.Pause)
        {
            game.EventManager.QueueEvent(new MynosEvent(MynosActionType.ShowObjectives, true));
        }
    }

    /// <summary>
    /// Each menu button first queues closing the inventory, then runs the delay on the game
    /// component, so the delay does not depend on this component's coroutines or active state.
    /// </summary>
    private void OnClickOpenMenu()
    {
        game.EventManager.QueueEvent(MynosActionType.ShowInventory, false, "InventoryMediator.OnClickOpenMenu");
        game.StartCoroutine(OpenMenuDelayed(MynosActionType.ShowMenu));
    }

    private void OnClickOpenMenuOptions()
    {
        game.EventManager.QueueEvent(MynosActionType.ShowInventory, false, "InventoryMediator.OnClickOpenMenu");        
        game.StartCoroutine(OpenMenuDelayed(MynosActionType.ShowMenuOptions));
    }

    private void OnClickOpenMenuLoadSave()
    {
        game.EventManager.QueueEvent(MynosActionType.ShowInventory, false, "InventoryMediator.OnClickOpenMenu");
        game.StartCoroutine(OpenMenuDelayed(MynosActionType.ShowMenuLoadSave));                
    }

    /// <summary>
    /// Pauses at once, then subtracts each frame's Time.deltaTime from one second; at 60 frames per
    /// second this lasts about 60 frames. It then unpauses and queues the requested menu action.
    /// </summary>
    IEnumerator OpenMenuDelayed(MynosActionType menuAction)
    {
        game.EventManager.FireImmediately(MynosActionType.PauseGame, true, "InventoryMediator.OpenMenuDelayed");
        float delay = 1.0f;
        while (delay > 0.0f)
        {
            delay -= Time.deltaTime;
            yield return null;
        }
        game.EventManager.FireImmediately(MynosActionType.PauseGame, false, "InventoryMediator.OpenMenuDelayed");
        game.EventManager.QueueEvent(menuAction, true, "InventoryMediator.OnClickOpenMenu");
    }


    /// <summary>
    /// Per-frame update, driven by InventoryStarter once getInstance returns a value.
    /// </summary>
    public void OnUpdate()
    {
        int newCount = inventorySystem.GetCurrentItemCount(currentActiveInvID);
        // A change such as picking up a fifth item, raising the count from 4 to 5, triggers a full
        // rebuild, which may also add a column.
        if (itemCount != newCount)
        {
            itemCount = newCount;
            BuildInventory();
        }

        if (!inventorySystem.Locked)
        {
            // Closes only after the pointer has reached the folder at least once and has since
            // left it, and never while the folder is still sliding.
            if (!folderTexture.IsHovered() && hoveredOnce && !folderFader.IsMoving())
            {
                game.EventManager.QueueEvent(MynosActionType.ShowInventory, false, "InventoryMediator.OnUpdate");
            }

            if (!hoveredOnce && folderTexture.IsHovered())
            {
                hoveredOnce = true;
            }

            if (game.SystemManager.GetSystem<VariableSystem>().GetBoolValue(ReservedVariable.Inventory.ToString()))
            {
                // The secondary button is the right button, or the left one when mouse buttons are
                // reversed; pressing it while the inventory is open fires ItemShowPrimaryAction
                // immediately.
                if ((Input.GetMouseButtonDown(1) && !game.SystemManager.GetSystem<InputSystem>().ReverseMouseButtons)
                    || (Input.GetMouseButtonDown(0) && game.SystemManager.GetSystem<InputSystem>().ReverseMouseButtons))
                {
                    game.EventManager.FireImmediately(MynosActionType.ItemShowPrimaryAction, null, "InventoryMediator.OnUpdate");
                }
            }
        }
    }

    /// <summary>
    /// Registers each serialized int variable whose key starts with the prefix as a watched item
    /// variable of the given character.
    /// </summary>
    private void AddItemsToWatch(int characterID, string prefix)
    {
        ISerializableDictionary<string, int> intVars = game.VariableSystem.VariableTable.GetSerializedIntVariables();
        foreach (KeyValuePair<string, int> entry in intVars)
        {
            string key = entry.Key;
            if (key.StartsWith(prefix))
            {
                inventorySystem.AddVariableToWatch(characterID, key);
            }
        }
    }

    /// <summary>
    /// Recomputes the layout: the column count is itemCount divided by itemsPerColumn and rounded
    /// up, with a floor of 3. With 3 per column, 7 items give 2 + 1 = 3 columns and 10 items give 3
    /// + 1 = 4; 0 items still give 3.
    /// </summary>
    private void BuildInventory()
    {
        int numberOfColumns = 0;
        if (itemCount > 0)
        {
            numberOfColumns = itemCount / itemsPerColumn + (itemCount % itemsPerColumn > 0 ? 1 : 0);
        }

        if (numberOfColumns < 3)
        {
            numberOfColumns = 3;
        }

        christineCharacterButton.IsLocked = !inventorySystem.CharacterSwitchEnabled;
        joeCharacterButton.IsLocked = !inventorySystem.CharacterSwitchEnabled;

        Texture activeJoeTexture = null;
        Texture activeChristineTexture = null;
        var assetSystem = game.SystemManager.GetSystemDerivedFrom<IAssetSystem>();
        if (assetSystem == null)
        {
            throw new Exception("No IAssetSystem initialized. Not able to load resources.");
        }
        // The main character gets the active art and the other character the non-active art.
        if (joeId == game.GetComponent<CharacterSystem>().MainCharacterId)
        {
            activeJoeTexture = assetSystem.LoadAssetByName("Inventory/INV-JOE_act_char1") as Texture;
            activeChristineTexture = assetSystem.LoadAssetByName("Inventory/INV-CHRISTINE_NONact_char1") as Texture;
        }
        else
        {
            activeJoeTexture = assetSystem.LoadAssetByName("Inventory/INV-JOE_NONact_char1") as Texture;
            activeChristineTexture = assetSystem.LoadAssetByName("Inventory/INV-CHRIS_act_char0") as Texture;
        }

        // The shown texture and the inactive texture follow who is the main character, while the
        // active and hover textures always use the active art.
        joeCharacterTexture.texture = activeJoeTexture;
        joeCharacterButton.activeTexture = assetSystem.LoadAssetByName("Inventory/INV-JOE_act_char1") as Texture;
        joeCharacterButton.hoverTexture = assetSystem.LoadAssetByName("Inventory/INV-JOE_act_char1") as Texture;
        joeCharacterButton.inactiveTexture = activeJoeTexture;
        joeCharacterButton.depthSensitive = true;

        christineCharacterTexture.texture = activeChristineTexture;
        christineCharacterButton.activeTexture = assetSystem.LoadAssetByName("Inventory/INV-CHRIS_act_char0") as Texture;
        christineCharacterButton.hoverTexture = assetSystem.LoadAssetByName("Inventory/INV-CHRIS_act_char0") as Texture;
        christineCharacterButton.inactiveTexture = activeChristineTexture;
        christineCharacterButton.depthSensitive = true;

        // Puts the tab of the displayed inventory in front, matching what the tab handlers do.
        if (currentActiveInvID == christineId)
        {
            joeInvButtonTexture.depth = depthBackInvButton;
            christineInvButtonTexture.depth = depthFrontInvButton;
        }
        else
        {
            joeInvButtonTexture.depth = depthFrontInvButton;
            christineInvButtonTexture.depth = depthBackInvButton;
        }

        Vector3 itemAreaPosition = itemArea.transform.localPosition;
        float baseProportion = 16.0f / 9.0f;
        float ratio = (float)Screen.width / (float)Screen.height;
        // Widens the layout on screens narrower than 16:9. At 16:9 the multiplier is 1; at 4:3 it
        // is 1 + (1.778 - 1.333) * 0.75, about 1.33; on wider screens it drops below 1. With 3
        // columns of width 1 at 4:3, x becomes columnStartX + 4.0.
        float proportionMultiplier = 1.0f + ((baseProportion - ratio) *0.75f);

        itemAreaPosition = new Vector3(columnStartX + (numberOfColumns * columnWidth * proportionMultiplier), itemAreaPosition.y, itemAreaPosition.z);

        itemArea.transform.localPosition = itemAreaPosition;
        ReArrangeItems();
    }

    /// <summary>
    /// Replaces every item button of the displayed inventory. Only direct children carrying a
    /// GuiButton are removed, and Unity carries out Destroy at the end of the frame, so old and new
    /// buttons briefly exist side by side.
    /// </summary>
    private void ReArrangeItems()
    {
        foreach (Transform child in itemArea.transform)
        {
            if (child.gameObject.GetComponent<GuiButton>() != null)
            {
                GameObject.Destroy(child.gameObject);
            }
        }

        List<string> itemNames = inventorySystem.GetCurrentItemNames(currentActiveInvID);

        // A null name list leaves the area empty.
        if (itemNames != null)
        {

            for (int index = 0; index < itemNames.Count; index++)
            {
                string itemName = itemNames[index];
                Texture itemTexture = GetItemTexture(itemName);
                Texture hoverItemTexture = GetItemTexture(itemName + hoverSuffix);
                // Items without art fall back to the cached default textures.
                if (itemTexture == null)
                {
                    itemTexture = GetItemTexture("Default");
                }
                if (hoverItemTexture == null)
                {
                    hoverItemTexture = GetItemTexture("Default_Hover");
                }

                // In the other character's inventory the hover texture is the normal one, so
                // hovering shows no highlight.
                if (currentActiveInvID != game.GetComponent<CharacterSystem>().MainCharacterId)
                {
                    hoverItemTexture = itemTexture;
                }

                // Items fill columns of itemsPerColumn. With 3 per column, index 0 sits at column
                // 0 and y offset 2 slot heights, index 2 at offset 0, and index 4 at column 1 with
                // offset 1.
                float boxX = itemStartX + itemSlotWidth * (index / itemsPerColumn);
                float boxY = itemStartY + itemSlotHeight * (itemsPerColumn - 1 - index % itemsPerColumn);
                float depth = 3.0f;

                var button = AlcatrazGuiCreator.CreateButton(
                        boxX, boxY, depth, true, false, true, 1.0f, 1.0f, itemHeight, 10.0f, 1200.0f, 0.0f, 0.0f, string.Empty,
                        itemTexture,
                        hoverItemTexture,
                        itemTexture);
                button.name = "Item_" + itemNames[index];
                button.transform.parent = itemArea.transform;

                Vector3 pos = button.transform.position;
                // Adds the folder's current world x so new buttons line up with the folder
                // wherever it is in its slide.
                pos.x += folderFader.gameObject.transform.position.x;
                button.transform.position = pos;

                GuiButton buttonComponent = button.GetComponent<GuiButton>();
                buttonComponent.reactsToRightClick = true;
                buttonComponent.depthSensitive = true;
                buttonComponent.clickRectCorrection = new Rect(0.0f, 0.0f, 1.0f, 1.0f);
                // New buttons take the current lock and inversion state, because Lock and
                // InvertMouseInput reach only buttons that already exist.
                buttonComponent.IsLocked = inventorySystem.Locked;
                buttonComponent.mouseInverted = inventorySystem.MouseInverted;

                // Only the main character's own items can be clicked or spoken about.
                if (currentActiveInvID == game.GetComponent<CharacterSystem>().MainCharacterId)
                {
                    button.GetComponent<GuiButton>()
                        .SetOnClickAction(() => {
                                if (!game.Pause)
                                {
                                    if (game.VariableSystem.GetStringValue(ReservedVariable.ItemSelected.ToString()).Equals("None"))
                                    {
                                        game.VariableSystem.SetStringValue(ReservedVariable.ItemSelected.ToString(), itemName);
                                        PlaySound(ItemClickedSound);
                                    }
                                    else if (game.VariableSystem.GetStringValue(ReservedVariable.ItemSelected.ToString()).Equals(itemName))
                                    {
                                        game.VariableSystem.SetStringValue(ReservedVariable.ItemSelected.ToString(), "None");
                                        game.VariableSystem.SetStringValue(ReservedVariable.TargetItemSelected.ToString(), "None");

                                        if (game.VariableSystem.GetStringValue(ReservedVariable.ItemSelected.ToString()).Equals("None"))
                                        {
                                            SetStringActionData setCursorTextData = new SetStringActionData();
                                            setCursorTextData.VariableName = defaultItemHoverCursorPrimary;
                                            setCursorTextData.VariableValue = defaultItemHoverCursorSecondary;
                                            game.EventManager.QueueEvent(MynosActionType.SetCursorText, setCursorTextData, "InventoryMediator.ReArrangeItems");
                                        }
                                    }
                                    else
                                    {
                                        game.VariableSystem.SetStringValue(ReservedVariable.TargetItemSelected.ToString(), itemName);
                                        game.EventManager.QueueEvent(MynosEventType.TargetItemSelected, null, "InventoryMediator.ReArrangeItems");
                                    }
                                }
                            });

                    button.GetComponent<GuiButton>()
                        .SetOnRightClickAction(
                            () =>
                            {
                                // Right-click speaks the item's lines only when no item is
                                // selected and the game is not paused.
                                if (game.VariableSystem.GetStringValue(ReservedVariable.ItemSelected.ToString()).Equals("None") && !game.Pause)
                                {
                                    SpeakItemText(itemName);
                                }
                            });
                }

                // On hover, finds the HoverTexts child whose name matches the item name ignoring
                // case, and uses its text directly or looks it up by Id depending on
                // EqualLanguage. With no match it logs an error and returns before any cursor text
                // is set.
                button.GetComponent<GuiButton>()
                    .SetOnHoverAction(
                        () =>
                        {
                            GameObject hoverTextsRootObject = GameObject.Find("/Inventory/HoverTexts");
                            string hoveredText = string.Empty;
                            foreach (Transform child in hoverTextsRootObject.transform)
                            {
                                if (child.gameObject.name.ToLower().Equals(itemName.ToLower()))
                                {
                                    if (game.EqualLanguage())
                                    {
                                        hoveredText = child.gameObject.GetComponent<TextComponent>().Text;
                                    }
                                    else
                                    {
                                        hoveredText = game.LanguageMessage(child.gameObject.GetComponent<TextComponent>().Id);
                                    }
                                    break;
                                }
                            }

                            if (!hoveredText.Equals(string.Empty))
                            {
                                game.EventManager.QueueEvent(MynosActionType.ShowCursorText, hoveredText, "InventoryMediator.ReArrangeItems");
                            }
                            else
                            {
                                Debug.LogError("No cursor text found for inventory item: " + itemName);
                                return;
                            }

                            // The default cursor text is set only when nothing is selected and the
                            // displayed inventory is the main character's.
                            if (game.VariableSystem.GetStringValue(ReservedVariable.ItemSelected.ToString()).Equals("None") && game.GetComponent<CharacterSystem>().MainCharacterId == currentActiveInvID)
                            {
                                SetStringActionData setCursorTextData = new SetStringActionData();
                                setCursorTextData.VariableName = defaultItemHoverCursorPrimary;
                                setCursorTextData.VariableValue = defaultItemHoverCursorSecondary;
                                game.EventManager.QueueEvent(MynosActionType.SetCursorText, setCursorTextData, "InventoryMediator.ReArrangeItems");
                            }
                        });

                button.GetComponent<GuiButton>()
                    .SetOnLoseHoverAction(
                        () =>
                        {
                            // Leaving a button queues both an untarget and an unselect event.
                            game.EventManager.QueueEvent(MynosActionType.UntargetMask, null, "InventoryMediator.ReArrangeItems");
                            game.EventManager.QueueEvent(MynosActionType.UnselectItem, null, "InventoryMediator.ReArrangeItems");

                        });
            }
        }
    }

    /// <summary>
    /// Loads "Items/" plus the name only on the first request and caches the result, null included.
    /// Throws when no asset system is registered.
    /// </summary>
    private Texture GetItemTexture(string itemName)
    {
        if (!itemTextures.ContainsKey(itemName))
        {
            var assetSystem = game.SystemManager.GetSystemDerivedFrom<IAssetSystem>();
            if (assetSystem == null)
            {
                throw new Exception("No IAssetSystem initialized. Not able to load resources.");
            }
            itemTextures.Add(itemName, assetSystem.LoadAssetByName("Items/" + itemName) as Texture);
        }
        return itemTextures[itemName];
    }

    /// <summary>
    /// Fades the folder out, waits until the movement ends, then queues destruction of this
    /// object's entity.
    /// </summary>
    private IEnumerator ExitInventory()
    {
        folderFader.FadeOut();

        while (folderFader.IsMoving())
        {
            yield return null;
        }

        game.EventManager.QueueEvent(MynosActionType.DestroyEntity, this.gameObject.GetComponent<EntityComponent>().EntityId, "InventoryMediator.ExitInventory");
    }

    /// <summary>
    /// A missing clip only logs a warning. When the inventory is not muted, the clip's name is
    /// queued as a non-looping 2D sound at inventoryVolume.
    /// </summary>
    private void PlaySound(AudioClip clip)
    {
        if (clip == null)
        {
            Debug.LogWarning("Inventory is missing an audio clip. Please add audioclips to the inventory.");
            return;
        }
        if (!inventorySystem.Muted)
        {
            SoundActionData soundData = new SoundActionData();
            soundData.ClipName = clip.name;
            soundData.Volume = inventoryVolume;
            soundData.Loop = false;
            game.EventManager.QueueEvent(MynosActionType.Play2DSound, soundData, "InventoryMediator.PlaySound");
        }
    }

    /// <summary>
    /// Collects speech for the item: the entry named after the item under SpeakTexts, then "X_1",
    /// "X_2" and so on up to the first missing index. With X, X_1 and X_2 present, three SpeakText
    /// events are wrapped between a speech lock and an unlock. The speaker is always the main
    /// character.
    /// </summary>
    private void SpeakItemText(string itemName)
    {
        if (!inventorySystem.Muted)
        {
            List<SpeechActionData> actionDatas = new List<SpeechActionData>();
            SpeechActionData actionData = new SpeechActionData();
            actionDatas.Add(actionData);
            actionData.SoundName = itemName;
            actionData.EntityId = game.GetComponent<CharacterSystem>().MainCharacterId;

            GameObject speakTextsRootObject = GameObject.Find("/Inventory/SpeakTexts");

            Transform mainItem = speakTextsRootObject.transform.FindChild(itemName);
            // Without a main entry nothing is spoken, not even follow-ups.
            if (mainItem == null)
            {
                Debug.LogError("No subtitles found for inventory item: " + itemName);
                return;
            }
            actionData.TextEntityId = mainItem.GetComponent<EntityComponent>().EntityId;

            // follow-up actions
            int followUpIndex = 1;
            while (true)
            {
                Transform followUpItem = speakTextsRootObject.transform.FindChild(itemName + "_" + followUpIndex);
                if (followUpItem == null)
                {
                    break;
                }

                SpeechActionData followUpActionData = new SpeechActionData();
                followUpActionData.SoundName = itemName + "_" + followUpIndex;
                followUpActionData.EntityId = actionData.EntityId;
                followUpActionData.TextEntityId = followUpItem.GetComponent<EntityComponent>().EntityId;
                // Follow-ups loop the animation and wait before the next action; the main entry
                // keeps the SpeechActionData defaults.
                followUpActionData.LoopAnimation = true;
                followUpActionData.WaitBeforeNextAction = true;
                actionDatas.Add(followUpActionData);
                followUpIndex++;
            }


            var statementBlock = new StatementActionBlock
            {
                SourceName = "InventoryMediator.SpeakItemText"
            };

            statementBlock.ActionBlock.AddAction(new MynosEvent(MynosActionType.SetSpeechLock, true));
            foreach (var a in actionDatas)
            {
                MynosEvent evt = new MynosEvent(MynosActionType.SpeakText, a);
                statementBlock.ActionBlock.AddAction(evt);
            }
            statementBlock.ActionBlock.AddAction(new MynosEvent(MynosActionType.SetSpeechLock, false));

            if (statementBlock.ActionBlock.ActionCount > 0)
            {
                StatementExecutor.ExecuteStatement(game, null, 0.0f, statementBlock);
            }
        }
    }
}
