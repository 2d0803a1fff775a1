/*
 * Gives access to the Player, whose camera the compass reads.
 */
namespace Game.GameEngine
{
    public interface IPlayerService
    {
        Player GetPlayer();
    }
}
