/*
 * Shows every HUD view in its list whose type matches the given one. It never hides any, so
 * several HUD views can stay visible together.
 */
using System.Collections.Generic;
using UnityEngine;

namespace Modules.BaseUI
{
    public class HudService : MonoBehaviour
    {
        [SerializeField] private List<HudView> _huds;

        public void Show(HudType hudType)
        {
            foreach (var hud in _huds)
            {
                if (hud.HudType == hudType)
                {
                    hud.Show();
                }
            }
        }
    }
}
