using TMPro;
using UnityEngine;

namespace Game.Meta.Quests
{
    public abstract class QuestConfig : ScriptableObject
    {
        /// <summary>
        /// Looked up by QuestCatalog.FindQuest; should be unique within a catalog.
        /// </summary>
        public string Id;
        public QuestType QuestType;
        public string Description => _description;

        [SerializeField] private string _description;

        public abstract Quest InstantiateQuest();
    }
}
