/// <summary>
/// Which side of a GUI element its y position gives.
/// </summary>
public enum GuiElementAlignmentY
{
	top,
	center,
	bottom
}
