/// <summary>
/// Ad placement positions, top, bottom or fullscreen, with fixed numeric values.
/// </summary>
public enum FlurryAdPlace
{
	Top = 0,
	Bottom = 1,
	Fullscreen = 2,
}
