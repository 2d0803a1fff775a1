/*
 * Turns per-frame input into inventory selection: number keys 1 to 4 pick slots 0 to 3, and the
 * mouse wheel steps through the items with wraparound. Several keys pressed in one frame are
 * applied in key order, and the wheel step is applied after them.
 */
using Modules.GameManagement;
using UnityEngine;

namespace Game.Meta.Inventory
{
    public class InventoryInputHandler : IUpdateGameListener
    {
        private readonly Inventory _inventory;

        public InventoryInputHandler(Inventory inventory)
        {
            _inventory = inventory;
        }

        public void OnUpdate(float deltaTime)
        {
            if (Input.GetKeyDown(KeyCode.Alpha1))
            {
                _inventory.ActivateItem(0);
            }

            if (Input.GetKeyDown(KeyCode.Alpha2))
            {
                _inventory.ActivateItem(1);
            }

            if (Input.GetKeyDown(KeyCode.Alpha3))
            {
                _inventory.ActivateItem(2);
            }
            
            if (Input.GetKeyDown(KeyCode.Alpha4))
            {
                _inventory.ActivateItem(3);
            }

            HandleScroll();
        }

        private void HandleScroll()
        {
            var scroll = Input.GetAxis("Mouse ScrollWheel");
            // An empty inventory ignores the wheel.
            if (_inventory.Count == 0) return;

            // This is -1 when nothing is selected, so scrolling down then gives 0 and selects the
            // first item.
            var index = _inventory.GetActiveItemIndex();

            if (scroll > 0)
            {
                // Wheel up steps back; with three items, index 0 wraps to 2.
                if (index == 0)
                    index = _inventory.Count - 1;
                else
                    index--;
                
                _inventory.ActivateItem(index);
            }
            else if (scroll < 0)
            {
                // Wheel down steps forward; with three items, index 2 wraps to 0.
                if (index == _inventory.Count - 1)
                    index = 0;
                else
                    index++;
                
                _inventory.ActivateItem(index);
            }
        }
    }
}
