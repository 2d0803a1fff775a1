/*
 * Looks up the quest component for a given quest type in a serialized list.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

namespace Game.Meta.Quests
{
    public class WorldPlaceQuestProvider : MonoBehaviour
    {
        [SerializeField] private List<WorldPlaceQuestComponent> _components;

        public WorldPlaceQuestComponent GetQuestComponent(QuestType questType)
        {
            // The first matching component in list order wins; a missing type throws rather than
            // returning null.
            var component = _components.FirstOrDefault(component => component.QuestType == questType);
            if (component == null)
                throw new ArgumentException($"Component {questType} doesn't exist in list");

            return component;
        }
    }
}
