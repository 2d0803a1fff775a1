/*
 * Base for observers of the player's trigger events. On game start the base class subscribes to
 * the enter and exit events by key, and on finish it removes those handlers, so overrides fire
 * only while a game runs. The generic class passes a collider on only when it carries a component
 * of type T. It then hands that component to OnPlayerEntered or OnPlayerExited.
 */
using Atomic.Extensions;
using Modules.GameManagement;
using UnityEngine;
using Zenject;

namespace Game.GameEngine
{
    public abstract class TriggerObserver : IGameInitListener, 
        IGameStartListener, 
        IGameFinishListener
    {
        protected PlayerService PlayerService { get; private set; }
        
        [Inject]
        public void Construct(PlayerService playerService)
        {
            PlayerService = playerService;
        }
        
        public virtual void InitGame()
        {
            PlayerService.GetPlayer();
        }

        /// <summary>
        /// Subclasses that override StartGame or FinishGame must call the base to keep the
        /// subscriptions paired.
        /// </summary>
        public virtual void StartGame()
        {
            var player = PlayerService.GetPlayer();
            player.SubscribeOnEvent<Collider>(TriggerAPI.ENTERED_EVENT, OnEntered);
            player.SubscribeOnEvent<Collider>(TriggerAPI.EXITED_EVENT, OnExited);
        }

        public virtual void FinishGame()
        {
            var player = PlayerService.GetPlayer();
            player.UnsubscribeOnEvent<Collider>(TriggerAPI.ENTERED_EVENT, OnEntered);
            player.UnsubscribeOnEvent<Collider>(TriggerAPI.EXITED_EVENT, OnExited);
        }
        
        protected virtual void OnEntered(Collider other)
        {
        }

        protected virtual void OnExited(Collider other)
        {
        }
    }

    public abstract class TriggerObserver<T> : TriggerObserver where T : class
    {
        /// <summary>
        /// Sealed so subclasses handle only typed targets; a collider without a T component is
        /// ignored.
        /// </summary>
        protected sealed override void OnEntered(Collider other)
        {
            if (other.TryGetComponent(out T target))
            {
                OnPlayerEntered(target);
            }
        }

        protected sealed override void OnExited(Collider other)
        {
            if (other.TryGetComponent(out T target))
            {
                OnPlayerExited(target);
            }
        }

        protected abstract void OnPlayerEntered(T target);
        protected abstract void OnPlayerExited(T target);
    }
}
