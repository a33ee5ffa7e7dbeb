/*
 * Queues a hidden GUITexture object for each item-added event and, once a two-second countdown has
 * run out, starts a coroutine on the oldest one. The coroutine places that object at the left edge
 * of the screen at mid-height, fades its alpha up and back down, then destroys it. OnAddItem
 * appends to itemTexturesQueue and UpdateSystem takes from its front, so items show in arrival
 * order. The countdown spaces successive items two seconds apart, longer than the one-second fade,
 * so two items do not show at once.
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
internal class IncomingItemVisualizationSystemB : MynosSystem
{
    private const float colliderHeightMultiplier = 1f;
    /// <summary>
    /// Seconds UpdateSystem waits after starting one item before it starts the next.
    /// </summary>
    private const float countDownValue = 2f;
    /// <summary>
    /// Total seconds of one item's fade: half is spent fading in and half fading out.
    /// </summary>
    private const float fadeOutValue = 1f;
    private List<GUITexture> itemTexturesQueue;

    /// <summary>
    /// While this is above zero no queued item starts. It begins at zero, so the first item starts
    /// on the first update after it is added.
    /// </summary>
    private float countDownToNextItem;
    private Texture2D blinkTexture;

    public IncomingItemVisualizationSystemB()
    {

    }

    public override void InitSystem(IGame game)
    {
        base.InitSystem(game);
        itemTexturesQueue = new List<GUITexture>();

        // Every item shows this same blink texture; the item name only labels its GameObject.
        blinkTexture = Resources.Load("Inventory/InventoryBlink") as Texture2D;

        Game.EventManager.RegisterListener(MynosActionType.AddItem, OnAddItem);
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
            if (itemTexturesQueue.Count > 0)
            {
                // The coroutine is started by its method name, so this string must match
                // VisualizeItemRoutine exactly.
                StartCoroutine("VisualizeItemRoutine", itemTexturesQueue[0]);
                itemTexturesQueue.RemoveAt(0);
                countDownToNextItem = countDownValue;
            }
        }
    }

    private void OnAddItem(MynosEvent e)
    {
        string itemName = e.EventData as string;
        GameObject itemVisualizationObject = new GameObject();
        itemVisualizationObject.name = "Visualization of " + itemName;
        itemVisualizationObject.layer = LayerMask.NameToLayer("UI");

        itemVisualizationObject.AddComponent<GUITexture>();
        itemVisualizationObject.guiTexture.texture = blinkTexture;

        itemTexturesQueue.Add(itemVisualizationObject.guiTexture);
        // The object stays inactive until its coroutine runs, so queued items remain invisible.
        itemVisualizationObject.SetActive(false);
    }

    private IEnumerator VisualizeItemRoutine(GUITexture texture)
    {
        float xPos = 0.0f;
        float yPos = 0.5f;
        float calculatedItemHeight = Camera.mainCamera.rect.height;
        // Keeps the texture's aspect ratio on screen: for a 200x100 texture, a rect height of 1
        // and a 1920x1080 screen, the width is 2 * 1 * 1080 / 1920 = 1.125.
        float calculatedItemWidth = (float)blinkTexture.width / (float)blinkTexture.height * calculatedItemHeight * Screen.height / Screen.width;

        texture.gameObject.transform.position = new Vector3(xPos, yPos, 0.0f);
        texture.gameObject.transform.localScale = new Vector3(calculatedItemWidth, calculatedItemHeight, 1);
        texture.gameObject.SetActive(true);

        float halfFadeOutValue = fadeOutValue / 2;
        float fadeOutTimer = 0.0f;

        while (fadeOutTimer < halfFadeOutValue)
        {
            fadeOutTimer += Time.deltaTime;
            // Alpha rises toward 1 over half of fadeOutValue; with the value 1, it reaches full
            // alpha after about 0.5 seconds.
            texture.color = new Color(texture.color.r, texture.color.g, texture.color.b, fadeOutTimer / halfFadeOutValue);
            yield return null;
        }

        // Resets the timer to exactly half, so the fade-out starts from full alpha even if the
        // last frame overshot.
        fadeOutTimer = halfFadeOutValue;
        while (fadeOutTimer > 0.0f)
        {
            fadeOutTimer -= Time.deltaTime;
            texture.color = new Color(texture.color.r, texture.color.g, texture.color.b, fadeOutTimer / halfFadeOutValue);
            yield return null;
        }
        UnityEngine.Object.Destroy(texture.gameObject);
        // Only this item leaves the queue; items added while it was showing wait for their turn.
        itemTexturesQueue.Remove(texture);
    }
}
