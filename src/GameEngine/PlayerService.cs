/*
 * Gives other code, such as TriggerObserver, the Player assigned in the inspector.
 */
using UnityEngine;

namespace Game.GameEngine
{
    public class PlayerService : MonoBehaviour, IPlayerService
    {
        [SerializeField] private Player _player;

        public Player GetPlayer() => _player;
    }
}
