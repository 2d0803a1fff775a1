/*
 * Stores integer amounts per ResourceType in a dictionary. Plus and Minus apply a change through
 * SetValue, which raises ValueChanged with the new amount, and GetAll copies the entries out.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace Game.Gameplay.ResourcesStorage
{
    /// <summary>
    /// Amounts by resource type; a type never set holds zero.
    /// </summary>
    public sealed class ResourceSource
    {
        private readonly Dictionary<ResourceType, int> _resources = new Dictionary<ResourceType, int>();

        public event Action<ResourceType, int> ValueChanged;

        public int this[ResourceType type] => _resources.TryGetValue(type, out var amount) ? amount : 0;

        public void Setup(ResourceData[] resources)
        {
            // Setup replaces every amount and raises no ValueChanged; if the array has a duplicate
            // type, its last amount wins.
            _resources.Clear();
            foreach (var resource in resources)
            {
                _resources[resource.Type] = resource.Amount;
            }
        }

        public void Plus(ResourceType type, int amount)
        {
            // A type not stored yet starts from zero, so Plus(Gold, 5) on an empty source stores 5
            // and reports (Gold, 5).
            SetValue(type, this[type] + amount);
        }

        public void Minus(ResourceType type, int amount)
        {
            SetValue(type, this[type] - amount);
        }

        public ResourceData[] GetAll()
        {
            return _resources.Select(pair => new ResourceData(pair.Key, pair.Value)).ToArray();
        }

        private void SetValue(ResourceType type, int value)
        {
            // The value is stored before the event, so a listener that reads the indexer sees the
            // new amount.
            _resources[type] = value;
            ValueChanged?.Invoke(type, value);
        }
    }
}
