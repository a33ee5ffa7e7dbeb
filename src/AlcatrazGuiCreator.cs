using UnityEngine;

/// <summary>
/// Builds the game's GUI elements in code. Positions are in percent of the screen (x from the
/// left, y from the bottom); a higher depth is in front. A texture's height is in percent of the
/// screen height and its width follows the proportion width : height.
/// </summary>
public static class AlcatrazGuiCreator
{
	/// <summary>
	/// A button: the object with the GuiButton, a child "ButtonTexture" (GUITexture and
	/// GuiTextureHelper, its rectangle is the button's) and a child "ButtonText" (GUIText and
	/// GuiTextHelper), placed by the text offset in screen percent.
	/// </summary>
	public static GameObject CreateButton(float x, float y, float depth, bool depthSensitive, bool mouseInverted, bool reactsToRightClick,
	                                      float width, float height, float heightInScreenPercent, float fontSize, float referenceScreenWidth,
	                                      float textOffsetX, float textOffsetY, string text,
	                                      Texture activeTexture, Texture hoverTexture, Texture inactiveTexture)
	{
		GameObject button = new GameObject("Button");
		GameObject texture = CreateTexture(x, y, depth, depthSensitive, mouseInverted, reactsToRightClick, width, height, heightInScreenPercent, inactiveTexture);
		texture.name = "ButtonTexture";
		texture.transform.parent = button.transform;
		GameObject label = CreateText(x + textOffsetX, y + textOffsetY, depth, depthSensitive, mouseInverted, reactsToRightClick, fontSize, referenceScreenWidth, text);
		label.name = "ButtonText";
		label.transform.parent = button.transform;

		GuiButton guiButton = button.AddComponent<GuiButton>();
		guiButton.depthSensitive = depthSensitive;
		guiButton.mouseInverted = mouseInverted;
		guiButton.reactsToRightClick = reactsToRightClick;
		guiButton.activeTexture = activeTexture;
		guiButton.hoverTexture = hoverTexture;
		guiButton.inactiveTexture = inactiveTexture;
		return button;
	}

	/// <summary>
	/// A texture: an object with a GUITexture and a GuiTextureHelper. The three flags are those of
	/// CreateButton; a texture alone has no button to keep them.
	/// </summary>
	public static GameObject CreateTexture(float x, float y, float depth, bool depthSensitive, bool mouseInverted, bool reactsToRightClick,
	                                       float width, float height, float heightInScreenPercent, Texture texture)
	{
		GameObject gameObject = new GameObject("Texture");
		gameObject.AddComponent<GUITexture>().texture = texture;
		GuiTextureHelper helper = gameObject.AddComponent<GuiTextureHelper>();
		SetPlace(helper, x, y, depth);
		helper.width = width;
		helper.height = height;
		helper.heightInScreenPercent = heightInScreenPercent;
		return gameObject;
	}

	/// <summary>
	/// A text: an object with a GUIText and a GuiTextHelper, its font size given for the reference
	/// screen width. The three flags are those of CreateButton; a text alone has no button to keep
	/// them.
	/// </summary>
	public static GameObject CreateText(float x, float y, float depth, bool depthSensitive, bool mouseInverted, bool reactsToRightClick,
	                                    float fontSize, float referenceScreenWidth, string text)
	{
		GameObject gameObject = new GameObject("Text");
		gameObject.AddComponent<GUIText>().text = text;
		GuiTextHelper helper = gameObject.AddComponent<GuiTextHelper>();
		SetPlace(helper, x, y, depth);
		helper.fontSize = fontSize;
		helper.referenceScreenWidth = referenceScreenWidth;
		return gameObject;
	}

	private static void SetPlace(GuiHelper helper, float x, float y, float depth)
	{
		helper.xPosInScreenPercent = x;
		helper.yPosInScreenPercent = y;
		helper.depth = depth;
	}
}
