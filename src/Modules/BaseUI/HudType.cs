/*
 * Identifies HUD elements by fixed number; None, at zero, is the default value.
 */
using Managment.Attributes;

namespace Modules.BaseUI
{
    public enum HudType
    {
        [Inspector("None")] None = 0,
        [Inspector("Inventory")] Inventory = 1,
        [Inspector("Quests")] Quests = 2,
        [Inspector("Compass")] Compass = 3,
        [Inspector("Tutorial")] Tutorial = 4
    }
}
