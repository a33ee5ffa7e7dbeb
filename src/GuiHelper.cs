using UnityEngine;

/// <summary>
/// Places a GUI element in percent of the screen: x from the left, y from the bottom, moved on by
/// the object's position in screen units (as a GUITexture's position is). A higher depth is in
/// front.
/// </summary>
public class GuiHelper : MonoBehaviour
{
	public float xPosInScreenPercent;
	public float yPosInScreenPercent;
	public float depth;
	public GuiElementAlignmentX alignmentX = GuiElementAlignmentX.left;
	public GuiElementAlignmentY alignmentY = GuiElementAlignmentY.bottom;

	/// <summary>
	/// The point the element is aligned to, in pixels from the lower left corner.
	/// </summary>
	public Vector2 GetScreenPosition()
	{
		Vector3 pos = transform.position;
		return new Vector2((xPosInScreenPercent / 100f + pos.x) * Screen.width, (yPosInScreenPercent / 100f + pos.y) * Screen.height);
	}

	/// <summary>
	/// The element's rectangle in pixels for its size, placed by the alignment.
	/// </summary>
	public Rect GetScreenRect(float width, float height)
	{
		Vector2 pos = GetScreenPosition();
		if (alignmentX == GuiElementAlignmentX.center)
		{
			pos.x -= width / 2f;
		}
		else if (alignmentX == GuiElementAlignmentX.right)
		{
			pos.x -= width;
		}
		if (alignmentY == GuiElementAlignmentY.center)
		{
			pos.y -= height / 2f;
		}
		else if (alignmentY == GuiElementAlignmentY.top)
		{
			pos.y -= height;
		}
		return new Rect(pos.x, pos.y, width, height);
	}
}
