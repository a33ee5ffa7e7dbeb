/*
 * Shifts a GuiHelper's horizontal screen-percent position while its parent GuiButton is hovered or
 * active, relative to the position read once in Start.
 */
using UnityEngine;

public class MoveGuiHelperOnHover : MonoBehaviour, MonoObserver {
    public float hoverMovement = 10;
    public float activeMovement = 5;

    private GuiButton buttonBelongingTo;
    private float basePosition;

    private GuiHelper helper;

    public void ObserverUpdate(MonoObservable sender, object data)
    {
        if (sender.gameObject.GetComponent<GuiButton>() != null)
        {
            GuiButton button = sender.gameObject.GetComponent<GuiButton>();
            // Example: with the default offsets, a base of 20 gives 25 while active and 30 while
            // hovered; active wins when both hold.
            if (button.IsActive()) {
                helper.xPosInScreenPercent = basePosition + activeMovement;
            } else if (button.IsHovered()) {
                helper.xPosInScreenPercent = basePosition + hoverMovement;
            } else {
                helper.xPosInScreenPercent = basePosition;
            }
        }
    }
    private void Start () {
        helper = GetComponent<GuiHelper>();
        basePosition = helper.xPosInScreenPercent;
        // The parent must carry a GuiButton; otherwise an error is logged and no notifications
        // arrive.
        buttonBelongingTo = transform.parent.gameObject.GetComponent<GuiButton>();
        if (buttonBelongingTo != null) {
            buttonBelongingTo.AddObserver(this);
        } else {
            Debug.LogError("ERROR: Put a ButtonGuiHelperMover on non-button-GuiHelper: " + gameObject.name);
        }
    }
}
