/*
 * Lets the player start an NPC's dialog graph by pressing a key inside this object's trigger.
 * Entering with a collider tagged Player shows the interaction prompt with the key's name and
 * enables the key. Leaving ends any dialog, clears the prompt and disables the key. Colliders with
 * other tags are ignored.
 */
using Game.Gameplay.Interaction;
using UnityEngine;
using cherrydev;
using Zenject;

namespace Game.Gameplay.DialogSystem
{
    public class NPCDialogStarter : MonoBehaviour
    {
        [SerializeField] private DialogNodeGraph dialogGraph;
        [SerializeField] private KeyCode interactionKey;
        private DialogBehaviour dialogBehaviour;
        private InteractionView interactionView;

        private bool canInteract;

        [Inject]
        public void Construct(DialogBehaviour dialogBehaviour, InteractionView interactionView)
        {
            this.dialogBehaviour = dialogBehaviour;
            this.interactionView = interactionView;
        }
        
        private void Update()
        {
            // GetKeyDown is true only on the frame the key goes down, so holding the key starts
            // the dialog once.
            if (canInteract && Input.GetKeyDown(interactionKey))
            {
                dialogBehaviour.StartDialog(dialogGraph, true);
            }
        }
        
        private void OnTriggerEnter(Collider collider)
        {
            if (!collider.CompareTag("Player")) { return; }

            interactionView.SetKey(interactionKey.ToString());
            interactionView.Show();
            canInteract = true;
        }

        private void OnTriggerExit(Collider collider)
        {
            if (!collider.CompareTag("Player")) { return; }
            
            dialogBehaviour.EndDialog();
            interactionView.Clear();
            canInteract = false;
        }
    }
}
