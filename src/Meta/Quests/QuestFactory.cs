using Zenject;

namespace Game.Meta.Quests
{
    /// <summary>
    /// Makes a quest from its config and injects it, since quests take their services through
    /// [Inject].
    /// </summary>
    public class QuestFactory
    {
        private readonly DiContainer _container;

        public QuestFactory(DiContainer container)
        {
            _container = container;
        }

        public Quest Create(QuestConfig config)
        {
            var quest = config.InstantiateQuest();
            _container.Inject(quest);
            return quest;
        }
    }
}
