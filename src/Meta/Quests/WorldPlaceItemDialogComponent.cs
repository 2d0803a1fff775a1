/*
 * An item-gated place interaction that also opens a dialog. The base handling runs first, clearing
 * the prompt and starting the visit, and then the dialog starts.
 */
using cherrydev;
using UnityEngine;
using Zenject;

namespace Game.Meta.Quests
{
    public class WorldPlaceItemDialogComponent : WorldPlaceItemInteractComponent
    {
        [SerializeField] private DialogNodeGraph _dialogNodeGraph;
        private DialogBehaviour _dialogBehaviour;

        [Inject]
        public void Construct(DialogBehaviour dialogBehaviour)
        {
            _dialogBehaviour = dialogBehaviour;
        }

        protected override void OnInteract()
        {
            base.OnInteract();
            _dialogBehaviour.StartDialog(_dialogNodeGraph, true);
        }
    }
}
