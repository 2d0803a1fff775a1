/*
 * A thin facade over an ordered list of slot cells: the index-based calls forward to one cell, and
 * the All calls go to every cell.
 */
using System.Collections.Generic;
using Modules.BaseUI;
using UnityEngine;

namespace Game.Meta.Inventory
{
    public class InventoryView : HudView
    {
        /// <summary>
        /// Indexed by slot; an index outside the list makes the List indexer throw
        /// ArgumentOutOfRangeException.
        /// </summary>
        [SerializeField] private List<InventoryItemCell> _cells;

        public void SetItem(InventoryItem item, int index)
        {
            _cells[index].Setup(item);
        }

        public void ClearItem(int index)
        {
            _cells[index].Clear();
        }

        public void ClearAll()
        {
            foreach (var cell in _cells)
            {
                cell.Clear();
            }
        }

        public void DeactivateAll()
        {
            foreach (var cell in _cells)
            {
                cell.Deactivate();
            }
        }


        public void Deactivate(int index)
        {
            _cells[index].Deactivate();
        }

        public void Activate(int index)
        {
            _cells[index].Activate();
        }
    }
}
