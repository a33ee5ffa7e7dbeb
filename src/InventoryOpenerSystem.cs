/*
 * Creates a persistent inventory button at the bottom left of the screen that slides out when the
 * mouse nears the left edge and slides back when it moves away. Showing the button roots the
 * character if it was not already rooted and turns user interaction off. Hiding it turns
 * interaction back on and undoes only a root that showing added. Clicking the button hides it,
 * queues a stored interaction-state string and queues the show-inventory action.
 * Disable-interaction events lock the button, stop the edge check and hide an open button;
 * enable-interaction events reverse the lock and the check.
 */
using System;
using UnityEngine;
using Zallelia.Mynos;
using Zallelia.Mynos.EventData;

/// <summary>
/// Creates a button to open the inventory, and toggles it
/// </summary>
public class InventoryOpenerSystem : MynosSystem
{
    private MoveInOutHelper mover;
    /// <summary>
    /// Set while user interaction is disabled; UpdateSystem then neither shows nor hides the
    /// button.
    /// </summary>
    private bool blocked;
    /// <summary>
    /// Records whether the character was rooted before the button appeared, so hiding unroots only
    /// a character that showing rooted.
    /// </summary>
    private bool wasOriginallyRooted;
    /// <summary>
    /// True while the button is slid out; ShowButton and HideButton check it, so repeated calls do
    /// nothing.
    /// </summary>
    private bool isOpen;
    private float fadeTime = 0.2f;

    public InventoryOpenerSystem()
    {

    }

    public override void InitSystem(IGame game)
    {
        base.InitSystem(game);

        CreateInventoryButton();
        Game.EventManager.RegisterListener(MynosActionType.EnableUserInteraction, OnEnableUserInteraction);
        Game.EventManager.RegisterListener(MynosActionType.DisableUserInteraction, OnDisableUserInteraction);
    }

    private void CreateInventoryButton()
    {
        float visualizedInventoryZPos = -4f;
        float visualizedInventoryGuiLayer = 6f;
        IAssetSystem assetSystem = Game.SystemManager.GetSystemDerivedFrom<IAssetSystem>();
        if (assetSystem == null)
        {
            throw new Exception("No IAssetSystem initialized. Not able to load resources.");
        }

        Texture2D standardTexture = assetSystem.LoadAssetByName("Inventory/INV_outer_folder_ItemArea") as Texture2D;
        Texture2D hoverTexture = assetSystem.LoadAssetByName("Inventory/INV_outer_folder_ItemArea_Hover") as Texture2D;

        GameObject clickInterception = AlcatrazGuiCreator.CreateButton(0.0f, visualizedInventoryGuiLayer, visualizedInventoryZPos,
            false, false, false, 
                standardTexture.width, standardTexture.height, 94.0f, 1, 1,
                    0, 0, string.Empty, standardTexture, hoverTexture, standardTexture);

        clickInterception.transform.position = new Vector3(-0.1f, 0, 0);
        clickInterception.name = "Inventory Opener Button";

        // The button is kept across scene loads and is created only here, in InitSystem.
        UnityEngine.Object.DontDestroyOnLoad(clickInterception);

        foreach (GuiTextureHelper texture in clickInterception.GetComponentsInChildren<GuiTextureHelper>())
        {
            texture.alignmentX = GuiElementAlignmentX.left;
            texture.alignmentY = GuiElementAlignmentY.bottom;
        }

        GuiButton button = clickInterception.GetComponent<GuiButton>();
        button.SetOnClickAction(ClickAction);
        mover = clickInterception.AddComponent<MoveInOutHelper>();
        mover.fadePosition = new Vector3(0, 0, visualizedInventoryZPos);
        mover.secondsToMove = fadeTime;
    }

    private void ClickAction ()
    {
        HideButton();
        // HideButton has just fired the action that turns interaction back on, and the stored
        // value records it as enabled.
        Game.EventManager.QueueEvent(MynosActionType.SetString, new SetStringActionData("Inventory_lastUserinteractionState", "UserInteractionEnabled"), "InventoryOpenerSystem");
        Game.EventManager.QueueEvent(MynosActionType.ShowInventory, true, "InventoryOpenerSystem");
    }

    public override void UpdateSystem(float dt)
    {
        base.UpdateSystem(dt);
        
        if (!blocked)
        {
            // Integer division: on a 1920-pixel-wide screen the button shows when the mouse x is
            // below 19 and hides when it is above 192. Between those values nothing changes, so
            // small mouse moves near the edge leave the button as it is.
            if (Input.mousePosition.x < Screen.width / 100)
            {
                ShowButton();
            }
            else if (Input.mousePosition.x > Screen.width / 10)
            {
                HideButton();
            }
        }
    }

    private void ShowButton()
    {
        if (!isOpen)
        {
            isOpen = true;
            mover.FadeOut();
            wasOriginallyRooted = Game.SystemManager.GetSystem<CharacterSystem>().CharacterRootedInPlace;
            if (!wasOriginallyRooted)
            {
                Game.EventManager.QueueEvent(MynosActionType.RootCharacterInPlace, null, "InventoryOpenerSystem");
            }
            // Showing queues these actions, while HideButton fires its reversals with
            // FireImmediately.
            Game.EventManager.QueueEvent(MynosActionType.SetUserInteraction, false, "InventoryOpenerSystem");
        }
    }

    private void HideButton()
    {
        if (isOpen)
        {
            isOpen = false;
            mover.FadeIn();
            if (!wasOriginallyRooted)
            {
                // Skipped when the character was already rooted before the button appeared, so
                // that earlier root stays in place.
                Game.EventManager.FireImmediately(MynosActionType.UnrootCharacter, null, "InventoryOpenerSystem");
            }
            Game.EventManager.FireImmediately(MynosActionType.SetUserInteraction, true, "InventoryOpenerSystem");
        }
    }

    private void OnEnableUserInteraction(MynosEvent e)
    {
        blocked = false;
        // Unlocks the button object that CreateInventoryButton made and mover is attached to.
        mover.gameObject.GetComponent<GuiButton>().IsLocked = false;
    }

    private void OnDisableUserInteraction(MynosEvent e)
    {
        blocked = true;
        mover.gameObject.GetComponent<GuiButton>().IsLocked = true;
        if (isOpen)
        {
            // Hiding the open button here also fires the unroot and interaction actions in
            // HideButton.
            HideButton();
        }
    }
}
