/*
 * Creates one button with AlcatrazGuiCreator before each test and simulates the mouse frame by
 * frame, inside or outside the button, with the left button pressed or released. One test checks
 * which hover, click and lose-hover actions fire and that a lock suppresses them. The other checks
 * helpers that change font, position and text as the button's state changes. TearDown releases the
 * mouse button, moves the mouse to zero and runs one frame before destroying the button.
 */
using SharpUnit;
using UnityEngine;

namespace Zallelia.Mynos.Tests
{
	/// <summary>
	/// TestCase for the buttons of AlcatrazGuiCreator and the helpers that follow them.
	/// </summary>
	public class GuiButtonTest : TestCase
	{
		private GameObject button;

		public override void SetUp()
		{
			base.SetUp();
			// At 10 % of the screen, 10 % of the screen height high and as wide.
			button = AlcatrazGuiCreator.CreateButton(10f, 10f, 1f, false, false, false, 1f, 1f, 10f, 10f, 1200f, 0f, 0f, "Title", null, null, null);
		}

		public override void TearDown()
		{
			base.TearDown();
			Input.SetMouseButton(0, false);
			Input.mousePosition = Vector3.zero;
			Host.RunFrame(0.02f);
			GameObject.DestroyImmediate(button);
		}

		private void Frame(bool inside, bool pressed)
		{
			// 12 % of the screen in each axis lies just past the button's 10 % corner, inside it,
			// while Vector3.zero is the outside point.
			Input.mousePosition = inside ? new Vector3(Screen.width * 0.12f, Screen.height * 0.12f, 0f) : Vector3.zero;
			Input.SetMouseButton(0, pressed);
			Host.RunFrame(0.02f);
		}

		/// <summary>
		/// Hover, click and lose hover run their actions once; a locked button runs none.
		/// </summary>
		[UnitTest()]
		public void TestClickHoverAndLock()
		{
			string log = "";
			GuiButton guiButton = button.GetComponent<GuiButton>();
			guiButton.SetOnClickAction(() => log += "c");
			guiButton.SetOnHoverAction(() => log += "h");
			guiButton.SetOnLoseHoverAction(() => log += "l");
			// Hover adds h. The two pressed frames and the release outside add a single c, and
			// leaving adds l, so the log reads hcl before the lock.
			Frame(true, false);
			Frame(true, true);
			Frame(true, true);
			Assert.True(guiButton.IsHovered() && guiButton.IsActive());
			Frame(false, false);
			// Once locked, hovering and pressing add nothing to the log and IsHovered stays false.
			guiButton.IsLocked = true;
			Frame(true, false);
			Frame(true, true);
			Assert.Equal("hcl", log);
			Assert.False(guiButton.IsHovered());
		}

		/// <summary>
		/// The hover helpers follow their button's hover, active and lock state.
		/// </summary>
		[UnitTest()]
		public void TestHoverHelpers()
		{
			Font normal = new Font(), hover = new Font(), active = new Font(), locked = new Font();
			GameObject text = button.GetComponentInChildren<GUIText>().gameObject;
			GuiHelper textHelper = text.GetComponent<GuiHelper>();
			text.guiText.font = normal;
			ChangeTextColorOnHover colorOnHover = text.AddComponent<ChangeTextColorOnHover>();
			colorOnHover.hoverFont = hover;
			colorOnHover.activeFont = active;
			text.AddComponent<MoveGuiHelperOnHover>();
			GameObject mark = new GameObject("Mark");
			mark.transform.parent = button.transform;
			mark.AddComponent<MoveGameObjectOnHover>().buttonBeloningTo = button.GetComponent<GuiButton>();
			GuiSlider slider = mark.AddComponent<GuiSlider>();
			// 0.427 appears in the text as "  42": the value is scaled by 100, cut to 42 and shown
			// after two leading spaces.
			slider.sliderValue = 0.427f;
			mark.AddComponent<SliderValueText>().sliderToGetValueFrom = slider;

			// On hover the text helper moves from 10 % to 20 % and the mark moves to x 10. On
			// press the mark is at 5, and leaving returns the helper to 10 and the mark to 0.
			Frame(true, false);
			Assert.Equal(hover, text.guiText.font);
			Assert.Equal(20f, textHelper.xPosInScreenPercent);
			Assert.Equal(10f, mark.transform.localPosition.x);
			Assert.Equal("  42", mark.guiText.text);
			Frame(true, true);
			Assert.Equal(active, text.guiText.font);
			Assert.Equal(5f, mark.transform.localPosition.x);
			Frame(false, false);
			Assert.Equal(normal, text.guiText.font);
			Assert.Equal(10f, textHelper.xPosInScreenPercent);
			Assert.Equal(0f, mark.transform.localPosition.x);

			// ChangeTextColorOnLock is added only after the hover checks. Locking the button with
			// the mouse outside switches the font to LockFont.
			text.AddComponent<ChangeTextColorOnLock>().LockFont = locked;
			Frame(false, false);
			button.GetComponent<GuiButton>().IsLocked = true;
			Frame(false, false);
			Assert.Equal(locked, text.guiText.font);
		}
	}
}
