/// <summary>
/// Declares an iOS adapter with no overrides, so it inherits the base behavior unchanged.
/// </summary>
public class FlurryiOSAdapter : BaseFlurryAdapter<FlurryiOSAdapter>
{
}
