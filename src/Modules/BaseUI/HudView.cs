using UnityEngine;

namespace Modules.BaseUI
{
    /// <summary>
    /// A HUD panel of one kind, shown through HudService.
    /// </summary>
    public class HudView : BaseUIView
    {
        [SerializeField] private HudType _hudType;

        public HudType HudType => _hudType;
    }
}
