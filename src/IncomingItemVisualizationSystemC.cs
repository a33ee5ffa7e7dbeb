/*
 * Shows each added item's picture on a panel that slides out at the bottom left of the screen, one
 * item at a time. Item names from item-added events wait in itemQueue. When its countdown ends,
 * UpdateSystem starts VisualizeItemRoutine for the oldest name and resets the countdown to one
 * full show: slide out, hold, slide back. The routine plays a sound, attaches the item texture to
 * the panel moved by mover, and waits for the move and the hold. It then runs CloseVisualization,
 * which slides the panel back and destroys the item object. Opening the inventory cuts a running
 * show short, and a scene change builds a new panel.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using Zallelia.Mynos;
using Zallelia.Mynos.EventData;
using Zallelia.Mynos.Extensions;

/// <summary>
/// A system for animating inventory items showing up above the inventory
/// </summary>
internal class IncomingItemVisualizationSystemC : MynosSystem
{
    private List<string> itemQueue = new List<string>();
    /// <summary>
    /// Seconds the panel takes to slide out or back; it is also given to the mover.
    /// </summary>
    private float fadeTime = 0.2f;
    /// <summary>
    /// Seconds the item stays fully shown between sliding out and sliding back.
    /// </summary>
    private float showTime = 1f;

    private float countDownToNextItem;
    private MoveInOutHelper mover;
    private IAssetSystem assetSystem;
    private GameObject itemObject;

    public IncomingItemVisualizationSystemC()
    {

    }

    public override void InitSystem(IGame game)
    {
        base.InitSystem(game);
        // CreateVisualization and VisualizeItemRoutine load all their textures through this
        // system, so InitSystem throws if none is registered.
        assetSystem = Game.SystemManager.GetSystemDerivedFrom<IAssetSystem>();
        if (assetSystem == null)
        {
            throw new Exception("No IAssetSystem initialized. Not able to load resources.");
        }
        CreateVisualization();
        itemQueue = new List<string>();
        Game.EventManager.RegisterListener(MynosActionType.AddItem, OnAddItem);
        Game.EventManager.RegisterListener(MynosActionType.ShowInventory, OnShowInventory);
        Game.EventManager.RegisterListener(MynosEventType.SceneChanged, OnSceneChanged);
    }

    private void CreateVisualization()
    {
        float visualizedInventoryZPos = -5f;
        float visualizedInventoryGuiLayer = 6f;

        Texture2D standardWindowTexture = assetSystem.LoadAssetByName("Inventory/INV_outer_folder_ItemArea") as Texture2D;

        // The panel uses the inventory item-area texture at that texture's pixel size. Item
        // textures are later parented to this object.
        GameObject visualization = AlcatrazGuiCreator.CreateTexture(0, visualizedInventoryGuiLayer, visualizedInventoryZPos,
            false, false, false, standardWindowTexture.width, standardWindowTexture.height, 94.0f, standardWindowTexture);

        visualization.transform.position = new Vector3(-0.1f, 0, 0);
        visualization.name = "IncomingItemVisualization";
        GuiTextureHelper align = visualization.GetComponent<GuiTextureHelper>();
        align.alignmentX = GuiElementAlignmentX.left;
        align.alignmentY = GuiElementAlignmentY.bottom;

        mover = visualization.AddComponent<MoveInOutHelper>();
        mover.fadePosition = new Vector3(0, 0, visualizedInventoryZPos);
        mover.secondsToMove = fadeTime;
    }

    public override void UpdateSystem(float dt)
    {
        base.UpdateSystem(dt);

        if (countDownToNextItem > 0.0f)
        {
            countDownToNextItem -= dt;
        }
        else
        {
            if (itemQueue.Count > 0)
            {
                StartCoroutine("VisualizeItemRoutine", itemQueue[0]);
                itemQueue.RemoveAt(0);
                // Spaces shows by one full cycle: with 0.2 s slides and a 1 s hold, the next item
                // starts 0.2 * 2 + 1 = 1.4 seconds later.
                countDownToNextItem = fadeTime * 2 + showTime;
            }
        }
    }

    private void OnAddItem(MynosEvent e)
    {
        string itemName = e.EventData as string;
        itemQueue.Add(itemName);
    }

    private void OnShowInventory(MynosEvent e)
    {
        // Acts only when the inventory is being shown and the panel is not already back in.
        // StopAllCoroutines ends the running show, whose item name has already left itemQueue, so
        // that item is not shown again.
        if ((bool)e.EventData && !mover.IsFadedIn)
        {
            StopAllCoroutines();
            StartCoroutine(CloseVisualization());
        }
    }

    private void OnSceneChanged(MynosEvent e)
    {
        // Builds a new panel and replaces mover, so later shows and closes act on the new panel.
        CreateVisualization();
    }

    private IEnumerator VisualizeItemRoutine(string itemName)
    {
        SoundActionData soundData = new SoundActionData();
        soundData.ClipName = "INV_put_in";
        soundData.Loop = false;
        soundData.SoundType = MynosSoundType.Effect;
        soundData.Volume = 1;
        Game.EventManager.QueueEvent(MynosActionType.Play2DSound, soundData, "IncomingItemVisualizationSystemC.VisualizeItemRoutine");
        // Removes an item object left by an earlier show that ended before CloseVisualization
        // destroyed it.
        if (itemObject != null)
        {
            Destroy(itemObject);
            itemObject = null;
        }
        // The path comes from the event's item name, so each item needs a texture with exactly
        // that name under Items.
        Texture2D itemTex = assetSystem.LoadAssetByName("Items/" + itemName) as Texture2D;
        itemObject = AlcatrazGuiCreator.CreateTexture(0, 70, -4.9f, false, false, false, itemTex.width, itemTex.height, 7.0f, itemTex);
        GuiTextureHelper texHelper = itemObject.GetComponent<GuiTextureHelper>();
        texHelper.alignmentX = GuiElementAlignmentX.left;
        texHelper.alignmentY = GuiElementAlignmentY.bottom;
        // Parented to the panel at its local origin, so the item moves together with the panel
        // while it slides.
        itemObject.transform.parent = mover.transform;
        itemObject.transform.localPosition = new Vector3();
        // Here FadeOut slides the panel into view and FadeIn slides it back, as the call in
        // CloseVisualization shows.
        mover.FadeOut();
        while (mover.IsMoving())
        {
            yield return null;
        }
        float timer = showTime;
        while (timer > 0)
        {
            timer -= Time.deltaTime;
            yield return null;
        }

        // Waits for the close, so the item object is destroyed before this routine ends.
        yield return StartCoroutine(CloseVisualization());
    }

    private IEnumerator CloseVisualization()
    {
        mover.FadeIn();
        while (mover.IsMoving())
        {
            yield return null;
        }
        Destroy(itemObject);
        itemObject = null;
    }
}
