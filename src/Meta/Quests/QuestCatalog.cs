/*
 * Asset that lists every quest config, with lookups over the serialized array by Id or by
 * predicate.
 */
using System;
using UnityEngine;

namespace Game.Meta.Quests
{
    [CreateAssetMenu(fileName = "QuestCatalog", menuName = "Quests/New QuestCatalog")]
    public sealed class QuestCatalog : ScriptableObject
    {
        [SerializeField] public QuestConfig[] Quests;

        /// <summary>
        /// Returns the serialized array itself, so changes made by callers affect the catalog.
        /// </summary>
        public QuestConfig[] GetAllQuests()
        {
            return Quests;
        }

        public QuestConfig FindQuest(string id)
        {
            // A linear scan returns the first config whose Id matches; a missing Id throws instead
            // of returning null.
            for (int i = 0, count = Quests.Length; i < count; ++i)
            {
                QuestConfig quest = Quests[i];
                if (quest.Id == id)
                    return quest;
            }

            throw new Exception($"Quest with id {id} is not found!");
        }

        public QuestConfig[] FindQuests(Predicate<QuestConfig> predicate)
        {
            return Array.FindAll(Quests, predicate);
        }
    }
}
