using UnityEngine;

/// <summary>
/// A slider over the rectangle of its GuiTextureHelper: while the primary mouse button is held
/// over it, its value (0 to 1) follows the mouse from left to right.
/// </summary>
public class GuiSlider : MonoBehaviour
{
	public float sliderValue;

	private void Update()
	{
		GuiTextureHelper helper = GetComponentInChildren<GuiTextureHelper>();
		if (helper != null && Input.GetMouseButton(0) && helper.IsHovered())
		{
			Rect rect = helper.GetScreenRect();
			sliderValue = Mathf.Clamp01((Input.mousePosition.x - rect.x) / rect.width);
		}
	}
}
