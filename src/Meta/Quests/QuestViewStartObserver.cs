/*
 * Shows the quest HUD the first time any quest starts after InitGame; later starts do nothing
 * here.
 */
using Modules.BaseUI;
using Modules.GameManagement;
using Zenject;

namespace Game.Meta.Quests
{
    public class QuestViewStartObserver : IGameInitListener, IGameListener, IGameFinishListener
    {
        [Inject] private QuestManager _questManager;
        [Inject] private HudService _hudService;

        public void InitGame()
        {
            _questManager.QuestStarted += OnQuestStarted;
        }

        public void FinishGame()
        {
            _questManager.QuestStarted -= OnQuestStarted;
        }

        /// <summary>
        /// The flag is never reset, so the HUD is shown at most once per observer instance, even
        /// across FinishGame and a later InitGame.
        /// </summary>
        private bool _isFirstTime = true;

        private void OnQuestStarted(Quest quest)
        {
            if (_isFirstTime)
            {
                _hudService.Show(HudType.Quests);
                _isFirstTime = false;
            }
        }
    }
}
