/*
 * An asset holding a template item; the inventory adds clones of it, not the template itself.
 */
using UnityEngine;

namespace Game.Meta.Inventory
{
    [CreateAssetMenu(menuName = "Inventory/New InventoryItemConfig", fileName = "InventoryItemConfig")]
    public class InventoryItemConfig : ScriptableObject
    {
        public InventoryItem Item;
    }
}
