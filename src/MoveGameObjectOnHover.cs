/*
 * Offsets an object's local x and y from a base position according to an observed GuiButton's
 * state, keeping z. Update re-derives the base from the current position minus whichever offset is
 * applied. Movement made by other code is therefore kept when the offset changes.
 */
using UnityEngine;

public class MoveGameObjectOnHover : MonoBehaviour, MonoObserver {
    public float hoverMovementX = 10;
    public float hoverMovementY;
    public float activeMovementX = 5;
    public float activeMovementY;

    private Vector2 basePosition;
    private bool isHovered = false;
    private bool isActive = false;

    public GuiButton buttonBeloningTo;

    public void ObserverUpdate(MonoObservable sender, object data) {
        if (sender.gameObject.GetComponent<GuiButton>() != null) {
            GuiButton button = sender.gameObject.GetComponent<GuiButton>();
            float z = transform.localPosition.z;
            // Active takes priority over hover; the flags record which offset is applied, for
            // Update.
            if (button.IsActive()) {
                transform.localPosition = new Vector3(basePosition.x + activeMovementX, basePosition.y + activeMovementY, z);
                isHovered = false;
                isActive = true;
            } else if (button.IsHovered()) {
                transform.localPosition = new Vector3(basePosition.x + hoverMovementX, basePosition.y + hoverMovementY, z);
                isHovered = true;
                isActive = false;
            } else {
                transform.localPosition = new Vector3(basePosition.x, basePosition.y, z);
                isHovered = false;
                isActive = false;
            }
        }
    }


    private void Start ()
    {
        Vector3 pos = transform.localPosition;
        basePosition = new Vector2(pos.x, pos.y);
        buttonBeloningTo.AddObserver(this);
    }
    
    private void Update () {
        var pos = transform.localPosition;

        // Example: a base x of 100 with hoverMovementX 10 puts the object at 110; if other code
        // moves it to 130 while hovered, the base becomes 120 and unhovering leaves it at 120.
        if (!isHovered && !isActive) {
            basePosition = new Vector2(pos.x, pos.y);
        } else if (isHovered) {
            basePosition = new Vector2(pos.x - hoverMovementX, pos.y - hoverMovementY);
        } else if (isActive) {
            basePosition = new Vector2(pos.x - activeMovementX, pos.y - activeMovementY);
        }
    }
}
