/*
 * Drives the ParticleSystem on this object from game lifecycle callbacks: start and resume play
 * it, finish stops it and pause freezes it, and each call does nothing while the object is
 * inactive in the hierarchy.
 */
using UnityEngine;
using Modules.GameManagement;

[RequireComponent(typeof(ParticleSystem))]
public class PermanentParticle : MonoBehaviour, IGameStartListener, IGameListener, IGameFinishListener,
    IGamePauseListener, IGameResumeListener
{
    private ParticleSystem _particleSystem;
    
    /// <summary>
    /// The RequireComponent attribute ensures this lookup finds a ParticleSystem.
    /// </summary>
    private void Awake() => 
        _particleSystem = GetComponent<ParticleSystem>();

    public void StartGame()
    {
        if (!gameObject.activeInHierarchy)
            return;
        _particleSystem.Play();
    }

    public void FinishGame()
    {
        if (!gameObject.activeInHierarchy)
            return;
        _particleSystem.Stop();
    }
    
    public void PauseGame()
    {
        if (!gameObject.activeInHierarchy)
            return;
        _particleSystem.Pause();
    }
    public void ResumeGame()
    {
        if (!gameObject.activeInHierarchy)
            return;

        // Play on a paused system continues from where it froze.
        _particleSystem.Play();
    }
}
