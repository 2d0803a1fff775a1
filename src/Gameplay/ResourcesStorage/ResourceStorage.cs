/*
 * Component front for a ResourceSource that holds per-type resource counts. Changes go through
 * Plus and Minus on the source, after which ResourceAdded or ResourceExtracted is raised with the
 * requested amount. ResourceChanged subscribers are attached directly to the source's ValueChanged
 * event.
 */
using System;
using UnityEngine;

namespace Game.Gameplay.ResourcesStorage
{
    [AddComponentMenu("Gameplay/Player/Player Resource Storage")]
    public sealed class ResourceStorage : MonoBehaviour
    {
        private ResourceSource _source = new ResourceSource();

        public event Action<ResourceType, int> ResourceChanged
        {
            // The custom accessors forward handlers, so the source raises them itself.
            add => _source.ValueChanged += value;
            remove => _source.ValueChanged -= value;
        }

        public event Action<ResourceType, int> ResourceAdded;
        public event Action<ResourceType, int> ResourceExtracted;

        public void Setup(ResourceData[] resources) =>
            _source.Setup(resources);

        public void AddResource(ResourceType resourceType, int range)
        {
            _source.Plus(resourceType, range);
            // Raised after Plus returns and carries the amount passed in, not the resulting total;
            // GetResource gives the total.
            ResourceAdded?.Invoke(resourceType, range);
        }

        public void ExtractResource(ResourceType type, int range)
        {
            _source.Minus(type, range);
            ResourceExtracted?.Invoke(type, range);
        }

        public ResourceData[] GetAllResources() => 
            _source.GetAll();

        public int GetResource(ResourceType type) =>
            _source[type];
    }
}
