/*
 * Swaps a GUIText's font to mirror the state of the GuiButton on its parent object, which it
 * observes. Start records the starting font and subscribes. Each notification then picks the
 * active font, the hover font or the starting one, with active taking priority over hover.
 */
using UnityEngine;

public class ChangeTextColorOnHover : MonoBehaviour, MonoObserver {
    private GuiButton buttonBelongingTo;

    private Font baseFont;
    public Font hoverFont;
    public Font activeFont;

    private GuiTextHelper helper;


    public void ObserverUpdate(MonoObservable sender, object data) {
        if (sender.gameObject.GetComponent<GuiButton>() != null) {
            GuiButton button = sender.gameObject.GetComponent<GuiButton>();
            if (button.IsActive()) {
                gameObject.guiText.font = activeFont;
            } else if (button.IsHovered()) {
                gameObject.guiText.font = hoverFont;
            } else {
                gameObject.guiText.font = baseFont;
            }
        }
    }


    private void Start () {
        helper = GetComponent<GuiTextHelper>();
        // Without a GuiTextHelper the component stops here and never subscribes, so the font never
        // changes.
        if (helper == null) {
            Debug.LogWarning("Added text color changer to non-text object! "+ gameObject.name);
            return;
        }
        baseFont = guiText.font;
        buttonBelongingTo = transform.parent.gameObject.GetComponent<GuiButton>();
        if (buttonBelongingTo != null) {
            buttonBelongingTo.AddObserver(this);
        } else {
            Debug.LogError("ERROR: Put a ButtonGuiHelperMover on non-button-GuiTextHelper: " + gameObject.name);
        }
    }
}
