using UnityEngine;

/// <summary>
/// Places a GUIText; its font size grows with the screen width from the size it has at the
/// reference width.
/// </summary>
public class GuiTextHelper : GuiHelper
{
	public float fontSize = 10f;
	public float referenceScreenWidth = 1200f;

	private void Update()
	{
		if (guiText != null)
		{
			guiText.fontSize = (int)(fontSize * Screen.width / referenceScreenWidth);
		}
	}
}
