/*
 * On game init, collects every active WorldPlaceObject in the scene and gives them to
 * WorldPlaceService.
 */
using Modules.GameManagement;
using UnityEngine;

namespace Game.GameEngine
{
    public sealed class WorldPlaceInstaller : MonoBehaviour, 
        IGameInitListener
    {
        [SerializeField] private WorldPlaceService _worldPlaceService;

        void IGameInitListener.InitGame()
        {
            // FindObjectsOfType without arguments skips inactive objects.
            var worldPlaces = FindObjectsOfType<WorldPlaceObject>();
            _worldPlaceService.Setup(worldPlaces);
        }
    }
}
