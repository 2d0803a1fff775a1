/*
 * Serializable pair of a resource type and an amount, used to seed a storage through Setup and to
 * read its contents back.
 */
using System;

namespace Game.Gameplay.ResourcesStorage
{
    [Serializable]
    public struct ResourceData
    {
        public ResourceType Type;
        public int Amount;

        public ResourceData(ResourceType type, int amount)
        {
            Type = type;
            Amount = amount;
        }
    }
}
