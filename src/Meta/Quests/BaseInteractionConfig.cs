/*
 * An asset giving an interaction's prompt text and the key that triggers it, which is E unless set
 * otherwise.
 */
using UnityEngine;

namespace Game.Meta.Quests
{
    [CreateAssetMenu(menuName = "Interaction/Create BaseInteractionConfig", fileName = "BaseInteractionConfig")]
    public class BaseInteractionConfig : ScriptableObject
    {
        public string Description;
        public KeyCode KeyCode = KeyCode.E;
    }
}
