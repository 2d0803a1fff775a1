using Modules.BaseUI;

namespace Game.Tutorial
{
    /// <summary>
    /// The tutorial HUD panel.
    /// </summary>
    public class TutorialView : HudView
    {
    }
}
