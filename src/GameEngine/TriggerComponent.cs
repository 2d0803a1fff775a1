/*
 * Turns Unity's trigger enter and exit callbacks into atomic events that carry the other collider.
 * The events are created with the component, so Player can forward them.
 */
using Atomic.Elements;
using UnityEngine;

namespace Game.GameEngine
{
    public class TriggerComponent : MonoBehaviour
    {
        public AtomicEvent<Collider> Entered = new AtomicEvent<Collider>();
        public AtomicEvent<Collider> Exited = new AtomicEvent<Collider>();

        private void OnTriggerEnter(Collider other)
        {
            Entered?.Invoke(other);
        }

        private void OnTriggerExit(Collider other)
        {
            Exited?.Invoke(other);
        }
    }
}
