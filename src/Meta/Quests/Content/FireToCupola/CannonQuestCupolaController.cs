/*
 * Swaps the intact cupola object for its breaking version and back; after either call exactly one
 * of the two is active.
 */
using UnityEngine;

namespace Game.Meta.Quests.Content.FireToCupola
{
    public class CannonQuestCupolaController : MonoBehaviour
    {
        [SerializeField] private GameObject _cupola;
        [SerializeField] private GameObject _breakingCupola;

        public void ShowBreaking()
        {
            _cupola.SetActive(false);
            _breakingCupola.SetActive(true);
        }

        public void HideBreaking()
        {
            _cupola.SetActive(true);
            _breakingCupola.SetActive(false);
        }
    }
}
