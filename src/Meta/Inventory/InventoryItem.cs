/*
 * A named item with its icon. Clone makes a new instance with the same name and the same sprite
 * reference, and inventory entries and name-based checks rely on that.
 */
using System;
using UnityEngine;

namespace Game.Meta.Inventory
{
    [Serializable]
    public class InventoryItem
    {
        public string Name;
        public Sprite Sprite;

        public InventoryItem(string name, Sprite sprite)
        {
            Name = name;
            Sprite = sprite;
        }

        public InventoryItem Clone()
        {
            return new InventoryItem(Name, Sprite);
        }
    }
}
