/*
 * Binds the shared adapter base to this class as its singleton type, adding nothing.
 */
namespace Common
{
    public class GameCenterAdapter : BaseGameCenterAdapter<GameCenterAdapter>
    {
    }
}
