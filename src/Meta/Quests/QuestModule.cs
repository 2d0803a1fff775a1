/*
 * Scene component that, at game init, hands every config in its catalog to the quest manager. It
 * also exposes debug methods that start or finish quests by type directly.
 */
using Modules.GameManagement;
using UnityEngine;
using Zenject;

namespace Game.Meta.Quests
{
    public class QuestModule : MonoBehaviour, IGameInitListener, IGameListener
    {
        [SerializeField] private QuestCatalog _questListConfig;
        [Inject] private ChainCompletingObserver _chainCompletingObserver;

        private QuestManager _questManager;

        [Inject]
        public void Construct(QuestManager questManager) => _questManager = questManager;

        public void InitGame()
        {
            // Each config in the catalog is passed to SetupQuest once, in catalog order.
            foreach (QuestConfig config in _questListConfig.GetAllQuests())
            {
                _questManager.SetupQuest(config);
            }
        }

        public void DebugStartQuest(QuestType questType)
        {
            _questManager.StartQuest(questType);
        }

        public void DebugFinishQuest(QuestType questType)
        {
            _questManager.FinishQuest(questType);
        }

        /// <summary>
        /// Takes PrepareToFire through start and finish, then starts CannonFire, so the cannon
        /// quest is reached without playing the earlier step.
        /// </summary>
        public void DebugCannonQuest()
        {
            _questManager.StartQuest(QuestType.PrepareToFire);
            _questManager.FinishQuest(QuestType.PrepareToFire);
            _questManager.StartQuest(QuestType.CannonFire);
        }
    }
}
