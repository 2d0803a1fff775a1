/*
 * Keeps every added IGameListener in one list. Each lifecycle call filters that list to the
 * listeners that implement the matching interface and calls them in the order they were added. A
 * listener that implements several interfaces receives each matching call.
 */
using System;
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
            // Duplicates are kept, so a listener added twice is called twice.
            _listeners.Add(listener);
        }

        public void InitGame() => Notify<IGameInitListener>(listener => listener.InitGame());

        public void StartGame() => Notify<IGameStartListener>(listener => listener.StartGame());

        public void FinishGame() => Notify<IGameFinishListener>(listener => listener.FinishGame());

        public void PauseGame() => Notify<IGamePauseListener>(listener => listener.PauseGame());

        public void ResumeGame() => Notify<IGameResumeListener>(listener => listener.ResumeGame());

        public void OnUpdate(float deltaTime) => Notify<IUpdateGameListener>(listener => listener.OnUpdate(deltaTime));

        private void Notify<T>(Action<T> call)
        {
            // ToList copies the matches first, so a listener added during a call does not break
            // the loop and waits for the next call.
            foreach (var listener in _listeners.OfType<T>().ToList())
            {
                call(listener);
            }
        }
    }
}
