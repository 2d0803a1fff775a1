using System.Linq;
using UnityEngine;

namespace Game.GameEngine
{
    /// <summary>
    /// Finds the world places by type once WorldPlaceInstaller has handed them over.
    /// </summary>
    public class WorldPlaceService : MonoBehaviour
    {
        private WorldPlaceObject[] _worldPlaces = new WorldPlaceObject[0];

        public void Setup(WorldPlaceObject[] worldPlaces)
        {
            _worldPlaces = worldPlaces;
        }

        public WorldPlaceObject GetPlace(WorldPlaceType type)
        {
            return _worldPlaces.First(place => place.Type == type);
        }
    }
}
