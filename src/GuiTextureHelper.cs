using UnityEngine;

/// <summary>
/// Places a GUITexture: its height in percent of the screen height, its width by the proportion
/// width : height.
/// </summary>
public class GuiTextureHelper : GuiHelper
{
	public float width = 1f;
	public float height = 1f;
	public float heightInScreenPercent = 10f;

	/// <summary>
	/// The texture's rectangle in pixels.
	/// </summary>
	public Rect GetScreenRect()
	{
		float pixelHeight = heightInScreenPercent / 100f * Screen.height;
		return GetScreenRect(pixelHeight * width / height, pixelHeight);
	}

	/// <summary>
	/// Whether the mouse is over the shown texture.
	/// </summary>
	public bool IsHovered()
	{
		return enabled && gameObject.activeInHierarchy && GetScreenRect().Contains(Input.mousePosition);
	}
}
