/// <summary>
/// Ad space kinds, bottom banner, video or fullscreen, with fixed numeric values.
/// </summary>
public enum FlurryAdSpace
{
	SpaceBannerBottom = 0,
	SpaceVideo = 1,
	SpaceFullScreen = 2,
}
