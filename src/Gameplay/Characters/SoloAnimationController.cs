/*
 * Freezes a SoloAnimation on pause and sets it back to speed 1 on resume, whatever speed it had
 * before.
 */
using Animancer;
using Modules.GameManagement;
using UnityEngine;

namespace Game.Gameplay.Characters
{
    public class SoloAnimationController : MonoBehaviour, 
        IGamePauseListener,
        IGameResumeListener
    {
        [SerializeField] private SoloAnimation _soloAnimation;

        public void PauseGame()
        {
            _soloAnimation.Speed = 0f;
        }

        public void ResumeGame()
        {
            _soloAnimation.Speed = 1f;
        }
    }
}
