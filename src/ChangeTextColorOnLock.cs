/*
 * Shows LockFont on the GUIText while the parent GuiButton is locked and the starting font
 * otherwise, polling the lock state each frame.
 */
using UnityEngine;

class ChangeTextColorOnLock : MonoBehaviour
{
    public Font LockFont;

    private Font standardFont;
    private bool currentLockState = false;
    private GuiButton button;

    void Start()
    {
        standardFont = guiText.font;
        button = transform.parent.gameObject.GetComponent<GuiButton>();
    }

    public void Update()
    {
        // The font is written only when the lock state has changed since the previous frame.
        if (currentLockState != button.IsLocked)
        {
            currentLockState = button.IsLocked;
            if (currentLockState)
            {
                guiText.font = LockFont;
            }
            else
            {
                guiText.font = standardFont;
            }
        }
    }
}
