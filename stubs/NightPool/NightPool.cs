// Stand-in for NightPool (NTC.Pool): a despawned instance is inactive and is reused by the next
// Spawn of its prefab.
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

namespace NTC.Pool
{
    public static class NightPool
    {
        private static readonly Dictionary<Component, Component> Prefabs = new Dictionary<Component, Component>();

        public static T Spawn<T>(T prefab, Transform parent) where T : Component
        {
            var free = Prefabs.Where(pair => pair.Value == prefab && pair.Key && !pair.Key.gameObject.activeSelf)
                .Select(pair => (T)pair.Key).FirstOrDefault();
            if (free == null)
            {
                free = Object.Instantiate(prefab, parent);
                Prefabs[free] = prefab;
                return free;
            }
            free.transform.SetParent(parent, false);
            free.gameObject.SetActive(true);
            return free;
        }

        public static void Despawn(Component instance) => instance.gameObject.SetActive(false);
    }
}
