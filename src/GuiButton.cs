using UnityEngine;

/// <summary>
/// A button over the rectangle of its GuiTextureHelper. The mouse over it hovers it, the primary
/// button (the secondary one when mouseInverted) clicks it, and its observers are told when its
/// hover or active (pressed) state changes. A locked button does nothing.
/// </summary>
public class GuiButton : MonoObservable
{
	public delegate void clickAction();

	public bool mouseInverted;
	public bool reactsToRightClick;
	/// <summary>
	/// A depth sensitive button is not hovered while a depth sensitive button in front of it is.
	/// </summary>
	public bool depthSensitive;
	/// <summary>
	/// Offset (x, y) and size (width, height) of the click rectangle in parts of the texture's one.
	/// </summary>
	public Rect clickRectCorrection = new Rect(0f, 0f, 1f, 1f);
	public Texture activeTexture;
	public Texture hoverTexture;
	public Texture inactiveTexture;

	private clickAction onClick;
	private clickAction onRightClick;
	private clickAction onHover;
	private clickAction onLoseHover;
	private bool hovered;
	private bool active;

	public bool IsLocked { get; set; }

	public void SetOnClickAction(clickAction action)
	{
		onClick = action;
	}

	public void SetOnRightClickAction(clickAction action)
	{
		onRightClick = action;
	}

	public void SetOnHoverAction(clickAction action)
	{
		onHover = action;
	}

	public void SetOnLoseHoverAction(clickAction action)
	{
		onLoseHover = action;
	}

	/// <summary>
	/// Whether the mouse is over the shown, unlocked button.
	/// </summary>
	public bool IsHovered()
	{
		return hovered && gameObject.activeInHierarchy;
	}

	/// <summary>
	/// Whether the button is hovered and held down with the primary mouse button.
	/// </summary>
	public bool IsActive()
	{
		return active && gameObject.activeInHierarchy;
	}

	private void Start()
	{
		RegisterAtInput();
	}

	private void OnLevelWasLoaded(int level)
	{
		RegisterAtInput();
	}

	/// <summary>
	/// Registers at the game's InputSystem, which ignores the scene while a registered button is
	/// hovered and forgets its buttons on every scene change.
	/// </summary>
	private void RegisterAtInput()
	{
		GameObject game = GameObject.Find("GamePrefab");
		if (game != null && game.GetComponent<InputSystem>() != null)
		{
			game.GetComponent<InputSystem>().RegisterButton(this);
		}
	}

	private void Update()
	{
		int primary = mouseInverted ? 1 : 0;
		bool wasHovered = hovered;
		bool wasActive = active;
		hovered = !IsLocked && IsUnderMouse() && !IsBehindHoveredButton();
		active = hovered && Input.GetMouseButton(primary);
		if (hovered != wasHovered || active != wasActive)
		{
			GUITexture texture = GetComponentInChildren<GUITexture>();
			if (texture != null)
			{
				texture.texture = active ? activeTexture : (hovered ? hoverTexture : inactiveTexture);
			}
			if (!IsLocked && hovered != wasHovered)
			{
				clickAction action = hovered ? onHover : onLoseHover;
				if (action != null)
				{
					action();
				}
			}
			NotifyObservers(null);
		}
		if (hovered)
		{
			if (Input.GetMouseButtonDown(primary) && onClick != null)
			{
				onClick();
			}
			else if (reactsToRightClick && Input.GetMouseButtonDown(1 - primary) && onRightClick != null)
			{
				onRightClick();
			}
		}
	}

	/// <summary>
	/// Whether the mouse is in the click rectangle.
	/// </summary>
	private bool IsUnderMouse()
	{
		GuiTextureHelper helper = GetComponentInChildren<GuiTextureHelper>();
		if (helper == null)
		{
			return false;
		}
		Rect r = helper.GetScreenRect();
		Rect c = clickRectCorrection;
		return new Rect(r.x + c.x * r.width, r.y + c.y * r.height, r.width * c.width, r.height * c.height).Contains(Input.mousePosition);
	}

	private bool IsBehindHoveredButton()
	{
		if (!depthSensitive)
		{
			return false;
		}
		float depth = GetComponentInChildren<GuiTextureHelper>().depth;
		foreach (GuiButton other in (GuiButton[])Object.FindObjectsOfType(typeof(GuiButton)))
		{
			if (other != this && other.depthSensitive && !other.IsLocked && other.IsUnderMouse()
			    && other.GetComponentInChildren<GuiTextureHelper>().depth > depth)
			{
				return true;
			}
		}
		return false;
	}
}
