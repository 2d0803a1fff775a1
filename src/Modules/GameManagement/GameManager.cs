using System.Collections.Generic;
using System.Linq;
using UnityEngine;

namespace Modules.GameManagement
{
    /// <summary>
    /// Hands each game state call to the listeners of that kind, in the order they were added.
    /// </summary>
    public class GameManager : MonoBehaviour
    {
        private readonly List<IGameListener> _listeners = new List<IGameListener>();

        public void AddListener(IGameListener listener)
        {
            _listeners.Add(listener);
        }

        public void InitGame()
        {
            foreach (var listener in Listeners<IGameInitListener>())
            {
                listener.InitGame();
            }
        }

        public void StartGame()
        {
            foreach (var listener in Listeners<IGameStartListener>())
            {
                listener.StartGame();
            }
        }

        public void FinishGame()
        {
            foreach (var listener in Listeners<IGameFinishListener>())
            {
                listener.FinishGame();
            }
        }

        public void PauseGame()
        {
            foreach (var listener in Listeners<IGamePauseListener>())
            {
                listener.PauseGame();
            }
        }

        public void ResumeGame()
        {
            foreach (var listener in Listeners<IGameResumeListener>())
            {
                listener.ResumeGame();
            }
        }

        public void OnUpdate(float deltaTime)
        {
            foreach (var listener in Listeners<IUpdateGameListener>())
            {
                listener.OnUpdate(deltaTime);
            }
        }

        private List<T> Listeners<T>() => _listeners.OfType<T>().ToList();
    }
}
