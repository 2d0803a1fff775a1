/*
 * Relays every trigger entry on this object's collider as a TriggerEntered event carrying the
 * entering collider, without filtering.
 */
using System;
using Game.GameEngine;
using UnityEngine;

namespace Game.Meta.Quests.Content.FireToCupola
{
    public class HoleTriggerSensor : MonoBehaviour
    {
        public event Action<Collider> TriggerEntered;
        
        private void OnTriggerEnter(Collider other) => 
            TriggerEntered?.Invoke(other);
    }
}
