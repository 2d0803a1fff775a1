/*
 * Exposes the type of the linked world place; _worldPlace must be assigned.
 */
using UnityEngine;

namespace Game.GameEngine
{
    public sealed class WorldPlaceTrigger : MonoBehaviour
    {
        [SerializeField] private WorldPlaceObject _worldPlace;

        public WorldPlaceType PlaceType => _worldPlace.Type;
    }
}
