/*
 * Hands the injected game listeners to the game manager; GameBootstrapper calls Install before the
 * manager's InitGame.
 */
using System.Collections.Generic;
using Modules.GameManagement;
using UnityEngine;
using Zenject;

namespace Game.Core
{
    public class GameListenerInstaller : MonoBehaviour
    {
        [SerializeField] private GameManager _gameManager;

        /// <summary>
        /// Filled by Zenject with all instances bound under IGameListener, such as those from the
        /// installers' interface bindings.
        /// </summary>
        private List<IGameListener> _gameListeners;

        [Inject]
        public void Construct(List<IGameListener> gameListeners)
        {
            _gameListeners = gameListeners; 
        }

        public void Install()
        {
            foreach (var gameListener in _gameListeners)
            {
                _gameManager.AddListener(gameListener);
            }
        }
    }
}
