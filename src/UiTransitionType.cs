/// <summary>
/// How a popup or dialog comes in and goes out.
/// </summary>
public enum UiTransitionType
{
	None,
	Grow,
	SlideRightToLeft
}
