/*
 * Asset holding NPC phrases. GetRandomPhrase picks one uniformly, because the integer Random.Range
 * excludes its upper bound: for three phrases the index is 0, 1 or 2.
 */
using UnityEngine;

namespace Game.Gameplay.NPC
{
    [CreateAssetMenu(fileName = "New Phrases Storage", menuName = "NPC/Phrases Storage")]
    public class PhrasesStorageSO : ScriptableObject
    {
        [SerializeField] private string[] phrases;
        public string GetRandomPhrase()
        {
            var randomIndex = Random.Range(0, phrases.Length);
            return phrases[randomIndex];
        }
    }
}
