/*
 * Tags a world place interaction with a quest type and forwards Activate and Deactivate to that
 * interaction component.
 */
using UnityEngine;

namespace Game.Meta.Quests
{
    public class WorldPlaceQuestComponent: MonoBehaviour
    {
        public QuestType QuestType;
        [SerializeField] private BaseInteractComponent _worldPlaceItemInteract;

        public void Activate()
        {
            _worldPlaceItemInteract.Activate();
        }

        public void Deactivate()
        {
            _worldPlaceItemInteract.Deactivate();
        }
    }
}
