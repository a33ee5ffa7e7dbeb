/*
 * Shows a slider's value as a whole percentage in a GUIText, padded to three digits' width with
 * two spaces per missing digit.
 */
using UnityEngine;

public class SliderValueText : MonoBehaviour
{
    public GuiSlider sliderToGetValueFrom;

    private void Start()
    {
        if (GetComponent<GUIText>() == null)
        {
            gameObject.AddComponent<GUIText>();
        }
    }

    private void Update ()
    {
        float sliderPercent = sliderToGetValueFrom.sliderValue * 100;

        string padding = string.Empty;
        string percentText = string.Empty + (int) sliderPercent;
        // Example: 0.075 gives 7.5, truncated to "7" and padded with four spaces.
        for (int i = 3 - percentText.Length; i > 0; i--)
        {
            padding += "  ";
        }

        guiText.text = padding + percentText;
    }
}
