/*
 * Holds injected references to the world place visitor and the inventory.
 */
using Game.Gameplay.Hero;
using Game.Meta.Inventory;
using UnityEngine;
using Zenject;

namespace Game.GameEngine
{
    public class PlayerModule : MonoBehaviour
    {
        [Inject] private WorldPlaceVisitor _worldPlaceVisitor;
        [Inject] private Inventory _inventory;
    }
}
