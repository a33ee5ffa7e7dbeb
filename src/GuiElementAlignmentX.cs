/// <summary>
/// Which side of a GUI element its x position gives.
/// </summary>
public enum GuiElementAlignmentX
{
	left,
	center,
	right
}
