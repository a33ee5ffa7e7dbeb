namespace Zallelia.Mynos.Systems.Input
{
	/// <summary>
	/// States of the mouse cursor, kept as an int in the cursor_use_on reserved variable.
	/// </summary>
	public enum CursorState
	{
		NoCursor = -1
	}
}
